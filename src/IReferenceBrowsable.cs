#nullable enable

using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	Defines the method interface for reference browsing.
	/// </summary>
	public interface IReferenceBrowsable
	{
		/// <summary>
		/// This method returns the element which is associated with the domain implementation.
		/// </summary>
		IReferrable? GetEntityForReferenceBrowser();
	}
}
