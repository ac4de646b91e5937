#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	///		This interface must be implemented by all instances which support the remove process.
	/// </summary>
	internal interface IRemoveable
	{
		/// <summary>
		/// Accesses the diagram.
		/// </summary>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for performing a remove.
		/// </summary>
		void Remove();
	}
}
