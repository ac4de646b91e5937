/*
 * Adapts a mode switch interface part to IModeSwitchInterfaceInDiagramBasics for use in diagrams.
 * Every add and check is sent to the part's TypeElement, not to the part itself, so new groups are
 * created on the underlying type and come back as ModeDeclarationGroupPartInDiagramWrapper. Each
 * Add has a Check twin that calls the matching entity check, so diagram code can test an action
 * before doing it.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class ModeSwitchInterfacePartInDiagramWrapper : InterfacePartInDiagramWrapper<s::Interface.ModeSwitchInterfacePart>, IModeSwitchInterfaceInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator ModeSwitchInterfacePartInDiagramWrapper( s::Interface.ModeSwitchInterfacePart entity )
		{
			// ToWrapper builds the wrapper for the part entity, typed as this class.
			return ToWrapper<ModeSwitchInterfacePartInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::Interface.ModeSwitchInterfacePart( ModeSwitchInterfacePartInDiagramWrapper wrapper )
		{
			// A null wrapper throws NullReferenceException, because WrappedEntity is read
			// directly.
			return wrapper.WrappedEntity;
		}
		#endregion

		#region IModeSwitchInterfaceInDiagramBasics Members
		/// <summary>
		/// Adds a new ModeDeclarationGroupPart.
		/// </summary>
		/// <returns>The result element.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupInDiagramBasics AddNewModeDeclarationGroup()
		{
			// The new group part is created on TypeElement. The cast to
			// ModeDeclarationGroupPartInDiagramWrapper runs that class's implicit conversion, and
			// the result is returned as the interface.
			return (ModeDeclarationGroupPartInDiagramWrapper) WrappedEntity.TypeElement.AddNewModeDeclarationGroupPart();
		}

		//--------------------------------
		/// <summary>
		/// Adds a new ModeDeclarationGroupPart.
		/// </summary>
		/// <param name="modeDeclarationGroupType">The ModeDeclarationGroupType.</param>
		/// <returns>The result element.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupInDiagramBasics AddNewModeDeclarationGroup( torneTec.SystemDesk.Components.DiagramManager.Interfaces.IModeDeclarationGroupTypeInDiagramBasics  modeDeclarationGroupType )
		{
			// The interface argument is first cast down to
			// ModeDeclarationGroupTypeInDiagramWrapper, whose implicit conversion then gives the
			// entity type. An argument of any other implementing class makes this cast throw
			// InvalidCastException.
			return (ModeDeclarationGroupPartInDiagramWrapper) WrappedEntity.TypeElement.AddNewModeDeclarationGroupPartInstance( (ModeDeclarationGroupTypeInDiagramWrapper)modeDeclarationGroupType );
		}

		//--------------------------------
		/// <summary>
		/// Checks <see cref="AddNewModeDeclarationGroup" />.
		/// </summary>
		/// <returns>The check result.</returns>
		public torneTec.SystemDesk.Components.DiagramManager.Interfaces.DiagramCheckResult CheckAddNewModeDeclarationGroup()
		{
			// Mirrors the parameterless Add by checking on the same TypeElement, so the check and
			// the action look at the same target.
			return (ElementCheckResultWrapper) WrappedEntity.TypeElement.CheckAddNewModeDeclarationGroupPart();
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
			return (ElementCheckResultWrapper) WrappedEntity.TypeElement.CheckAddNewModeDeclarationGroupPartInstance( (ModeDeclarationGroupTypeInDiagramWrapper) modeDeclarationGroupType );
		}
		#endregion
	}
}
