/*
 * Builds a property dialog from a list of graphical property descriptors and writes the edited
 * values back into those same descriptor objects. The caller sets GraphicalPropertyDescriptors and
 * then calls InitControls, which adds one grid row per descriptor, with a label in column 0 and a
 * type-specific editor in column 1. It also records each editor and descriptor pair in a list kept
 * per editor type. Numeric editors check their values against the descriptor's minimum and
 * maximum, and UpdateErrorHandling enables or disables the OK button from those results. OnOkClick
 * copies every editor's value back into its descriptor; the pair lists exist only after
 * InitControls has run.
 */
using DevExpress.Xpf.Editors.Validation;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    /// <summary>
    /// Interaction logic for GraphicalProperties.xaml
    /// </summary>
    internal partial class GraphicalProperties : DiagramPropertyWindow
    {
        /// <summary>
        /// The six pair lists link each created editor to the descriptor it edits; OnOkClick finds
        /// an editor by scanning the list of the matching type and comparing descriptors by
        /// reference, so the lists act as lookup maps.
        /// </summary>
        private List<KeyValuePair<CheckEdit, GraphicalPropertyDescriptors.BooleanDescriptor>> controlBooleanDescriptiorMap;
        private List<KeyValuePair<PopupColorEdit, GraphicalPropertyDescriptors.BrushDescriptor>> controlBrushDescriptiorMap;
        private List<KeyValuePair<ComboBoxEdit, GraphicalPropertyDescriptors.ChoiseDescriptor>> controlChoiseDescriptiorMap;
        private List<KeyValuePair<FontEdit, GraphicalPropertyDescriptors.FontDescriptor>> controlFontDescriptiorMap;
        private List<KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericFloatDescriptor>> controlNumericFloatDescriptiorMap;
        private List<KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericIntegerDescriptor>> controlNumericIntegerDescriptiorMap;
        /// <summary>
        /// Backing store for GraphicalPropertyDescriptors; the dialog changes the descriptor
        /// objects in this list, so the caller sees the edits through its own references.
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;

        /// <summary>
        /// Starts with an empty descriptor list, so calling InitControls before any list is
        /// assigned builds no rows instead of failing; the window also loses its minimize and
        /// maximize buttons.
        /// </summary>
        public GraphicalProperties()
        {
            InitializeComponent();
            GraphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();
            WindowHelper.HideMaxButton(this);
            WindowHelper.HideMinButton(this);
        }

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get { return graphicalPropertyDescriptors; }
            set { graphicalPropertyDescriptors = value; }
        }

        /// <summary>
        /// Replaces the six pair lists, then walks the descriptors in order and builds one row for
        /// each. The first matching Is... flag, checked in the order brush, boolean, integer,
        /// float, font, choice, picks the editor. A descriptor with none of these flags gets no
        /// row. Each row is 30 units high, and its index is RowDefinitions.Count - 1 read just
        /// after the row is added; if the grid starts with no rows, the third descriptor shown
        /// lands in row 2.
        /// </summary>
        public void InitControls()
        {
            controlBrushDescriptiorMap = new List<KeyValuePair<PopupColorEdit, GraphicalPropertyDescriptors.BrushDescriptor>>();
            controlBooleanDescriptiorMap = new List<KeyValuePair<CheckEdit, GraphicalPropertyDescriptors.BooleanDescriptor>>();
            controlNumericIntegerDescriptiorMap = new List<KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericIntegerDescriptor>>();
            controlNumericFloatDescriptiorMap = new List<KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericFloatDescriptor>>();
            controlFontDescriptiorMap = new List<KeyValuePair<FontEdit, GraphicalPropertyDescriptors.FontDescriptor>>();
            controlChoiseDescriptiorMap = new List<KeyValuePair<ComboBoxEdit, GraphicalPropertyDescriptors.ChoiseDescriptor>>();
            foreach (IGraphicalPropertyDescriptor gd in this.GraphicalPropertyDescriptors)
            {
                if (gd.IsBrushDescriptor)
                {
                    GraphicalPropertyDescriptors.BrushDescriptor bd = gd as GraphicalPropertyDescriptors.BrushDescriptor;
                    // The color editor holds only the brush's Color; OnOkClick builds a new
                    // SolidColorBrush from it, not the original brush object.
                    PopupColorEdit pce = new PopupColorEdit() { Color = bd.Value.Color, VerticalAlignment = VerticalAlignment.Center };
                    Label lbl = new Label() { Content = bd.Name, VerticalContentAlignment = VerticalAlignment.Center };
                    this.controlBrushDescriptiorMap.Add(new KeyValuePair<PopupColorEdit, BrushDescriptor>(pce, bd));
                    tbl.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30.0) });
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    lbl.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    pce.SetValue(Grid.ColumnProperty, 1);
                    pce.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    tbl.Children.Add(lbl);
                    tbl.Children.Add(pce);
                }
                else if (gd.IsBooleanDescriptor)
                {
                    GraphicalPropertyDescriptors.BooleanDescriptor bd = gd as GraphicalPropertyDescriptors.BooleanDescriptor;
                    // The check box starts from the descriptor's boolean value; its IsChecked
                    // state is read back on OK.
                    CheckEdit ce = new CheckEdit() { EditValue = bd.Value };
                    this.controlBooleanDescriptiorMap.Add(new KeyValuePair<CheckEdit, BooleanDescriptor>(ce, bd));
                    Label lbl = new Label() { Content = bd.Name, VerticalContentAlignment = VerticalAlignment.Center };
                    tbl.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30.0) });
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    lbl.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    ce.SetValue(Grid.ColumnProperty, 1);
                    ce.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    tbl.Children.Add(lbl);
                    tbl.Children.Add(ce);
                }
                else if (gd.IsNumericIntegerDescriptor)
                {
                    GraphicalPropertyDescriptors.NumericIntegerDescriptor nID = gd as GraphicalPropertyDescriptors.NumericIntegerDescriptor;
                    // Tag carries the descriptor so ValidateNumericIntegerControl can read the
                    // range straight from the sender. Immediate posting makes EditValue follow
                    // typing, and AllowLeaveEditor lets focus leave an invalid value; the OK
                    // button gate then blocks it. The tooltip prints the limits in invariant
                    // culture, so a range of 0 to 100 shows "0" and "100" after the captions,
                    // whatever the UI culture.
                    SpinEdit se = new SpinEdit()
                    {
                        Text = nID.Name,
                        EditValue = nID.Value, VerticalAlignment = VerticalAlignment.Center,
                        AllowSpinOnMouseWheel=false, ShowEditorButtons=false, Tag=nID,
                        IsFloatValue=false, InvalidValueBehavior= InvalidValueBehavior.AllowLeaveEditor,
                        EditValuePostMode = DevExpress.Xpf.Editors.PostMode.Immediate,
                        ToolTip = Resource.MinimumValueCaption + nID.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "; " + Resource.MaximumValueCaption + nID.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)
                    };
                    // Validate enforces the range on each edit, and KeyUp re-evaluates whether OK
                    // may be pressed once the key is released.
                    se.Validate += ValidateNumericIntegerControl;
                    se.KeyUp += NumericControlKeyUp;
                    this.controlNumericIntegerDescriptiorMap.Add(new KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericIntegerDescriptor>(se, nID));
                    Label lbl = new Label() { Content = nID.Name, VerticalContentAlignment = VerticalAlignment.Center };
                    tbl.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30.0) });
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    lbl.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    se.SetValue(Grid.ColumnProperty, 1);
                    se.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    tbl.Children.Add(lbl);
                    tbl.Children.Add(se);
                }
                else if (gd.IsNumericFloatDescriptor)
                {
                    GraphicalPropertyDescriptors.NumericFloatDescriptor nFD = gd as GraphicalPropertyDescriptors.NumericFloatDescriptor;
                    // Set up like the integer editor, except IsFloatValue is left at its default,
                    // so fractional input is accepted; Tag again gives the validator its
                    // descriptor.
                    SpinEdit se = new SpinEdit()
                    {
                        Text = nFD.Name,
                        EditValue = nFD.Value,
                        Tag = nFD,
                        VerticalAlignment = VerticalAlignment.Center,
                        AllowSpinOnMouseWheel = false,
                        ShowEditorButtons = false,
                        InvalidValueBehavior = InvalidValueBehavior.AllowLeaveEditor,
                        EditValuePostMode = DevExpress.Xpf.Editors.PostMode.Immediate,
                        ToolTip = Resource.MinimumValueCaption + nFD.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "; " + Resource.MaximumValueCaption + nFD.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)

                    };
                    // Uses the float validator, which also accepts float-typed values, and shares
                    // the KeyUp handler with the integer editors.
                    se.Validate += ValidateNumericFloatControl;
                    se.KeyUp += NumericControlKeyUp;
                    this.controlNumericFloatDescriptiorMap.Add(new KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericFloatDescriptor>(se, nFD));
                    Label lbl = new Label() { Content = nFD.Name, VerticalContentAlignment = VerticalAlignment.Center };
                    tbl.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30.0) });
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    lbl.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    se.SetValue(Grid.ColumnProperty, 1);
                    se.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    tbl.Children.Add(lbl);
                    tbl.Children.Add(se);
                }
                else if (gd.IsFontDescriptorDescriptor)
                {
                    GraphicalPropertyDescriptors.FontDescriptor bd = gd as GraphicalPropertyDescriptors.FontDescriptor;
                    // The font editor starts from the descriptor's font; on OK its Font is stored
                    // back unchanged.
                    FontEdit fe = new FontEdit() { Text = bd.Name, Font = bd.Value, VerticalAlignment = VerticalAlignment.Center };
                    this.controlFontDescriptiorMap.Add(new KeyValuePair<FontEdit, GraphicalPropertyDescriptors.FontDescriptor>(fe, bd));
                    Label lbl = new Label() { Content = bd.Name, VerticalContentAlignment = VerticalAlignment.Center };
                    tbl.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30.0) });
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    lbl.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    fe.SetValue(Grid.ColumnProperty, 1);
                    fe.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    tbl.Children.Add(lbl);
                    tbl.Children.Add(fe);
                }
                else if (gd.IsChoiseDescriptor)
                {
                    GraphicalPropertyDescriptors.ChoiseDescriptor cD = gd as GraphicalPropertyDescriptors.ChoiseDescriptor;
                    // SelectedIndex is set here while the list is still empty, so nothing can be
                    // selected yet; it is set again after the items are filled in.
                    ComboBoxEdit cbo = new ComboBoxEdit() { Text = cD.Name, SelectedIndex = cD.Value, VerticalContentAlignment = VerticalAlignment.Center, Height = 24, IsTextEditable = false };
                    // EnumType holds a value of the enum, so GetType yields the enum type whose
                    // members become the choices, in the order Enum.GetValues returns them.
                    Array items = Enum.GetValues(cD.EnumType.GetType());
                    foreach (object o in items)
                    {
                        // Values found in ExcludeList are left out. The stored index therefore
                        // counts positions in the filtered list, not enum values: with members A,
                        // B, C and B excluded, index 1 selects C.
                        if (!cD.ExcludeList.Contains(o))
                            cbo.Items.Add(o);
                    }
                    // This repeat now lands on a real item because the list is filled; an index
                    // past the end of the list leaves nothing selected.
                    cbo.SelectedIndex = cD.Value;
                    this.controlChoiseDescriptiorMap.Add(new KeyValuePair<ComboBoxEdit, GraphicalPropertyDescriptors.ChoiseDescriptor>(cbo, cD));
                    Label lbl = new Label() { Content = cD.Name, VerticalContentAlignment = VerticalAlignment.Center };
                    tbl.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30.0) });
                    lbl.SetValue(Grid.ColumnProperty, 0);
                    lbl.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    cbo.SetValue(Grid.ColumnProperty, 1);
                    cbo.SetValue(Grid.RowProperty, tbl.RowDefinitions.Count - 1);
                    tbl.Children.Add(lbl);
                    tbl.Children.Add(cbo);
                }
            }


        }

        /// <summary>
        /// Range check for integer editors. A null value returns early and leaves the result valid.
        /// Both decimal and int values are compared with the descriptor's limits, inclusive at each
        /// end: with limits 1 and 10, the value 10 passes and 12 is marked invalid with a message
        /// naming both limits. A value of any other type gets no range check.
        /// </summary>
        private void ValidateNumericIntegerControl(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            if (e == null || e.Value == null)
                return;

            SpinEdit se = sender as SpinEdit;
            if(se != null)
            {
                if (e.Value is decimal)
                {
                    decimal value = (decimal)e.Value;
                    GraphicalPropertyDescriptors.NumericIntegerDescriptor nID = se.Tag as GraphicalPropertyDescriptors.NumericIntegerDescriptor;
                    if((value < nID.MinValue) || (nID.MaxValue < value))
                    {
                        e.IsValid = false;
                        e.ErrorContent = Resource.ValueIsOutOfRangeTooltip + Resource.MinimumValueCaption + nID.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "; " + Resource.MaximumValueCaption + nID.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                } 
                else 
                    if (e.Value is int)
                    {
                        int value = (int)e.Value;
                        GraphicalPropertyDescriptors.NumericIntegerDescriptor nID = se.Tag as GraphicalPropertyDescriptors.NumericIntegerDescriptor;
                        if ((value < nID.MinValue) || (nID.MaxValue < value))
                        {
                            e.IsValid = false;
                            e.ErrorContent = Resource.ValueIsOutOfRangeTooltip + Resource.MinimumValueCaption + nID.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "; " + Resource.MaximumValueCaption + nID.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                    }
                // Marking the event handled makes the editor use this handler's IsValid and
                // ErrorContent, and it happens for every SpinEdit sender, whether or not a range
                // check ran.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Range check for float editors. A float value is converted to decimal first, so both
        /// limits are compared as decimal values; the comparison includes both ends.
        /// </summary>
        private void ValidateNumericFloatControl(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            if (e == null || e.Value == null)
                return;

            SpinEdit se = sender as SpinEdit;
            if(se != null)
            {
                // Starts at 0, so a value that is neither float nor decimal is checked as 0; with
                // limits 1 to 5, such a value is marked invalid.
                decimal value = 0;
                if (e.Value is float)
                {
                    float f = (float)e.Value;
                    value = (decimal)f;
                }
                else
                {
                    if (e.Value is decimal)
                    {
                        decimal d = (decimal)e.Value;
                        value = d;
                    }
                }

                GraphicalPropertyDescriptors.NumericFloatDescriptor nFD = se.Tag as GraphicalPropertyDescriptors.NumericFloatDescriptor;
                if ((value < nFD.MinValue) || (nFD.MaxValue < value))
                {
                    e.IsValid = false;
                    e.ErrorContent = Resource.ValueIsOutOfRangeTooltip + Resource.MinimumValueCaption + nFD.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "; " + Resource.MaximumValueCaption + nFD.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Runs after every key release in a numeric editor, so the OK button's enabled state
        /// follows the validation errors as the user types.
        /// </summary>
        private void NumericControlKeyUp(object sender, KeyEventArgs e)
        {
            this.UpdateErrorHandling();
        }
        /// <summary>
        /// Opens the dialog's context help page; F1 reaches the same page through OnPreviewKeyDown.
        /// </summary>
        private void OnHelpClick(object sender, RoutedEventArgs e)
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.ApperiancesDialog);
        }

        /// <summary>
        /// Checks all numeric editors again, since KeyUp alone does not cover changes made without
        /// a key. Any remaining validation error stops here, leaving the dialog open with OK
        /// disabled.
        /// </summary>
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            if (!this.UpdateErrorHandling())
                return;
            this.DialogResult = true;
            // Writes each editor value back into its descriptor. The descriptor is matched by
            // reference in the pair list of its type, and the same flag order as InitControls
            // keeps the cases aligned. A descriptor with no matching pair keeps its old value.
            foreach (IGraphicalPropertyDescriptor gd in this.GraphicalPropertyDescriptors)
            {
                if (gd.IsBrushDescriptor)
                {
                    GraphicalPropertyDescriptors.BrushDescriptor bd = gd as GraphicalPropertyDescriptors.BrushDescriptor;
                    foreach (KeyValuePair<PopupColorEdit, GraphicalPropertyDescriptors.BrushDescriptor> k in this.controlBrushDescriptiorMap)
                    {
                        if (k.Value == bd)
                            bd.Value = new System.Windows.Media.SolidColorBrush(k.Key.Color);
                    }
                    continue;
                }
                if (gd.IsBooleanDescriptor)
                {
                    GraphicalPropertyDescriptors.BooleanDescriptor bd = gd as GraphicalPropertyDescriptors.BooleanDescriptor;
                    foreach (KeyValuePair<CheckEdit, GraphicalPropertyDescriptors.BooleanDescriptor> k in this.controlBooleanDescriptiorMap)
                    {
                        if (k.Value == bd)
                            bd.Value = k.Key.IsChecked.GetValueOrDefault();
                    }
                    continue;
                }
                if (gd.IsNumericIntegerDescriptor)
                {
                    GraphicalPropertyDescriptors.NumericIntegerDescriptor nID = gd as GraphicalPropertyDescriptors.NumericIntegerDescriptor;
                    foreach (KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericIntegerDescriptor> k in this.controlNumericIntegerDescriptiorMap)
                    {
                        if (k.Value == nID)
                            nID.Value = (int)(k.Key.Value);
                    }
                    continue;
                }

                if (gd.IsNumericFloatDescriptor)
                {
                    GraphicalPropertyDescriptors.NumericFloatDescriptor nFD = gd as GraphicalPropertyDescriptors.NumericFloatDescriptor;
                    foreach (KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericFloatDescriptor> k in this.controlNumericFloatDescriptiorMap)
                    {
                        if (k.Value == nFD)
                            nFD.Value = (float)(k.Key.Value);
                    }
                    continue;
                }
                if (gd.IsFontDescriptorDescriptor)
                {
                    GraphicalPropertyDescriptors.FontDescriptor bd = gd as GraphicalPropertyDescriptors.FontDescriptor;
                    foreach (KeyValuePair<FontEdit, GraphicalPropertyDescriptors.FontDescriptor> k in this.controlFontDescriptiorMap)
                    {
                        if (k.Value == bd)
                            bd.Value = k.Key.Font;
                    }
                    continue;
                }
                if (gd.IsChoiseDescriptor)
                {
                    GraphicalPropertyDescriptors.ChoiseDescriptor cD = gd as GraphicalPropertyDescriptors.ChoiseDescriptor;
                    foreach (KeyValuePair<ComboBoxEdit, GraphicalPropertyDescriptors.ChoiseDescriptor> k in this.controlChoiseDescriptiorMap)
                    {
                        if (k.Value == cD)
                            cD.Value = k.Key.SelectedIndex;
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// F1 opens the same help page as the Help button; the key event is not marked handled, so
        /// it keeps routing.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.ApperiancesDialog);
            }
        }
        /// <summary>
        /// Returns false and disables OK at the first numeric editor that has a ValidationError;
        /// float editors are scanned before integer ones, which does not change the outcome. Only
        /// SpinEdit editors are checked, since the other editor types have no range validation
        /// here. Both lists must already exist, which holds only after InitControls.
        /// </summary>
        private bool UpdateErrorHandling()
        {
            foreach (KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericFloatDescriptor> k in this.controlNumericFloatDescriptiorMap)
            {
                if (k.Key.ValidationError != null)
                {
                    OkButton.IsEnabled = false;
                    return false;
                }
               
            }
            foreach (KeyValuePair<SpinEdit, GraphicalPropertyDescriptors.NumericIntegerDescriptor> k in this.controlNumericIntegerDescriptiorMap)
            {
                if (k.Key.ValidationError != null)
                {
                    OkButton.IsEnabled = false;
                    return false;
                }
            }
            // Reached only when no numeric editor has an error, so OK is enabled again after an
            // earlier error has been corrected.
            OkButton.IsEnabled = true;
            return true;
        }


    }
}
