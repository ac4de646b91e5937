using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    /// <summary>
    /// This Dialog class lists diagram elements of one kind (the ports of a component, the connections of a port,
    /// the interfaces of a diagram) with a check box each, and shows or hides them in the diagram on OK.
    /// </summary>
    internal class VisibleDialog : Form
    {
        #region members

        private readonly DiagramBaseView baseView;
        /// <summary>
        /// Holds the listed elements in the same order as the list box items, so index i names the
        /// same element in both; ApplyVisibility depends on this.
        /// </summary>
        private readonly List<GoObject> elements = new List<GoObject>();
        private CheckedListBox elements_CheckedListBox;
        private Button ok_Button;
        private Button cancel_Button;

        #endregion

        #region construction and initialization

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="baseView">The diagram whose elements are listed.</param>
        internal VisibleDialog(DiagramBaseView baseView)
        {
            this.baseView = baseView;
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.elements_CheckedListBox = new CheckedListBox { Location = new Point(12, 12), Size = new Size(300, 240), CheckOnClick = true, Name = "elements_CheckedListBox" };
            this.ok_Button = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 262), Name = "ok_Button" };
            this.cancel_Button = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 262), Name = "cancel_Button" };
            this.ok_Button.Click += this.Ok_Button_Click;
            this.ClientSize = new Size(324, 297);
            this.Controls.Add(this.elements_CheckedListBox);
            this.Controls.Add(this.ok_Button);
            this.Controls.Add(this.cancel_Button);
            this.AcceptButton = this.ok_Button;
            this.CancelButton = this.cancel_Button;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "VisibleDialog";
        }

        #endregion

        #region methods

        /// <summary>
        /// Lists the ports of a component.
        /// </summary>
        internal void SetAssemblyPorts(List<DiagramBasePort> ports)
        {
            // When an element has no model object the label falls back to the element's ToString
            // text.
            this.SetElements(ports.Cast<GoObject>(), item => ((DiagramBasePort)item).PortInDiagram?.ShortName.Value);
        }

        /// <summary>
        /// Lists the connections of a port.
        /// </summary>
        internal void SetPortConnections(List<ConnectionInDiagramBasics> connections)
        {
            this.SetElements(connections.Cast<GoObject>(), item => ((ConnectionInDiagramBasics)item).PortConnection?.ShortName.Value);
        }

        /// <summary>
        /// Lists the interfaces of a diagram.
        /// </summary>
        internal void SetInterfaces(List<InterfaceInDiagramBasics> interfaces)
        {
            this.SetElements(interfaces.Cast<GoObject>(), item => ((InterfaceInDiagramBasics)item).Entity?.ShortName.Value);
        }

        private void SetElements(IEnumerable<GoObject> items, Func<GoObject, string> name)
        {
            // Both lists are cleared together so a second call replaces the listing instead of
            // appending, and the indices stay aligned.
            this.elements.Clear();
            this.elements_CheckedListBox.Items.Clear();
            foreach (GoObject item in items)
            {
                this.elements.Add(item);
                // Each check box starts from the element's current visibility, so OK without
                // changes leaves the diagram as it was.
                this.elements_CheckedListBox.Items.Add(name(item) ?? item.ToString(), item.Visible);
            }
        }

        /// <summary>
        /// Shows the checked elements and hides the others.
        /// </summary>
        internal void ApplyVisibility()
        {
            for (int i = 0; i < this.elements.Count; i++)
            {
                this.elements[i].Visible = this.elements_CheckedListBox.GetItemChecked(i);
            }

            // Without a view or document the visibility flags still change, but no diagram update
            // is requested.
            if (this.baseView != null && this.baseView.Doc != null)
            {
                this.baseView.Doc.UpdateDiagram();
            }
        }

        /// <summary>
        /// Visibility is applied only on OK; the button's DialogResult then closes the form, while
        /// Cancel leaves the elements untouched.
        /// </summary>
        private void Ok_Button_Click(object sender, EventArgs e)
        {
            this.ApplyVisibility();
        }

        #endregion
    }
}
