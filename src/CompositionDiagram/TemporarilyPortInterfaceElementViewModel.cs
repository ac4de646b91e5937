using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Represents an <see cref="IPortInterface"/> element, like a <see cref="DataElementPrototype"/>, that belongs to a <see cref="TemporarilyPortInterfaceViewModel"/> and is displayed in the tooltip.
    /// </summary>
    internal class TemporarilyPortInterfaceElementViewModel : ITemporarilyElement
    {
        /// <summary>
        /// Each instance wraps one element returned by the parent's GetInterfaceElements.
        /// </summary>
        private readonly IIdentifiable portInterfaceElement;
        private readonly TemporarilyPortInterfaceViewModel temporarilyPortInterfaceViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporarilyPortInterfaceElementViewModel"/> class.
        /// </summary>
        /// <param name="portInterfaceElement">The <see cref="IIdentifiable"/> that will be shown in the tooltip.</param>
        /// <param name="temporarilyPortInterfaceViewModel">The <see cref="TemporarilyPortInterfaceViewModel"/> to which the element belongs.</param>
        public TemporarilyPortInterfaceElementViewModel(IIdentifiable portInterfaceElement, TemporarilyPortInterfaceViewModel temporarilyPortInterfaceViewModel)
        {
            this.portInterfaceElement = portInterfaceElement;
            this.temporarilyPortInterfaceViewModel = temporarilyPortInterfaceViewModel;
        }

        /// <summary>
        /// Gets the <see cref="FontFamily"/> of this element.
        /// </summary>
        public FontFamily FontFamily => temporarilyPortInterfaceViewModel.FontFamily;

        /// <summary>
        /// Gets the <see cref="FontSize"/> of this element.
        /// </summary>
        public float FontSize => temporarilyPortInterfaceViewModel.FontSize;

        /// <summary>
        /// Gets the <see cref="ForegroundColor"/> of this element.
        /// </summary>
        public SolidColorBrush ForegroundColor => temporarilyPortInterfaceViewModel.ForegroundColor;

        public bool IsTemporarilyElement => true;

        /// <summary>
        /// Gets the name of this element.
        /// </summary>
        public string Name
        {
            get
            {
                // The short name is read inside an atomic user transaction, the same way the
                // parent view model reads its own name.
                using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(Name)),
                                                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetShortNameTransaction),
                                                            UserTransactionType.Atomic))
                {
                    {
                        return portInterfaceElement.ShortName.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the icon of the <see cref="IPortInterface"/> element.
        /// </summary>
        public Brush PortInterfaceElementIcon => new ImageBrush(portInterfaceElement.ActualWpfImage.Source);

        /// <summary>
        /// Gets the sd id.
        /// </summary>
        public string SdId
        {
            get
            {
                // The ID is built from three parts: port prototype ID, then the parent's
                // per-instance ID, then the element ID. For example "P1/3f2a…/E7". The result is
                // unique per tooltip instance, not per model element.
                return temporarilyPortInterfaceViewModel.PortPrototypeViewModel.SdId + "/" +
                       temporarilyPortInterfaceViewModel.SdId + "/" + portInterfaceElement.SdId;
            }
        }
    }
}
