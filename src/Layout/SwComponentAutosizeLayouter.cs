/*
 * Resizes software-component prototype nodes to fit their measured text. `CanLayout` accepts only
 * a non-empty element list made up entirely of `SwComponentPrototypeViewModel`. `Layout` measures
 * each node's name, categories and port labels with `MeasureTextSize`, derives a width and a
 * height, and writes one or both depending on `AutosizeLayoutMode`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Layout
{
    internal class SwComponentAutosizeLayouter : AbstractSimpleLayouter
    {
        private readonly AutosizeLayoutMode autosizeLayoutMode;


        public SwComponentAutosizeLayouter(List<DiagramBaseNodeViewModel> elements, AutosizeLayoutMode autosizeLayoutMode)
            : base(elements)
        {
            this.autosizeLayoutMode = autosizeLayoutMode;
        }


        public AutosizeLayoutMode AutosizeLayoutMode
        {
            get
            {
                return this.autosizeLayoutMode;
            }
        }


        public override bool CanLayout()
        {
            // A null or empty list, or any element of another type, returns false.
            if (this.Elements != null && this.Elements.Count > 0)
            {
                return this.Elements.All(x => x is SwComponentPrototypeViewModel);
            }

            return false;
        }


        /// <summary>
        /// `Layout` does not call `CanLayout` itself; `OfType` skips other element types, and null
        /// `Elements` would throw here.
        /// </summary>
        public override void Layout()
        {
            foreach (var node in this.Elements.OfType<SwComponentPrototypeViewModel>())
            {
                double maxLeftSideLength = 0;
                double maxRightSideLength = 0;
                double maxTopSideHeight = 0;
                double maxBottomSideHeight = 0;

                // Despite its name, this is the name's text width plus two default port widths.
                double topNameHeight = FontExtensionMethods.MeasureTextSize(node.Name, node.FontFamily, node.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, node.FontSize).Width + DefaultLayoutFactory.GetDefaultPortPrototypeWidth() * 2;
                // The name's text height plus the category's text height.
                double bottomAutosarCategoryHeight = FontExtensionMethods.MeasureTextSize(node.Name, node.FontFamily, node.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, node.FontSize).Height +
                                                     FontExtensionMethods.MeasureTextSize(node.Category, node.FontFamily, node.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, node.FontSize).Height;

                if (node.PortPrototypesLeft.Any())
                {
                    maxLeftSideLength = node.PortPrototypesLeft.Max(x => FontExtensionMethods.MeasureTextSize(x.Name, x.FontFamily, x.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, x.FontSize).Width);
                }

                if (node.PortPrototypesRight.Any())
                {
                    maxRightSideLength = node.PortPrototypesRight.Max(x => FontExtensionMethods.MeasureTextSize(x.Name, x.FontFamily, x.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, x.FontSize).Width);
                }

                if (node.PortPrototypesTop.Any())
                {
                    // For top and bottom ports the label width is used as the side's extent in
                    // height.
                    maxTopSideHeight = node.PortPrototypesTop.Max(x => FontExtensionMethods.MeasureTextSize(x.Name, x.FontFamily, x.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, x.FontSize).Width);
                }

                if (node.PortPrototypesBottom.Any())
                {
                    maxBottomSideHeight = node.PortPrototypesBottom.Max(x => FontExtensionMethods.MeasureTextSize(x.Name, x.FontFamily, x.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, x.FontSize).Width);
                }

                // Measured at a fixed 12.0 points, not at the node's font size.
                double topSoftwareComponentCategoryWidth = FontExtensionMethods.MeasureTextSize(node.SoftwareComponentCategory, node.FontFamily, node.FontStyle, System.Windows.FontWeights.ExtraBold, System.Windows.FontStretches.Normal, 12.0).Width + DefaultLayoutFactory.GetDefaultPortPrototypeWidth() * 2;

                // Width = wider of the two top texts + 50 + twice the wider side label, truncated
                // to int. Example: name 100 + 2×10 = 120, category 110, left 40, right 30 gives
                // 120 + 50 + 80 = 250. It is computed even when width is not applied.
                int width = (int)(Math.Max(topNameHeight, topSoftwareComponentCategoryWidth) + 50
                                    + Math.Max(maxLeftSideLength, maxRightSideLength) * 2);

                if ((this.AutosizeLayoutMode == AutosizeLayoutMode.Both) || (this.AutosizeLayoutMode == AutosizeLayoutMode.Height))
                {
                    if ((node.PortPrototypesLeft.Any()) || (node.PortPrototypesRight.Any()) || (node.PortPrototypesTop.Any()) || (node.PortPrototypesBottom.Any()))
                    {
                        // Height = largest of the computed minimum, the default height, and
                        // category text height plus twice the wider top/bottom label, then +20.
                        // Example: minimum 60, default 80, 30 + 2×40 = 110 gives 130.
                        node.Height = Math.Max(Math.Max(node.ComputeMinimumHeight(), DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight()), (int)(bottomAutosarCategoryHeight + Math.Max(maxTopSideHeight, maxBottomSideHeight) * 2)) + 20;
                    }
                    else
                    {
                        // A node with no ports gets exactly the default height, without the extra
                        // 20.
                        node.Height = DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight();
                    }
                }

                if ((this.AutosizeLayoutMode == AutosizeLayoutMode.Both) || (this.AutosizeLayoutMode == AutosizeLayoutMode.Width))
                {
                    // Width never drops below the default component width.
                    node.Width = Math.Max(DefaultLayoutFactory.GetDefaultSwComponentPrototypeWidth(), width);
                }
            }
        }
    }
}
