/*
 * Gives port wrappers a shared base. For any wrapped T that implements IPortInDiagram, ToEntity
 * returns the entity typed as that interface, so users of IToPortInDiagram can reach the port
 * without knowing T.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public abstract class PortInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IToPortInDiagram where T : torneTec.SystemDesk.Entities.Diagrams.Interfaces.IPortInDiagram
	{
		#region IToPortInDiagram Members
		/// <summary>
		/// Returns the wrapped entity as torneTec.SystemDesk.Entities.Diagrams.Interfaces.IPortInDiagram.
		/// </summary>
		public torneTec.SystemDesk.Entities.Diagrams.Interfaces.IPortInDiagram ToEntity()
		{
			// No cast is needed here, because the constraint on T makes WrappedEntity an
			// IPortInDiagram.
			return this.WrappedEntity;
		}
		#endregion
	}
}
