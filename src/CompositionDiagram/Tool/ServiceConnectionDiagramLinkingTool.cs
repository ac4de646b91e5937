/*
 * Linking tool for service connection diagrams that adds one rule on top of the composition
 * diagram linking tool and supplies its own error tooltip. IsValidLink runs inside an
 * ExecuteAndIgnore user transaction and refuses links between two component prototypes that are
 * both application-layer and neither basic-layer; every other pair is decided by the base tool.
 */
using torneTec.SystemDesk.Core;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    internal class ServiceConnectionDiagramLinkingTool : CompositionDiagramLinkingTool
    {
        public ServiceConnectionDiagramLinkingTool(CompositionDiagram compositionDiagram) : base(compositionDiagram)
        {
        }

        protected override string StandardErrorMessage
        {
            get { return Properties.Resource.PortPrototypesNotCompatibleOrConnectionAlreadyExistsOrIsNotAllowedTooltip; }
        }

        public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(IsValidLink)),
                                                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.IsValidLinkTransaction),
                                                            Core.Enumerations.UserTransactionType.ExecuteAndIgnore))
            {
                // The layer rule applies only when both ends carry SwComponentPrototypeViewModel
                // data; an application-layer component linking to one that is also basic-layer
                // falls through to the base check.
                if (tonode.Data is SwComponentPrototypeViewModel to
                    && fromnode.Data is SwComponentPrototypeViewModel from)
                {
                    if (from.IsApplicationLayerSoftwareComponentType
                        && to.IsApplicationLayerSoftwareComponentType
                        && !from.IsBasicLayerSoftwareComponentType
                        && !to.IsBasicLayerSoftwareComponentType)
                    {
                        return false;
                    }
                }

                return base.IsValidLink(fromnode, fromport, tonode, toport);
            }
        }
    }
}
