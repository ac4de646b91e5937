using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.ElementCheckResults;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	/// <summary>
	/// Represents a base class for Software Component Types.
	/// </summary>
	/// <typeparam name="T">Derived type of <see cref="NamedEntity"/>.</typeparam>
	public abstract class SoftwareComponentTypeInDiagramWrapper<T> : BaseNamedEntityWrapper<T>
		where T : NamedEntity
	{
		/// <summary>
		/// Gets a value indicating whether references are visible and state of references are active.
		/// </summary>
		/// <param name="visibleReference">A value indicating whether the reference is visible.</param>
		/// <param name="activeReference">A value indicating whether the reference is active.</param>
		public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
		{
			// T is only constrained to NamedEntity, so this cast throws InvalidCastException at
			// run time when the wrapped entity does not implement ISoftwareComponentInDiagram.
			SoftwareComponentType.GetDiagramLibraryLinkStatus((ISoftwareComponentInDiagram)this.WrappedEntity, out visibleReference, out activeReference);
		}
	}
}
