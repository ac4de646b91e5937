#nullable enable

using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interfaces must be implemnted by all instances which support port prototype creation.
	/// </summary>
	internal interface IPortPrototypeAddable
	{
		/// <summary>
		/// Adds a provide port (P-Port) prototype.
		/// </summary>
		IGraphicalPortPrototypeViewModel? AddPPortPrototype();

		/// <summary>
		/// Adds a provide port (P-Port) prototype.
		/// </summary>
		/// <param name="position">Desired position where the port prototype is to be created.</param>
		IGraphicalPortPrototypeViewModel? AddPPortPrototype(Point position);

		/// <summary>
		/// Adds a provide require port (PR-Port) prototype.
		/// </summary>
		IGraphicalPortPrototypeViewModel? AddPrPortPrototype();

		/// <summary>
		/// Adds a provide require port (PR-Port) prototype.
		/// </summary>
		/// <param name="position">Desired position where the port prototype is to be created.</param>
		IGraphicalPortPrototypeViewModel? AddPrPortPrototype(Point position);

		/// <summary>
		/// Adds a require port (R-Port) prototype.
		/// </summary>
		IGraphicalPortPrototypeViewModel? AddRPortPrototype();

		/// <summary>
		/// Adds a require port (R-Port) prototype.
		/// </summary>
		/// <param name="position">Desired position where the port prototype is to be created.</param>
		IGraphicalPortPrototypeViewModel? AddRPortPrototype(Point position);

		/// <summary>
		/// Is p-port prototype creation allowed.
		/// </summary>
		bool CanAddPPortPrototype();

		/// <summary>
		/// Is pr-port prototype creation allowed.
		/// </summary>
		bool CanAddPrPortPrototype();

		/// <summary>
		/// Is r-port prototype creation allowed.
		/// </summary>
		bool CanAddRPortPrototype();
	}
}
