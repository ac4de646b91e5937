using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// The line of a connection in a diagram: orthogonal, drawn between the ports of the connection.
    /// </summary>
    internal class RealConnection : GoLink
    {
        /// <summary>
        /// Creates the line of a connection.
        /// </summary>
        /// <returns>The new line.</returns>
        internal static RealConnection CreateNew()
        {
            RealConnection realConnection = new RealConnection();
            realConnection.Orthogonal = true;
            realConnection.Selectable = false;
            realConnection.Relinkable = true;
            return realConnection;
        }

        /// <summary>
        /// Private so that every line comes from CreateNew: orthogonal routing, not selectable, and
        /// its ends can be relinked to other ports.
        /// </summary>
        private RealConnection()
        {
        }
    }
}
