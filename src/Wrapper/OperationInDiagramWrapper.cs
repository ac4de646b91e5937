/*
 * Wraps an operation interface element as IOperationInDiagramBasics. Implicit conversions move
 * between the entity and the wrapper, and name validation goes to the entity's CheckSetName. The
 * result comes back as DiagramCheckResult through ElementCheckResultWrapper.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class OperationInDiagramWrapper : InterfaceElementInDiagramWrapper<s::InterfaceElements.Operation>, IOperationInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator OperationInDiagramWrapper( s::InterfaceElements.Operation entity )
		{
			// ToWrapper builds the wrapper for the operation entity, typed as this class.
			return ToWrapper<OperationInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::InterfaceElements.Operation( OperationInDiagramWrapper wrapper )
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
			// The text is checked by the entity without setting the name. The cast converts the
			// entity result into the diagram check result type.
			return (ElementCheckResultWrapper) WrappedEntity.CheckSetName( text );
		}
		#endregion
	}
}
