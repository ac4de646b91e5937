using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.TreeNodes.ContextMenuAndInspectorFrame;
using torneTec.SystemDesk.Entities.Diagrams.Elements.AbstractElementInDiagramBases;
using torneTec.SystemDesk.Entities.EntityFoundation.GraphDescription;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using System.Drawing;
using _Base = torneTec.SystemDesk.Entities.EntityFoundation.Core.BaseElement;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// Atomic Software Component Part In Diagram Wrapper.
    /// </summary>
    public class AtomicSoftwareComponentPartInDiagramWrapper : SoftwareComponentPartInDiagramWrapper<torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentPart>, IAtomicSoftwareComponentInDiagramBasics
    {
        #region Casts

        public static implicit operator AtomicSoftwareComponentPartInDiagramWrapper(torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentPart entity)
        {
            return ToWrapper<AtomicSoftwareComponentPartInDiagramWrapper>(entity);
        }

        public static implicit operator torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentPart(AtomicSoftwareComponentPartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IAssemblyPortOwnerPartInDiagramBasics Members

        public override DiagramCheckResult CheckAddNewAssemblyPort()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.TypeElement.CheckAddNewPort();
        }

        public override IPortInDiagramBasics AddNewAssemblyPort()
        {
            return (PortElementInDiagramWrapper)WrappedEntity.TypeElement.AddNewPort();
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
        /// Gets the behavior icon.
        /// </summary>
        /// <value>The behavior icon.</value>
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
    }
}
