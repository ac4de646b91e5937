#nullable enable

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all objects which are supporting the delegation port prototype creation.
	/// </summary>
	internal interface IDelegationPortPrototypeAddable
	{
		/// <summary>
		///		Is delegation port prototype creation allowed.
		/// </summary>
		bool CanAddDelegationPortPrototype();

		/// <summary>
		/// 	A delegation port prototype is created and connected to this object.
		/// </summary>
		IPortPrototype? CreateDelegationPortPrototype();

		/// <summary>
		///		Determines whether ... supports AddDelegationPortPrototype.
		/// </summary>
		bool SupportsAddDelegationPortPrototype();
	}
}
