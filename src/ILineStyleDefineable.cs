#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which support different routing types.
	/// </summary>
	internal interface ILineStyleDefineable
	{
		/// <summary>
		/// Method for checking if the routing type is set to Avoid nodes.
		/// </summary>
		bool IsAvoidNodesRouting();

		/// <summary>
		/// Method for checking if the routing type is set to Custom.
		/// </summary>
		bool IsCustomRouting();

		/// <summary>
		/// Method for checking if the routing type is set to Direct.
		/// </summary>
		bool IsDirectRouting();

		/// <summary>
		/// Method for checking if the routing type is set to Orthogonal.
		/// </summary>
		bool IsOrthogonalRouting();

		/// <summary>
		/// Method for setting the routing type to Avoid nodes.
		/// </summary>
		void SetAvoidNodesRouting();

		/// <summary>
		/// Method for setting the routing type to Custom.
		/// </summary>
		void SetCustomRouting();

		/// <summary>
		/// Method for setting the routing type to Direct.
		/// </summary>
		void SetDirectRouting();

		/// <summary>
		/// Method for setting the routing type to Orthogonal.
		/// </summary>
		void SetOrthogonalRouting();
	}
}
