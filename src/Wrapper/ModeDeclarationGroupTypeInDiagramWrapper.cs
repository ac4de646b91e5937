/*
 * Lets a mode declaration group type from the software-system model pass into diagram code as
 * IModeDeclarationGroupTypeInDiagramBasics and back. Two implicit conversions do this: one wraps
 * through ToWrapper and one unwraps through WrappedEntity.
 */
using comp = torneTec.SystemDesk.Components.DiagramManager;
using s = torneTec.SystemDesk.Entities.SoftwareSystems;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	public class ModeDeclarationGroupTypeInDiagramWrapper : BaseEntityWrapper<s::InterfaceElements.ModeDeclarationGroupType>, IModeDeclarationGroupTypeInDiagramBasics
	{
		#region Conversions
		//--------------------------------
		public static implicit operator ModeDeclarationGroupTypeInDiagramWrapper( s::InterfaceElements.ModeDeclarationGroupType entity )
		{
			// The result of ToWrapper is typed as this class.
			return ToWrapper<ModeDeclarationGroupTypeInDiagramWrapper>(entity);
		}

		//--------------------------------
		public static implicit operator s::InterfaceElements.ModeDeclarationGroupType( ModeDeclarationGroupTypeInDiagramWrapper wrapper )
		{
			// A null wrapper throws NullReferenceException here, because WrappedEntity is read
			// without a check.
			return wrapper.WrappedEntity;
		}
		#endregion
	}
}
