using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command that allows to handle BarItemLinks with the corresponding check state. When command is executed, the new 
    /// state of the BarItemLink will be returned.
    /// </summary>
    internal abstract class ShowHideBaseCommand : AbstractCleanableCommand
    {
        #region Members
        /// <summary>
        /// BarItem
        /// </summary>
        private BarItem barItem;

        /// <summary>
        /// The owning composition diagram
        /// </summary>
        protected CompositionDiagram compositionDiagram;
        #endregion
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideBaseCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        protected ShowHideBaseCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        {
            // The bar item stays reachable through BarItem. CleanUpInstances clears only the
            // diagram and keeps this reference.
            this.barItem = barItem;
            this.compositionDiagram = compositionDiagram;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the bar item.
        /// </summary>
        /// <value>The bar item.</value>
        public BarItem BarItem
        {
            get => barItem;

            set => barItem = value;
        }
        #endregion
        #region AbstractCommand
        /// <inheritdoc />
        public override bool CanExecute()
        {
            if (PauseCommand)
            {
                return false;
            }
            // This is the shared enabling rule for all show/hide commands: the diagram and its
            // window must be active. The result is stored in canExecute for subclasses.
            canExecute = compositionDiagram != null && compositionDiagram.IsActive && compositionDiagram?.Window != null && compositionDiagram.Window.IsActive;

            return canExecute;
        }
        #endregion
        #region AbstractCleanableCommand
        /// <inheritdoc />
        public override void CleanUpInstances()
        {
            // After cleanup, CanExecute always returns false because of the null check. Subclass
            // Execute methods, which have no guard, must not run then.
            compositionDiagram = null;
        }
        #endregion
    }
}
