#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the rename process.
	/// </summary>
	internal interface IRenameable
	{
		/// <summary>
		/// Performs the rename.
		/// </summary>
		void Rename();
	}
}
