/*
 * Lets diagram code treat a DataElementValue as an IDataElementInDiagramBasics, just as
 * DataElementInDiagramWrapper does for the element form. Implicit operators convert between entity
 * and wrapper.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="DataElementValue"/> to a class satisfying
    /// the interface <see cref="IDataElementInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class DataElementValueInDiagramWrapper
        : InterfaceElementValueInDiagramWrapper<DataElementValue>, IDataElementInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator DataElementValueInDiagramWrapper(DataElementValue entity)
        {
            return (DataElementValueInDiagramWrapper)BaseEntityWrapper<DataElementValue>.ToWrapper<DataElementValueInDiagramWrapper>(entity);
        }

        public static implicit operator DataElementValue(DataElementValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IInterfaceElementInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // Two conversions run in sequence: entity result to ElementCheckResultWrapper, then to
            // a DiagramCheckResult with the same Message and Exception. No rename takes place
            // here.
            return (DiagramCheckResult)(ElementCheckResultWrapper)this.WrappedEntity.CheckSetName(text);
        }

        #endregion
    }
}
