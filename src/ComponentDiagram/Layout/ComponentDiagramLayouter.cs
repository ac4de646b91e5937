/*
 * Sizes a software component box and places its ports, and their interface boxes, beside it. The
 * constructor wraps the single component view model in the base element list. For each component,
 * Layout widens the box to fit its text, moves IPPortPrototype and IPRPortPrototype ports to the
 * right and IRPortPrototype ports to the left, and stacks connected ports before unconnected ones.
 * It then grows the height to cover the lowest port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Layout;

internal class ComponentDiagramLayouter : AbstractSimpleLayouter
{
    private readonly ComponentDiagramModel componentDiagramModel;

private readonly PartManager partManager;

public ComponentDiagramLayouter(SwComponentTypeViewModel swComponentTypeViewModel, PartManager partManager, ComponentDiagramModel componentDiagramModel) : base(new List<DiagramBaseNodeViewModel> { swComponentTypeViewModel })
    {
        this.partManager = partManager;
        this.componentDiagramModel = componentDiagramModel;
    }

    public override bool CanLayout()
    {
        // Rejects a missing or empty element list, and any element that is not a component view
        // model.
        if (Elements != null && Elements.Count > 0)
        {
            return Elements.All(x => x is SwComponentTypeViewModel);
        }

        return false;
    }

  public override void Layout()
  {
    foreach (SwComponentTypeViewModel swComponentTypeViewModel in Elements.OfType<SwComponentTypeViewModel>())
    {
      // Connection layout stays suspended for this component while its size and ports change,
      // until the suspender is disposed at the end of the block.
      using (new ConnectionLayoutSuspender(swComponentTypeViewModel))
      {
        swComponentTypeViewModel.Width = DefaultLayoutFactory.GetDefaultSwComponentPrototypeWidth();
        swComponentTypeViewModel.Height = DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight();

        // The right and left sides keep separate vertical cursors. Each cursor starts 30 below the
        // box top and advances as ports are placed.
        int currentYRight = 30;
        int currentYLeft = 30;
        double widthOfLongestPortNameOnLeftSide = 0;
        double widthOfLongestPortNameOnRightSide = 0;

        // Ports from all four sides are gathered so that the loops below can reassign them to the
        // left or right side by prototype kind.
        var ports = swComponentTypeViewModel.PortPrototypesLeft.ToList();
        ports.AddRange(swComponentTypeViewModel.PortPrototypesRight);
        ports.AddRange(swComponentTypeViewModel.PortPrototypesTop);
        ports.AddRange(swComponentTypeViewModel.PortPrototypesBottom);

        var swComponentPrototypeNameWidth = swComponentTypeViewModel.Name.MeasureTextSize(
          swComponentTypeViewModel.FontFamily, swComponentTypeViewModel.FontStyle, FontWeights.ExtraBold,
          FontStretches.Normal, swComponentTypeViewModel.FontSize).Width +
                                            DefaultLayoutFactory.GetDefaultPortPrototypeWidth() * 2;

        if (swComponentTypeViewModel.PortPrototypesLeft.Any())
        {
          widthOfLongestPortNameOnLeftSide = swComponentTypeViewModel.PortPrototypesLeft.Max(x =>
            x.Name.MeasureTextSize(x.FontFamily, x.FontStyle, FontWeights.ExtraBold,
              FontStretches.Normal, x.FontSize).Width);
        }

        if (swComponentTypeViewModel.PortPrototypesRight.Any())
        {
          widthOfLongestPortNameOnRightSide = swComponentTypeViewModel.PortPrototypesRight.Max(x =>
            x.Name.MeasureTextSize(x.FontFamily, x.FontStyle, FontWeights.ExtraBold,
              FontStretches.Normal, x.FontSize).Width);
        }

        // The category is measured at a fixed size of 12, not at the component's font size.
        var swComponentPrototypeCategoryWidth = swComponentTypeViewModel.SoftwareComponentCategory
          .MeasureTextSize(swComponentTypeViewModel.FontFamily, swComponentTypeViewModel.FontStyle,
            FontWeights.ExtraBold,
            FontStretches.Normal, 12.0)
          .Width + DefaultLayoutFactory.GetDefaultPortPrototypeWidth() * 2;

        // Example with a port width of 20: a name 100 wide gives 140, and a category 80 wide gives
        // 120. Longest left and right port names of 40 and 60 add 2 × 60, so the width needed is
        // 140 + 50 + 120 = 310. The box never goes below the default width, and the cast drops any
        // fraction.
        double requiredWidth = Math.Max(swComponentPrototypeNameWidth, swComponentPrototypeCategoryWidth) + 50 +
                               Math.Max(widthOfLongestPortNameOnLeftSide, widthOfLongestPortNameOnRightSide) * 2;

        swComponentTypeViewModel.Width = Math.Max(DefaultLayoutFactory.GetDefaultSwComponentPrototypeWidth(),
          (int)requiredWidth);

        // Connected ports are placed in reverse of the gathered order, so the last gathered one
        // takes the top slot. They are spaced by port width plus 25.
        foreach (var port in ports.Where(x => x.PortInterfaceViewModel != null).Reverse())
        {
          if (port.PortPrototype is IPPortPrototype or IPRPortPrototype)
          {
            swComponentTypeViewModel.PushToRightSide(port, false);
            port.Position = currentYRight;

            if (port.PortInterfaceViewModel != null)
            {
              // The interface box is placed 75 beyond the box's right edge, level with the port,
              // and then collapsed.
              port.PortInterfaceViewModel.Location = new Point(swComponentTypeViewModel.Location.X + swComponentTypeViewModel.Width + 75,
                swComponentTypeViewModel.Location.Y + currentYRight);
              port.PortInterfaceViewModel.Collapse();
            }

            currentYRight += DefaultLayoutFactory.GetDefaultPortPrototypeWidth() + 25;
          }

          if (port.PortPrototype is IRPortPrototype)
          {
            swComponentTypeViewModel.PushToLeftSide(port, false);
            port.Position = currentYLeft;

            if (port.PortInterfaceViewModel != null)
            {
            // On the left, the interface's right edge sits 75 left of the box, which needs the
            // rendered node's actual width. When no node is found, its left edge is placed 75 left
            // instead.
            var otherNode = partManager.FindNodeForData(port.PortInterfaceViewModel, componentDiagramModel);

            if (otherNode != null)
            {
              var interfaceBoxWidth = partManager.FindNodeForData(port.PortInterfaceViewModel, componentDiagramModel).ActualWidth;
              port.PortInterfaceViewModel.Location = new Point(swComponentTypeViewModel.Location.X - interfaceBoxWidth - 75,
                swComponentTypeViewModel.Location.Y + currentYLeft);
            }
            else
            {
                port.PortInterfaceViewModel.Location = new Point(swComponentTypeViewModel.Location.X - 75,
                swComponentTypeViewModel.Location.Y + currentYLeft);
            }
              port.PortInterfaceViewModel.Collapse();
            }

            currentYLeft += DefaultLayoutFactory.GetDefaultPortPrototypeWidth() + 25;
          }
        }

        // Unconnected ports continue below the connected ones, spaced by port width plus 5. Ports
        // of none of the three checked kinds keep their side and position.
        foreach (var port in ports.Where(x => x.PortInterfaceViewModel == null))
        {
          if (port.PortPrototype is IPPortPrototype or IPRPortPrototype)
          {
            swComponentTypeViewModel.PushToRightSide(port, false);
            port.Position = currentYRight;
            currentYRight += DefaultLayoutFactory.GetDefaultPortPrototypeWidth() + 5;
          }

          if (port.PortPrototype is IRPortPrototype)
          {
            swComponentTypeViewModel.PushToLeftSide(port, false);
            port.Position = currentYLeft;
            currentYLeft += DefaultLayoutFactory.GetDefaultPortPrototypeWidth() + 5;
          }
        }

        // The cursors end one step past the last port, and the extra 30 adds a margin. For
        // example, three connected right ports of width 20 move the cursor 30 → 75 → 120 → 165, so
        // the height is at least 195.
        swComponentTypeViewModel.Height = Math.Max(DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight(), Math.Max(swComponentTypeViewModel.ComputeMinimumHeight(), Math.Max(currentYRight, currentYLeft) + 30));
      }
    }
  }
}
