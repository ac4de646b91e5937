/*
 * Resizes diagram elements inside undo/redo transactions and gives software components a minimum
 * size based on their content. The constructor keeps the owning ComponentDiagram, which DoActivate
 * uses to name and open a user transaction and a graphical undo/redo transaction around the base
 * activation.
 */
#region

using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

using Northwoods.GoXam;
using Northwoods.GoXam.Tool;

using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool
{
    /// <summary>
    ///   Used for the <see cref="ComponentDiagram" />.
    /// </summary>
    internal class ComponentDiagramResizingTool : ResizingTool
    {
        private readonly ComponentDiagram componentDiagram;

        public ComponentDiagramResizingTool(ComponentDiagram componentDiagram)
        {
            this.componentDiagram = componentDiagram;
        }

        protected override Size ComputeMinSize()
        {
            // A software component cannot shrink below the width and height its view model
            // computes; any other part uses the base minimum.
            if (Diagram.SelectedPart.Data is SwComponentTypeViewModel swComponentType)
            {
                return new Size(swComponentType.ComputeMinimumWidth(),
                                swComponentType.ComputeMinimumHeight());
            }

            return base.ComputeMinSize();
        }

        public override void DoActivate()
        {
            // The outer user transaction is named from a resource text and this diagram, and the
            // inner graphical transaction opens inside it; both are disposed in reverse order once
            // base.DoActivate returns.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                    Resource.ResizingDiagramElementTransaction, componentDiagram)))
            {
                using (var manager =
                    GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram))
                {
                    base.DoActivate();
                    return;
                }
            }
        }
    }
}
