/*
 * Wraps a mode declaration group value so that diagram code can use it as
 * IModeDeclarationGroupInDiagramBasics. Two implicit conversions move between the entity and the
 * wrapper, and name checks go straight to the entity.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class ModeDeclarationGroupValueInDiagramWrapper : InterfaceElementValueInDiagramWrapper<s::InterfaceElements.ModeDeclarationGroupValue>, IModeDeclarationGroupInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator ModeDeclarationGroupValueInDiagramWrapper( s::InterfaceElements.ModeDeclarationGroupValue entity )
		{
			// ToWrapper builds the wrapper for the entity, typed as this class.
			return ToWrapper<ModeDeclarationGroupValueInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::InterfaceElements.ModeDeclarationGroupValue( ModeDeclarationGroupValueInDiagramWrapper wrapper )
		{
			return wrapper.WrappedEntity;
		}
		#endregion

		#region IModeDeclarationGroupInDiagramBasics Members
		/// <summary>
		/// Checks the Name.
		/// </summary>
		/// <param name="text">The Name.</param>
		/// <returns>The check result.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckSetName( System.String text )
		{
			// The entity's own check result is cast to ElementCheckResultWrapper, whose conversion
			// yields the DiagramCheckResult that the interface returns. The name text is passed on
			// unchanged.
			return (ElementCheckResultWrapper) WrappedEntity.CheckSetName( text );
		}
		#endregion
	}
}
