/*
 * Reroutes the orthogonally routed connectors of a composition diagram. Layout first has every
 * component prototype recompute its temporary assembly port indexes. It then walks the links whose
 * data is an SwConnectorViewModel with orthogonal routing and recomputes each route while the
 * route honours port prototype indexes, switching that flag off again afterwards. CanLayout and
 * the loop use the same orthogonal filter, so Layout does nothing when no such link exists.
 */
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using Northwoods.GoXam;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout
{
    internal class ConnectionLayouter : AbstractLayouter
    {
        private readonly IEnumerable<SwComponentPrototypeViewModel> swComponentPrototypeViewModels;
        private readonly IEnumerable<Northwoods.GoXam.Link> swConnectorViewModels;

        public ConnectionLayouter(IEnumerable<SwComponentPrototypeViewModel> swComponentPrototypeViewModels, IEnumerable<Northwoods.GoXam.Link> swConnectorViewModels)
        {
            this.swConnectorViewModels = swConnectorViewModels;
            this.swComponentPrototypeViewModels = swComponentPrototypeViewModels;
        }

        public override bool CanLayout()
        {
            // True when at least one link's data is an SwConnectorViewModel routed orthogonally;
            // links with other data yield null here and never match.
            return swConnectorViewModels.Any(x => (x.Data as SwConnectorViewModel)?.LinkRoutingKind == LinkRouting.Orthogonal);
        }

        public override void Layout()
        {
            if (CanLayout() == false)
            {
                return;
            }

            foreach (SwComponentPrototypeViewModel viewModel in swComponentPrototypeViewModels)
            {
                viewModel.RecomputeTemporaryAssemblyPortIndexes();
            }

            foreach (Northwoods.GoXam.Link link in swConnectorViewModels.Where(x => (x.Data as SwConnectorViewModel)?.LinkRoutingKind == LinkRouting.Orthogonal))
            {
                var modelRoute = link.Route as DiagramRoute;
                var data = link.Data;
                // Links whose route is not a DiagramRoute are skipped, since the port-index flag
                // lives on DiagramRoute.
                if (data is SwConnectorViewModel swModel && modelRoute != null)
                {
                    modelRoute.ConsiderPortPrototypeIndex = true;
                    swModel.SetOrthogonalRouting();
                    link.Route.ClearPoints();
                    link.Route.UpdatePoints();
                    swModel.Adjusting = LinkAdjusting.Stretch;
                    modelRoute.ConsiderPortPrototypeIndex = false;
                    // This callback reroutes with the port-index flag already off; it is handed to
                    // the route's correctness check rather than run here.
                    modelRoute.CheckCorrectnessAndRollback(() =>
                    {
                        modelRoute.ClearPoints();
                        modelRoute.UpdatePoints();
                        swModel.SetOrthogonalRouting();
                    });
                }
            }
        }
    }
}
