/*
 * Wraps an operation value as IOperationInDiagramBasics on the
 * InterfaceElementValueInDiagramWrapper base, where the operation wrapper uses
 * InterfaceElementInDiagramWrapper. Both expose the same name check, so diagram code can treat an
 * operation and its value alike.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class OperationValueInDiagramWrapper : InterfaceElementValueInDiagramWrapper<s::InterfaceElements.OperationValue>, IOperationInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator OperationValueInDiagramWrapper( s::InterfaceElements.OperationValue entity )
		{
			// ToWrapper builds the wrapper for the value entity, typed as this class.
			return ToWrapper<OperationValueInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::InterfaceElements.OperationValue( OperationValueInDiagramWrapper wrapper )
		{
			// A null wrapper throws NullReferenceException here.
			return wrapper.WrappedEntity;
		}
		#endregion

		#region IOperationInDiagramBasics Members
		/// <summary>
		/// Checks the Name.
		/// </summary>
		/// <param name="text">The Name.</param>
		/// <returns>The check result.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetName( System.String text )
		{
			// The text is checked by the entity without setting the name. The cast to
			// ElementCheckResultWrapper converts the entity result into DiagramCheckResult.
			return (ElementCheckResultWrapper) WrappedEntity.CheckSetName( text );
		}
		#endregion
	}
}
