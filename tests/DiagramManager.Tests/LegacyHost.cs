extern alias legacy;

using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using legacy::torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using legacy::torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using Northwoods.Go;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.ComponentFoundation.Legacy;
using legacy::torneTec.SystemDesk.Components.DiagramManager;
using legacy::torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Components.ARView;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DialogManager;
using torneTec.SystemDesk.Components.Pool;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.Components.ProjectManager;
using torneTec.SystemDesk.Components.ValidationManager;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using OlderComponent = legacy::torneTec.SystemDesk.Components.DiagramManagerComponent;

namespace DiagramManager.Tests
{
    /// <summary>
    /// Plays the host for the older generation: a project with a composition of two connected components, the host
    /// services, and the older component started as the host starts it.
    /// </summary>
    internal sealed class LegacyHost : IDisposable
    {
        public LegacyHost()
        {
            Project = new Project("Project");
            Package = (ARPackage)Project.RootAUTOSAR.Value;
            Composition = Package.Elements.Add(new CompositionSwComponentType("Top"));
            Sender = Composition.AddNewApplicationSwComponentType();
            Receiver = Composition.AddNewApplicationSwComponentType();
            // Ports are added to the prototypes' types, not to the prototypes.
            SenderOut = ((SwComponentType)Sender.TypeTref.Value).Ports.AddNewPPortPrototype();
            ReceiverIn = ((SwComponentType)Receiver.TypeTref.Value).Ports.AddNewRPortPrototype();
            SenderOut.SetNewSenderReceiverInterface();
            // The receiver requires the very interface the sender provides, so the assembly
            // connector below joins matching ports.
            ReceiverIn.SetNewSenderReceiverInterface(((IPPortPrototype)SenderOut).ProvidedInterfaceTref.Value);
            Assembly = Composition.AddNewAssemblySwConnector(Sender, (IPPortPrototype)SenderOut, Receiver, (IRPortPrototype)ReceiverIn);
            // OuterOut is delegated to SenderOut, so it counts as connected. OuterIn
            // (client-server) and OuterSpare (no interface set) stay unconnected. The port-search
            // tests depend on exactly these three outer ports.
            OuterOut = Composition.AddPortPrototypeCopy(SenderOut);
            ICompositionSwComponentTypeExtension.AddNewDelegationConnection(Composition, OuterOut, SenderOut, Sender);
            OuterIn = Composition.Ports.AddNewRPortPrototype();
            OuterIn.SetNewClientServerInterface();
            OuterSpare = Composition.Ports.AddNewPPortPrototype();

            // GUI, project and basic services are given before Start. The part exists only after
            // Start, so its services are set afterwards.
            Component = new OlderComponent();
            Component.RpGuiServices.Interface0 = DialogManager;
            Component.RpGuiServices.Interface1 = BarKeeper;
            var projectManager = new ProjectManager(Project);
            Component.RpProjectServices.Interface0 = projectManager;
            Component.RpBasicServices.Interface0 = Preference;
            Component.Start();
            Part = Component.Parts.OfType<DiagramManagerPart>().Single();
            Part.RpValidationServices.Interface0 = Validation;
            Part.RpValidationServices.Interface1 = ArView;
            // The pool gets the same ProjectManager as the component, so both work on one project.
            Part.RpPoolServices.Interface0 = new Pool(projectManager);
        }

        public Project Project { get; }
        public ARPackage Package { get; }
        public CompositionSwComponentType Composition { get; }
        public ISwComponentPrototype Sender { get; }
        public ISwComponentPrototype Receiver { get; }
        public IPortPrototype SenderOut { get; }
        public IPortPrototype ReceiverIn { get; }
        public IAssemblySwConnector Assembly { get; }
        public IPortPrototype OuterOut { get; }
        public IPortPrototype OuterIn { get; }
        public IPortPrototype OuterSpare { get; }
        public MenuBarKeeper BarKeeper { get; } = new MenuBarKeeper();
        public DialogManager DialogManager { get; } = new DialogManager();
        public Preference Preference { get; } = new Preference();
        public ValidationManager Validation { get; } = new ValidationManager();
        public ArView ArView { get; } = new ArView();
        public OlderComponent Component { get; }
        public DiagramManagerPart Part { get; }

