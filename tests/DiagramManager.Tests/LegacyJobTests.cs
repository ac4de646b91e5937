/*
 * Runs the older diagram component's user jobs from end to end on a LegacyHost. Each test builds a
 * fresh host whose composition holds Sender and Receiver joined by an assembly connector. It opens
 * the composition diagram with chosen nodes at chosen places, then drives the job as a user would:
 * through a GUI command, a context menu item, a form's controls or a dropped drag. Finally it
 * checks both the model and the Go document. The using block disposes the host, which closes open
 * forms and any pending dialog timer before the next test. Crosses, Near and Flatten are geometry
 * and tree helpers used by the assertions.
 */
extern alias legacy;

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using legacy::torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using legacy::torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using legacy::torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.ComponentFoundation.Legacy;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.CustomAttributes;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Components.BarKeeper;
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
                // The obstacle sits between Sender at x 50 and Receiver at x 650. The first assert
                // proves the unrouted link really crosses its box, so the later pass shows that
                // routing made the detour.
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 650, 100), (obstacle, 350, 60));
                var inTheWay = LegacyHost.NodeOf(view, obstacle).Figure.Bounds;
                var link = view.Doc.OfType<ConnectionInDiagramBasics>().Single().RealLink;
                Assert.True(Crosses(link.CopyPointsArray(), inTheWay));

                host.Invoke("DiagramEdgeRoutingGuiCommand");

                var route = link.CopyPointsArray();
                Assert.False(Crosses(route, inTheWay));
                // Either end of the route may lie at either port, so each port only has to be near
                // one of the two ends.
                var ends = new[] { route.First(), route.Last() };
                var ports = new[] { LegacyHost.NodeOf(view, host.Sender), LegacyHost.NodeOf(view, host.Receiver) }
                    .Select(node => node.Ports.OfType<DiagramBasePort>().Single().Bounds).ToArray();
                Assert.All(ports, port => Assert.Contains(ends, p => Near(p, port)));
                // Every segment must be horizontal or vertical, meaning consecutive points share
                // their X or their Y.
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

                // Only the composition's own ports are listed, in order of creation. OuterOut is
                // left out because the host connects it by delegation to SenderOut; OuterIn and
                // OuterSpare have no connector.
                unconnected.Checked = true;
                find.PerformClick();
                Assert.Equal(new[] { host.OuterIn, host.OuterSpare }, tree.Nodes.Cast<TreeNode>().Select(n => n.Tag));

                // Adding the required-interfaces filter keeps OuterIn, the R-port, and drops
                // OuterSpare, which is a P-port. The node text is the port's short name.
                required.Checked = true;
                find.PerformClick();
                Assert.Equal(new[] { host.OuterIn }, tree.Nodes.Cast<TreeNode>().Select(n => n.Tag));
                Assert.Equal(host.OuterIn.ShortName.Value, tree.Nodes[0].Text);
            }
        }

        [Fact]
        public void FindPortsSearchesACompositionWhoseDelegationConnectorLostItsOuterPort()
        {
            using (var host = new LegacyHost())
            {
                // Clearing the outer port reference leaves a delegation connector that names no
                // outer port. The search must still run, and OuterOut now counts as unconnected,
                // so all three composition ports are listed.
                host.Composition.Connectors.OfType<IDelegationSwConnector>().Single().OuterPortRef.Set(null);
                host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                host.Invoke("FindPortsGuiCommand");
                var form = LegacyHost.OpenForm<FindPortsForm>();
                LegacyHost.ControlOf<CheckBox>(form, "unconnectedPorts_checkBox").Checked = true;
                LegacyHost.ControlOf<Button>(form, "find_button").PerformClick();

                var tree = LegacyHost.ControlOf<TreeView>(form, "findPorts_treeView");
                Assert.Equal(new[] { host.OuterOut, host.OuterIn, host.OuterSpare }, tree.Nodes.Cast<TreeNode>().Select(n => n.Tag));
            }
        }

        [Fact]
        public void FindElementsWithoutDiagramListsTheComponentsNoDiagramShows()
        {
            using (var host = new LegacyHost())
            {
                // This component is added to the model but not passed to OpenCompositionDiagram,
                // so no diagram node shows it.
                var notShown = host.Composition.AddNewApplicationSwComponentType();
                host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                host.Invoke("FindElementsGuiCommand");
                var form = LegacyHost.OpenForm<FindElementsWithoutDiagramForm>();
                LegacyHost.ControlOf<CheckBox>(form, "atomicSWC_checkBox").Checked = true;
                LegacyHost.ControlOf<CheckBox>(form, "delegationPort_checkBox").Checked = false;
                LegacyHost.ControlOf<Button>(form, "find_button").PerformClick();

                var tree = LegacyHost.ControlOf<TreeView>(form, "elementsWithoutDiagram_treeView");
                // Results may be nested, so the tree is flattened, and nodes without a Tag are
                // dropped so that only model elements are compared.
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
                    // The form works on the selection's primary object. The fill colour is chosen
                    // through the text box's BackColor, and Apply has to carry it onto the node's
                    // figure.
                    form.SelectedElement = view.Selection.Primary;
                    form.Show();
                    LegacyHost.ControlOf<TextBox>(form, "fillColor_TextBox").BackColor = Color.Orange;
                    LegacyHost.ControlOf<Button>(form, "apply_Button").PerformClick();
                }

                // Colours are compared as ARGB values because a named Color such as Orange is not
                // Equal to a Color with the same value but no name.
                Assert.Equal(Color.Orange.ToArgb(), node.Figure.BrushColor.ToArgb());
                // Receiver was not selected, so its fill must stay as it was.
                Assert.NotEqual(Color.Orange.ToArgb(), LegacyHost.NodeOf(view, host.Receiver).Figure.BrushColor.ToArgb());
            }
        }

        [Fact]
        public void CancelInTheElementAppearanceFormTakesBackTheAppliedLabelPosition()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                var node = LegacyHost.NodeOf(view, host.Sender);
                var before = node.LabelAlignment;
                view.Selection.Select(node);

                using (var form = new ElementAppearanceForm())
                {
                    form.SelectedElement = view.Selection.Primary;
                    form.Show();
                    var labelPosition = LegacyHost.ControlOf<ComboBox>(form, "labelPosition_ComboBox");
                    // Index 3 or 4 is picked, whichever differs from the current one, so Apply
                    // always changes the alignment.
                    labelPosition.SelectedIndex = labelPosition.SelectedIndex == 3 ? 4 : 3;
                    LegacyHost.ControlOf<Button>(form, "apply_Button").PerformClick();
                    Assert.NotEqual(before, node.LabelAlignment);
                    // Cancel after Apply must bring back the alignment from before the form
                    // opened, not only discard edits that were never applied.
                    LegacyHost.ControlOf<Button>(form, "cancel_Button").PerformClick();
                }

                Assert.Equal(before, node.LabelAlignment);
            }
        }

        [Fact]
        public void ConvertingTheSelectedComponentsPutsThemIntoANewComposition()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 50, 100), (host.Receiver, 350, 100));
                // Selection.Add is used instead of Select so that both nodes end up selected.
                view.Selection.Add(LegacyHost.NodeOf(view, host.Sender));
                view.Selection.Add(LegacyHost.NodeOf(view, host.Receiver));

                host.Invoke("ConvertComponentsToCompositionGuiCommand");

                // Both components move into one new prototype, which becomes the outer
                // composition's only component. The assembly connector moves with them, and the
                // outer delegation connector now points into the nested prototype.
                var nested = Assert.Single(host.Composition.Components);
                var inner = Assert.IsAssignableFrom<ICompositionSwComponentType>(nested.TypeTref.Value);
                Assert.Equal(new[] { host.Sender, host.Receiver }, inner.Components);
                Assert.Contains(host.Assembly, inner.Connectors);
                var outerDelegation = host.Composition.Connectors.OfType<IDelegationSwConnector>().Single();
                Assert.Same(nested, outerDelegation.InnerPortIref.Value.ContextComponentRef.Value);
                // The outer view replaces the two nodes with a composition node, and a view of the
                // inner composition opens showing both nodes.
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
                // The single link belongs to the assembly connector.
                Assert.Single(view.Doc.OfType<ConnectionInDiagramBasics>());
                view.Selection.Select(LegacyHost.NodeOf(view, host.Receiver));

                // Deleting the selected node also deletes its model element, the assembly
                // connector and that connector's link. The unselected Sender stays in place.
                host.Invoke("EditDeleteGuiCommand");

                Assert.Null(LegacyHost.NodeOf(view, host.Receiver));
                Assert.NotNull(LegacyHost.NodeOf(view, host.Sender));
                Assert.DoesNotContain(host.Receiver, host.Composition.Components);
                Assert.DoesNotContain(host.Assembly, host.Composition.Connectors);
                Assert.Empty(view.Doc.OfType<ConnectionInDiagramBasics>());
            }
        }

        [Fact]
        public void SavedPositionsComeBackWhenTheDiagramIsOpenedAgain()
        {
            using (var host = new LegacyHost())
            {
                var third = host.Composition.AddNewApplicationSwComponentType();
                var view = host.OpenCompositionDiagram((host.Sender, 40, 40), (host.Receiver, 300, 40), (third, 500, 160));
                var placed = new[] { host.Sender, host.Receiver, third }.Select(p => LegacyHost.NodeOf(view, p).Position).ToArray();

                // Saving stores the node positions. The diagram is then reopened with no
                // placements, so every node must come back from the saved layout at the same
                // point.
                host.Component.ProjectSaving("Project.sdp");
                view.FindForm().Close();
                view = host.OpenCompositionDiagram();

                Assert.Equal(placed, new[] { host.Sender, host.Receiver, third }.Select(p => LegacyHost.NodeOf(view, p).Position));
            }
        }

        [Fact]
        public void SavingTheDiagramAsBitmapAndAsSvgWritesTheFilesTheUserNames()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 40, 40), (host.Receiver, 300, 60));
                view.Selection.Select(LegacyHost.NodeOf(view, host.Sender));
                // A fresh GUID file name in the temp folder avoids clashes with other files. The
                // SVG path differs only in its extension.
                var png = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
                var svg = Path.ChangeExtension(png, ".svg");

                // Each answer is armed just before its command. The command shows a modal save
                // dialog, and the timer has to fill in the name and press Save while that dialog
                // runs.
                LegacyHost.AnswerNextDialog(dialog => LegacyHost.SaveAs(dialog, png));
                host.Invoke("DiagramSaveDiagramAsBitmapGuiCommand");
                LegacyHost.AnswerNextDialog(dialog => LegacyHost.SaveAs(dialog, svg));
                host.Invoke("DiagramSaveDiagramAsSVGGuiCommand");

                // The file must start with the PNG signature bytes.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
                var root = XDocument.Load(svg).Root;
                // In the SVG, viewBox holds min-x, min-y, width and height. Its origin must be 20
                // 20, and its width must equal the width attribute.
                Assert.StartsWith("20 20 ", root.Attribute("viewBox").Value);
                Assert.Equal(root.Attribute("viewBox").Value.Split(' ')[2], root.Attribute("width").Value);
                File.Delete(png);
                File.Delete(svg);
            }
        }

        [Fact]
        public void TheAppearanceDialogOfTheBackgroundSetsGridAndZoomOfTheDiagram()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 40, 40));
                // The answer is armed before the click because the background's appearance dialog
                // is modal. The zoom field is in percent: 150 becomes a ZoomFactor of 1.5, and a
                // grid size of 20 becomes a 20 by 20 grid cell in the view.
                LegacyHost.AnswerNextDialog(dialog =>
                {
                    LegacyHost.ControlOf<CheckBox>(dialog, "showGrid_CheckBox").Checked = true;
                    LegacyHost.ControlOf<NumericUpDown>(dialog, "gridSize_NumericUpDown").Value = 20;
                    LegacyHost.ControlOf<NumericUpDown>(dialog, "zoomFactor_NumericUpDown").Value = 150;
                    LegacyHost.ControlOf<Button>(dialog, "ok_Button").PerformClick();
                });

                // Passing a null element makes the right-click land on the diagram's background.
                LegacyHost.ClickContextMenuItem(view, null, DiagramManagerResources.AppearanceMenuItemCaption);

                Assert.True(view.CompositionDiagram.ShowGrid.Value);
                Assert.Equal(20f, view.CompositionDiagram.GridSize.Value);
                Assert.Equal(1.5f, view.CompositionDiagram.ZoomFactor.Value);
                Assert.Equal(new SizeF(20, 20), view.GridCellSize);
            }
        }

        [Fact]
        public void TheHostsWindowsShowToolboxAndOverviewAndAKindDroppedFromTheToolboxIsAdded()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 40, 40));
                // The host's docking windows are keyed by caption. The overview must observe this
                // view, and the toolbox is a list box of element kinds.
                var windows = host.BarKeeper.Windows.Values.Cast<DockingWindow>().ToDictionary(w => w.Caption, w => w.Content);
                Assert.Same(view, Assert.IsAssignableFrom<GoOverview>(windows["Overview"]).Observed);
                var toolbox = Assert.IsType<ListBox>(windows["Toolbox"]);
                var kind = toolbox.Items.Cast<object>().Single(item => item.ToString() == "ApplicationSwComponentType");

                // The kind is dropped under the "CF_Toolbox" format at 400, 200 in view
                // coordinates. Drop converts that point to screen coordinates, as DragEventArgs
                // carries them.
                LegacyHost.Drop(view, new DataObject("CF_Toolbox", kind), new Point(400, 200));

                // Exactly one new component appears, and its node must cover the drop point.
                var added = Assert.Single(host.Composition.Components.Except(new[] { host.Sender, host.Receiver }));
                Assert.True(LegacyHost.NodeOf(view, added).Bounds.Contains(400, 200));
            }
        }

        [Fact]
        public void ZoomFitToWindowScalesTheWholeDiagramIntoTheWindow()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 40, 40), (host.Receiver, 1500, 900));
                // Sender is selected so the test shows that fitting uses the whole diagram, not
                // the selection.
                view.Selection.Select(LegacyHost.NodeOf(view, host.Sender));

                host.Invoke("ViewZoomFitToWindowGuiCommand");

                // Receiver at 1500, 900 makes the document larger than the window, so the scale
                // must fall below one. The scaled width must fill the window to within one unit
                // while the scaled height still fits, and the scale is written back to the
                // diagram's ZoomFactor.
                var bounds = view.ComputeDocumentBounds();
                Assert.InRange(view.DocScale, 0.25f, 0.99f);
                Assert.InRange(bounds.Width * view.DocScale, view.Width - 1, view.Width + 0.01f);
                Assert.InRange(bounds.Height * view.DocScale, 0, view.Height);
                Assert.Equal(view.DocScale, view.CompositionDiagram.ZoomFactor.Value);
            }
        }

        [Fact]
        public void RenameEditsTheNameInABoxThatDeleteEmptiesInsteadOfDeletingTheComponent()
        {
            using (var host = new LegacyHost())
            {
                var view = host.OpenCompositionDiagram((host.Sender, 40, 40));
                var node = LegacyHost.NodeOf(view, host.Sender);
                view.Selection.Select(node);
                LegacyHost.ClickContextMenuItem(view, node, CompositionDiagramResources.RenameCaption);
                // Rename opens a text box over the node, filled with the component's current short
                // name.
                var box = Assert.IsType<TextBox>(view.EditControl.FindControl(view));
                Assert.Equal(host.Sender.ShortName.Value, box.Text);

                // While the box is open, the delete command empties the box and leaves the
                // component in the model.
                host.Invoke("EditDeleteGuiCommand");
                Assert.Equal(string.Empty, box.Text);
                Assert.Contains(host.Sender, host.Composition.Components);

                box.Text = "Engine";
                // Ending the edit writes the text into the short name and removes the edit
                // control.
                view.DoEndEdit();
                Assert.Equal("Engine", host.Sender.ShortName.Value);
                Assert.Null(view.EditControl);
            }
        }

        /// <summary>
        /// Each segment becomes its bounding box grown by 0.5 on every side. Without that, a
        /// horizontal or vertical segment would have zero height or width and could not intersect
        /// anything. A route with fewer than two points never crosses.
        /// </summary>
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

        /// <summary>
        /// A route end counts as near if it lies within the port box grown by 12 on every side.
        /// </summary>
        private static bool Near(PointF point, RectangleF port) => RectangleF.Inflate(port, 12, 12).Contains(point);

        /// <summary>
        /// Walks every level depth-first, yielding each node before its children.
        /// </summary>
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

                // Both menu items must reach the host services that LegacyHost set on the part:
                // the validation manager records what was validated and the ARView records what
                // was located.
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
                // The diagram starts with its old layout only in the custom string attribute. With
                // MigrateProject set, opening the project must parse that layout into
                // DiagramXmlDocument and remove the attribute.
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

                // Converting puts Sender into a new composition prototype. The assembly
                // connector's provider end moves to that prototype's single new port, and an inner
                // delegation connector joins that port to SenderOut.
                host.Invoke("ConvertAtomicComponentToCompositionGuiCommand");

                var nested = host.Composition.Components.Single(p => p != host.Receiver);
                var inner = (ICompositionSwComponentType)nested.TypeTref.Value;
                Assert.Null(LegacyHost.NodeOf(view, host.Sender));
                // There are still two nodes, because the nested composition takes Sender's place
                // beside Receiver.
                Assert.Equal(2, view.Doc.GetDiagramElements<DiagramBaseNode>(view.Doc, false).Count());
                var newPort = Assert.Single(inner.Ports);
                Assert.Same(nested, host.Assembly.ProviderIref.Value.ContextComponentRef.Value);
                Assert.Same(newPort, host.Assembly.ProviderIref.Value.TargetPPortRef.Value);
                var delegation = inner.Connectors.OfType<IDelegationSwConnector>().Single(d => d.OuterPortRef.Value == newPort);
                Assert.Same(host.SenderOut, ((IPPortInCompositionInstanceRef)delegation.InnerPortIref.Value).TargetPPortRef.Value);
                // The existing link is kept, but it now starts at a port of the nested node.
                var link = view.Doc.OfType<ConnectionInDiagramBasics>().Single(c => c.Entity == host.Assembly);
                Assert.Same(LegacyHost.NodeOf(view, nested), ((GoObject)link.FromPort).Parent);
            }
        }

        [Fact]
        public void TheCompositionDiagramPreferencePageWritesTheRoutingSettingOnOk()
        {
            using (var host = new LegacyHost())
            {
                // The current value is kept so it can be flipped. Since settings persist past the
                // test, it is restored and saved in finally.
                var before = CompositionDiagramSettings.Default.ConnectionRouting_PlaceConnectionsTogether;
                var page = (CompositionDiagramPreferences)host.Preference.Controls.Single(c => c.Caption == "Composition Diagram").CreateControl();
                try
                {
                    page.Initialize();
                    var box = (CheckBox)page.Controls.Find("placeConnectionsTogether", true).Single();
                    // Initialize must load the check box from the stored setting.
                    Assert.Equal(before, box.Checked);

                    box.Checked = !before;
                    // Changing the box marks the preferences as modified at once. Ok writes the
                    // setting and clears that flag.
                    Assert.True(host.Preference.PreferencesModified);
                    page.Ok();

                    Assert.False(host.Preference.PreferencesModified);
                    Assert.Equal(!before, CompositionDiagramSettings.Default.ConnectionRouting_PlaceConnectionsTogether);
                }
                finally
                {
                    CompositionDiagramSettings.Default.ConnectionRouting_PlaceConnectionsTogether = before;
                    CompositionDiagramSettings.Default.Save();
                }
            }
        }

        [Fact]
        public void AnExistingDelegatedPortIsPlacedBesideItsInnerPort()
        {
            using (var host = new LegacyHost())
            {
                // Only Sender is shown, so SenderOut is the inner port. The delegation port's
                // distance from it, counting X and Y apart, must lie between 1 and 100: beside the
                // inner port, not on top of it.
                var view = host.OpenCompositionDiagram((host.Sender, 200, 100));
                IDiagramManager diagramManager = host.Part;
                var inner = view.Doc.GetDiagramElements<DiagramBasePort>(view.Doc, true).Single(p => p.Entity == host.SenderOut);

                var outer = (DelegationPortInCompositionDiagram)diagramManager.AddGraphicalElement(view.CompositionDiagram, host.OuterOut).Value;

                Assert.InRange(Math.Abs(outer.Position.X - inner.Position.X) + Math.Abs(outer.Position.Y - inner.Position.Y), 1f, 100f);
            }
        }
    }
}
