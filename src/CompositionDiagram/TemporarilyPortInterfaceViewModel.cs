using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Represents the temporarily port interface of a <see cref="PortPrototype"/> of an <see cref="SwComponentPrototypeViewModel"/>.
    /// </summary>
    internal sealed class TemporarilyPortInterfaceViewModel : DiagramBaseNodeViewModel, ITemporarilyElement
    {
        #region fields

        private readonly string id;
        private readonly IPortInterface portInterface;
        private readonly ObservableCollection<TemporarilyPortInterfaceElementViewModel> portInterfaceElements;
        private readonly IGraphicalPortPrototypeViewModel portPrototypeViewModel;

        #endregion fields

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporarilyPortInterfaceViewModel"/> class.
        /// </summary>
        /// <param name="portInterface">The <see cref="IPortInterface"/> that is displayed as temporarilyPortInterface element."</param>
        /// <param name="portPrototypeViewModel">The <see cref="IGraphicalPortPrototypeViewModel"/> to which the temporarilyPortInterface belongs.</param>
        /// <param name="model">The <see cref="CompositionDiagramModel"/> to which the temporarilyPortInterface belongs.</param>
        public TemporarilyPortInterfaceViewModel(IPortInterface portInterface, IGraphicalPortPrototypeViewModel portPrototypeViewModel, IAbstractDiagramModel model)
            : base(model)
        {
            // A fresh GUID per instance, so SdId differs every time this view model is recreated
            // for the same interface.
            id = Guid.NewGuid().ToString();

            Category = "TemporarilyPortInterface";

            // Fixed initial size of 75 × 75. Height can be changed later through its setter.
            Width = 75;
            Height = 75;
            // Both fields must be assigned before UpdateInterfaceElements runs, because it returns
            // early when either is null.
            this.portInterface = portInterface;
            this.portPrototypeViewModel = portPrototypeViewModel;

            portInterfaceElements = new ObservableCollection<TemporarilyPortInterfaceElementViewModel>();
            UpdateInterfaceElements();
        }

        #endregion constructors

        /// <summary>
        /// Gets the <see cref="IGraphicalPortPrototypeViewModel"/> to which the connector attaches.
        /// </summary>
        public IGraphicalPortPrototypeViewModel PortPrototypeViewModel => portPrototypeViewModel;

        /// <summary>
        /// Gets the border color.
        /// </summary>
        public SolidColorBrush BorderColor => new SolidColorBrush(Settings.Default.AppearanceSwComponentBorderColor.FromHex());

        /// <summary>
        /// Gets the border thickness.
        /// </summary>
        public int BorderThickness => Settings.Default.AppearanceSwComponentBorderThickness;

        /// <summary>
        /// Gets the description for this temporarilyPortInterface.
        /// </summary>
        public string Description
        {
            get
            {
                // The description is read inside an atomic user transaction, like Name.
                using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(Description)),
                           GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction), UserTransactionType.Atomic))
                {
                    {
                        var tt = new StringBuilder();
                        // Yields two lines: the AUTOSAR path caption and path, then the interface
                        // type caption and element type.
                        tt.Append(Resource.APathCaption + PortInterface.AUTOSARPathName);
                        tt.Append(Environment.NewLine + Resource.InterfaceTypeCaption + PortInterface.ElementType);

                        return tt.ToString();
                    }
                }
            }
        }

        public bool IsTemporarilyElement => true;

        public override Visibility IsVisible { get; set; }

        /// <summary>
        /// Gets the icon of the port interface.
        /// </summary>
        public Brush PortInterfaceIcon => new ImageBrush(portInterface.ActualWpfImage.Source);

        /// <summary>
        /// Gets the fill color of the temporarilyPortInterface of an <see cref="SwComponentPrototypeViewModel"/>.
        /// </summary>
        public SolidColorBrush FillColor => new SolidColorBrush(Settings.Default.AppearancePortInterfaceBackgroundColor.FromHex());

        /// <summary>
        /// Gets the <see cref="System.Windows.Media.FontFamily"/> of this temporarilyPortInterface.
        /// </summary>
        public FontFamily FontFamily => new FontFamily(Settings.Default.AppearancePortInterfaceFontFamily);

        /// <summary>
        /// Gets the <see cref="float"/> of this temporarilyPortInterface.
        /// </summary>
        public float FontSize => Settings.Default.AppearancePortInterfaceFontSize;

        /// <summary>
        /// Gets the <see cref="SolidColorBrush"/> of this temporarilyPortInterface.
        /// </summary>
        public SolidColorBrush ForegroundColor => new SolidColorBrush(Settings.Default.AppearancePortInterfaceFontColor.FromHex());

        /// <summary>
        /// Gets the name of the <see cref="PortPrototype"/>.
        /// </summary>
        public string Name
        {
            get
            {
                using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(Name)),
                                                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetShortNameTransaction),
                                                            UserTransactionType.Atomic))
                {
                    {
                        return PortInterface.ShortName.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the port interface of the <see cref="PortPrototype"/>.
        /// </summary>
        public IPortInterface PortInterface => portInterface;

        /// <summary>
        /// Gets a collection of <see cref="TemporarilyPortInterfaceElementViewModel"/> of this temporarilyPortInterface.
        /// </summary>
        public ObservableCollection<TemporarilyPortInterfaceElementViewModel> PortInterfaceElements => portInterfaceElements;

        /// <summary>
        /// Gets the SdId of the temporarilyPortInterface of an <see cref="SwComponentPrototypeViewModel"/>.
        /// </summary>
        public string SdId => id;

        /// <summary>
        /// Gets or sets the height of the temporarilyPortInterface.
        /// </summary>
        public override int Height
        {
            get
            {
                return height;
            }

            set
            {
                // The change notification carries the old and new value. It is raised even when
                // the value is unchanged.
                var oldValue = height;
                height = value;
                RaisePropertyChanged(nameof(Height), oldValue, value);
            }
        }

        public override string GetPrimarilyText()
        {
            // The primary text is the interface short name, not the port name.
            return Name;
        }

        /// <summary>
        /// Updates the interface elements.
        /// </summary>
        public void UpdateInterfaceElements()
        {
            // With no interface, or no port prototype behind the view model, the element list
            // stays as it was (empty after construction).
            if (PortInterface is null)
                return;

            if (PortPrototypeViewModel?.PortPrototype is null)
                return;

            // Entries are appended and existing ones are kept. Each call adds one view model per
            // interface element, in the interface's own order.
            var interfaceElements = PortInterface.GetInterfaceElements().ToList();
            foreach (var element in interfaceElements)
            {
                var portInterfaceElementViewModel = new TemporarilyPortInterfaceElementViewModel(element, this);
                PortInterfaceElements.Add(portInterfaceElementViewModel);
            }
        }
    }
}
