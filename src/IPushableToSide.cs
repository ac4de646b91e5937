#nullable enable

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which supports port positioning.
	/// </summary>
	internal interface IPushableToSide
	{
		/// <summary>
		/// Cross-references to the associated dsdesign diagram.
		/// </summary>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for checking if an element could pushed/repositiond to the bottom side.
		/// </summary>
		/// <returns>True if an element could pushed/repositiond to the bottom side; False otherwise.</returns>
		bool CanPushToBottomSide();

		/// <summary>
		/// Method for checking if an element could pushed/repositiond to the left side.
		/// </summary>
		/// <returns>True if an element could pushed/repositiond to the left side; False otherwise.</returns>
		bool CanPushToLeftSide();

		/// <summary>
		/// Method for checking if an element could pushed/repositiond to the right side.
		/// </summary>
		/// <returns>True if an element could pushed/repositiond to the right side; False otherwise.</returns>
		bool CanPushToRightSide();

		/// <summary>
		/// Method for checking if an element could pushed/repositiond to the top side.
		/// </summary>
		/// <returns>True if an element could pushed/repositiond to the top side; False otherwise.</returns>
		bool CanPushToTopSide();

		/// <summary>
		/// Method for pushing/repositioning an element to the bottom side.
		/// </summary>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToBottomSide(bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the bottom side at a specific position.
		/// </summary>
		/// <param name="position">A specific position</param>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToBottomSide(int position, bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the left side.
		/// </summary>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToLeftSide(bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the left side at a specific position.
		/// </summary>
		/// <param name="position">A specific position</param>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToLeftSide(int position, bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the right side.
		/// </summary>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToRightSide(bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the right side at a specific position.
		/// </summary>
		/// <param name="position">A specific position</param>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToRightSide(int position, bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the top side.
		/// </summary>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToTopSide(bool updatePortLayout = true);

		/// <summary>
		/// Method for pushing/repositioning an element to the top side at a specific position.
		/// </summary>
		/// <param name="position">A specific position</param>
		/// <param name="updatePortLayout">Updates the port layout if set to true; does not update the port layout if set to false.</param>
		void PushToTopSide(int position, bool updatePortLayout = true);
	}
}
