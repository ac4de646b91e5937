#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring mthe z order.
	/// </summary>
	internal interface IRemoteZOrderConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for calling bring forward.
		/// </summary>
		void RemoteBringForwardExecution();

		/// <summary>
		/// Method for calling bring to top.
		/// </summary>
		void RemoteBringToTopExecution();

		/// <summary>
		/// Method for calling send back.
		/// </summary>
		void RemoteSendBackExecution();

		/// <summary>
		/// Method for calling send to bottom.
		/// </summary>
		void RemoteSendToBottomExecution();
	}
}
