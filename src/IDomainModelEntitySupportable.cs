#nullable enable

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which support domain model entities.
	/// </summary>
	internal interface IDomainModelEntitySupportable
	{
		/// <summary>
		/// Avoids casting.
		/// </summary>
		IBaseElement? GetEntity();
	}
}
