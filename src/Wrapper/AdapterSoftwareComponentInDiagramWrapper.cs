/*
 * Adapts an adapter software component type entity to the diagram layer's
 * IAdapterSoftwareComponentTypeInDiagramBasics interface. Implicit conversions move between the
 * entity and its wrapper, and every other member reads or acts on WrappedEntity and turns the
 * answer into diagram terms. Check results pass through ElementCheckResultWrapper to
 * DiagramCheckResult, and new ports come back as PortElementInDiagramWrapper. The two icons are
 * fixed per entity type rather than taken from the wrapped instance.
 */
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Diagrams.Elements;
using torneTec.SystemDesk.Entities.Diagrams.Elements.AbstractElementInDiagramBases;
using torneTec.SystemDesk.Entities.EntityFoundation;
using torneTec.SystemDesk.Entities.EntityFoundation.ImplementationSettings;
using torneTec.SystemDesk.Entities.SoftwareSystems.Policies.Mapping.FibexElement;
using torneTec.SystemDesk.Entities.EntityFoundation.GraphDescription;
using _Base = torneTec.SystemDesk.Entities.EntityFoundation.Core.BaseElement;
using torneTec.SystemDesk.Entities.SoftwareSystems.TreeNodes.ContextMenuAndInspectorFrame;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Enums;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public class AdapterSoftwareComponentTypeInDiagramWrapper : SoftwareComponentTypeInDiagramWrapper<torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AdapterSoftwareComponentType>, IAdapterSoftwareComponentTypeInDiagramBasics
    {
        #region Casts

        /// <summary>
        /// Wrapping goes through the base ToWrapper helper rather than a constructor, so the
        /// wrapper returned is whatever that helper yields for the entity.
        /// </summary>
        public static implicit operator AdapterSoftwareComponentTypeInDiagramWrapper(torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AdapterSoftwareComponentType entity)
        {
            return ToWrapper<AdapterSoftwareComponentTypeInDiagramWrapper>(entity);
        }

        /// <summary>
        /// Unwraps by returning WrappedEntity, so a null wrapper raises NullReferenceException
        /// here.
        /// </summary>
        public static implicit operator torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AdapterSoftwareComponentType(AdapterSoftwareComponentTypeInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IAdapterSoftwareComponentTypeInDiagramBasics Members

        public DiagramCheckResult CheckAddNewAssemblyPort()
        {
            // Two conversions run in sequence: the entity's check result first becomes an
            // ElementCheckResultWrapper, which is then cast to DiagramCheckResult. The
            // assembly-port check maps onto the entity's general CheckAddNewPort.
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewPort();
        }
        
        public IPortInDiagramBasics AddNewAssemblyPort()
        {
            // Calls AddNewPort directly without running CheckAddNewAssemblyPort, so callers that
            // want the check must call it first. The new port entity is converted to
            // PortElementInDiagramWrapper and returned as IPortInDiagramBasics.
            return (PortElementInDiagramWrapper)WrappedEntity.AddNewPort();
        }

        #endregion

        #region IAdapterSoftwareComponentInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // Passes text to the entity unchanged and converts the result in the same two steps as
            // CheckAddNewAssemblyPort.
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }

        public DiagramCheckResult CheckIsNameWriteable()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckIsNameWriteable();
        }

        #endregion

        #region ISoftwareComponentInDiagramBasics Members

        /// <summary>
        /// Gets a value indicating whether [is implementation defined].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is implementation defined]; otherwise, <c>false</c>.
        /// </value>
        public bool IsImplementationDefined
        {
            get
            {
                return WrappedEntity.IsImplementationDefined;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is internal behaviour defined].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is internal behaviour defined]; otherwise, <c>false</c>.
        /// </value>
        public bool IsInternalBehaviourDefined
        {
            get
            {
                return WrappedEntity.IsInternalBehaviourDefined;
            }
        }

        /// <summary>
        /// Gets the diagram basic software component kind.
        /// </summary>
        /// <value>The diagram basic software component kind.</value>
        public string DiagramBasicSoftwareComponentKind
        {
            get
            {
                // The kind is turned into text by the static helper on
                // AtomicSoftwareComponentType, not by the adapter type itself.
                return torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentType.GetBasicSoftwareComponentKindAsString(WrappedEntity.BasicSoftwareComponentKind);
            }
        }


        /// <summary>
        /// Gets the internal behavior icon.
        /// </summary>
        /// <value>The internal behavior icon.</value>
        public Image InternalBehaviorIcon
        {
            get
            {
                // The image depends only on the InternalBehaviourEntity type and not on this
                // component, so every adapter wrapper returns the default image of that type.
                return _Base.DefaultImageOfElement<torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.InternalBehaviourEntity>();
            }
        }
        /// <summary>
        /// Gets the implementation icon.
        /// </summary>
        /// <value>The implementation icon.</value>
        public Image ImplementationIcon
        {
            get
            {
                // The image depends only on the ImplementationEntity type, whatever
                // IsImplementationDefined reports for this component.
                return _Base.DefaultImageOfElement<torneTec.SystemDesk.Entities.SoftwareSystems.Implementation.ImplementationEntity>();
            }
        }

        #endregion
    }
}
