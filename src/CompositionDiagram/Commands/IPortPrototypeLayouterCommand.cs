namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using DevExpress.Xpf.Bars;
    using Layout;

    /// <summary>
    /// Defines methods which have to be supported by a <see cref="IPortPrototypeLayouterCommand"/>.
    /// </summary>
    internal interface IPortPrototypeLayouterCommand
    {
        /// <summary>
        /// Gets the <see cref="BarItem"/> which must implemented by the concrete class.
        /// </summary>
        BarItem BarItem { get; }

        /// <summary>
        /// Determines if the command can be executed.
        /// </summary>
        /// <returns>true, if it can be executed.</returns>
        bool CanExecute();

        /// <summary>
        /// Executes the command.
        /// </summary>
        void Execute();
    }
}
