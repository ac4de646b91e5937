#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which supports expanding of diagram viewmodel.
	/// </summary>
	internal interface IExpandable
	{
		/// <summary>
		/// 	Accessor for diagram viewmodel expand state.
		/// 	Expanded:	True,
		/// 	Collapsed:	False.
		/// </summary>
		bool IsExpanded { get; set; }

		/// <summary>
		/// Perform a expand.
		/// </summary>
		void Expand();

		/// <summary>
		/// Perform a collapse;
		/// </summary>
		void Collapse();
	}
}
