extern alias legacy;

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using legacy::torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using legacy::torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using legacy::torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.CustomAttributes;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using Xunit;

namespace DiagramManager.Tests
{
    /// <summary>
    /// The jobs of the older (WinForms / Go) generation, run through its own code as the program joins it: the host
    /// starts the older component, opens a composition diagram and uses the host's GUI commands and the dialogs.
    /// </summary>
    [Collection("WinForms")]
    public class LegacyJobTests
    {
        [Fact]
        public void EdgeRoutingRoutesTheConnectorAroundAComponentInTheWay()
        {
            using (var host = new LegacyHost())
            {
                var obstacle = host.Composition.AddNewApplicationSwComponentType();
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 650, 100), (obstacle, 350, 60));
                var inTheWay = LegacyHost.NodeOf(view, obstacle).Figure.Bounds;
                var link = view.Doc.OfType<ConnectionInDiagramBasics>().Single().RealLink;
                Assert.True(Crosses(link.CopyPointsArray(), inTheWay));

                host.Invoke("DiagramEdgeRoutingGuiCommand");

                var route = link.CopyPointsArray();
                Assert.False(Crosses(route, inTheWay));
                var ends = new[] { route.First(), route.Last() };
                var ports = new[] { LegacyHost.NodeOf(view, host.Sender), LegacyHost.NodeOf(view, host.Receiver) }
                    .Select(node => node.Ports.OfType<DiagramBasePort>().Single().Bounds).ToArray();
                Assert.All(ports, port => Assert.Contains(ends, p => Near(p, port)));
                for (int i = 1; i < route.Length; i++)
                {
                    Assert.True(route[i].X == route[i - 1].X || route[i].Y == route[i - 1].Y);
                }
            }
        }

        [Fact]
        public void FindPortsListsTheUnconnectedPortsOfTheComposition()
        {
            using (var host = new LegacyHost())
            {
                host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                host.Invoke("FindPortsGuiCommand");
                var form = LegacyHost.OpenForm<FindPortsForm>();
                var tree = LegacyHost.ControlOf<TreeView>(form, "findPorts_treeView");
                var unconnected = LegacyHost.ControlOf<CheckBox>(form, "unconnectedPorts_checkBox");
                var required = LegacyHost.ControlOf<CheckBox>(form, "requiredInterfaces_checkBox");
                var find = LegacyHost.ControlOf<Button>(form, "find_button");

                unconnected.Checked = true;
                find.PerformClick();
                Assert.Equal(new[] { host.OuterIn, host.OuterSpare }, tree.Nodes.Cast<TreeNode>().Select(n => n.Tag));

                required.Checked = true;
                find.PerformClick();
                Assert.Equal(new[] { host.OuterIn }, tree.Nodes.Cast<TreeNode>().Select(n => n.Tag));
                Assert.Equal(host.OuterIn.ShortName.Value, tree.Nodes[0].Text);
            }
        }

        [Fact]
        public void FindElementsWithoutDiagramListsTheComponentsNoDiagramShows()
        {
            using (var host = new LegacyHost())
            {
                var notShown = host.Composition.AddNewApplicationSwComponentType();
                host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                host.Invoke("FindElementsGuiCommand");
                var form = LegacyHost.OpenForm<FindElementsWithoutDiagramForm>();
                LegacyHost.ControlOf<CheckBox>(form, "atomicSWC_checkBox").Checked = true;
                LegacyHost.ControlOf<CheckBox>(form, "delegationPort_checkBox").Checked = false;
                LegacyHost.ControlOf<Button>(form, "find_button").PerformClick();

                var tree = LegacyHost.ControlOf<TreeView>(form, "elementsWithoutDiagram_treeView");
                var listed = Flatten(tree.Nodes).Select(n => n.Tag).Where(tag => tag != null).ToList();
                Assert.Contains(notShown, listed);
                Assert.DoesNotContain(host.Sender, listed);
                Assert.DoesNotContain(host.Receiver, listed);
            }
        }

        [Fact]
        public void TheElementAppearanceFormFillsTheSelectedNodeWithTheChosenColour()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                var node = LegacyHost.NodeOf(view, host.Sender);
                view.Selection.Select(node);

                using (var form = new ElementAppearanceForm())
                {
                    form.SelectedElement = view.Selection.Primary;
                    form.Show();
                    LegacyHost.ControlOf<TextBox>(form, "fillColor_TextBox").BackColor = Color.Orange;
                    LegacyHost.ControlOf<Button>(form, "apply_Button").PerformClick();
                }

                Assert.Equal(Color.Orange.ToArgb(), node.Figure.BrushColor.ToArgb());
                Assert.NotEqual(Color.Orange.ToArgb(), LegacyHost.NodeOf(view, host.Receiver).Figure.BrushColor.ToArgb());
            }
        }

        [Fact]
        public void ConvertingTheSelectedComponentsPutsThemIntoANewComposition()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                view.Selection.Add(LegacyHost.NodeOf(view, host.Sender));
                view.Selection.Add(LegacyHost.NodeOf(view, host.Receiver));

                host.Invoke("ConvertComponentsToCompositionGuiCommand");

                var nested = Assert.Single(host.Composition.Components);
                var inner = Assert.IsAssignableFrom<ICompositionSwComponentType>(nested.TypeTref.Value);
                Assert.Equal(new[] { host.Sender, host.Receiver }, inner.Components);
                Assert.Contains(host.Assembly, inner.Connectors);
                var outerDelegation = host.Composition.Connectors.OfType<IDelegationSwConnector>().Single();
                Assert.Same(nested, outerDelegation.InnerPortIref.Value.ContextComponentRef.Value);
                Assert.Null(LegacyHost.NodeOf(view, host.Sender));
                Assert.IsType<CompositionInCompositionDiagram>(LegacyHost.NodeOf(view, nested));
                var innerView = host.Part.Views.OfType<CompositionDiagramView>().Single(v => v.CompositionSwComponentType == inner);
                Assert.NotNull(LegacyHost.NodeOf(innerView, host.Sender));
                Assert.NotNull(LegacyHost.NodeOf(innerView, host.Receiver));
            }
        }

        [Fact]
        public void TheDeleteCommandRemovesTheSelectedComponentFromDiagramAndComposition()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                Assert.Single(view.Doc.OfType<ConnectionInDiagramBasics>());
                view.Selection.Select(LegacyHost.NodeOf(view, host.Receiver));

                host.Invoke("EditDeleteGuiCommand");

                Assert.Null(LegacyHost.NodeOf(view, host.Receiver));
                Assert.NotNull(LegacyHost.NodeOf(view, host.Sender));
                Assert.DoesNotContain(host.Receiver, host.Composition.Components);
                Assert.DoesNotContain(host.Assembly, host.Composition.Connectors);
                Assert.Empty(view.Doc.OfType<ConnectionInDiagramBasics>());
            }
        }

        private static bool Crosses(PointF[] route, RectangleF rectangle)
        {
            for (int i = 1; i < route.Length; i++)
            {
                var segment = RectangleF.FromLTRB(Math.Min(route[i - 1].X, route[i].X), Math.Min(route[i - 1].Y, route[i].Y),
                    Math.Max(route[i - 1].X, route[i].X), Math.Max(route[i - 1].Y, route[i].Y));
                segment.Inflate(0.5f, 0.5f);
                if (segment.IntersectsWith(rectangle))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool Near(PointF point, RectangleF port) => RectangleF.Inflate(port, 12, 12).Contains(point);

        private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));

        [Fact]
        public void ValidationAndLocateOfASelectedComponentReachTheHost()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                var node = LegacyHost.NodeOf(view, host.Sender);
                view.Selection.Select(node);

                LegacyHost.ClickContextMenuItem(view, node, DiagramManagerResources.ValidationCaption);
                LegacyHost.ClickContextMenuItem(view, node, DiagramManagerResources.LocateCaption);

                Assert.Equal(new[] { host.Sender }, host.Validation.Validated);
                Assert.Same(host.Sender, host.ArView.Located);
            }
        }

        [Fact]
        public void OpeningAProjectToMigrateMovesTheOldLayoutIntoTheDiagram()
        {
            using (var host = new LegacyHost())
            {
                var diagram = (GraphicalCompositionDiagram)host.Composition.CompositionDiagrams.AddNew();
                diagram.AddCustomStringAttribute(new StringAttribute { Name = "SDMig_CompositionDiagram", StringAttributeValue = "<CompositionDiagram/>" });
                host.Project.MigrateProject = true;

                host.Component.ProjectOpened("Project.sdp");

                Assert.Equal("CompositionDiagram", diagram.DiagramXmlDocument.DocumentElement.Name);
                Assert.Empty(diagram.CustomStringAttributes);
            }
        }

        [Fact]
        public void ConvertingAnAtomicComponentReplacesItsNodeAndRoutesItsConnectorThroughTheNewComposition()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                view.Selection.Select(LegacyHost.NodeOf(view, host.Sender));

                host.Invoke("ConvertAtomicComponentToCompositionGuiCommand");

                var nested = host.Composition.Components.Single(p => p != host.Receiver);
                var inner = (ICompositionSwComponentType)nested.TypeTref.Value;
                Assert.Null(LegacyHost.NodeOf(view, host.Sender));
                Assert.Equal(2, view.Doc.GetDiagramElements<DiagramBaseNode>(view.Doc, false).Count());
                var newPort = Assert.Single(inner.Ports);
                Assert.Same(nested, host.Assembly.ProviderIref.Value.ContextComponentRef.Value);
                Assert.Same(newPort, host.Assembly.ProviderIref.Value.TargetPPortRef.Value);
                var delegation = inner.Connectors.OfType<IDelegationSwConnector>().Single(d => d.OuterPortRef.Value == newPort);
                Assert.Same(host.SenderOut, ((IPPortInCompositionInstanceRef)delegation.InnerPortIref.Value).TargetPPortRef.Value);
                var link = view.Doc.OfType<ConnectionInDiagramBasics>().Single(c => c.Entity == host.Assembly);
                Assert.Same(LegacyHost.NodeOf(view, nested), ((GoObject)link.FromPort).Parent);
            }
        }
    }
}
