/*
 * Extends the GoXam diagram with a selection of port view models kept apart from its own part
 * selection. Any change to that collection raises PortSelectionChanged, so listeners hear about
 * port selection separately. When exactly one port is selected, its label can be put into text
 * editing by hit-testing the node layer under the input point. Cleanup detaches the collection
 * handler.
 */
namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using DevExpress.Xpf.Core.Native;


    using Northwoods.GoXam;
    using Northwoods.GoXam.Model;
    using Northwoods.GoXam.Tool;

    using MyGoXam = Northwoods.GoXam;

    /// <summary>
    /// A diagram with the ability to support port selection like
    /// rubber band selection for ports and children changed events
    /// for selected ports
    /// </summary>
    internal class PortSupportingDiagram : Diagram, ICleanup
    {
        private readonly ObservableCollection<IGraphicalAssemblyPortPrototypeViewModel> selectedPorts;

        public PortSupportingDiagram()
        {
            this.selectedPorts = new ObservableCollection<IGraphicalAssemblyPortPrototypeViewModel>();
            // Because of this subscription, every Add, Remove or Clear on SelectedPorts raises
            // PortSelectionChanged.
            this.selectedPorts.CollectionChanged += this.SelectedPortsCollectionChanged;
        }

        public ObservableCollection<IGraphicalAssemblyPortPrototypeViewModel> SelectedPorts => this.selectedPorts;

        /// <summary>
        /// When onlyUnregister is true, only the handler is detached and the selection is left as
        /// it is. Otherwise both selections are cleared while the handler is still attached, so
        /// listeners get one last notification.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            if (onlyUnregister)
            {
                this.selectedPorts.CollectionChanged -= this.SelectedPortsCollectionChanged;
                return;
            }

            this.ClearSelection();
            this.SelectedPorts.Clear();
            this.selectedPorts.CollectionChanged -= this.SelectedPortsCollectionChanged;
        }

        public event EventHandler PortSelectionChanged;

        public void ActivatePortEditMode(Point lastInputPosition)
        {
            // With zero or several selected ports, the current tool stays unchanged.
            if (this.SelectedPorts.Count == 1)
            {
                if (this.FindPortLabel(lastInputPosition) is TextBlock portLabelTextBlock)
                {
                    // Activate the edit mode
                    this.TextEditingTool.TextBlock = portLabelTextBlock;
                    this.CurrentTool = this.TextEditingTool;
                }
            }
        }

        /// <summary>
        /// The Clear below raises PortSelectionChanged once through the collection handler.
        /// </summary>
        public void ClearSelectedElements()
        {
            foreach (IGraphicalAssemblyPortPrototypeViewModel element in this.selectedPorts)
            {
                element.IsSelected = false;
            }

            this.selectedPorts.Clear();
        }

        /// <summary>
        /// Null entries are skipped. PortSelectionChanged is raised explicitly after Clear, in
        /// addition to the notification from the collection handler while it is attached.
        /// </summary>
        public void RemovePortSelection()
        {
            foreach (IGraphicalAssemblyPortPrototypeViewModel element in this.selectedPorts)
            {
                if (element != null)
                {
                    element.IsSelected = false;
                }
            }

            this.selectedPorts.Clear();
            this.OnPortSelectionChanged();
        }

        /// <summary>
        /// Tries to find the port label item under the last mouse position.
        /// </summary>
        /// <returns>Founded TextBlock control, null if no TextBlock control founded in last input position.</returns>
        private FrameworkElement FindPortLabel(Point lastInputPosition)
        {
            // Only the Nodes layer is searched, and the identity selector returns the hit Visual
            // itself.
            var e = this.Panel.FindElementAt<Visual>(
                lastInputPosition,
                x => x,
                null,
                SearchLayers.Nodes);

            if (e == null)
            {
                return null;
            }

            // Walks up to the enclosing Rectangle and looks for a TextBlock named portName under
            // that rectangle's parent. If any step is null or a non-TextBlock is found, the result
            // is null.
            var rectanglePortShape = Part.FindAncestor<Rectangle>(e);
            return rectanglePortShape?.Parent?.GetElementByName("portName") as TextBlock;
        }

        private void OnPortSelectionChanged()
        {
            this.PortSelectionChanged?.Invoke(this, new EventArgs());
        }

        private void SelectedPortsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPortSelectionChanged();
        }
    }
}