        /// <summary>
        /// Opens the composition's diagram through the diagram manager's interface, as the host does, and shows the given
        /// components in it at the given places.
        /// </summary>
        public CompositionDiagramView OpenCompositionDiagram(params (ISwComponentPrototype Prototype, float X, float Y)[] shown)
        {
            IDiagramManager diagramManager = Part;
            var diagram = diagramManager.OpenCompositionDiagram(Composition);
            foreach (var (prototype, x, y) in shown)
            {
                var node = (GoObject)diagramManager.AddGraphicalElement(diagram, prototype).Value;
                node.Position = new PointF(x, y);
            }

            // The view is taken from the part. It is updated once, after every node is placed, so
            // that what the tests read reflects the given positions.
            var view = Part.CompositionDiagramView;
            view.Doc.UpdateDiagram();
            return view;
        }

        /// <summary>The node that shows a component prototype in a view.</summary>
        public static DiagramBaseNode NodeOf(CompositionDiagramView view, ISwComponentPrototype prototype) =>
            view.Doc.GetDiagramElements<DiagramBaseNode>(view.Doc, false).SingleOrDefault(n => ((IPrototypeable)n).Prototype == prototype);

        /// <summary>Does what the host does when the user picks a menu item: calls the GUI command's handler.</summary>
        public void Invoke(string guiCommand) => BarKeeper.GetGuiCommand(guiCommand).CallPrimaryEventHandler(EventArgs.Empty);

        /// <summary>
        /// Does what the user does by right-clicking an element of a view (or, for none, its background) and picking an item
        /// of its context menu by caption.
        /// </summary>
        public static void ClickContextMenuItem(CompositionDiagramView view, GoObject element, string caption)
        {
            if (element != null)
            {
                element.OnContextClick(new GoInputEventArgs(), view);
            }
            else
            {
                view.OnContextClick(new GoInputEventArgs());
            }

            // The menu is read from the view's private contextMenuStrip field. The context click
            // above is what fills it, so that click must come first.
            var menu = (ContextMenuStrip)typeof(CompositionDiagramView).GetField("contextMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            // The null-conditional skips the write where the runtime has no such field. A
            // FieldAccessException is ignored so that the click can go ahead anyway.
            try
            {
                // Mono's Show leaves SourceControl unset where .NET sets it to the control the menu was shown on.
                typeof(ContextMenuStrip).GetField("source_control", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(menu, view);
            }
            catch (FieldAccessException)
            {
            }

            // Single throws unless exactly one top-level item has this caption. Submenus are not
            // searched.
            menu.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == caption).PerformClick();
        }

        /// <summary>The open form of a type, as the program showed it.</summary>
        public static T OpenForm<T>() where T : Form => Application.OpenForms.OfType<T>().Last();

        /// <summary>A control of a form, found by its name.</summary>
        public static T ControlOf<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>Drops data on a control at a point of it, as WinForms does when the user lets go of a drag there.</summary>
        public static void Drop(Control target, IDataObject data, Point at)
        {
            // DragEventArgs takes screen coordinates, so the control-relative point is converted
            // first, as WinForms does for a real drag.
            var screen = target.PointToScreen(at);
            var e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
            // The steps run in the order WinForms raises them. The protected On* methods are
            // reached by reflection. One args object goes through all three, so an effect set on
            // enter or over is seen by the drop.
            foreach (var step in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
            {
                typeof(Control).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
            }
        }

        /// <summary>The timer of an answer whose dialog has not come yet.</summary>
        private static Timer pendingAnswer;

        /// <summary>Plays the user in the next modal dialog the program shows: a timer acts while the dialog runs.</summary>
        public static void AnswerNextDialog(Action<Form> user)
        {
            // Forms open now are recorded so that the timer acts only on a modal form that
            // appeared after this call.
            var before = Application.OpenForms.Cast<Form>().ToList();
            // The 50 ms ticks are handled by the message loop that the modal dialog runs, so the
            // callback fires while ShowDialog still blocks the test. The timer is kept in
            // pendingAnswer so that Dispose can stop one whose dialog never came. Only the latest
            // timer is kept.
            var timer = pendingAnswer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !before.Contains(f));
                if (dialog != null)
                {
                    // The timer is disposed before the user acts, so it cannot fire again while
                    // those actions close this dialog or open another.
                    timer.Dispose();
                    user(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>Types a file name into a file dialog and presses its Save button.</summary>
        public static void SaveAs(Form fileDialog, string fileName)
        {
            // The file-name box is taken to be the only plain editable ComboBox, an exact type in
            // DropDown style. Single throws if there are none or several, and also if no button is
            // captioned exactly "Save".
            fileDialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = fileName;
            fileDialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
        }

        public void Dispose()
        {
            // An answer still waiting is stopped so that it cannot act on a dialog of a later
            // test. OpenForms is copied first because closing a form changes it.
            pendingAnswer?.Dispose();
            foreach (var form in Application.OpenForms.OfType<Form>().ToList())
            {
                form.Close();
            }
        }
    }
}
