/*
 * Adapts a mode switch interface value to IModeSwitchInterfaceInDiagramBasics. Adds and checks go
 * straight to the value entity and create ModeDeclarationGroupValue objects, while the part
 * wrapper goes through TypeElement. Both classes expose the same interface, so diagram code does
 * not need to know which one it holds.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class ModeSwitchInterfaceValueInDiagramWrapper : InterfaceValueInDiagramWrapper<s::Interface.ModeSwitchInterfaceValue>, IModeSwitchInterfaceInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator ModeSwitchInterfaceValueInDiagramWrapper( s::Interface.ModeSwitchInterfaceValue entity )
		{
			// ToWrapper builds the wrapper for the value entity, typed as this class.
			return ToWrapper<ModeSwitchInterfaceValueInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::Interface.ModeSwitchInterfaceValue( ModeSwitchInterfaceValueInDiagramWrapper wrapper )
		{
			// A null wrapper throws NullReferenceException, because WrappedEntity is read
			// directly.
			return wrapper.WrappedEntity;
		}
		#endregion

		#region IModeSwitchInterfaceInDiagramBasics Members
		/// <summary>
		/// Adds a new ModeDeclarationGroup.
		/// </summary>
		/// <returns>The result element.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupInDiagramBasics AddNewModeDeclarationGroup()
		{
			// The entity returns a new group value. Casting it to
			// ModeDeclarationGroupValueInDiagramWrapper runs that class's implicit conversion, and
			// the result is returned as the interface.
			return (ModeDeclarationGroupValueInDiagramWrapper) WrappedEntity.AddNewModeDeclarationGroupValue();
		}

		//--------------------------------
		/// <summary>
		/// Adds a new ModeDeclarationGroup.
		/// </summary>
		/// <param name="modeDeclarationGroupType">The ModeDeclarationGroupType.</param>
		/// <returns>The result element.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupInDiagramBasics AddNewModeDeclarationGroup( torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupTypeInDiagramBasics  modeDeclarationGroupType )
		{
			// The interface argument is cast down to ModeDeclarationGroupTypeInDiagramWrapper,
			// then converted to the entity. Any other implementing class makes the cast throw
			// InvalidCastException.
			return (ModeDeclarationGroupValueInDiagramWrapper) WrappedEntity.AddNewModeDeclarationGroupValueInstance( (ModeDeclarationGroupTypeInDiagramWrapper)modeDeclarationGroupType );
		}

		//--------------------------------
		/// <summary>
		/// Checks <see cref="AddNewModeDeclarationGroup" />.
		/// </summary>
		/// <returns>The check result.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewModeDeclarationGroup()
		{
			// Calls the same entity object as the parameterless Add, so the check matches what
			// that Add would do.
			return (ElementCheckResultWrapper) WrappedEntity.CheckAddNewModeDeclarationGroupValue();
		}

		//--------------------------------
		/// <summary>
		/// Checks <see cref="AddNewModeDeclarationGroup" />.
		/// </summary>
		/// <returns>The check result.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewModeDeclarationGroup( torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupTypeInDiagramBasics modeDeclarationGroupType )
		{
			// Uses the same downcast as the typed Add, so it also accepts only
			// ModeDeclarationGroupTypeInDiagramWrapper instances.
			return (ElementCheckResultWrapper) WrappedEntity.CheckAddNewModeDeclarationGroupValueInstance( (ModeDeclarationGroupTypeInDiagramWrapper) modeDeclarationGroupType );
		}
		#endregion
	}
}
