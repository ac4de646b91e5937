#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances whoch allowed to show element of the associated port interface.
	/// </summary>
	internal interface IPortInterfaceShowable
	{
		/// <summary>
		/// Method for finding out if showing of port interface element is allowed.
		/// </summary>
		bool CanShowPortPrototypeInterface();

		/// <summary>
		/// Method for showing port interface element.
		/// </summary>
		void ShowPortPrototypeInterface();
	}
}
