/*
 * Holds the rows shown by the connect-ports dialog in an observable collection that the dialog
 * binds to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class ConnectPortPrototypesViewModel
    {
        private readonly ObservableCollection<ConnectPortPrototypesListItem> elements;

        public ObservableCollection<ConnectPortPrototypesListItem> Elements
        {
            get
            {
                return elements;
            }
        }

        public ConnectPortPrototypesViewModel(IEnumerable<ConnectPortPrototypesListItem> elements)
        {
            // The source sequence is enumerated once into a new collection, so later changes to
            // the source do not reach the dialog; a null source throws here.
            this.elements = new ObservableCollection<ConnectPortPrototypesListItem>();
            foreach (ConnectPortPrototypesListItem element in elements)
            {
                this.elements.Add(element);
            }
        }
    }
}
