/*
 * For each software component prototype view model in the element list, recomputes its size from
 * its port counts and places the ports on each side at a fixed 19-unit pitch, keeping their
 * current relative order. Height comes from the busier of the left and right sides, and width from
 * the busier of top and bottom. Neither ever drops below the component's current size. Left and
 * right ports at or past a threshold, which depends on alignment and name height, are shifted down
 * by twice the measured name height. Sizes are computed first, positions are derived from them,
 * and Height and Width are assigned last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout
{
    /// <summary>
    /// A layouter to determine the left to right and the top to bottom
    /// positions of AssemblyPortPrototypeViewModels according their
    /// current layouting position.
    /// </summary>
    internal class PortPrototypeDistanceRearrangementLayouter : AbstractSimpleLayouter
    {
        #region Constructor
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="elements">A list of elements to layout</param>
        public PortPrototypeDistanceRearrangementLayouter(List<DiagramBaseNodeViewModel> elements)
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
            // A null or empty list cannot be laid out; otherwise every element must be a component
            // prototype view model.
            if (Elements != null && Elements.Count > 0)
            {
                return Elements.All(x => x is SwComponentPrototypeViewModel);
            }
            return false;
        }


        /// <summary>
        /// Layout the list of elements according to names and sizes of SwComponentPrototypeViewModels. 
        /// </summary>
        public override void Layout()
        {
            foreach (SwComponentPrototypeViewModel swcomponent in Elements.OfType<SwComponentPrototypeViewModel>())
            {
                int yPositionY = 0;
                Size textSize = swcomponent.Name.MeasureTextSize(swcomponent.FontFamily, swcomponent.FontStyle,
                  FontWeights.ExtraBold, FontStretches.Normal, swcomponent.FontSize);
                // The cast truncates the measured height before it is doubled, so a text height of
                // 16.6 gives 32.
                int heightOffset = (int)textSize.Height * 2;
                // 19 per port on the busier side plus a margin of 60. With 5 right ports and 3
                // left ports this gives 155; the Math.Max below keeps a taller current Height
                // instead.
                int heightAssemblySwConnector = 19 * Math.Max(swcomponent.PortPrototypesLeft.Count,
                                     swcomponent.PortPrototypesRight.Count) + 60;

                int widthAssemblySwConnector = 19 * Math.Max(swcomponent.PortPrototypesTop.Count,
                              swcomponent.PortPrototypesBottom.Count) + 60;

                // adjust the sizes for the AssemblySwConnector according
                // to their current size
                heightAssemblySwConnector = Math.Max(swcomponent.Height, heightAssemblySwConnector);
                widthAssemblySwConnector = Math.Max(swcomponent.Width, widthAssemblySwConnector);

                // Top keeps the threshold at 0, and so does any alignment other than Top or
                // Center. In those cases every left and right port gets shifted by heightOffset.
                if (swcomponent.VerticalAlignment == VerticalAlignment.Top)
                {
                    yPositionY = 0;
                }
                else if (swcomponent.VerticalAlignment == VerticalAlignment.Center)
                {
                    // With a height of 155 and heightOffset 32, integer division gives 77 - 32 =
                    // 45.
                    yPositionY = heightAssemblySwConnector / 2 - heightOffset;
                }

                // Sorting by current Position preserves the existing order of the ports. OrderBy
                // is stable, so ports with equal positions keep their list order.
                AssemblyPortPrototypeViewModel[] _portsLeft = swcomponent.PortPrototypesLeft.OrderBy(x => x.Position).ToArray();
                AssemblyPortPrototypeViewModel[] _portsRight = swcomponent.PortPrototypesRight.OrderBy(x => x.Position).ToArray();
                AssemblyPortPrototypeViewModel[] _portsTop = swcomponent.PortPrototypesTop.OrderBy(x => x.Position).ToArray();
                AssemblyPortPrototypeViewModel[] _portsBottom = swcomponent.PortPrototypesBottom.OrderBy(x => x.Position).ToArray();



                for (int i = 0; i < _portsLeft.Length; i++)
                {
                    int offset = 0;
                    int portYPosition = 19 * i + 30;
                    // Continuing the example: i = 0 at 30 is below the threshold of 45 and stays
                    // at 30, while i = 1 at 49 moves to 81 and i = 2 at 68 moves to 100.
                    if (portYPosition >= yPositionY)
                    {
                        offset = heightOffset;
                    }
                    _portsLeft[i].Position = portYPosition + offset;
                }

                for (int i = 0; i < _portsRight.Length; i++)
                {
                    int offset = 0;
                    int portYPosition = 19 * i + 30;
                    if (portYPosition >= yPositionY)
                    {
                        offset = heightOffset;
                    }
                    _portsRight[i].Position = portYPosition + offset;
                }

                for (int i = 0; i < _portsTop.Length; i++)
                {
                    // Top ports are placed from the right end leftwards, so a width of 155 puts
                    // them at 95, 76 and 57.
                    _portsTop[i].Position = widthAssemblySwConnector - (19 * i + 60);
                }

                for (int i = 0; i < _portsBottom.Length; i++)
                {
                    _portsBottom[i].Position = 19 * i + 30;
                }

                swcomponent.Height = heightAssemblySwConnector;
                swcomponent.Width = widthAssemblySwConnector;
            }
        }
        #endregion Methods
    }
}
