using System;
using System.Linq;
using System.Windows;

using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.GuiFoundation.Navigation;

using ViewModels = torneTec.SystemDesk.Components.DiagramManager.ViewModels;


namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Saves information about an element position in a diagram
    /// </summary>
    internal class NavigationElement : INavigationElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationElement"/> class.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        /// <param name="element">The navigation element.</param>
        /// <param name="subElement">The navigation sub element.</param>
        /// <param name="position">The element position.</param>
        /// <param name="scale">The element scale.</param>
        /// <param name="diagramModel">The diagram model.</param>
        public NavigationElement(IGraphicalDiagram diagram, string element, string subElement, Point position, double scale, IAbstractDiagramModel diagramModel)
        {
            this.Scale = scale;
            this.Diagram = diagram;
            this.Element = element;
            this.Position = position;
            this.SubElement = subElement;
            this.DiagramModel = diagramModel;
        }

        /// <summary>
        /// Gets the the diagram.
        /// </summary>
        public IGraphicalDiagram Diagram { get; private set; }

        /// <summary>
        /// Gets the element.
        /// </summary>
        public string Element { get; private set; }

        /// <summary>
        /// Gets the element position.
        /// </summary>
        public Point Position { get; }

        /// <summary>
        /// Gets the scale.
        /// </summary>
        /// <value>The scale.</value>
        public double Scale { get; }

        /// <summary>
        /// Gets the sub element.
        /// </summary>
        public string SubElement { get; private set; }

        /// <summary>
        /// Gets the diagram model.
        /// </summary>
        public IAbstractDiagramModel DiagramModel { get; private set; }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>True if equal, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Position, Scale and DiagramModel are not compared, so two entries for the same
            // element and sub element in the same diagram are equal even at different positions or
            // scales. Diagram is compared by reference.
            return (obj is NavigationElement element) && (element.Element == this.Element) && (element.Diagram == this.Diagram) && (this.SubElement == element.SubElement);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clones this Instance.
        /// </summary>
        /// <returns>A clone of the current instance.</returns>
        public object Clone()
        {
            // The copy is shallow: the clone shares the Diagram and DiagramModel references.
            // Disposing either instance clears only its own fields.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Whether or not navigation to this navigation element is possible
        /// </summary>
        /// <returns>True if navigation possible, else false.</returns>
        public bool CanNavigate()
        {
            // Without a diagram model, or after Dispose, navigation is never possible.
            if (this.DiagramModel != null)
            {
                if (this.Element != null && this.SubElement == null)
                {
                    // The 'as' cast turns nodes that carry an SdId but are not
                    // DiagramBaseNodeViewModel into null, so those nodes count as not found here.
                    var viewModel = this.DiagramModel.NodesSource.OfType<IContainsSdId>().FirstOrDefault(x => x.SdId.Equals(this.Element)) as ViewModels.DiagramBaseNodeViewModel;
                    // This cast requires the model to be a GoXam model with these node and link
                    // view model types; any other model throws InvalidCastException. An element is
                    // reachable when it is either a node or a link.
                    var connectorViewModel = ((IAbstractGoXamDiagramModel<ViewModels.DiagramBaseNodeViewModel, ViewModels.DiagramElementConnectorViewModel>)this.DiagramModel).LinksSource.OfType<IContainsSdId>().FirstOrDefault(x => x.SdId.Equals(this.Element));
                    return viewModel != null || connectorViewModel != null;
                }
                else if (this.Element != null && this.SubElement != null)
                {
                    // With a sub element, only the owning node is looked up by key; the sub
                    // element itself is not checked.
                    if (this.DiagramModel.FindNodeByKey(this.Element) != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Position and Scale are get-only and keep their values. Only the references are
            // released.
            this.Diagram = null;
            this.Element = null;
            this.SubElement = null;
            this.DiagramModel = null;
        }
    }
}
