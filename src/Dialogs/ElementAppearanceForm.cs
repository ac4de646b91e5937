/*
 * Edits the look of one selected diagram element in a modal dialog and writes the chosen values
 * back to it. Setting SelectedElement routes the object by its runtime type to a private setter,
 * which clears every other element field so at most one is set, then runs a matching Initialize
 * method that loads colors, font and options into the controls and enables only the sections that
 * type supports. Control change events switch the Apply button on. Apply and OK call
 * ApplySettings, which pushes the control values into whichever element field is set and records
 * each property's first earlier value in undoValues. Cancel copies those recorded values back into
 * the controls and applies them again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    /// <summary>
    /// The dialog for configuring the element appearance.
    /// </summary>
    public partial class ElementAppearanceForm : Form
    {
        /// <summary>
        /// Last object passed to SelectedElement, kept even when its type matches none of the
        /// dispatch branches.
        /// </summary>
        private GoObject selectedElement;
        /// <summary>
        /// The element fields below are exclusive: every private setter clears all of them through
        /// ResetSelectedElements before assigning its own, and ApplySettings tests them in a fixed
        /// if/else order, so only the one that is set receives changes.
        /// </summary>
        private torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements.DiagramBaseNode component;

        private torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements.DiagramBasePort port;
        private torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements.InterfaceInDiagramBasics diagramInterface;
        private torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements.ConnectionInDiagramBasics connection;
        private torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram.Boundary boundary;
        private FreeTextNode freeTextNode;
        private NoticeTextNode noticeTextNode;

        /// <summary>
        /// Font shown in the text section. It is taken from the element when the dialog loads,
        /// replaced by the font dialog, and assigned to the element by ApplySettings. For
        /// boundaries and text nodes it starts as a clone of the element's font.
        /// </summary>
        private Font textFont;
        /// <summary>
        /// Maps keys such as "fillcolor", "linecolor", "font" or "labelposition" to an element's
        /// values from before the first Apply. Only the first value stored for a key is kept, so
        /// Cancel returns to the state the element had when the dialog first changed it.
        /// </summary>
        private readonly Dictionary<string, object> undoValues;

        /// <summary>
        /// Creates an instance of the ElementAppearanceForm.
        /// </summary>
        public ElementAppearanceForm()
        {
            // The change handlers are attached only after InitializeComponent, so the values the
            // designer assigns do not switch the Apply button on.
            InitializeComponent();
            this.undoValues = new Dictionary<string, object>();
            this.lineColor_TextBox.IsAccessible = false;

            this.showCategory_CheckBox.CheckedChanged += new EventHandler(ShowCategory_CheckBox_CheckedChanged);
            this.showName_CheckBox.CheckedChanged += new EventHandler(ShowName_CheckBox_CheckedChanged);

            // Only the line and fill color boxes are watched. The text color box has no
            // BackColorChanged handler, so textFont_Button_Click enables Apply itself.
            this.lineColor_TextBox.BackColorChanged += new EventHandler(LineColor_TextBox_BackColorChanged);
            this.fillColor_TextBox.BackColorChanged += new EventHandler(FillColor_TextBox_BackColorChanged);
            this.labelPosition_ComboBox.SelectedIndexChanged += new EventHandler(LabelPosition_ComboBox_SelectedIndexChanged);
            this.lineStyle_ComboBox.SelectedIndexChanged += new EventHandler(LineStyle_ComboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Clears all element fields so that a new selection never leaves an earlier element where
        /// ApplySettings would still find it.
        /// </summary>
        private void ResetSelectedElements()
        {
            component = null;
            port = null;
            diagramInterface = null;
            connection = null;
            boundary = null;
            freeTextNode = null;
            noticeTextNode = null;
        }

        /// <summary>
        /// Sets the selected element to be configured in the element appearance view.
        /// Possible elements: boundary, component, port, diagram interface, connection, or text element.
        /// </summary>
        public GoObject SelectedElement
        {
            // Write-only. The first matching type test wins, so an object that passes several
            // tests is handled by the earliest one. An object that matches none is only stored in
            // selectedElement: no element field is reset and the controls keep their earlier
            // values.
            set
            {
                this.selectedElement = value;

                if (this.selectedElement is DiagramBaseNode)
                {
                    this.Component = (value as DiagramBaseNode);
                }
                else if (this.selectedElement is AssemblyPortInDiagramBasics ||
                           this.selectedElement is DelegationPortInDiagramBasics)
                {
                    // Both port types are cast to DiagramBasePort. If the cast yields null,
                    // InitializePort does nothing because of its null check.
                    this.Port = (value as DiagramBasePort);
                }
                else if (this.selectedElement is ConnectionInDiagramBasics)
                {
                    this.Connection = (value as ConnectionInDiagramBasics);
                }
                else if (this.selectedElement is InterfaceInDiagramBasics)
                {
                    this.Interface = (value as InterfaceInDiagramBasics);
                }
                else if (this.selectedElement is Boundary)
                {
                    this.Boundary = (value as Boundary);
                }
                else if (this.selectedElement is NoticeTextNode)
                {
                    this.TextElement = (value as NoticeTextNode);
                }
                else if (this.selectedElement is FreeTextNode)
                {
                    this.FreeTextNode = (value as FreeTextNode);
                }
            }
        }

        /// <summary>
        /// Each private setter below follows the same order: clear the other fields, store the
        /// value, then load the controls. The Initialize methods read the field, so the assignment
        /// must come first.
        /// </summary>
        private ConnectionInDiagramBasics Connection
        {
            set
            {
                ResetSelectedElements();
                this.connection = value;
                InitializeConnection();
            }
        }

        private DiagramBasePort Port
        {
            set
            {
                ResetSelectedElements();
                this.port = value;
                InitializePort();
            }
        }

        private Boundary Boundary
        {
            set
            {
                ResetSelectedElements();
                this.boundary = value;
                InitializeBoundary();
            }
        }

        private DiagramBaseNode Component
        {
            set
            {
                ResetSelectedElements();
                this.component = value;
                InitializeSystemDeskComponent();
            }
        }

        private InterfaceInDiagramBasics Interface
        {
            set
            {
                ResetSelectedElements();
                this.diagramInterface = value;
                InitializeInterface();
            }
        }

        private FreeTextNode FreeTextNode
        {
            set
            {
                ResetSelectedElements();
                this.freeTextNode = value;
                InitializeFreeTextNode();
            }
        }

        private NoticeTextNode TextElement
        {
            set
            {
                ResetSelectedElements();
                this.noticeTextNode = value;
                InitializeText();
            }
        }

        /// <summary>
        /// Apply is enabled by any change event and disabled again at the end of every Initialize
        /// method and after every apply. Initialize methods set BackColor and Checked values that
        /// fire the change handlers, so the final UpdateApplyButtonState(false) in each of them is
        /// what leaves Apply off for a freshly loaded element.
        /// </summary>
        private void UpdateApplyButtonState(bool changedSettings)
        {
            this.apply_Button.Enabled = changedSettings;
        }

        /// <summary>
        /// Gets whether undo values are known.
        /// </summary>
        public bool CanRestoreUndoValues
        {
            // True once ApplySettings has run for any element, because every branch of
            // ApplySettings stores at least one value. Cancel uses it to skip restoring when
            // nothing was ever applied.
            get
            {
                return (this.undoValues.Count > 0);
            }
        }

        /// <summary>
        /// Stores a value only the first time a key is seen. Example: the fill color is red, the
        /// user applies blue, then green; "fillcolor" still holds red.
        /// </summary>
        private void StoreUndoValues(string key, object value)
        {
            if (!this.undoValues.ContainsKey(key))
            {
                this.undoValues[key] = value;
            }
        }

        /// <summary>
        /// Writes the recorded values into the controls only, not into the element.
        /// OnClickCancelButton must call ApplySettings afterwards to push them to the element. Keys
        /// that were never stored leave their control unchanged.
        /// </summary>
        private void RestoreUndoValues()
        {
            Color undoColor;
            bool undoState;

            if (this.undoValues.ContainsKey("fillcolor"))
            {
                undoColor = (Color)this.undoValues["fillcolor"];
                this.fillColor_TextBox.BackColor = undoColor;
            }
            if (this.undoValues.ContainsKey("linecolor"))
            {
                undoColor = (Color)this.undoValues["linecolor"];
                this.lineColor_TextBox.BackColor = undoColor;
            }
            if (this.undoValues.ContainsKey("linestyle"))
            {
                // SelectedItem matches the stored item by equality, so the stored value must be
                // one of the strings the combo box was filled with.
                this.lineStyle_ComboBox.SelectedItem = this.undoValues["linestyle"];
            }
            if (this.undoValues.ContainsKey("labelposition"))
            {
                this.labelPosition_ComboBox.SelectedItem = this.undoValues["labelposition"];
            }
            if (this.undoValues.ContainsKey("showname"))
            {
                undoState = (bool)this.undoValues["showname"];
                this.showName_CheckBox.Checked = undoState;
            }
            if (this.undoValues.ContainsKey("showcategory"))
            {
                undoState = (bool)this.undoValues["showcategory"];
                this.showCategory_CheckBox.Checked = undoState;
            }
            if (this.undoValues.ContainsKey("font"))
            {
                // Restores the Font object stored from the element, and SetFontText then refreshes
                // the three read-only font boxes from it.
                this.textFont = (Font)this.undoValues["font"];
                SetFontText();
            }
            if (this.undoValues.ContainsKey("style"))
            {
                this.fontStyle_TextBox.Text = this.undoValues["style"].ToString();
            }
            if (this.undoValues.ContainsKey("size"))
            {
                this.fontSize_TextBox.Text = this.undoValues["size"].ToString();
            }
            if (this.undoValues.ContainsKey("fontcolor"))
            {
                undoColor = (Color)this.undoValues["fontcolor"];
                // Unlike the fill and line colors above, the text color goes through
                // CreateControlColor, so a stored transparent value is shown as the control
                // background.
                this.textColor_TextBox.BackColor = CreateControlColor(undoColor);
            }          
        }

        /// <summary>
        /// A port has one color. It is shown in the line color box, and ApplySettings uses it for
        /// the port's fill, line and label text. Only line color and the name check box stay
        /// editable.
        /// </summary>
        private void InitializePort()
        {
            if (this.port != null)
            {
                // The port's line color is read here, while ApplySettings also writes its fill
                // color and label text color from the same box.
                this.lineColor_TextBox.BackColor = CreateControlColor(this.port.Figure.LineColor);

                DisableFillColor();
                DisableLineStyle();
                DisableLabelPosition();

                this.showCategory_CheckBox.Enabled = false;
                this.showName_CheckBox.Checked = this.port.Label.Visible;

                this.text_GroupBox.Enabled = false;

                UpdateApplyButtonState(false);
                this.lineColor_Button.Enabled = true;
                this.showName_CheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// A boundary allows the most settings: line and fill color, line style, caption font and
        /// caption color. Label position and both check boxes are off.
        /// </summary>
        private void InitializeBoundary()
        {
            if (this.boundary != null)
            {
                this.lineColor_TextBox.BackColor = CreateControlColor(this.boundary.Figure.PenColor);
                this.fillColor_TextBox.BackColor = CreateControlColor(this.boundary.Figure.BrushColor);
                // Filling the line style list also selects the boundary's current style, which
                // fires LineStyle_ComboBox_SelectedIndexChanged before
                // UpdateApplyButtonState(false) turns Apply back off.
                FillLineStyleComboBox();
                DisableLabelPosition();

                // The caption font is cloned, so textFont refers to a separate Font object until
                // ApplySettings assigns it to the caption.
                this.textFont = this.boundary.Caption.Font.Clone() as System.Drawing.Font; 
                SetFontText();

                this.textColor_TextBox.BackColor = CreateControlColor(this.boundary.Caption.TextColor);

                this.showCategory_CheckBox.Enabled = false;
                this.showName_CheckBox.Enabled = false;

                UpdateApplyButtonState(false);

                lineColor_Button.Enabled = true;
                fillColor_Button.Enabled = true;
                this.lineStyle_ComboBox.Enabled = true;
                textFont_Button.Enabled = true;
            }
        } 

        /// <summary>
        /// Connections expose only their line color. Every other section and check box is disabled.
        /// </summary>
        private void InitializeConnection()
        {
            if (this.connection != null)
            {
                this.lineColor_TextBox.BackColor = CreateControlColor(this.connection.PenColor);
                DisableFillColor();
                DisableLineStyle();

                this.text_GroupBox.Enabled = false;
                DisableLabelPosition();

                this.showCategory_CheckBox.Enabled = false;
                this.showName_CheckBox.Enabled = false;

                UpdateApplyButtonState(false);
                lineColor_Button.Enabled = true;
            }
        } 

        /// <summary>
        /// Interfaces expose only their fill color. The line color, line style, label position and
        /// text sections are disabled.
        /// </summary>
        private void InitializeInterface()
        {
            if (this.diagramInterface != null)
            {
                this.fillColor_TextBox.BackColor = CreateControlColor(this.diagramInterface.Figure.BrushColor);

                DisableLineColor();
                DisableLineStyle();
                DisableLabelPosition();

                this.text_GroupBox.Enabled = false;

                this.showCategory_CheckBox.Enabled = false;
                this.showName_CheckBox.Enabled = false;

                UpdateApplyButtonState(false);

                fillColor_Button.Enabled = true;
            }
        } 
 
        /// <summary>
        /// Components expose fill and line color, label position and both name and category
        /// visibility. The text section and line style stay off.
        /// </summary>
        private void InitializeSystemDeskComponent()
        {
            if (this.component != null)
            {
                this.fillColor_TextBox.BackColor = CreateControlColor(this.component.Figure.BrushColor);
                this.lineColor_TextBox.BackColor = CreateControlColor(this.component.Figure.PenColor);
                DisableLineStyle();
                this.text_GroupBox.Enabled = false;
                // Fills the position list and selects the component's current alignment. The
                // selection fires the index-changed handler, which is why
                // UpdateApplyButtonState(false) follows.
                FillLabelAlignmentComboBoxForComponent();

                this.showCategory_CheckBox.Checked = this.component.Category.Visible;
                this.showName_CheckBox.Checked = this.component.Label.Visible;

                UpdateApplyButtonState(false);

                fillColor_Button.Enabled = true;
                lineColor_Button.Enabled = true;
                labelPosition_ComboBox.Enabled = true;
                this.showName_CheckBox.Enabled = true;
                this.showCategory_CheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// Notice text nodes take line and fill color plus font and text color. Any exception while
        /// reading the node's figure or text ends the setup silently, so the steps after the
        /// failing line, including the reset of the Apply button, do not run.
        /// </summary>
        private void InitializeText()
        {
            if (this.noticeTextNode != null)
            {
                try
                {
                    this.lineColor_TextBox.BackColor = CreateControlColor(this.noticeTextNode.TextNodeFigure.PenColor);
                    this.fillColor_TextBox.BackColor = CreateControlColor(this.noticeTextNode.TextNodeFigure.BrushColor);
                    DisableLineStyle();
                    DisableLabelPosition();

                    this.textFont = this.noticeTextNode.TextNodeText.Font.Clone() as System.Drawing.Font;
                    SetFontText();

                    this.textColor_TextBox.BackColor = CreateControlColor(this.noticeTextNode.TextNodeText.TextColor);

                    this.showCategory_CheckBox.Enabled = false;
                    this.showName_CheckBox.Enabled = false;

                    UpdateApplyButtonState(false);

                    fillColor_Button.Enabled = true;
                    lineColor_Button.Enabled = true;
                    textFont_Button.Enabled = true;
                }
                catch 
                { }
            }
        } 
        
        /// <summary>
        /// Same setup as InitializeText, but reading from the free text node's figure and text.
        /// Exceptions are likewise swallowed and end the setup early.
        /// </summary>
        private void InitializeFreeTextNode()
        {
            if (this.freeTextNode != null)
            {
                try
                {
                    this.lineColor_TextBox.BackColor = CreateControlColor(this.freeTextNode.TextNodeFigure.PenColor);
                    this.fillColor_TextBox.BackColor = CreateControlColor(this.freeTextNode.TextNodeFigure.BrushColor);
                    DisableLineStyle();
                    DisableLabelPosition();

                    this.textFont = this.freeTextNode.TextNodeText.Font.Clone() as System.Drawing.Font; 
                    SetFontText();

                    this.textColor_TextBox.BackColor = CreateControlColor(this.freeTextNode.TextNodeText.TextColor);

                    this.showCategory_CheckBox.Enabled = false;
                    this.showName_CheckBox.Enabled = false;

                    UpdateApplyButtonState(false);

                    fillColor_Button.Enabled = true;
                    lineColor_Button.Enabled = true;
                    textFont_Button.Enabled = true;
                }
                catch 
                { }
            }
        }

        /// <summary>
        /// The Disable helpers turn off the label, box and button of a section together. The
        /// Initialize methods turn back on only the buttons or combo boxes they need, not the
        /// labels and text boxes.
        /// </summary>
        private void DisableFillColor()
        {
            fillColor_Button.Enabled = false;
            fillColor_TextBox.Enabled = false;
            fillColor_Label.Enabled = false;
        }

        private void DisableLineColor()
        {
            lineColor_Button.Enabled = false;
            lineColor_TextBox.Enabled = false;
            lineColor_Label.Enabled = false;
        }

        private void DisableLineStyle()
        {
            lineStyle_Label.Enabled = false;
            lineStyle_ComboBox.Enabled = false;
        }

        private void DisableLabelPosition()
        {
            labelPosition_Label.Enabled = false;
            labelPosition_ComboBox.Enabled = false;
        }

        /// <summary>
        /// Writes the control values into the one element field that is set. For each property it
        /// first records the element's current value as an undo value, then assigns the new one.
        /// Colors pass through CreateTransparentColor so a box showing the control background
        /// becomes transparent again. When no field is set, nothing is stored or changed.
        /// </summary>
        private void ApplySettings()
        {
            if (this.component != null)
            {
                StoreUndoValues("fillcolor", component.Figure.BrushColor); 
                Color fillColor = CreateTransparentColor(this.fillColor_TextBox.BackColor);
                this.component.Figure.BrushColor = fillColor;

                StoreUndoValues("linecolor", component.Figure.PenColor); 
                Color lineColor = CreateTransparentColor(this.lineColor_TextBox.BackColor);
                this.component.Figure.PenColor = lineColor;

                // Captures the component's current alignment as a combo item. The user's choice is
                // saved, the combo is set from the component, that item is stored as the undo
                // value, then the user's choice is put back and written to the component.
                object selectedLabelItem = this.labelPosition_ComboBox.SelectedItem;
                SetSelectedLabelAlignmentItemForComponent();
                StoreUndoValues("labelposition", this.labelPosition_ComboBox.SelectedItem);
                this.labelPosition_ComboBox.SelectedItem = selectedLabelItem;
                GetSelectedLabelAlignmentItemForComponent();

                StoreUndoValues("showname", component.Label.Visible);
                // Both the label's Visible flag and the component's ShowLabel flag are set from
                // the check box; the category below is handled the same way.
                this.component.Label.Visible = this.showName_CheckBox.Checked;
                this.component.ShowLabel = this.showName_CheckBox.Checked;            

                StoreUndoValues("showcategory", component.Category.Visible);
                this.component.Category.Visible = this.showCategory_CheckBox.Checked;
                this.component.ShowCategory = this.showCategory_CheckBox.Checked;
            }
            else if (this.port != null)
            {         
                StoreUndoValues("fillcolor", port.Figure.FillColor);
                StoreUndoValues("linecolor", port.Figure.LineColor); 

                // One color from the line color box is written to the port's fill, its line and
                // its label text.
                Color color = CreateTransparentColor(this.lineColor_TextBox.BackColor);
                this.port.Figure.FillColor = color;
                this.port.Figure.LineColor = color;
            
                StoreUndoValues("fontcolor", port.Label.RotatedText.TextColor); 
                port.Label.RotatedText.TextColor = color;

                StoreUndoValues("showname", port.Label.Visible); 
                this.port.Label.Visible = this.showName_CheckBox.Checked;
                this.port.ShowLabel = this.showName_CheckBox.Checked;
                // Called after the port's figure and label have been changed.
                this.port.UpdateDiagramElement();
            }            
            else if (this.connection != null)
            {              
                StoreUndoValues("linecolor", connection.PenColor); 
                Color color = CreateTransparentColor(this.lineColor_TextBox.BackColor);
                this.connection.PenColor = color;
            }            
            else if (this.diagramInterface != null)
            {                                
                StoreUndoValues("fillcolor", this.diagramInterface.Figure.BrushColor); 
                Color color = CreateTransparentColor(this.fillColor_TextBox.BackColor);
                this.diagramInterface.Figure.BrushColor = color;
            }            
            else if (this.boundary != null)
            {                                
                StoreUndoValues("linecolor", this.boundary.Figure.PenColor); 
                Color lineColor = CreateTransparentColor(this.lineColor_TextBox.BackColor);
                this.boundary.Figure.PenColor = lineColor;

                StoreUndoValues("fillcolor", this.boundary.Figure.BrushColor); 
                Color fillColor = CreateTransparentColor(this.fillColor_TextBox.BackColor);
                this.boundary.Figure.BrushColor = fillColor;

                StoreUndoValues("fontcolor", boundary.Caption.TextColor); 
                Color textColor = CreateTransparentColor(this.textColor_TextBox.BackColor);
                this.boundary.Caption.TextColor = textColor;

                // Stores the caption's current Font object, then gives the caption the dialog's
                // textFont object.
                StoreUndoValues("font", boundary.Caption.Font);
                this.boundary.Caption.Font = this.textFont;

                // Same capture as for the component's label position: select the boundary's
                // current style to store it, restore the user's choice, then write that choice to
                // the boundary through its index.
                object selectedLineStyleItem = this.lineStyle_ComboBox.SelectedItem;
                SetSelectedLineStyleItem();
                StoreUndoValues("linestyle", this.lineStyle_ComboBox.SelectedItem);
                this.lineStyle_ComboBox.SelectedItem = selectedLineStyleItem;
                GetSelectedLineStyleItem();
            }
            else if (this.noticeTextNode != null)
            {             
                StoreUndoValues("linecolor", noticeTextNode.TextNodeFigure.PenColor);
                Color lineColor = CreateTransparentColor(this.lineColor_TextBox.BackColor);
                this.noticeTextNode.TextNodeFigure.PenColor = lineColor;

                StoreUndoValues("fillcolor", noticeTextNode.TextNodeFigure.BrushColor);
                Color fillColor = CreateTransparentColor(this.fillColor_TextBox.BackColor);
                this.noticeTextNode.TextNodeFigure.BrushColor = fillColor;

                StoreUndoValues("fontcolor", noticeTextNode.TextNodeText.TextColor);
                Color textColor = CreateTransparentColor(this.textColor_TextBox.BackColor);
                this.noticeTextNode.TextNodeText.TextColor = textColor;

                StoreUndoValues("font", noticeTextNode.TextNodeText.Font);
                this.noticeTextNode.TextNodeText.Font = this.textFont;
            }
            else if (this.freeTextNode != null)
            {           
                StoreUndoValues("linecolor", freeTextNode.TextNodeFigure.PenColor);
                Color lineColor = CreateTransparentColor(this.lineColor_TextBox.BackColor);
                this.freeTextNode.TextNodeFigure.PenColor = lineColor;

                StoreUndoValues("fillcolor", freeTextNode.TextNodeFigure.BrushColor);
                Color fillColor = CreateTransparentColor(this.fillColor_TextBox.BackColor);
                this.freeTextNode.TextNodeFigure.BrushColor = fillColor;

                StoreUndoValues("fontcolor", freeTextNode.TextNodeText.TextColor); 
                Color textColor = CreateTransparentColor(this.textColor_TextBox.BackColor);
                this.freeTextNode.TextNodeText.TextColor = textColor;

                StoreUndoValues("font", freeTextNode.TextNodeText.Font);
                this.freeTextNode.TextNodeText.Font = this.textFont;
            }
        }

        /// <summary>
        /// The insert order defines the indices GetSelectedLineStyleItem reads: 0 solid, 1 dashed,
        /// 2 dotted. Changing one requires changing the other.
        /// </summary>
        private void FillLineStyleComboBox()
        {
            this.lineStyle_ComboBox.Items.Insert(0, DiagramManagerResources.SolidComboBoxItem); 
            this.lineStyle_ComboBox.Items.Insert(1, DiagramManagerResources.DashedComboBoxItem); 
            this.lineStyle_ComboBox.Items.Insert(2, DiagramManagerResources.DottedComboBoxItem); 
            SetSelectedLineStyleItem();
        }

        /// <summary>
        /// Selects the item by its resource string. Any border style other than dashed, dotted or
        /// solid shows as solid.
        /// </summary>
        private void SetSelectedLineStyleItem()
        {
            if (this.boundary != null)
            {
                switch (this.boundary.Figure.BorderStyle)
                {
                    case BorderStyleInDiagram.Dashed:
                        this.lineStyle_ComboBox.SelectedItem = DiagramManagerResources.DashedComboBoxItem; 
                        break;
                    case BorderStyleInDiagram.Dotted:
                        this.lineStyle_ComboBox.SelectedItem = DiagramManagerResources.DottedComboBoxItem; 
                        break;
                    case BorderStyleInDiagram.Solid:
                        this.lineStyle_ComboBox.SelectedItem = DiagramManagerResources.SolidComboBoxItem; 
                        break;
                    default:
                        this.lineStyle_ComboBox.SelectedItem = DiagramManagerResources.SolidComboBoxItem; 
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the selected index back to a border style. Example: index 1 gives Dashed. With no
        /// selection, SelectedIndex is -1 and falls to Solid.
        /// </summary>
        private void GetSelectedLineStyleItem()
        {
            if (this.boundary != null)
            {
                switch (this.lineStyle_ComboBox.SelectedIndex)
                {
                    case 0:
                        this.boundary.Figure.BorderStyle = BorderStyleInDiagram.Solid;
                        break;
                    case 1:
                        this.boundary.Figure.BorderStyle = BorderStyleInDiagram.Dashed;
                        break;
                    case 2:
                        this.boundary.Figure.BorderStyle = BorderStyleInDiagram.Dotted;
                        break;
                    default:
                        this.boundary.Figure.BorderStyle = BorderStyleInDiagram.Solid;
                        break;
                }
            }
        }

        /// <summary>
        /// Indices here must match GetSelectedLabelAlignmentItemForComponent: 0 center, 1 right, 2
        /// left, 3 top, 4 bottom.
        /// </summary>
        private void FillLabelAlignmentComboBoxForComponent()
        {
            this.labelPosition_ComboBox.Items.Insert(0, DiagramManagerResources.CenterComboBoxItem); 
            this.labelPosition_ComboBox.Items.Insert(1, DiagramManagerResources.RightComboBoxItem); 
            this.labelPosition_ComboBox.Items.Insert(2, DiagramManagerResources.LeftComboBoxItem); 
            this.labelPosition_ComboBox.Items.Insert(3, DiagramManagerResources.TopComboBoxItem);               
            this.labelPosition_ComboBox.Items.Insert(4, DiagramManagerResources.BottomComboBoxItem);            
            SetSelectedLabelAlignmentItemForComponent();
        }

        /// <summary>
        /// Selects the item for the component's alignment; an unlisted alignment shows as center.
        /// </summary>
        private void SetSelectedLabelAlignmentItemForComponent()
        {
            if (this.component != null)
            {
                switch (this.component.LabelAlignment)
                {
                    case LabelAlignmentInDiagram.Bottom:
                        this.labelPosition_ComboBox.SelectedItem = DiagramManagerResources.BottomComboBoxItem;
                        break;
                    case LabelAlignmentInDiagram.Center:
                        this.labelPosition_ComboBox.SelectedItem = DiagramManagerResources.CenterComboBoxItem;
                        break;
                    case LabelAlignmentInDiagram.Left:
                        this.labelPosition_ComboBox.SelectedItem = DiagramManagerResources.LeftComboBoxItem;
                        break;
                    case LabelAlignmentInDiagram.Right:
                        this.labelPosition_ComboBox.SelectedItem = DiagramManagerResources.RightComboBoxItem;
                        break;
                    case LabelAlignmentInDiagram.Top:
                        this.labelPosition_ComboBox.SelectedItem = DiagramManagerResources.TopComboBoxItem;
                        break;
                    default:
                        this.labelPosition_ComboBox.SelectedItem = DiagramManagerResources.CenterComboBoxItem;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the index, not the text. Example: picking the fourth item (index 3) sets Top; -1
        /// or any unknown index gives Center.
        /// </summary>
        private void GetSelectedLabelAlignmentItemForComponent()
        {
            if (this.component != null)
            {
                switch (this.labelPosition_ComboBox.SelectedIndex)
                {
                    case 4:
                        this.component.LabelAlignment = LabelAlignmentInDiagram.Bottom;
                        break;
                    case 0:
                        this.component.LabelAlignment = LabelAlignmentInDiagram.Center;
                        break;
                    case 2:
                        this.component.LabelAlignment = LabelAlignmentInDiagram.Left;
                        break;
                    case 1:
                        this.component.LabelAlignment = LabelAlignmentInDiagram.Right;
                        break;
                    case 3:
                        this.component.LabelAlignment = LabelAlignmentInDiagram.Top;
                        break;
                    default:
                        this.component.LabelAlignment = LabelAlignmentInDiagram.Center;
                        break;
                }
            }
        }  

        /// <summary>
        /// Fills the read-only font boxes from textFont, which must not be null here. The style
        /// prints as the enum's flag names, for example "Bold, Italic". The size is rounded with
        /// Math.Round's default banker's rounding: 8.25 shows as 8 and 10.5 as 10.
        /// </summary>
        private void SetFontText()
        {
            this.fontName_TextBox.Text = textFont.Name;
            this.fontStyle_TextBox.Text = this.textFont.Style.ToString();
            this.fontSize_TextBox.Text = Math.Round(this.textFont.Size).ToString();
        }

        /// <summary>
        /// Converts an element color for display. Fully transparent colors, meaning
        /// Color.Transparent or any alpha of 0 such as ARGB (0, 255, 0, 0), become the system
        /// control background so the box does not look empty. Other colors pass through unchanged.
        /// </summary>
        private static Color CreateControlColor(Color color)
        {
            Color controlColor = color;
            if (Color.Transparent == color
                || color.A == 0)
            {
                controlColor = SystemColors.Control;
            }
            return controlColor;
        }
        
        /// <summary>
        /// Reverses CreateControlColor. Only a color equal to SystemColors.Control becomes
        /// Color.Transparent. Color equality also compares whether a color is a known system color,
        /// so the test matches the value CreateControlColor put in the box. Round trip: transparent
        /// fill, shown as control color, applied back as transparent.
        /// </summary>
        private static Color CreateTransparentColor(Color color)
        {
            Color transparentColor = color;
            if (SystemColors.Control == color)
            {
                transparentColor = Color.Transparent;
            }
            return transparentColor;
        }

        /// <summary>
        /// The change handlers below only enable Apply. Values are read from the controls later by
        /// ApplySettings.
        /// </summary>
        private void LabelPosition_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateApplyButtonState(true);
        }

        private void FillColor_TextBox_BackColorChanged(object sender, EventArgs e)
        {
            UpdateApplyButtonState(true);
        }

        private void LineColor_TextBox_BackColorChanged(object sender, EventArgs e)
        {
            UpdateApplyButtonState(true);
        }

        private void ShowName_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateApplyButtonState(true);
        }

        private void ShowCategory_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateApplyButtonState(true);
        }

        private void LineStyle_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateApplyButtonState(true);
        }

        private void fillColor_Button_Click(object sender, EventArgs e)
        {
            using (ColorDialog cd = new System.Windows.Forms.ColorDialog())
            {
                // Alpha-aware picking is allowed only for boundaries and text nodes. All other
                // element types get solid colors only.
                cd.SolidColorOnly = !((this.boundary != null) || (this.noticeTextNode != null) || (this.freeTextNode != null));
                cd.Color = this.fillColor_TextBox.BackColor;

                // The custom color palette is kept in user settings. On first use it is seeded
                // with a copy of the dialog's default custom colors, so the settings array is
                // never null when assigned to the dialog.
                if (Properties.DiagramManagerSettings.Default.CustomColors == null)
                {
                    Properties.DiagramManagerSettings.Default.CustomColors = new int[cd.CustomColors.Length];
                    for (int customColorIndex = 0; customColorIndex < Properties.DiagramManagerSettings.Default.CustomColors.Length; ++customColorIndex)
                    {
                        Properties.DiagramManagerSettings.Default.CustomColors[customColorIndex] = cd.CustomColors[customColorIndex];
                    }
                }
                cd.CustomColors = Properties.DiagramManagerSettings.Default.CustomColors;

                if (DialogResult.OK == cd.ShowDialog())
                {
                    // A color the user picks as transparent is shown as the control color. Setting
                    // BackColor fires the change handler, which enables Apply.
                    this.fillColor_TextBox.BackColor = CreateControlColor(cd.Color);
                    // Custom colors are saved only when the dialog is confirmed, so a cancelled
                    // color dialog leaves the stored palette unchanged.
                    Properties.DiagramManagerSettings.Default.CustomColors = cd.CustomColors;
                    Properties.DiagramManagerSettings.Default.Save();
                }
            }
        }

        private void apply_Button_Click(object sender, EventArgs e)
        {
            // Apply keeps the dialog open. Each click overwrites the element again, but undo
            // values keep only the first earlier state.
            ApplySettings();

            UpdateApplyButtonState(false);
        }

        private void ok_Button_Click(object sender, EventArgs e)
        {           
            // The designer gives this button DialogResult.OK and makes it the AcceptButton, so the
            // form closes after this handler, and Enter triggers it as well.
            ApplySettings();

            UpdateApplyButtonState(false);
        }

        /// <summary>
        /// Event that handles whether the cancel button is clicked.
        /// </summary>
        private void OnClickCancelButton(object sender, EventArgs e)
        {
            // As the CancelButton with DialogResult.Cancel, this also runs on Escape and then
            // closes the form. With no earlier apply there are no undo values, and the element is
            // left as it is.
            if (this.CanRestoreUndoValues)
            {
                RestoreUndoValues();
                // Pushes the restored control values back into the element. This stores nothing
                // new, because the undo keys already exist.
                ApplySettings();
            }            
        }

        private void lineColor_Button_Click(object sender, EventArgs e)
        {
            using (ColorDialog cd = new System.Windows.Forms.ColorDialog())
            {
                // Same color dialog setup as for the fill color, including the shared custom color
                // palette in user settings, but it reads and writes the line color box.
                cd.SolidColorOnly = !((this.boundary != null) || (this.noticeTextNode != null) || (this.freeTextNode != null));

                if (Properties.DiagramManagerSettings.Default.CustomColors == null)
                {
                    Properties.DiagramManagerSettings.Default.CustomColors = new int[cd.CustomColors.Length];
                    for (int customColorIndex = 0; customColorIndex < Properties.DiagramManagerSettings.Default.CustomColors.Length; ++customColorIndex)
                    {
                        Properties.DiagramManagerSettings.Default.CustomColors[customColorIndex] = cd.CustomColors[customColorIndex];
                    }
                }
                cd.CustomColors = Properties.DiagramManagerSettings.Default.CustomColors;

                cd.Color = this.lineColor_TextBox.BackColor;

                if (DialogResult.OK == cd.ShowDialog())
                {
                    this.lineColor_TextBox.BackColor = CreateControlColor(cd.Color);
                    Properties.DiagramManagerSettings.Default.CustomColors = cd.CustomColors;
                    Properties.DiagramManagerSettings.Default.Save();
                }
            }
        }

        /// <summary>
        /// The font dialog edits both the font and the text color. Because the text color box has
        /// no change handler and textFont is not a control value, Apply is enabled explicitly after
        /// OK.
        /// </summary>
        private void textFont_Button_Click(object sender, EventArgs e)
        {
            using (FontDialog fd = new FontDialog())
            {
                fd.Font = this.textFont;
                // The dialog starts from the text color box, which may show the control background
                // in place of a transparent color.
                fd.Color = this.textColor_TextBox.BackColor;
                fd.ShowEffects = true;
                fd.ShowColor = true;

                if (DialogResult.OK == fd.ShowDialog())
                {
                    this.textFont = fd.Font;
                    SetFontText();

                    this.textColor_TextBox.BackColor = CreateControlColor(fd.Color);

                    UpdateApplyButtonState(true);
                }
            }
        }

        /// <summary>
        /// The Help button and the form's F1 HelpRequested event open the same help entry.
        /// </summary>
        static void Help_Button_Click(object sender, EventArgs e)
        {
            DiagramManagerPart.ShowHelp(4);
        }

        static private void Help(object sender, HelpEventArgs hlpevent)
        {
            DiagramManagerPart.ShowHelp(4);
        }
    }
}
