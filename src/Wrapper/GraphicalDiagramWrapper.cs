/*
 * Shared base for the diagram wrappers. It maps zoom, grid and snap settings, and their checks,
 * directly onto the wrapped GraphicalDiagram, and leaves the XML document and owner id to each
 * concrete wrapper. The setters do not call the matching Check methods, so code that needs
 * validation calls CheckSetZoomFactor or CheckSetGridSize first.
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
    /// This class represents an abstract wrapper around an entity <see cref="GraphicalDiagram"/>. It has to be specialized
    /// to satisfy the abstract output interface <see cref="IGraphicalDiagram"/> to support
    /// cross diagramming.
    /// </summary>
    /// <typeparam name="T">entity type represented by the wrapper object</typeparam>
    public abstract class GraphicalDiagramWrapper<T>
        : BaseNamedEntityWrapper<T>, IGraphicalDiagram where T : GraphicalDiagram
    {
        /// <summary>
        /// Protected so only subclasses can construct it; the subclasses here obtain instances
        /// through ToWrapper.
        /// </summary>
        protected GraphicalDiagramWrapper() { }

        #region IGraphicalDiagram Members

        public float ZoomFactor
        {
            get
            {
                return this.WrappedEntity.ZoomFactor;
            }
            set
            {
                T entity = WrappedEntity;
                // The value is passed on without a range check; CheckSetZoomFactor is the place to
                // test it beforehand.
                entity.ZoomFactor = value;
            }
        }


        public bool ShowGrid
        {
            get
            {
                return this.WrappedEntity.ShowGrid;
            }
            set
            {
                T entity = WrappedEntity;
                entity.ShowGrid = value;
            }
        }

        public float GridSize
        {
            get
            {
                return this.WrappedEntity.GridSize;
            }
            set
            {
                T entity = WrappedEntity;
                // This performs no validation either; CheckSetGridSize reports whether the entity
                // would accept the value.
                entity.GridSize = value;
            }
        }

        public bool SnapToGrid
        {
            get
            {
                return this.WrappedEntity.SnapToGrid;
            }
            set
            {
                T entity = WrappedEntity;
                entity.SnapToGrid = value;
            }
        }

        /// <summary>
        /// Abstract so each concrete wrapper reads the document from its own entity type; both
        /// wrappers here forward it unchanged.
        /// </summary>
        public abstract XmlDocument DiagramXmlDocument { get; set; }

        public bool CheckSetZoomFactor(float value)
        {
            // Returns only pass or fail, with no message, unlike the DiagramCheckResult returned
            // by the element wrappers.
            return WrappedEntity.CheckSetZoomFactor(value);
        }

        public bool CheckSetGridSize(float value)
        {
            return WrappedEntity.CheckSetGridSize(value);
        }

        public bool CheckSetName(string value)
        {
            // The diagram name check returns the entity's bool directly, whereas element wrappers
            // convert to a DiagramCheckResult.
            return WrappedEntity.CheckSetName(value);
        }

        public bool CheckIsWriteable()
        {
            return WrappedEntity.CheckIsWriteable();
        }

        /// <summary>
        /// Both subclasses here return the Id of their entity's Owner.
        /// </summary>
        public abstract Guid DiagramOwnerId
        {
            get;
        }

        #endregion
    }
}
