#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support adding of port interface elements.
	/// </summary>
	internal interface IPortInterfaceElementAddedable
	{
		/// <summary>
		/// 	Can this item added a new Data element.
		/// </summary>
		void AddDataElement();

		/// <summary>
		/// 	Can this item added a mode declaration group.
		/// </summary>
		void AddModeDeclarationGroup();

		/// <summary>
		/// 	Can this item added a nv data element.
		/// </summary>
		void AddNvData();

		/// <summary>
		/// 	Can this item adda new procedure.
		/// </summary>
		void AddOperation();

		/// <summary>
		/// 	Can this item added a new parameter.
		/// </summary>
		void AddParameter();

		/// <summary>
		/// 	Can this item added a new trigger.
		/// </summary>
		void AddTrigger();

		/// <summary>
		/// Check for AddDataElement. Each CanAdd member matches the Add method of the same name.
		/// </summary>
		bool CanAddDataElement();

		/// <summary>
		/// Check for AddModeDeclarationGroup. AddModeDeclarationGroupIsAllowed below is a separate
		/// check for the same element kind.
		/// </summary>
		bool CanAddModeDeclarationGroup();

		/// <summary>
		/// 	Depending of the PSM Syncbase provider and SyncBase consumer mode declaration group are for sure not allowed. There for I could add mode declaration group
		/// 	but normally this option should always disabled.
		/// </summary>
		bool AddModeDeclarationGroupIsAllowed();

		bool CanAddNvData();

		bool CanAddOperation();

		bool CanAddParameter();

		bool CanAddTrigger();

		/// <summary>
		/// Checks for method, field and event elements. They match AddMethod, AddField and AddEvent
		/// below.
		/// </summary>
		bool CanAddMethod();

		bool CanAddField();

		bool CanAddEvent();

		/// <summary>
		/// Adds a method element. Check CanAddMethod first.
		/// </summary>
		void AddMethod();

		/// <summary>
		/// Adds a field element. Check CanAddField first.
		/// </summary>
		void AddField();

		/// <summary>
		/// Adds an event element. Check CanAddEvent first.
		/// </summary>
		void AddEvent();
	}
}
