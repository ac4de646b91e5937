/*
 * One checkable row of the connect-ports dialog, pairing a port prototype with the component
 * prototype it belongs to. The checked state starts false and is only stored here. Callers read
 * PortPrototype and SwComponentPrototype from the checked rows to act on them, and EditorName
 * builds the shown label from both short names.
 */
using System.ComponentModel;
using System.Text;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class ConnectPortPrototypesListItem : INotifyPropertyChanged
    {
        private readonly IPortPrototype portPrototype;
        private readonly ISwComponentPrototype swComponentPrototype;
        private bool valueToApply;

        public string EditorName
        {
            get
            {
                // The short names are read inside a read-type user transaction, which is disposed
                // when the label is returned.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("EditorName"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetShortNameTransaction), UserTransactionType.Read))
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // With no component prototype, or with a null component short name, the label
                    // is the port name alone. For example, component "Ctrl" and port "Speed" give
                    // "Ctrl/Speed", while no component gives "Speed".
                    if (swComponentPrototype?.ShortName.Value != null)
                    {
                        stringBuilder.Append(swComponentPrototype.ShortName.Value + "/");
                    }
                    stringBuilder.Append(portPrototype.ShortName.Value);
                    return stringBuilder.ToString();
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return valueToApply;
            }
            set
            {
                valueToApply = value;
                // Raised so the checkboxes follow the dialog's select all, unselect all and invert
                // actions.
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
            }
        }

        public IPortPrototype PortPrototype
        {
            get
            {
                return portPrototype;
            }
        }

        public ISwComponentPrototype SwComponentPrototype
        {
            get
            {
                return swComponentPrototype;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ConnectPortPrototypesListItem(IPortPrototype portPrototype, ISwComponentPrototype swComponentPrototype)
        {
            this.portPrototype = portPrototype;
            this.swComponentPrototype = swComponentPrototype;
        }
    }
}
