using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    /// <summary>
    /// This Dialog class implements a form for display/change 
    /// the preferences for appearance of a single diagram.
    /// </summary>
    public class DiagramAppearanceForm : System.Windows.Forms.Form
    {
        #region members

        /// <summary>
        /// The diagram, which is shown in its appereance.
        /// </summary>
        private IGraphicalDiagram diagram = null;

        private ErrorProvider gridSizeErrorProvider;
        private ErrorProvider zoomFactorErrorProvider;

        /// <summary>
        /// Designer variables.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancel_Button;
        private System.Windows.Forms.Button ok_Button;
        private System.Windows.Forms.Button apply_Button;
        private System.Windows.Forms.Button help_Button;
        private System.Windows.Forms.NumericUpDown gridSize_NumericUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox snapToGrid_CheckBox;
        private System.Windows.Forms.CheckBox showGrid_CheckBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown zoomFactor_NumericUpDown;

        #endregion

        #region construction and initialization

        /// <summary>
        /// Construction.
        /// </summary>
        public DiagramAppearanceForm()
        {
            // Value and check handlers are attached after InitializeComponent, so they also fire
            // when Initialize fills the controls. Initialize resets the Apply button afterwards.
            this.InitializeComponent();

            this.gridSize_NumericUpDown.Validating += new CancelEventHandler(this.gridSize_NumericUpDown_Validating);
            this.gridSize_NumericUpDown.Validated += new System.EventHandler(this.gridSize_NumericUpDown_Validated);

            this.zoomFactor_NumericUpDown.Validating += new CancelEventHandler(this.zoomFactor_NumericUpDown_Validating);
            this.zoomFactor_NumericUpDown.Validated += new System.EventHandler(this.zoomFactor_NumericUpDown_Validated);

            this.gridSize_NumericUpDown.ValueChanged += new EventHandler(GridSize_NumericUpDown_ValueChanged);
            this.zoomFactor_NumericUpDown.ValueChanged += new EventHandler(ZoomFactor_NumericUpDown_ValueChanged);

            this.showGrid_CheckBox.CheckedChanged += new EventHandler(ShowGrid_CheckBox_CheckedChanged);
            this.snapToGrid_CheckBox.CheckedChanged += new EventHandler(SnapToGrid_CheckBox_CheckedChanged);
        }

        /// <summary>
        /// Sets the diagram for this dialog.
        /// </summary>
        public IGraphicalDiagram Diagram
        {
            // The validation handlers use the diagram and the error providers created by
            // Initialize, so set this before the form is shown. Each set re-reads all values and
            // replaces the error providers.
            set
            {
                this.diagram = value;
                this.Initialize();
            }
        }

        /// <summary>
        /// Update the state of the appliy button, based on any change in one of the dialog controls.
        /// </summary>
        /// <param name="changedSettings">display changed setting or not.</param>
        private void UpdateApplyButtonState(bool changedSettings)
        {
            this.apply_Button.Enabled = changedSettings;
        }

        /// <summary>
        /// Initializes the controls state and values
        /// based on the current diagram.
        /// </summary>
        private void Initialize()
        {
            this.gridSizeErrorProvider = new ErrorProvider();
            this.zoomFactorErrorProvider = new ErrorProvider();

            // With no diagram, the controls keep their designer values and the Apply state is left
            // unchanged.
            if (null != this.diagram)
            {
                // Limits are set before Value because NumericUpDown throws
                // ArgumentOutOfRangeException for a value outside Minimum and Maximum; a diagram
                // grid size outside 5 to 100 would throw here. The designer makes the box
                // read-only, so only the arrows change it, within these limits.
                this.gridSize_NumericUpDown.Minimum = 5;
                this.gridSize_NumericUpDown.Maximum = 100;
                this.gridSize_NumericUpDown.Value = (decimal)this.diagram.GridSize.Value;

                // The control shows zoom in percent; for example, a factor of 1.5 is shown as 150.
                this.zoomFactor_NumericUpDown.Minimum = ConvertZoomFactorToPercent(CommonDiagramConstants.MinimumZoomFactor);
                this.zoomFactor_NumericUpDown.Maximum = ConvertZoomFactorToPercent(CommonDiagramConstants.MaximumZoomFactor);
                this.zoomFactor_NumericUpDown.Value = ConvertZoomFactorToPercent((float)this.diagram.ZoomFactor.Value);

                this.snapToGrid_CheckBox.Checked = this.diagram.SnapToGrid.Value;
                this.showGrid_CheckBox.Checked = this.diagram.ShowGrid.Value;

                // Filling the controls above raised ValueChanged and CheckedChanged, which enabled
                // Apply. This call must stay after them so the form starts in an unchanged state.
                this.UpdateApplyButtonState(false);

                // A read-only diagram disables the four inputs. The OK, Apply and Help buttons are
                // not touched here.
                bool isWriteable = (bool)this.diagram.CheckIsWriteable();

                // Disable controls when diagram is readonly
                this.gridSize_NumericUpDown.Enabled = isWriteable;
                this.zoomFactor_NumericUpDown.Enabled = isWriteable;
                this.showGrid_CheckBox.Enabled = isWriteable;
                this.snapToGrid_CheckBox.Enabled = isWriteable;
            }
        }

        /// <summary>
        /// Applies changed settings from the dialog fileds to current diagram.
        /// </summary>
        private void ApplySettings()
        {
            if (null != this.diagram)
            {
                // Each property is checked with CheckSet before Set and applied on its own, so a
                // value that fails its check is skipped without blocking the others.
                if ((bool)this.diagram.GridSize.CheckSet((float)this.gridSize_NumericUpDown.Value))
                {
                    this.diagram.GridSize.Set((float)this.gridSize_NumericUpDown.Value);
                }

                // The percent is converted twice, once for the check and once for the write, and
                // both give the same float.
                if ((bool)this.diagram.ZoomFactor.CheckSet(ConvertPercentToZoomFactor(this.zoomFactor_NumericUpDown.Value)))
                {
                    this.diagram.ZoomFactor.Set(ConvertPercentToZoomFactor(this.zoomFactor_NumericUpDown.Value));
                }

                if ((bool)this.diagram.SnapToGrid.CheckSet(this.snapToGrid_CheckBox.Checked))
                {
                    this.diagram.SnapToGrid.Set(this.snapToGrid_CheckBox.Checked);
                }

                if ((bool)this.diagram.ShowGrid.CheckSet(this.showGrid_CheckBox.Checked))
                {
                    this.diagram.ShowGrid.Set(this.showGrid_CheckBox.Checked);
                }
            }
        }

        /// <summary>
        /// Converts the zoom factor to percent.
        /// </summary>
        /// <param name="floatZoomFactor">float zoom factor</param>
        /// <returns>decimal percent value of zoom factor</returns>
        private static decimal ConvertZoomFactorToPercent(float floatZoomFactor)
        {
            // Example: 1.25f becomes 125m. The float-to-decimal cast keeps about seven significant
            // digits.
            return (decimal)floatZoomFactor * 100;
        }

        /// <summary>
        /// Converts percent value to float zoom factor.
        /// </summary>
        /// <param name="decimalZoomFactor">decimal percent value of zoom factor</param>
        /// <returns>zoom factor</returns>
        private static float ConvertPercentToZoomFactor(decimal decimalZoomFactor)
        {
            // Example: 150m becomes 1.5f. The result is a float, so a percent such as 33 gives
            // only the nearest float to 0.33.
            return (float)decimalZoomFactor / 100;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Handles a click on the snap to grid checkbox.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void SnapToGrid_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateApplyButtonState(true);
        }

        /// <summary>
        /// Handles a click on the show grid checkbox.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void ShowGrid_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateApplyButtonState(true);
        }

        /// <summary>
        /// Handles a change by user of the zoom factor numeric control.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void ZoomFactor_NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateApplyButtonState(true);
        }

        /// <summary>
        /// Handles a change by user of the grid size numeric control.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void GridSize_NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateApplyButtonState(true);
        }

        /// <summary>
        /// Handles validation of the grid size numeric control.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void gridSize_NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Increase the positon of the icon to fit value box arrow button
            this.gridSizeErrorProvider.SetIconPadding(this.gridSize_NumericUpDown, -35);

            // This runs when focus leaves the box. The value is checked against the diagram with
            // the same CheckSet used by ApplySettings.
            ElementCheckResult result = diagram.GridSize.CheckSet((float)this.gridSize_NumericUpDown.Value);
            if (!(bool)result)
            {
                // Show message box
                result.Message.Submit();

                // Show icon with result message
                this.gridSizeErrorProvider.SetError(this.gridSize_NumericUpDown, result.MessageText);

                // Cancelling keeps focus in the box, so the user cannot move on until the value is
                // changed to one that passes. Apply stays disabled meanwhile.
                e.Cancel = true;
                this.gridSize_NumericUpDown.Focus();
                this.UpdateApplyButtonState(false);
            }
        }

        /// <summary>
        /// Handles validation of the grid size numeric control.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void gridSize_NumericUpDown_Validated(object sender, System.EventArgs e)
        {
            // This runs only when Validating did not cancel, so it removes any error icon left
            // from an earlier failed check.
            this.gridSizeErrorProvider.SetError(this.gridSize_NumericUpDown, "");
        }

        /// <summary>
        /// Handles validation of the zoom factor numeric control.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void zoomFactor_NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Increase the positon of the icon to fit value box arrow button
            this.zoomFactorErrorProvider.SetIconPadding(this.zoomFactor_NumericUpDown, -35);

            // The same rule applies as for grid size, with the shown percent converted back to a
            // factor before the check.
            ElementCheckResult result = diagram.ZoomFactor.CheckSet(ConvertPercentToZoomFactor(this.zoomFactor_NumericUpDown.Value));
            if (!(bool)result)
            {
                // Show message box
                result.Message.Submit();

                // Show icon with result message
                this.zoomFactorErrorProvider.SetError(this.zoomFactor_NumericUpDown, result.MessageText);

                e.Cancel = true;
                this.zoomFactor_NumericUpDown.Focus();
                this.UpdateApplyButtonState(false);
            }
        }

        /// <summary>
        /// Handles validation of the zoom factor numeric control.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void zoomFactor_NumericUpDown_Validated(object sender, System.EventArgs e)
        {
            this.zoomFactorErrorProvider.SetError(this.zoomFactor_NumericUpDown, "");
        }

        /// <summary>
        /// Handles a click on the help button.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void help_Button_Click(object sender, EventArgs e)
        {
            DiagramManagerPart.ShowHelp((int)DiagramManagerPart.HelpTopics.DiagramAppearanceDialog);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // F1 opens the same topic as the Help button. Other keys go to the base handler.
            if (e.KeyCode == Keys.F1)
            {
                DiagramManagerPart.ShowHelp((int)DiagramManagerPart.HelpTopics.DiagramAppearanceDialog);
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Handles a click on the apply button.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void apply_Button_Click(object sender, EventArgs e)
        {
            this.ApplySettings();
            this.UpdateApplyButtonState(false);
        }

        /// <summary>
        /// Handles a click on the ok button.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void ok_Button_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.OK, so the form closes after this
            // handler has applied the settings. Cancel closes without applying, but values already
            // written by Apply stay.
            this.ApplySettings();
            this.UpdateApplyButtonState(false);
        }

        /// <summary>
        /// Handles the Help Event of the window.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event arguments</param>
        private static void Help(object sender, HelpEventArgs hlpevent)
        {
            // This is hooked to HelpRequested in the designer. It needs no instance state, so it
            // is static.
            DiagramManagerPart.ShowHelp((int)DiagramManagerPart.HelpTopics.DiagramAppearanceDialog);
        }

        #endregion

        #region implementation

        /// <summary>
        /// Clean up code.
        /// </summary>
        /// <param name="disposing">true, if resources should be cleaned up</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramAppearanceForm));
            this.cancel_Button = new System.Windows.Forms.Button();
            this.ok_Button = new System.Windows.Forms.Button();
            this.apply_Button = new System.Windows.Forms.Button();
            this.help_Button = new System.Windows.Forms.Button();
            this.gridSize_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.snapToGrid_CheckBox = new System.Windows.Forms.CheckBox();
            this.showGrid_CheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zoomFactor_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.gridSize_NumericUpDown)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomFactor_NumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cancel_Button
            // 
            this.cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancel_Button, "cancel_Button");
            this.cancel_Button.Name = "cancel_Button";
            this.cancel_Button.UseVisualStyleBackColor = true;
            // 
            // ok_Button
            // 
            this.ok_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ok_Button, "ok_Button");
            this.ok_Button.Name = "ok_Button";
            this.ok_Button.UseVisualStyleBackColor = true;
            this.ok_Button.Click += new System.EventHandler(this.ok_Button_Click);
            // 
            // apply_Button
            // 
            resources.ApplyResources(this.apply_Button, "apply_Button");
            this.apply_Button.Name = "apply_Button";
            this.apply_Button.UseVisualStyleBackColor = true;
            this.apply_Button.Click += new System.EventHandler(this.apply_Button_Click);
            // 
            // help_Button
            // 
            resources.ApplyResources(this.help_Button, "help_Button");
            this.help_Button.Name = "help_Button";
            this.help_Button.UseVisualStyleBackColor = true;
            this.help_Button.Click += new System.EventHandler(this.help_Button_Click);
            // 
            // gridSize_NumericUpDown
            // 
            resources.ApplyResources(this.gridSize_NumericUpDown, "gridSize_NumericUpDown");
            this.gridSize_NumericUpDown.Name = "gridSize_NumericUpDown";
            this.gridSize_NumericUpDown.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // snapToGrid_CheckBox
            // 
            resources.ApplyResources(this.snapToGrid_CheckBox, "snapToGrid_CheckBox");
            this.snapToGrid_CheckBox.Name = "snapToGrid_CheckBox";
            this.snapToGrid_CheckBox.UseVisualStyleBackColor = true;
            // 
            // showGrid_CheckBox
            // 
            resources.ApplyResources(this.showGrid_CheckBox, "showGrid_CheckBox");
            this.showGrid_CheckBox.Name = "showGrid_CheckBox";
            this.showGrid_CheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.showGrid_CheckBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.snapToGrid_CheckBox);
            this.groupBox1.Controls.Add(this.gridSize_NumericUpDown);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // zoomFactor_NumericUpDown
            // 
            resources.ApplyResources(this.zoomFactor_NumericUpDown, "zoomFactor_NumericUpDown");
            this.zoomFactor_NumericUpDown.Name = "zoomFactor_NumericUpDown";
            this.zoomFactor_NumericUpDown.ReadOnly = true;
            // 
            // DiagramAppearanceForm
            // 
            this.AcceptButton = this.ok_Button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_Button;
            this.Controls.Add(this.zoomFactor_NumericUpDown);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.help_Button);
            this.Controls.Add(this.apply_Button);
            this.Controls.Add(this.ok_Button);
            this.Controls.Add(this.cancel_Button);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiagramAppearanceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(Help);
            ((System.ComponentModel.ISupportInitialize)(this.gridSize_NumericUpDown)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomFactor_NumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
