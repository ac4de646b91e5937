using System;

using System.ComponentModel;

using System.Windows;
using System.Windows.Media;

using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// ViewModel for a data element which is connected with a port of a
    /// component.
    /// </summary>
    internal class PortInterfaceElementViewModel : INotifyPropertyChanged,
                                                   IDomainModelEntitySupportable
    {
        #region Private Fields

        /// <summary>
        /// data element to display.
        /// </summary>
        private IIdentifiable portInterfaceElement;

        /// <summary>
        /// view model of the port the data element is connected with.
        /// </summary>
        private PortInterfaceViewModel portInterfaceViewModel;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of PortInterfaceElementViewModel class
        /// </summary>
        /// <param name="portInterfaceElement">represented data interface element</param>
        /// <param name="portInterfaceViewModel">view model of the port which the data element is connected with</param>
        public PortInterfaceElementViewModel(
            IIdentifiable portInterfaceElement,
            PortInterfaceViewModel portInterfaceViewModel)
        {
            this.portInterfaceElement = portInterfaceElement;
            this.portInterfaceViewModel = portInterfaceViewModel;

            this.RegisterEvents();
        }
        /// <summary>
        /// The font and colour getters only forward to the port view model. Its changes reach
        /// bindings only when UpdateLayout is called.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this.portInterfaceViewModel.FontFamily;
            }
        }

        /// <summary>
        /// Gets the font size.
        /// </summary>
        public float FontSize
        {
            get
            {
                return this.portInterfaceViewModel.FontSize;
            }
        }

        /// <summary>
        /// Gets the font style.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return this.portInterfaceViewModel.FontStyle;
            }
        }

        /// <summary>
        /// Gets the color of the title text.
        /// </summary>
        public SolidColorBrush ForegroundColor
        {
            get
            {
                return this.portInterfaceViewModel.ForegroundColor;
            }
        }

        /// <summary>
        /// Gets or sets the element name of the data interface element.
        /// </summary>
        public string Name
        {
            get
            {
                // The read runs inside a read-only transaction, so every get of Name opens and
                // closes one.
                using (UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("Name"),
                    Resource.GetShortNameTransaction,
                    UserTransactionType.ReadOnly))
                {
                    return this.portInterfaceElement.ShortName.Value;
                }
            }
            set
            {
                using (UserTransactionManager.CreateTransaction(
                        UserTransactionManagerExtensions.GenerateTransactionName("Name"),
                        Resource.RenameTransaction,
                        UserTransactionType.Write))
                {
                    // If the current short name is null, nothing is set and no notification or
                    // message is raised.
                    if (this.Name != null)
                    {
                        // True whenever the requested name differs from the current one under the
                        // current culture. It limits the non-unique warning to real renames.
                        bool invalidName =
                            !this.Name.Equals(
                                        value,
                                        StringComparison.CurrentCulture);

                        // TrySet runs before the uniqueness check, so CheckUniqueName sees the
                        // element already carrying the new name.
                        ElementCheckResult elementCheckResult =
                            this.portInterfaceElement.ShortName.TrySet(value);

                        bool uniqueName =
                            ElementNameHelper.CheckUniqueName(
                                this.portInterfaceElement.Owner,
                                this.portInterfaceElement);

                        if (elementCheckResult)
                        {
                            this.RaisePropertyChanged("Name", this.Name, value);
                        }
                        else
                        {
                            elementCheckResult.Message.Submit().Display();
                        }

                        // The uniqueness warning is shown in addition to any TrySet message. It is
                        // not shown when the name was set to its current value.
                        if (invalidName && !uniqueName)
                        {
                            DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets the bitmap of the data interface element.
        /// </summary>
        public Brush PortInterfaceElementIcon
        {
            get
            {
                // A new brush is created on each read, so two reads never return the same
                // instance.
                return new ImageBrush(this.portInterfaceElement.ActualWpfImage.Source);
            }
        }

        /// <summary>
        /// Gets SdId of the data interface element where SdIds of the hierarchy above are considered.
        /// </summary>
        public string SdId
        {
            get
            {
                // Joins the port prototype, port interface and element ids with "/". Ids "a", "b"
                // and "c" give "a/b/c".
                return this.portInterfaceViewModel.AssemblyPortPrototypeViewModel.SdId +
                                                        "/" +
                                                        this.portInterfaceViewModel.SdId +
                                                        "/" +
                                                        this.portInterfaceElement.SdId.ToString();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The occurence of a data element which was added to the data model
        /// or the notification that something in the surrounding model changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the data element.
        /// </summary>
        /// <returns>data element</returns>
        public IBaseElement GetEntity()
        {
            return this.portInterfaceElement;
        }

        /// <summary>
        /// Cleans up data.
        /// </summary>
        public void Cleanup()
        {
            // Unregister events of the data element.
            this.UnregisterEvents();
            // Events must be detached before the reference is cleared, because UnregisterEvents
            // needs the element. After Cleanup, the getters that dereference these fields throw.
            this.portInterfaceElement = null;
            this.portInterfaceViewModel = null;
        }

        /// <summary>
        /// Updates the display of the data element.
        /// </summary>
        public void UpdateLayout()
        {
            // The old value is passed as null because previous font settings are not kept here.
            // Listeners get the port view model's current values.
            this.RaisePropertyChanged("FontFamily", null, this.FontFamily);
            this.RaisePropertyChanged("FontSize", null, this.FontSize);
            this.RaisePropertyChanged("FontStyle", null, this.FontStyle);
            this.RaisePropertyChanged("ForegroundColor", null, this.ForegroundColor);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises notification events for changed properties.
        /// </summary>
        /// <param name="pname">the changed property</param>
        /// <param name="oldval">the old value of the property</param>
        /// <param name="newval">the new value of the property</param>
        protected void RaisePropertyChanged(string pname, object oldval, object newval)
        {
            // ModelChangedEventArgs is passed where PropertyChangedEventArgs is expected and also
            // carries the old and new values.
            ModelChangedEventArgs args = new ModelChangedEventArgs(pname, this, oldval, newval);

            // Notify observers about property change.
            this.PropertyChanged?.Invoke(this, args);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Handle deleted data element and update model of the surrounding port.
        /// </summary>
        /// <param name="sender">object which inited the event</param>
        /// <param name="e">event argument</param>
        private void PortInterfaceElementNotifyDeleted(object sender, EventArgs e)
        {
            // Deletion is handled by having the port view model rebuild its element list. This
            // handler does not detach itself.
            this.portInterfaceViewModel.UpdateInterfaceElements();
        }
        
        /// <summary>
        /// Registers events of the data element, which handles the update of its name.
        /// </summary>
        private void RegisterEvents()
        {
            // Unregistering first means a repeated call cannot attach the handlers twice. A null
            // element is tolerated and leaves nothing registered.
            this.UnregisterEvents();

            if (this.portInterfaceElement != null)
            {
                this.portInterfaceElement.ShortName.PropertyChanged += this.ShortNamePropertyChanged;
                this.portInterfaceElement.NotifyDeleted += this.PortInterfaceElementNotifyDeleted;
            }
        }
        /// <summary>
        /// Propagates name change from the data model to the ViewModel
        /// by raising the PropertyChanged event.
        /// </summary>
        /// <param name="sender">object which raised the event</param>
        /// <param name="e">event argument</param>
        private void ShortNamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes the model's current value back through the setter. The name comparison is
            // then false, so no uniqueness warning appears; on success this view model's Name
            // notification is raised for bindings.
            this.Name = this.portInterfaceElement.ShortName.Value;
        }

        /// <summary>
        /// Unregisters events for update of the data element.
        /// </summary>
        private void UnregisterEvents()
        {
            if (this.portInterfaceElement != null)
            {
                this.portInterfaceElement.ShortName.PropertyChanged -= this.ShortNamePropertyChanged;
                this.portInterfaceElement.NotifyDeleted -= this.PortInterfaceElementNotifyDeleted;
            }
        }
    }
    #endregion
}
