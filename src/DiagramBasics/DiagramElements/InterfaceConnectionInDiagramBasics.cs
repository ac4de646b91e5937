using System.Drawing;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// A connection in diagram.
    /// </summary>
    internal class InterfaceConnectionInDiagramBasics : GoLink
    {
        private readonly DiagramBasePort assemblyPort;
        private readonly InterfaceConnectionPortInDiagramBasics interfaceConnectionPort;

        /// <summary>
        /// Called from factory method for creating the diagram base element.
        /// </summary>
        /// <param name="diagramBaseDocument">Diagram document.</param>
        /// <param name="assemblyPort">Port in the assembly.</param>
        /// <param name="interfaceConnectionPort">Port in the node of the connection.</param>
        /// <returns>A new <see cref="InterfaceConnectionInDiagramBasics" />.</returns>
        internal static InterfaceConnectionInDiagramBasics CreateNew(
            DiagramBaseDocument diagramBaseDocument,
            DiagramBasePort assemblyPort,
            InterfaceConnectionPortInDiagramBasics interfaceConnectionPort)
        {
            InterfaceConnectionInDiagramBasics connectionInDiagram = new InterfaceConnectionInDiagramBasics(assemblyPort, interfaceConnectionPort);
            // Construction only stores the ports. Init must run before the link is used.
            connectionInDiagram.Init();

            return connectionInDiagram;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InterfaceConnectionInDiagramBasics" />.
        /// </summary>
        /// <param name="assemblyPort">Port in the assembly</param>
        /// <param name="interfaceConnectionPort">Port in the node of the connection.</param>
        private InterfaceConnectionInDiagramBasics(DiagramBasePort assemblyPort,
            InterfaceConnectionPortInDiagramBasics interfaceConnectionPort)
        {
            this.assemblyPort = assemblyPort;
            this.interfaceConnectionPort = interfaceConnectionPort;
        }

        /// <summary>
        /// Initializes the new instance.
        /// </summary>
        private void Init()
        {
            //add InitalizeHelper - disables GoObject events
            using (new InitializeHelper(this))
            {
                AdjustingStyle = GoLinkAdjustingStyle.Stretch;

                // The link is fixed: users cannot copy, delete, select or relink it, and
                // AutoRescales is off.
                Copyable = false;
                Deletable = false;
                Selectable = false;
                Relinkable = false;
                AutoRescales = false;

                // Width 2 with the shared interface connection colour and dash style, so all such
                // links look alike.
                Pen pen = new Pen(CommonDiagramConstants.InterfaceConnectionColor, 2);
                pen.DashStyle = CommonDiagramConstants.InterfaceConnectionDashStyle;
                Pen = pen;
            }

            // Ports are attached after the using block, so connecting them happens with events
            // enabled again.
            FromPort = assemblyPort;
            ToPort = interfaceConnectionPort;
        }
    }
}
