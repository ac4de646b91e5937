using torneTec.SystemDesk.Entities.EntityFoundation.GraphDescription;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.Diagrams.Elements.AbstractElementInDiagramBases;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.TreeNodes.ContextMenuAndInspectorFrame;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using _Base = torneTec.SystemDesk.Entities.EntityFoundation.Core.BaseElement;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// Adapter Software Component Value In Diagram Wrapper.
    /// </summary>
    public class AdapterSoftwareComponentValueInDiagramWrapper : SoftwareComponentValueInDiagramWrapper<torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AdapterSoftwareComponentValue>, IAdapterSoftwareComponentInDiagramBasics
    {
        #region Casts

        public static implicit operator AdapterSoftwareComponentValueInDiagramWrapper(torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AdapterSoftwareComponentValue entity)
        {
            return ToWrapper<AdapterSoftwareComponentValueInDiagramWrapper>(entity);
        }

        public static implicit operator torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AdapterSoftwareComponentValue(AdapterSoftwareComponentValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IAssemblyPortOwnerValueInDiagramBasics Members

        public override DiagramCheckResult CheckAddNewAssemblyPort()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewPortValue();
        }

        public override IPortInDiagramBasics AddNewAssemblyPort()
        {
            return (PortValueInDiagramWrapper)WrappedEntity.AddNewPortValue();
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
                return _Base.DefaultImageOfElement<torneTec.SystemDesk.Entities.SoftwareSystems.Implementation.ImplementationEntity>();
            }
        }

        #endregion

        #region IWrappedEntityInDiagramBasics Members

        public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
        {
            torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.SoftwareComponentType.GetDiagramLibraryLinkStatus((ISoftwareComponentInDiagram)WrappedEntity, out visibleReference, out activeReference);
        }

        #endregion
    }
}
