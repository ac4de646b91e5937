#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implmented by all instances which support opening a component diagram  / composition diagram.
	/// </summary>
	internal interface IPortPrototypeConnectable
	{
		/// <summary>
		/// Method to open a port prototype connection dialog.
		/// </summary>
		void OpenPortPrototypeConnectionEditor();
	}
}
