/*
 * Wraps a mode switch interface type as IModeSwitchInterfaceTypeInDiagramBasics. Naming behaviour
 * comes from BaseNamedEntityWrapper, and the implicit conversions shown here wrap and unwrap the
 * entity.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class ModeSwitchInterfaceTypeInDiagramWrapper : BaseNamedEntityWrapper<s::Interface.ModeSwitchInterfaceType>, IModeSwitchInterfaceTypeInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator ModeSwitchInterfaceTypeInDiagramWrapper( s::Interface.ModeSwitchInterfaceType entity )
		{
			// ToWrapper builds the wrapper for the entity, typed as this class.
			return ToWrapper<ModeSwitchInterfaceTypeInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::Interface.ModeSwitchInterfaceType( ModeSwitchInterfaceTypeInDiagramWrapper wrapper )
		{
			// A null wrapper throws NullReferenceException here.
			return wrapper.WrappedEntity;
		}
		#endregion
	}
}
