/*
 * Binds a GraphicalCompositionDiagram entity to the IGraphicalCompositionDiagram interface. It
 * supplies the XML document and owner id that the base leaves abstract. It also answers whether
 * connections may be added for a port: the diagram-side port is converted back to its entity and
 * the decision is left to the diagram entity.
 */
using System;
using System.Xml;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.Connection;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the the Entity <see cref="GraphicalCompositionDiagram"/> to a class satisfying
    /// the interface <see cref="IGraphicalCompositionDiagram"/> to support cross UML/Software components diagramming.
    /// </summary>
    public class GraphicalCompositionDiagramWrapper
        : GraphicalDiagramWrapper<GraphicalCompositionDiagram>, IGraphicalCompositionDiagram
    {
        #region Support for implicit wrapping

        public static implicit operator GraphicalCompositionDiagramWrapper(GraphicalCompositionDiagram entity)
        {
            return (GraphicalCompositionDiagramWrapper)BaseEntityWrapper<GraphicalCompositionDiagram>.ToWrapper<GraphicalCompositionDiagramWrapper>(entity);
        }

        public static implicit operator GraphicalCompositionDiagram(GraphicalCompositionDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IGraphicalCompositionDiagram Members

        public bool CheckAddNewDelegationConnection(IPortInDiagramBasics portInDiagram)
        {
            // The port must also implement IToPortInDiagram so it can be turned back into its
            // entity; otherwise the cast throws InvalidCastException.
            return WrappedEntity.CheckAddNewDelegationConnection(((IToPortInDiagram)portInDiagram).ToEntity());
        }

        public bool CheckAddNewConnection(IPortInDiagramBasics portInDiagram)
        {
            // Uses the same port conversion as the delegation check. The result is a bare bool, so
            // unlike the DiagramCheckResult checks it carries no message.
            return WrappedEntity.CheckAddNewConnection(((IToPortInDiagram)portInDiagram).ToEntity());
        }

        public override XmlDocument DiagramXmlDocument
        {
            get
            {
                // Reads and writes go directly to the entity's document.
                return WrappedEntity.DiagramXmlDocument;
            }
            set
            {
                WrappedEntity.DiagramXmlDocument = value;
            }
        }

        public override Guid DiagramOwnerId
        {
            // This requires an Owner on the entity and returns the owner's id, not the diagram's.
            get { return WrappedEntity.Owner.Id; }
        }

        #endregion
    }
}
