#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which supports the obsolete status state of a diagram element.
	/// </summary>
	internal interface IObsolete
	{
		/// <summary>
		/// Accesor for getting / setting the obsolete status state.
		/// Consolete: True,
		/// Not Consolete: False.
		/// </summary>
		bool IsObsolete { get; set; }
	}
}
