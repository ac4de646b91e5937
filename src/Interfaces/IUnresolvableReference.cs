namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// Describes UI elements which are used to access the unresolved part of the model, e.g. local copied component types with
	/// a prototype outside but without one inside and similar problems.
	/// </summary>
	public interface IUnresolvableReference
	{
		/// <summary>
		/// This is read-only here; each implementer decides when a reference counts as unresolved.
		/// </summary>
		bool IsUnresolved { get; }
	}
}
