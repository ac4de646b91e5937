#nullable enable

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which supports adding port interfaces.
	/// </summary>
	internal interface IPortInterfaceAddable
	{
		/// <summary>
		/// Indicates whether the element has adaptive support. It is read-only, and implementers
		/// derive it from their own element.
		/// </summary>
		bool ElementContainsAdaptiveSupport { get; }

		/// <summary>
		/// Indicates whether the element has classic support. It is independent of the adaptive
		/// flag, so both or neither may be true.
		/// </summary>
		bool ElementContainsClassicSupport { get; }

		/// <summary>
		///		Adds a client server interface.
		/// </summary>
		IPortInterface? AddClientServerInterface();

		/// <summary>
		///		Adds the existing port interface.
		/// </summary>
		/// <param name="portInterface">The port interface.</param>
		void AddExistingPortInterface(IPortInterface portInterface);

		/// <summary>
		///		Adds a synchronized time base provider interface.
		/// </summary>
		IPortInterface? AddSynchronizedTimeBaseProviderInterface();

		/// <summary>
		///		Adds a synchronized time base consumer interface.
		/// </summary>
		IPortInterface? AddSynchronizedTimeBaseConsumerInterface();

		/// <summary>
		///		Adds a mode switch interface.
		/// </summary>
		IPortInterface? AddModeSwitchInterface();

		/// <summary>
		///		Adds a nv data interface.
		/// </summary>
		IPortInterface? AddNvDataInterface();

		/// <summary>
		///		Adds a parameter interface.
		/// </summary>
		IPortInterface? AddParameterInterface();

		/// <summary>
		///		Adds a sender receiver interface.
		/// </summary>
		IPortInterface? AddSenderReceiverInterface();

		/// <summary>
		///		Adds a trigger interface.
		/// </summary>
		IPortInterface? AddTriggerInterface();

		/// <summary>
		///		Adds a service interface.
		/// </summary>
		IPortInterface? AddServiceInterface();

		/// <summary>
		///		Adds a persistency file storage interface.
		/// </summary>
		IPortInterface? AddPersistencyFileStorageInterface();

		/// <summary>
		///		Adds a persistency key value storage interface.
		/// </summary>
		IPortInterface? AddPersistencyKeyValueStorageInterface();

		/// <summary>
		///		Determines whether this instance can add client server interface.
		/// </summary>
		bool CanAddClientServerInterface();

		/// <summary>
		///		Determines whether this instance can add synchronized time base provider interface.
		/// </summary>
		bool CanAddSynchronizedTimeBaseProviderInterface();

		/// <summary>
		///		Determines whether this instance can add synchronized time base consumer interface.
		/// </summary>
		bool CanAddSynchronizedTimeBaseConsumerInterface();

		/// <summary>
		///		Determines whether this instance can add persistency file storage interface.
		/// </summary>
		bool CanAddPersistencyFileStorageInterface();

		/// <summary>
		///		Determines whether this instance can add persistency key value storage interface.
		/// </summary>
		bool CanAddPersistencyKeyValueStorageInterface();

		/// <summary>
		///		Determines whether this instance can add existing port interface.
		/// </summary>
		/// <param name="portInterface">The port interface.</param>
		bool CanAddExistingPortInterface(IPortInterface portInterface);

		/// <summary>
		///		Determines whether this instance can add existing port interface.
		/// </summary>
		bool CanAddExistingPortInterface();

		/// <summary>
		///		Determines whether this instance can add mode switch interface.
		/// </summary>
		bool CanAddModeSwitchInterface();

		/// <summary>
		///		Determines whether this instance can add nv data interface.
		/// </summary>
		bool CanAddNvDataInterface();

		/// <summary>
		///		Determines whether this instance can add parameter interface.
		/// </summary>
		bool CanAddParameterInterface();

		/// <summary>
		///		Determines whether this instance can add sender receiver interface.
		/// </summary>
		bool CanAddSenderReceiverInterface();

		/// <summary>
		///		Determines whether this instance can add trigger interface.
		/// </summary>
		bool CanAddTriggerInterface();

		/// <summary>
		///		Determines whether this instance can add service interface.
		/// </summary>
		bool CanAddServiceInterface();

		/// <summary>
		///		Determines whether this instance can remove port interface.
		/// </summary>
		bool CanRemovePortInterface();

		/// <summary>
		///		Determines whether this instance has port interface.
		/// </summary>
		bool HasPortInterface();

		/// <summary>
		///		Removes the port interface.
		/// </summary>
		void RemovePortInterface();
	}
}
