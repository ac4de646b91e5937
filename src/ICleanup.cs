#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	Defines all methods which could be used during a cleanup process.
	/// </summary>
	internal interface ICleanup
	{
		/// <summary> Performs the tasks to cleanup expensive ressources.   </summary>
		/// <param name="onlyUnregister"> Only unregister the expensive ressources.</param>
		void Cleanup(bool onlyUnregister = false);
	}
}
