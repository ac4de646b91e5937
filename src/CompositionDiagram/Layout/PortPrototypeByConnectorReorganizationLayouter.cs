/*
 * Repositions the port prototypes of a set of diagram elements, but only when every element is a
 * software component prototype; a mixed list makes Layout do nothing.
 */
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout
{
    internal class PortPrototypeByConnectorReorganizationLayouter : AbstractLayouter
    {
        private readonly List<DiagramBaseNodeViewModel> elements;

        public PortPrototypeByConnectorReorganizationLayouter(List<DiagramBaseNodeViewModel> elements)
        {
            this.elements = elements;
        }

        public override bool CanLayout()
        {
            // All is true for an empty list, so Layout then runs with nothing to adjust.
            return elements.All(x => x is SwComponentPrototypeViewModel);
        }

        public override void Layout()
        {
            if (CanLayout())
            {
                // OfType matches every element here because CanLayout has already confirmed the
                // element types.
                foreach (SwComponentPrototypeViewModel swComponentPrototypeViewModel in elements.OfType<SwComponentPrototypeViewModel>())
                {
                    swComponentPrototypeViewModel.AdjustPortPrototypePosition(false);
                }
            }
        }
    }
}
