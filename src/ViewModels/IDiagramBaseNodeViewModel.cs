namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    using DomainModel;
    using Northwoods.GoXam;
    using GraphicalPropertyDescriptors;
    using System.Drawing;

    /// <summary>
    /// Represents the interface for diagram node view models.
    /// </summary>
    internal interface IDiagramBaseNodeViewModel
        : IPrimarilyTextOwner, IZOrderable, IRemotePositionConfiguratable, IRemoteSizeConfiguratable, IRemoteZOrderConfiguratable, IObsolete
    {
        /// <summary>
        /// An instance of the type <see cref="AbstractDiagramModel"/> which belongs to the diagram base node.
        /// </summary>
        IAbstractDiagramModel AbstractDiagramModel { get; }

        /// <summary>
        /// Gets or sets the location of the <see cref="GraphObject"/>.
        /// </summary>
        System.Windows.Point Location { get; set; }

        /// <summary>
        /// Gets the width of the <see cref="GraphObject"/>.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets the height of the <see cref="GraphObject"/>.
        /// </summary>
        int Height { get; set; }
    }
}
