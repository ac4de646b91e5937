// Stand-in for Northwoods GoXam, not the real one: the base of the diagram's mouse and keyboard tools.
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Northwoods.GoXam.Tool
{
    /// <summary>
    /// A tool of a diagram. The diagram calls the Do... methods while the tool is current; <see cref="StopTool"/> makes the
    /// diagram's <see cref="Diagram.CurrentTool"/> empty again. There is no input handling of its own.
    /// </summary>
    public class DiagramTool : FrameworkElement
    {
        public Diagram Diagram { get; set; }

        public bool Active { get; set; }

        public string TransactionResult { get; set; }

        public virtual bool CanStart() => Diagram != null;

        public virtual void DoStart()
        {
        }

        public virtual void DoStop()
        {
        }

        public virtual void DoActivate()
        {
            Active = true;
        }

        public virtual void DoDeactivate()
        {
            Active = false;
        }

        public virtual void DoCancel()
        {
            StopTool();
        }

        public virtual void DoMouseMove()
        {
        }

        public virtual void DoMouseUp()
        {
            StopTool();
        }

        public virtual void UpdateAdornments(Part part)
        {
        }

        /// <summary>Deactivates and stops the tool; when it is the diagram's current tool, the diagram has none afterwards.</summary>
        public void StopTool()
        {
            if (Diagram != null && Diagram.CurrentTool == this)
            {
                Diagram.CurrentTool = null;
                return;
            }

            if (Active)
            {
                DoDeactivate();
            }

            DoStop();
        }

        /// <summary>The part at the point (its bounds contain the point), or null.</summary>
        protected virtual Part FindPartAt(Point p, bool selectable)
        {
            return Diagram?.Panel.FindElementAt(p, v => Part.FindAncestor<Part>(v), x => true, SearchLayers.Parts);
        }

        /// <summary>Selects the part at the last mouse point; with Control down, toggles it in the selection.</summary>
        protected virtual void StandardMouseSelect()
        {
            if (Diagram == null)
            {
                return;
            }

            Part part = FindPartAt(Diagram.LastMousePointInModel, true);
            if (!IsControlKeyDown())
            {
                Diagram.Select(part);
            }
            else if (part != null)
            {
                var parts = Diagram.SelectedParts.ToList();
                if (!parts.Remove(part))
                {
                    parts.Add(part);
                }

                Diagram.Select(parts);
            }
        }

        /// <summary>Whether the last mouse button press was a double click.</summary>
        public bool IsDoubleClick() => Diagram?.ClickCount > 1;

        public bool IsControlKeyDown() => (Keyboard.Modifiers & ModifierKeys.Control) != 0;

        public bool IsShiftKeyDown() => (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

        /// <summary>Raises the routed event on the diagram.</summary>
        public void RaiseEvent(RoutedEvent e, DiagramEventArgs args)
        {
            Diagram?.Raise(e, args);
        }
    }
}
