#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Provides access to a special kind of graphical port prototypes viewmodel.
	/// </summary>
	internal interface IGraphicalAssemlyPortPrototypeFindable
	{
		/// <summary>
		/// Method for obtaining the port prototype viewmodel with the given id.
		/// </summary>
		/// <param name="id">ID of the desired port prototype viewmodel</param>
		/// <returns>Port prototype viewmodel with the given id</returns>
		IGraphicalPortPrototypeViewModel? FindGraphicalAssemblyPortPrototypeViewModel(string id);
	}
}
