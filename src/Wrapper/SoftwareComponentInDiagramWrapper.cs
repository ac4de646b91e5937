/*
 * Abstract base for diagram wrappers of software component values, where T is a named entity that
 * is also a value element. Port creation and its check are left to subclasses. Library-link status
 * and the name checks are implemented by delegating to the wrapped entity.
 */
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
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public abstract class SoftwareComponentValueInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, ISoftwareComponentInDiagramBasics where T : NamedEntity, IValueElement
    {
        #region IAssemblyPortOwnerValueInDiagramBasics Members
        /// <summary>
        /// Subclasses supply both the check and the creation of new assembly ports; no default is
        /// given.
        /// </summary>
        public abstract DiagramCheckResult CheckAddNewAssemblyPort();

        public abstract IPortInDiagramBasics AddNewAssemblyPort();

        #endregion

        #region IWrappedEntityInDiagramBasics Members

        public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
        {
            // WrappedEntity is cast to ISoftwareComponentInDiagram, so a T that doesn't implement
            // it throws InvalidCastException. Both out values are set by the static helper on
            // SoftwareComponentType.
            torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.SoftwareComponentType.GetDiagramLibraryLinkStatus((ISoftwareComponentInDiagram)WrappedEntity, out visibleReference, out activeReference);
        }

        #endregion

        #region IAtomicSoftwareComponentInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // The entity's result is converted twice, first to ElementCheckResultWrapper and then
            // to DiagramCheckResult.
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckSetName(text);
        }

        public DiagramCheckResult CheckIsNameWriteable()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckIsNameWriteable();
        }

        #endregion
    }
}
