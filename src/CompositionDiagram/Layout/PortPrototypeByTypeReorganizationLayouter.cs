using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout
{
    /// <summary>
    /// A layouter to determine the left to right and the top to bottom
    /// positions of AssemblyPortPrototypeViewModels according their
    /// unique port types.
    /// </summary>
    internal class PortPrototypeByTypeReorganizationLayouter : AbstractSimpleLayouter
    {
        #region Constructor

        /// <summary>
        /// Standard constructor with a list of elements
        /// </summary>
        /// <param name="elements">A list of elements to layout</param>
        public PortPrototypeByTypeReorganizationLayouter(List<DiagramBaseNodeViewModel> elements)
            : base(elements)
        {

        }

        #endregion Constructor

        #region Methods
        /// <summary>
        /// Determines if the given list of elements can be layouted by
        /// this layouter.
        /// </summary>
        /// <returns>True if the list of elements can be layouted</returns>
        public override bool CanLayout()
        {
            if (Elements != null && Elements.Count > 0)
            {
                return Elements.All(x => x is SwComponentPrototypeViewModel);
            }
            return false;
        }

        /// <summary>
        /// Layout the list of elements by port type type on sides and by size.
        /// </summary>
        public override void Layout()
        {
            foreach (SwComponentPrototypeViewModel swcomponent in Elements.OfType<SwComponentPrototypeViewModel>())
            {

                // leftOffset advances along the right side and rightOffset along the left side.
                // Both start at 30 and step by the default port width plus 5.
                int leftOffset = 30;
                int rightOffset = 30;

                //arrange IR und P
                List<AssemblyPortPrototypeViewModel> lPorts = swcomponent.PortPrototypesLeft.ToList();
                // All four sides are copied into one list first, so the loop never enumerates a
                // side collection while ports are pushed between sides.
                lPorts.AddRange(swcomponent.PortPrototypesRight);
                lPorts.AddRange(swcomponent.PortPrototypesTop);
                lPorts.AddRange(swcomponent.PortPrototypesBottom);

                foreach (AssemblyPortPrototypeViewModel port in lPorts)
                {
                    // P and PR ports go to the right side and R ports to the left. Ports of any
                    // other kind keep their side and position.
                    if (port.PortPrototype is IPPortPrototype || port.PortPrototype is IPRPortPrototype)
                    {
                        swcomponent.PushToRightSide(port, false);
                        port.Position = leftOffset;
                        leftOffset += DefaultLayoutFactory.GetDefaultPortPrototypeWidth() + 5;
                    }

                    if (port.PortPrototype is IRPortPrototype)
                    {
                        swcomponent.PushToLeftSide(port, false);
                        port.Position = rightOffset;
                        rightOffset += DefaultLayoutFactory.GetDefaultPortPrototypeWidth() + 5;
                    }

                }
                // The height covers the longer side run plus a 30 margin, but is never below the
                // minimum or default height. For example, four right ports of default width w need
                // 30 + 4 * (w + 5) + 30. Width is not changed.
                int newHeight = Math.Max(Math.Max(swcomponent.ComputeMinimumHeight(),
                    DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight()), Math.Max(leftOffset, rightOffset) + 30);

                //new height required
                swcomponent.Height = Math.Max(swcomponent.Height, newHeight);

            }

        }
        #endregion Methods
    }
}
