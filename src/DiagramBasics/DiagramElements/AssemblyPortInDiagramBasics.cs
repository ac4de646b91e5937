/*
 * Provides shared behaviour for diagram ports backed by a port prototype, from which the
 * component-diagram port derives. After import the port is marked as not deletable, and its owning
 * node is reached through Parent. ShowConnections narrows the document's diagram connections to
 * the assembly and delegation connectors that touch this port, matching on SdId, and lists them in
 * a modal dialog.
 */
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Northwoods.Go;
using System;
using Diag = torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramBasicsResources;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    abstract class AssemblyPortInDiagramBasics : DiagramBasePort
    {
        protected AssemblyPortInDiagramBasics(IPortPrototype assemblyPort, DiagramBaseDocument diagramBaseDocument, PointF position, DiagramBaseNode component) : base(assemblyPort, diagramBaseDocument, position, component)
        {
        }
        protected AssemblyPortInDiagramBasics()
        {
        }

        /// <summary>
        /// Sealed so subclasses cannot change initialization; it only forwards to the base.
        /// </summary>
        protected sealed override void Init()
        {
            base.Init();
        }

        public override void InitAfterImport()
        {
            base.InitAfterImport();
            // Set after the base call, so this value is the one that remains once import handling
            // finishes.
            Deletable = false;
        }

        internal DiagramBaseNode ParentComponent
        {
            get
            {
                // Null when the parent is not a DiagramBaseNode.
                return Parent as DiagramBaseNode;
            }
        }

        internal void ShowConnections(DiagramBaseView baseView)
        {
            using (VisibleDialog dialog = new VisibleDialog(baseView))
            {
                dialog.Text = Diag.ShowPortConnectionsDialog;
                List<ConnectionInDiagramBasics> diagramConnections = DiagramBaseDocument.GetDiagramConnections().ToList();
                // An assembly connector matches when either its provider or its requester target
                // port has this port's SdId. A delegation connector matches on its inner or outer
                // port, and any other connector type is dropped.
                diagramConnections = diagramConnections.Where(t =>
                {
                    if (t.PortConnection is IAssemblySwConnector)
                    {
                        if (((IAssemblySwConnector)t.PortConnection).ProviderIref.Value.TargetPPortRef.Value.SdId.Equals(PortInDiagram.SdId))
                        {
                            return true;
                        }
                        if (((IAssemblySwConnector)t.PortConnection).RequesterIref.Value.TargetRPortRef.Value.SdId.Equals(PortInDiagram.SdId))
                        {
                            return true;
                        }
                    }
                    else if(t.PortConnection is IDelegationSwConnector)
                    {
                        if (((IDelegationSwConnector)t.PortConnection).InnerPortIref.Value.SdId.Equals(PortInDiagram.SdId) ||
                            ((IDelegationSwConnector)t.PortConnection).OuterPortRef.Value.SdId.Equals(PortInDiagram.SdId))
                        {
                            return true;
                        }
                    }
                    return false;
                }).ToList();
                dialog.SetPortConnections(diagramConnections);
                // Modal; the using block disposes the dialog once it closes.
                dialog.ShowDialog();
            }
        }
    }
}
