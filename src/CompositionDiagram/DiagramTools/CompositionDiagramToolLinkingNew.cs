using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramTools
{
    /// <summary>
    /// The tool for creating new links that checks whether the link can be established before
    /// doing it.
    /// </summary>
    class CompositionDiagramToolLinkingNew : GoToolLinkingNew
    {
        internal CompositionDiagramToolLinkingNew(GoView view)
            : base(view)
        {
        }

        private CompositionDiagramView DiagramView
        {
            get { return this.View as CompositionDiagramView; }
        }

        /// <summary>
        /// DoMouseMove is inherited from GoToolLinkingNew and is called while the user is moving the mouse
        /// Here we check whether the port (other than the starting port) is compatible with the StartPort. If not the Cursor is set to
        /// Cursors.No else it is set to Cursors.Hand
        /// </summary>
        public override void DoMouseMove()
        {
            // use base method for any default behavior
            base.DoMouseMove();

            // Falls through to Cursors.No at the end whenever there is no composition diagram, no
            // input, or no port near the pointer.
            if (this.DiagramView != null && this.DiagramView.CompositionDiagram != null && LastInput != null)
            {
                DiagramBasePort mousePort = this.PickNearestPort(LastInput.DocPoint) as DiagramBasePort;
                DiagramBasePort originalStartPort = this.OriginalStartPort as DiagramBasePort;
                if (mousePort != null && originalStartPort != null)
                {

                    // An existing link between the same two ports is rejected before any
                    // kind-specific check.
                    foreach (IGoLink link in mousePort.Links)
                    {
                        if (originalStartPort.ContainsLink(link))
                        {
                            // Two ports can only be connected with one link. If one of the selected ports is
                            // already connected to the other port, we must not allow creating an additional link.
                            this.View.Cursor = Cursors.No;
                            return;
                        }
                    }

                    // The direction and interface checks apply only when both ports are assembly
                    // ports. Mixed and delegation pairs fall through to the branches below.
                    if ((mousePort.PortDirection == originalStartPort.PortDirection) && (mousePort is AssemblyPortInCompositionDiagram) && (originalStartPort is AssemblyPortInCompositionDiagram))
                    {
                        // In case the direction is the same we must not allow the link.
                        this.View.Cursor = Cursors.No;
                        return;
                    }
                    else if (!mousePort.HasCompatibleInterfaceWith(originalStartPort) && (mousePort is AssemblyPortInCompositionDiagram) && (originalStartPort is AssemblyPortInCompositionDiagram))
                    {
                        // for the assembly connector the ports have to be compatible
                        this.View.Cursor = Cursors.No;
                        return;
                    }
                    else
                    {
                        // The following cases should not throw an exception!                       
                        AssemblyPortInCompositionDiagram port1 = mousePort as AssemblyPortInCompositionDiagram;
                        AssemblyPortInCompositionDiagram port2 = originalStartPort as AssemblyPortInCompositionDiagram;
                        DelegationPortInCompositionDiagram delPort2 = originalStartPort as DelegationPortInCompositionDiagram;
                        DelegationPortInCompositionDiagram delPort1 = mousePort as DelegationPortInCompositionDiagram;

                        // Two delegation ports are never linked directly.
                        if (delPort2 != null && delPort1 != null)
                        {
                            this.View.Cursor = Cursors.No;
                            return;
                        }

                        // port->port connection
                        if (port1 != null && port2 != null)
                        {
							if (DiagramView.CheckAddNewAssemblyConnection(port1, port2))
                            {
                                this.View.Cursor = Cursors.Hand;
                            }
                            else
                            {
                                this.View.Cursor = Cursors.No;
                            }
                            return;
                        }

                        // delegation->port connection
                        if (delPort1 != null && port2 != null)
                        {
							// The assembly port is always passed first and the delegation port
							// second, whichever end the drag started from.
							if (DiagramView.CheckAddNewDelegationConnection(port2, delPort1))
                            {
                                this.View.Cursor = Cursors.Hand;
                            }
                            else
                            {
                                this.View.Cursor = Cursors.No;
                            }
                            return;
                        }

                        // port->delegation connection
                        if (delPort2 != null && port1 != null)
                        {
							if (DiagramView.CheckAddNewDelegationConnection(port1, delPort2))
                            {
                                this.View.Cursor = Cursors.Hand;
                            }
                            else
                            {
                                this.View.Cursor = Cursors.No;
                            }
                            return;
                        }

                        // something unknown connected
                        this.View.Cursor = Cursors.No;
                        return;
                    }
                }
            }
            this.View.Cursor = Cursors.No;            
        }

        /// <summary>
        /// Just create a new link between the two ports
        /// </summary>
        /// <param name="fromPort">source port</param>
        /// <param name="toPort">target port</param>
        public override void DoNewLink(IGoPort fromPort, IGoPort toPort)
        {
            this.View.CreateLink(fromPort, toPort);
            // A non-null TransactionResult makes the tool commit its transaction under this name.
            this.TransactionResult = "New Link";
        }
    }
}
