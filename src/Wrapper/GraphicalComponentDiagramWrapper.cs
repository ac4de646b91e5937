/*
 * Binds a GraphicalComponentDiagram entity to the IGraphicalComponentDiagram interface. It
 * supplies the two members GraphicalDiagramWrapper leaves abstract: the XML document and the owner
 * id. Zoom, grid, snap and name checks come unchanged from the base class.
 */
using System;
using System.Xml;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the the Entity <see cref="GraphicalComponentDiagram"/> to a class satisfying
    /// the interface <see cref="IGraphicalComponentDiagram"/> to support cross UML/Software components diagramming.
    /// </summary>
    public class GraphicalComponentDiagramWrapper
        : GraphicalDiagramWrapper<GraphicalComponentDiagram>, IGraphicalComponentDiagram
    {
        #region Support for implicit wrapping

        public static implicit operator GraphicalComponentDiagramWrapper(GraphicalComponentDiagram entity)
        {
            return (GraphicalComponentDiagramWrapper)BaseEntityWrapper<GraphicalComponentDiagram>.ToWrapper<GraphicalComponentDiagramWrapper>(entity);
        }

        public static implicit operator GraphicalComponentDiagram(GraphicalComponentDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IGraphicalComponentDiagram Members

        public override XmlDocument DiagramXmlDocument
        {
            get
            {
                // Both accessors pass straight through to the entity with no conversion or
                // validation.
                return WrappedEntity.DiagramXmlDocument;
            }
            set
            {
                WrappedEntity.DiagramXmlDocument = value;
            }
        }

        public override Guid DiagramOwnerId
        {
            // This needs the entity to have an Owner. The id returned belongs to that owner, not
            // to the diagram itself.
            get { return WrappedEntity.Owner.Id; }
        }

        #endregion
    }
}
