/*
 * Gives connection values a diagram-facing form through IConnectionInDiagramBasics. The abstract
 * generic base holds the shared logic: a guarded connection check, the line style mapped to the
 * diagram enum, and the two ends exposed as ports. AssemblyConnectionValueInDiagramWrapper only
 * adds conversions between the assembly connection value and its wrapper.
 */
using torneTec.SystemDesk.Entities.EntityFoundation.GraphDescription;
using torneTec.SystemDesk.Entities.Diagrams.Elements.AbstractElementInDiagramBases;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.TreeNodes.ContextMenuAndInspectorFrame;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Entities.SoftwareSystems.Connection;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public abstract class ConnectionValueInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IConnectionInDiagramBasics where T : torneTec.SystemDesk.Entities.SoftwareSystems.Connection.ConnectionValue
    {
        #region IConnectionInDiagramBasics Members

        public bool CheckConnection()
        {
            // Both ends must be set before the entity is asked. If either end is null the result
            // is false, and the entity's own check is never called.
            if (WrappedEntity.FirstEnd != null && WrappedEntity.SecondEnd != null)
            {
                return WrappedEntity.CheckConnection();
            }

            return false;
        }

        public ConnectionLineStyleInDiagram GetConnectionLineStyle()
        {
            // The entity's style is mapped to ConnectionLineStyleInDiagram by the
            // ToConnectionLineStyle extension.
            return WrappedEntity.GetConnectionLineStyle().ToConnectionLineStyle();
        }

        public IPortInDiagramBasics SourcePort
        {
            get
            {
                // FirstEnd counts as the source. The end itself is converted to
                // PortValueInDiagramWrapper, without the null guard that CheckConnection applies.
                return (PortValueInDiagramWrapper)WrappedEntity.FirstEnd;
            }
        }

        public IPortInDiagramBasics DestinationPort
        {
            get
            {
                return (PortValueInDiagramWrapper)WrappedEntity.SecondEnd;
            }
        }

        #endregion
    }

    public class AssemblyConnectionValueInDiagramWrapper : ConnectionValueInDiagramWrapper<torneTec.SystemDesk.Entities.SoftwareSystems.Connection.AssemblyConnectionValue>, IAssemblyConnectionInDiagramBasics
    {
        #region Casts

        public static implicit operator AssemblyConnectionValueInDiagramWrapper(torneTec.SystemDesk.Entities.SoftwareSystems.Connection.AssemblyConnectionValue entity)
        {
            return ToWrapper<AssemblyConnectionValueInDiagramWrapper>(entity);
        }

        public static implicit operator torneTec.SystemDesk.Entities.SoftwareSystems.Connection.AssemblyConnectionValue(AssemblyConnectionValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion
    }
}
