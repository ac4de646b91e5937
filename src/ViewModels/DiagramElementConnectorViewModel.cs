/*
 * Forms the base for diagram connector link data in GoXam: it stores the from and to node keys
 * with their ports, the owning model, visibility and opacity, and leaves the incompatibility
 * message, symbol visibility and dash pattern to derived types. Deletable, Selectable and
 * AreBothPortPrototypeEndpointsVisible have default answers that derived types can override.
 */
using System.Linq;
using Northwoods.GoXam.Model;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    internal abstract class DiagramElementConnectorViewModel : GraphLinksModelLinkData<string, string>
    {
        /// <summary>
        /// Not set in the constructor, so a connector starts at default(Visibility), which is
        /// Visible.
        /// </summary>
        private System.Windows.Visibility isVisible;
        private double opacity;

        #region constructors
        protected DiagramElementConnectorViewModel(string from, string fromport, string to, string toport, IAbstractDiagramModel model)
            : base(from, fromport, to, toport)
        {
            this.Model = model;
            // New connectors are fully opaque.
            this.opacity = 1.0;
        }

        #endregion

        #region public members
        public virtual bool Deletable
        {
            get { return false; }
        }

        public System.Windows.Visibility IsVisible
        {
            get
            {
                return isVisible;
            }

            // Notifies only on a real change and also raises IncompatibleSymbolVisibility, so
            // bindings on the derived symbol visibility re-read it whenever the link's visibility
            // changes.
            set
            {
                if (isVisible != value)
                {
                    isVisible = value;
                    RaisePropertyChanged("IsVisible", value, value);
                    RaisePropertyChanged("IncompatibleSymbolVisibility", value, value);
                }

            }
        }

        public IAbstractDiagramModel Model { get; }

        public double Opacity
        {
            get { return this.opacity; }
            set
            {
                double oldValue = this.opacity;
                this.opacity = value;
                this.RaisePropertyChanged("Opacity", oldValue, value);
            }
        }

        public abstract string IncompatibleErrorMessage { get; }
        public abstract System.Windows.Visibility IncompatibleSymbolVisibility { get; set; }
        public abstract DoubleCollection StrokeDashArray { get; }

        public virtual bool Selectable
        {
            get { return false; }
        }
        #endregion

        #region  public member
        /// <summary>
        /// By default both endpoints count as visible; derived connectors may answer otherwise.
        /// </summary>
        public virtual bool AreBothPortPrototypeEndpointsVisible()
        {
            return true;
        }
        #endregion
    }
}
