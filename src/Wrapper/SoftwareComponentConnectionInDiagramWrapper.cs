/*
 * Gives element connections, whose ends reach their ports through a Port property, a
 * diagram-facing form through IConnectionInDiagramBasics. The abstract generic base checks the
 * connection, maps its line style and exposes both ends as PortElementInDiagramWrapper ports.
 * AssemblyConnectionInDiagramWrapper only adds conversions between the assembly connection and its
 * wrapper.
 */
using torneTec.SystemDesk.Entities.EntityFoundation.GraphDescription;
using torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.Diagrams.Elements.AbstractElementInDiagramBases;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.TreeNodes.ContextMenuAndInspectorFrame;
using torneTec.SystemDesk.Entities.SoftwareSystems.Connection;
using torneTec.SystemDesk.Components.ProjectManager.Interfaces;
using ProjectManagerDiagrams = torneTec.SystemDesk.Components.ProjectManager.Interfaces.Diagrams;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public abstract class ConnectionInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IConnectionInDiagramBasics where T : torneTec.SystemDesk.Entities.SoftwareSystems.Connection.Connection
    {
        #region IConnectionInDiagramBasics Members

        public bool CheckConnection()
        {
            // The connection is checked only when both ends exist and each has a port. If any of
            // these four values is null, the result is false and the entity is not called.
            if (WrappedEntity.FirstEnd != null && WrappedEntity.FirstEnd.Port != null
                && WrappedEntity.SecondEnd != null && WrappedEntity.SecondEnd.Port != null)
            {
                return WrappedEntity.CheckConnection();
            }
            return false;
        }

        public ConnectionLineStyleInDiagram GetConnectionLineStyle()
        {
            return WrappedEntity.GetConnectionLineStyle().ToConnectionLineStyle();
        }

        public IPortInDiagramBasics SourcePort
        {
            get
            {
                // Reads FirstEnd.Port, so FirstEnd must be set: a null end raises
                // NullReferenceException, while a null Port is handed to the conversion as it is.
                return (PortElementInDiagramWrapper)WrappedEntity.FirstEnd.Port;
            }
        }

        public IPortInDiagramBasics DestinationPort
        {
            get
            {
                // Mirrors SourcePort for SecondEnd, with the same precondition.
                return (PortElementInDiagramWrapper)WrappedEntity.SecondEnd.Port;
            }
        }
        #endregion
    }

    public class AssemblyConnectionInDiagramWrapper : ConnectionInDiagramWrapper<torneTec.SystemDesk.Entities.SoftwareSystems.Connection.AssemblyConnection>, IAssemblyConnectionInDiagramBasics
    {
        #region Casts

        public static implicit operator AssemblyConnectionInDiagramWrapper(torneTec.SystemDesk.Entities.SoftwareSystems.Connection.AssemblyConnection entity)
        {
            // Wrapping goes through the base ToWrapper helper instead of a constructor.
            return ToWrapper<AssemblyConnectionInDiagramWrapper>(entity);
        }

        public static implicit operator torneTec.SystemDesk.Entities.SoftwareSystems.Connection.AssemblyConnection(AssemblyConnectionInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion
    }
}
