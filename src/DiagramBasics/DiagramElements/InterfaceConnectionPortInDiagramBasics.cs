using System.Drawing;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// A port in a <see cref="InterfaceConnectionInDiagramBasics" />.
    /// </summary>
    internal class InterfaceConnectionPortInDiagramBasics : GoPort
    {
        /// <summary>
        /// Held until Init applies it as Position.
        /// </summary>
        private readonly PointF initialPosition;

        /// <summary>
        /// Called from factory method for creating the diagram base element.
        /// </summary>
        /// <param name="diagramBaseDocument">Diagram document.</param>
        /// <param name="position">Position of port.</param>
        /// <returns>The created instance of <see cref="InterfaceConnectionPortInDiagramBasics" />.</returns>
        internal static InterfaceConnectionPortInDiagramBasics CreateNew(DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            InterfaceConnectionPortInDiagramBasics connectionPort = new InterfaceConnectionPortInDiagramBasics(position);
            connectionPort.Init();
            return connectionPort;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InterfaceConnectionPortInDiagramBasics" />.
        /// </summary>
        /// <param name="position">Position of port.</param>
        private InterfaceConnectionPortInDiagramBasics(PointF position)
        {
            // Only stores the position. CreateNew calls Init afterwards.
            this.initialPosition = position;
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="InterfaceConnectionPortInDiagramBasics" />.
        /// </summary>
        private InterfaceConnectionPortInDiagramBasics()
        {
        }

        /// <summary>
        /// Initializes the new instance.
        /// </summary>
        private void Init()
        {
            //add InitalizeHelper - disables GoObject events
            using (new InitializeHelper(this))
            {
                AutoRescales = false;

                Copyable = false;
                Deletable = false;

                // The port cannot drag its node, and it cannot be moved, copied, deleted or
                // selected.
                DragsNode = false;
                // No style and zero size make the port an invisible point. With EndSegmentLength 0
                // the link ends exactly at it.
                Style = GoPortStyle.None;
                EndSegmentLength = 0;

                Size = new SizeF(0, 0);
                Selectable = false;
                Movable = false;
                // Set last, after Size is zero, so the port's position equals the given point.
                Position = initialPosition;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a port can link from.
        /// </summary>
        /// <returns>A value indicating whether a port can link from.</returns>
        public override bool CanLinkFrom()
        {
            // The port never reports itself as a link source.
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether a port can link to.
        /// </summary>
        /// <returns>A value indicating whether a port can link to.</returns>
        public override bool CanLinkTo()
        {
            // It never reports itself as a target either. InterfaceConnectionInDiagramBasics
            // attaches it by assigning ToPort.
            return false;
        }
    }
}
