/*
 * Exposes a ModeDeclarationGroupPart to diagrams as an IModeDeclarationGroupInDiagramBasics.
 * Unlike the data element and event message wrappers, it derives directly from
 * BaseNamedEntityWrapper. Implicit operators convert between entity and wrapper in both
 * directions.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="ModeDeclarationGroupPart"/> to a class satisfying
    /// the interface <see cref="IModeDeclarationGroupInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class ModeDeclarationGroupPartInDiagramWrapper
        : BaseNamedEntityWrapper<ModeDeclarationGroupPart>, IModeDeclarationGroupInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator ModeDeclarationGroupPartInDiagramWrapper(ModeDeclarationGroupPart entity)
        {
            return (ModeDeclarationGroupPartInDiagramWrapper)BaseEntityWrapper<ModeDeclarationGroupPart>.ToWrapper<ModeDeclarationGroupPartInDiagramWrapper>(entity);
        }

        public static implicit operator ModeDeclarationGroupPart(ModeDeclarationGroupPartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IInterfaceElementInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // The explicit ElementCheckResultWrapper cast lets two user-defined conversions chain.
            // The entity's name check therefore arrives as a DiagramCheckResult with the same
            // Message and Exception, and nothing is renamed.
            return (DiagramCheckResult)(ElementCheckResultWrapper)this.WrappedEntity.CheckSetName(text);
        }

        #endregion
    }
}
