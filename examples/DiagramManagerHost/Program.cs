using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.DiagramManager;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Implementation;

namespace DiagramManagerHost
{
    /// <summary>
    /// Does what SystemDesk does for the DiagramManager plug-in: creates and starts the component, opens a project,
    /// tells the component about the project's events, and drives the diagram API that other components call.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var application = new Application();

            // The host creates every component, then starts them.
            var component = new DiagramManagerComponent();
            component.Create();
            component.PrepareToStart();

            // A project with a composition of one component and its diagram.
            var project = new Project("Example");
            ((ProjectManager)ProjectManagerComponentAccess.ProjectManager).ActiveProject = project;
            component.ProjectCreating("Example.sdp");
            var speed = new SenderReceiverInterface("SpeedIf");
            var sensorType = new ApplicationSwComponentType("SensorType");
            sensorType.Ports.Add(new PPortPrototype("Speed", speed));
            var composition = new CompositionSwComponentType("Vehicle");
            project.Elements.Add(composition);
            composition.Components.Add(new SwComponentPrototype("Sensor", sensorType));
            var diagram = composition.CompositionDiagrams.AddNew();
            component.ProjectCreated("Example.sdp");

            // Lifecycle, add, query, appearance, layout and export through the plug-in's provided port.
            var diagramManager = (DiagramManagerPart)DiagramManagerComponentAccess.DiagramManager;
            WaitFor(diagramManager.OpenGraphicalCompositionDiagram(diagram, null, false));
            var display = diagramManager.AddGraphicalElement<IApplicationSwComponentType>(diagram, diagram, "Display");
            diagramManager.AddGraphicalElement<IPPortPrototype>(diagram, diagram, "VehicleSpeed");
            foreach (var element in diagramManager.GetAtomicSoftwareComponents(diagram))
            {
                Console.WriteLine("{0} at {1}", element.Key.ShortName.Value, diagramManager.GetPosition(diagram, element.Value));
            }

            diagramManager.SetBackgroundColor(display.Value, 255, 230, 240, 255);
            diagramManager.SetShowGrid(diagram, true);
            WaitFor(diagramManager.AutoLayoutGraphicalDiagram(diagram));
            Console.WriteLine("Exported: {0}", diagramManager.ExportDiagram(diagram, "Vehicle.diagram", false));

            // The host saves and closes the project.
            component.ProjectSaving("Example.sdp");
            diagramManager.CloseDiagram(diagram);
            component.ProjectClosing("Example.sdp");
            component.ProjectClosed("Example.sdp");
            application.Shutdown();
        }

        /// <summary>
        /// Waits for a handle of the plug-in on the UI thread and lets the dispatcher run meanwhile: the diagram sets the
        /// handle when its layout has run, and the layout runs from the dispatcher.
        /// </summary>
        private static void WaitFor(ManualResetEventSlim handle)
        {
            while (!handle.IsSet)
            {
                var frame = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                Dispatcher.PushFrame(frame);
            }
        }
    }
}
