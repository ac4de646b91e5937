/*
 * Abstract base for delegation port elements, built on DiagramBasePort. Init is sealed and only
 * forwards to the base class. InitAfterImport runs the base step first and then makes the element
 * deletable. Linking is permitted in both directions without any condition. ShowConnections
 * gathers the document's connections, keeps the assembly and delegation connectors that touch this
 * port by SdId, and lists them in a modal dialog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// DiagramBaseDocument-Element für BaseEntity SWComponentCtsSubtypes.IDelegationPortPrototype
    /// </summary>
    internal abstract class DelegationPortInDiagramBasics : DiagramBasePort
    {
        /// <summary>
        /// Initialisierung eines Delegationsportelements über einen Entity-Parameter
        /// </summary>
        /// <param name="delegationPort"></param>
        /// <param name="baseDocument"></param>
        /// <param name="component"></param>
        /// <param name="position"></param>
        protected DelegationPortInDiagramBasics(IPortPrototype delegationPort, DiagramBaseDocument baseDocument, PointF position, DiagramBaseNode component)
            : base(delegationPort, baseDocument, position, component)
        {
        }

        /// <summary>
        /// Tools initialisieren sich nicht wie gewünscht ohne Nutzung eines expliziten Default Konstruktor.
        /// Die Initialisierung findet daher in der Parent-constructor mit einem null-Parameter statt.
        /// </summary>
        protected DelegationPortInDiagramBasics()
        {
        }

        /// <summary>
        /// Sealed so derived port classes cannot change initialisation; it adds nothing beyond the
        /// base call.
        /// </summary>
        protected sealed override void Init()
        {
            base.Init();
        }

        public override void InitAfterImport()
        {
            base.InitAfterImport();

            // Set after the base step, so this value replaces whatever the base InitAfterImport
            // assigned to Deletable.
            Deletable = true;
        }

        /// <summary>
        /// Funktion ob ausgehen von diesem Port ein Link-Objekt erstellt werden kann.
        /// </summary>
        /// <returns></returns>
        public override bool CanLinkFrom()
        {
            return CanLink();
        }

        /// <summary>
        /// Funktion ob eingehend zu diesem Port ein Link-Objekt erstellt werden kann.
        /// </summary>
        /// <returns></returns>
        public override bool CanLinkTo()
        {
            return CanLink();
        }

        /// <summary>
        /// Funktion ob ein Link-Objekt erstellt werden kann.
        /// </summary>
        /// <returns></returns>
        private bool CanLink()
        {
            // Returns true unconditionally, so at this level both CanLinkFrom and CanLinkTo allow
            // a link to be drawn.
            return true;
        }

        /// <summary>
        /// Funktion die alle IAssemblySwConnector bzw. IDelegationSwConnector anzeigt.
        /// </summary>
        /// <param name="baseView"></param>
        internal void ShowConnections(DiagramBaseView baseView)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (VisibleDialog dialog = new VisibleDialog(baseView))
            {
                dialog.Text = DiagramBasicsResources.ShowPortConnectionsDialog;

                // The connections are copied into a list, which the filter below then replaces.
                List<ConnectionInDiagramBasics> portConnection =
                    DiagramBaseDocument.GetDiagramConnections().ToList();

                portConnection = portConnection.Where(t =>
                                                      {
                                                          // An assembly connector matches when this port is
                                                          // its provider's target P-port or its requester's
                                                          // target R-port. Example: if the provider SdId
                                                          // equals PortInDiagram.SdId, the connector is kept
                                                          // without checking the requester.
                                                          if (t.PortConnection is IAssemblySwConnector)
                                                          {
                                                              Guid sdId =
                                                                  ((IAssemblySwConnector)t.PortConnection).ProviderIref.Value.
                                                                      TargetPPortRef.Value.SdId;
                                                              if (sdId.Equals(PortInDiagram.SdId))
                                                              {
                                                                  return true;
                                                              }
                                                              else
                                                              {
                                                                  // Reached only when the provider side did not match.
                                                                  sdId =
                                                                      ((IAssemblySwConnector)t.PortConnection).RequesterIref.
                                                                          Value.TargetRPortRef.Value.SdId;
                                                                  return sdId.Equals(PortInDiagram.SdId);
                                                              }
                                                          }

                                                          // A delegation connector matches on either its inner
                                                          // port or its outer port.
                                                          if (t.PortConnection is IDelegationSwConnector)
                                                          {
                                                              Guid sdId =
                                                                  ((IDelegationSwConnector)t.PortConnection).InnerPortIref.
                                                                      Value.SdId;
                                                              return sdId.Equals(PortInDiagram.SdId) ||
                                                                     ((IDelegationSwConnector)t.PortConnection).OuterPortRef.
                                                                     Value.SdId.Equals(PortInDiagram.SdId);
                                                          }

                                                          // Connections of any other type are left out of the
                                                          // list.
                                                          return false;
                                                      }).ToList();

                // The dialog receives only the filtered list, which is empty when nothing touches
                // this port.
                dialog.SetPortConnections(portConnection);
                // Modal: the method returns only after the user closes the dialog.
                dialog.ShowDialog();
            }
        }
    }
}
