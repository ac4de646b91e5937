using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.ComponentFoundation;
using IDiagramManager = torneTec.SystemDesk.ComponentFoundation.Legacy.IDiagramManager;
using torneTec.SystemDesk.Components;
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

namespace LegacyExample
{
    /// <summary>
    /// Plays the host of the older (WinForms / Go) DiagramManager: makes a project with a composition of two connected
    /// components and a third one in the way, starts the older component as the host does, opens the composition's
    /// diagram, routes its connector and shows the diagram window for a moment.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            // The project: a composition "Top" with a sender, a receiver and a component between them.
            var project = new Project("Example");
            var package = (ARPackage)project.RootAUTOSAR.Value;
            var top = package.Elements.Add(new CompositionSwComponentType("Top"));
            var sender = top.AddNewApplicationSwComponentType();
            var receiver = top.AddNewApplicationSwComponentType();
            var between = top.AddNewApplicationSwComponentType();
            sender.ShortName.Set("Sender");
            receiver.ShortName.Set("Receiver");
            between.ShortName.Set("InTheWay");
            var output = ((SwComponentType)sender.TypeTref.Value).Ports.AddNewPPortPrototype();
            var input = ((SwComponentType)receiver.TypeTref.Value).Ports.AddNewRPortPrototype();
            input.SetNewSenderReceiverInterface(output.SetNewSenderReceiverInterface());
            top.AddNewAssemblySwConnector(sender, output, receiver, input);

            // The host's services and the older component, started as the host starts its components.
            var barKeeper = new MenuBarKeeper();
            var component = new DiagramManagerComponent();
            component.RpGuiServices.Interface0 = new DialogManager();
            component.RpGuiServices.Interface1 = barKeeper;
            var projectManager = new ProjectManager(project);
            component.RpProjectServices.Interface0 = projectManager;
            component.RpBasicServices.Interface0 = new Preference();
            component.Start();
            var diagramManager = component.Parts.OfType<IDiagramManager>().Single();
            var part = (torneTec.SystemDesk.Components.DiagramManager.DiagramManagerPart)diagramManager;
            part.RpValidationServices.Interface0 = new ValidationManager();
            part.RpValidationServices.Interface1 = new ArView();
            part.RpPoolServices.Interface0 = new Pool(projectManager);
            Console.WriteLine("Started the older DiagramManager component; the host's menus now hold {0} items.", barKeeper.MenuItemsByName.Items.Count);

            // Open the composition's diagram and show the three components in it.
            var diagram = diagramManager.OpenCompositionDiagram(top);
            Place(diagramManager.AddGraphicalElement(diagram, sender).Value, 50, 100);
            Place(diagramManager.AddGraphicalElement(diagram, receiver).Value, 650, 100);
            Place(diagramManager.AddGraphicalElement(diagram, between).Value, 350, 60);
            var window = Application.OpenForms.Cast<Form>().Single(form => form.Text == diagram.Name.Value);
            var view = Find<GoView>(window);
            Console.WriteLine("Opened diagram '{0}' of composition '{1}' in window '{2}':", diagram.Name.Value, top.ShortName.Value, window.Text);

            // The connector goes straight through the component in the way; the edge routing command routes it around.
            var link = view.Document.OfType<GoLabeledLink>().Single().RealLink;
            view.Selection.Clear();
            Console.WriteLine("  connector before routing: {0}", string.Join(" ", link.CopyPointsArray().Select(Show)));
            barKeeper.GetGuiCommand("DiagramEdgeRoutingGuiCommand").CallPrimaryEventHandler(EventArgs.Empty);
            Console.WriteLine("  connector after routing:  {0}", string.Join(" ", link.CopyPointsArray().Select(Show)));
            foreach (GoObject element in view.Document.OfType<GoNode>())
            {
                Console.WriteLine("  {0} '{1}' at {2}", element.GetType().Name, element is GoNode node ? Name(node) : string.Empty, element.Bounds);
            }

            // Save: the diagram writes its layout into the diagram entity, as when the host saves the project.
            component.ProjectSaving("Example.sdp");
            Console.WriteLine("Saved: the diagram's layout XML has {0} elements.", diagram.DiagramXmlDocument.Value.DocumentElement.ChildNodes.Count);

            // Show the window for a moment, then close it.
            var timer = new Timer { Interval = 1500 };
            timer.Tick += (s, e) => { timer.Stop(); window.Close(); };
            timer.Start();
            Application.Run(window);
            Console.WriteLine("Closed the diagram window.");
            return 0;
        }

        private static void Place(object element, float x, float y) => ((GoObject)element).Position = new PointF(x, y);

        private static string Show(PointF p) => $"({p.X:0},{p.Y:0})";

        private static string Name(GoNode node) => string.Join(" ", node.OfType<GoText>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));

        private static T Find<T>(Control control) where T : Control =>
            control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
    }
}
