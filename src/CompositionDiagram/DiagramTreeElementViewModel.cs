/*
 * Tree entry view model that pairs a display name and optional icon, passed to the base tree
 * element, with the hideable diagram element it stands for.
 */
using System.Windows.Media;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal class DiagramTreeElementViewModel : CustomTreeElementViewModel
    {
        private readonly IHideable diagramElement;

        public DiagramTreeElementViewModel(string displayName, IHideable diagramElement, ImageSource icon = null) : base(
            displayName, icon)
        {
            this.diagramElement = diagramElement;
        }

        #region internal properties

        /// <summary>
        /// Fixed at construction.
        /// </summary>
        public IHideable DiagramElement => diagramElement;

        #endregion
    }
}
