using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Entities.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    /// <summary>
    /// A modified CheckedListBox that allows only one checked item. On check one item all
    /// visible checked items gets unchecked.
    /// </summary>
    public class OpenCompositionDiagramCheckedListBox : CheckedListBox
    {
        private bool internalChecking;
        private IList<IGraphicalCompositionDiagram> diagrams;
        private IGraphicalCompositionDiagram selectedDiagram = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OpenCompositionDiagramCheckedListBox() : base()
        {
            CheckOnClick = true;
        }

        #region Properties

        /// <summary>
        /// Gets, in a strongly typed form, a reference to the item in this CheckedListBox that is currently selected in the control.
        /// </summary>
        private IGraphicalCompositionDiagram CheckedItem
        {
            get
            {
                // Requires at least one checked item; callers must not read this while nothing is
                // checked.
                return CheckedItems[0] as IGraphicalCompositionDiagram;
            }
        }

        /// <summary>
        /// Gets, in a strongly typed form, a reference to the item in this CheckedListBox that is currently selected in the control.
        /// </summary>
        internal IGraphicalCompositionDiagram SelectedDiagram
        {
            get
            {
                return this.selectedDiagram;
            }
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Raises the System.Windows.Forms.CheckedListBox.ItemCheck event.
        /// </summary>
        /// <param name="ice">A System.Windows.Forms.ItemCheckEventArgs that contains the event data.</param>
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            // When you're working with controls, you need to be aware that
            // if you modify properties from within the ItemCheck event, 
            // the event handles may get out of control and can become impossible to debug
            if (!internalChecking)
            {
                {
                    // Only a selected diagram item triggers the single-check rule; anything else
                    // is passed through unchanged.
                    IGraphicalCompositionDiagram compDiag = this.SelectedItem as IGraphicalCompositionDiagram;
                    if (compDiag != null)
                    {
                        foreach (int checkedIndex in CheckedIndices)
                        {
                            // SetItemChecked raises ItemCheck again, so the flag makes that nested
                            // call skip all of this logic, including base.OnItemCheck. Handlers of
                            // the ItemCheck event therefore see only the user's change, never
                            // these internal unchecks.
                            internalChecking = true;
                            this.SetItemChecked(checkedIndex, false);
                            internalChecking = false;
                        }
                        // Clicking the item that is already checked would uncheck it, so the
                        // change is reverted to keep one item checked.
                        if ((ice.CurrentValue == CheckState.Checked)
                            && (ice.NewValue == CheckState.Unchecked))
                        {
                            ice.NewValue = CheckState.Checked;
                        }
                        else
                        {
                            // Checks the clicked item directly, after every other item was
                            // unchecked above.
                            internalChecking = true;
                            this.SetItemChecked(ice.Index, true);
                            internalChecking = false;
                        }
                    }
                }
                base.OnItemCheck(ice);
            }
        }

        #endregion

        /// <summary>
        /// Initializes the checked list box.
        /// </summary>
        /// <param name="diagramsToDisplay">All composition diagrams which  should be displayed. </param>
        /// <param name="defaultDiagram">Composition diagram which should be marked as selected. The
        /// user sees immediately, which diagram is selected. He can switch to another compostion
        /// diagram by checking another item in the checked candidate.</param>
        internal void Initialize(IList<IGraphicalCompositionDiagram> diagramsToDisplay, 
           IGraphicalCompositionDiagram defaultDiagram)
        {
            this.selectedDiagram = defaultDiagram;
            this.diagrams = diagramsToDisplay;
            this.CreateCompositionDiagramList();
        }

        /// <summary>
        /// Adds the composition diagrams to the list.
        /// </summary>
        private void CreateCompositionDiagramList()
        {
            // Clearing first lets Initialize be called again without duplicating entries.
            Items.Clear();

            // Above 500 diagrams, painting is suspended and a wait cursor is shown while adding.
            // The cursor is restored before EndUpdate.
            bool mustUpdateDisplay = (500 < this.diagrams.Count);
            if (mustUpdateDisplay)
            {
                this.BeginUpdate();
                this.normalCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
            }

            foreach (IGraphicalCompositionDiagram compDiag in this.diagrams)
            {
                // Compares by reference, so only the exact default instance starts checked.
                bool isSelected = (compDiag == this.SelectedDiagram);

                Items.Add(compDiag, isSelected);
            }

            if (mustUpdateDisplay)
            {
                this.Cursor = this.normalCursor;
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Sets a new selected diagram.
        /// </summary>
        internal void UpdateDefaultDiagram()
        {
            // SelectedDiagram only reflects the user's choice after this call; until then it keeps
            // the default passed to Initialize.
            this.selectedDiagram = this.CheckedItem;
        }

        private Cursor normalCursor;                          //normaler Cursor
    }
}
