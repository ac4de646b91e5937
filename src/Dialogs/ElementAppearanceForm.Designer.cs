namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    partial class ElementAppearanceForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the ressources the element appearance form uses.
        /// </summary>       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementAppearanceForm));
            this.cancel_Button = new System.Windows.Forms.Button();
            this.ok_Button = new System.Windows.Forms.Button();
            this.apply_Button = new System.Windows.Forms.Button();
            this.help_Button = new System.Windows.Forms.Button();
            this.element_GroupBox = new System.Windows.Forms.GroupBox();
            this.showCategory_CheckBox = new System.Windows.Forms.CheckBox();
            this.showName_CheckBox = new System.Windows.Forms.CheckBox();
            this.lineColor_Button = new System.Windows.Forms.Button();
            this.fillColor_Button = new System.Windows.Forms.Button();
            this.labelPosition_ComboBox = new System.Windows.Forms.ComboBox();
            this.lineStyle_ComboBox = new System.Windows.Forms.ComboBox();
            this.lineColor_TextBox = new System.Windows.Forms.TextBox();
            this.fillColor_TextBox = new System.Windows.Forms.TextBox();
            this.labelPosition_Label = new System.Windows.Forms.Label();
            this.lineStyle_Label = new System.Windows.Forms.Label();
            this.lineColor_Label = new System.Windows.Forms.Label();
            this.fillColor_Label = new System.Windows.Forms.Label();
            this.text_GroupBox = new System.Windows.Forms.GroupBox();
            this.fontSize_TextBox = new System.Windows.Forms.TextBox();
            this.fontStyle_TextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textFont_Button = new System.Windows.Forms.Button();
            this.fontName_TextBox = new System.Windows.Forms.TextBox();
            this.textColor_TextBox = new System.Windows.Forms.TextBox();
            this.textColor_Label = new System.Windows.Forms.Label();
            this.textFont_Label = new System.Windows.Forms.Label();
            this.element_GroupBox.SuspendLayout();
            this.text_GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancel_Button
            // 
            this.cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancel_Button, "cancel_Button");
            this.cancel_Button.Name = "cancel_Button";
            this.cancel_Button.UseVisualStyleBackColor = true;
            this.cancel_Button.Click += new System.EventHandler(this.OnClickCancelButton);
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
            this.help_Button.Click += new System.EventHandler(Help_Button_Click);
            // 
            // element_GroupBox
            // 
            this.element_GroupBox.Controls.Add(this.showCategory_CheckBox);
            this.element_GroupBox.Controls.Add(this.showName_CheckBox);
            this.element_GroupBox.Controls.Add(this.lineColor_Button);
            this.element_GroupBox.Controls.Add(this.fillColor_Button);
            this.element_GroupBox.Controls.Add(this.labelPosition_ComboBox);
            this.element_GroupBox.Controls.Add(this.lineStyle_ComboBox);
            this.element_GroupBox.Controls.Add(this.lineColor_TextBox);
            this.element_GroupBox.Controls.Add(this.fillColor_TextBox);
            this.element_GroupBox.Controls.Add(this.labelPosition_Label);
            this.element_GroupBox.Controls.Add(this.lineStyle_Label);
            this.element_GroupBox.Controls.Add(this.lineColor_Label);
            this.element_GroupBox.Controls.Add(this.fillColor_Label);
            resources.ApplyResources(this.element_GroupBox, "element_GroupBox");
            this.element_GroupBox.Name = "element_GroupBox";
            this.element_GroupBox.TabStop = false;
            // 
            // showCategory_CheckBox
            // 
            resources.ApplyResources(this.showCategory_CheckBox, "showCategory_CheckBox");
            this.showCategory_CheckBox.Name = "showCategory_CheckBox";
            this.showCategory_CheckBox.UseVisualStyleBackColor = true;
            // 
            // showName_CheckBox
            // 
            resources.ApplyResources(this.showName_CheckBox, "showName_CheckBox");
            this.showName_CheckBox.Name = "showName_CheckBox";
            this.showName_CheckBox.UseVisualStyleBackColor = true;
            // 
            // lineColor_Button
            // 
            resources.ApplyResources(this.lineColor_Button, "lineColor_Button");
            this.lineColor_Button.Name = "lineColor_Button";
            this.lineColor_Button.UseVisualStyleBackColor = true;
            this.lineColor_Button.Click += new System.EventHandler(this.lineColor_Button_Click);
            // 
            // fillColor_Button
            // 
            resources.ApplyResources(this.fillColor_Button, "fillColor_Button");
            this.fillColor_Button.Name = "fillColor_Button";
            this.fillColor_Button.UseVisualStyleBackColor = true;
            this.fillColor_Button.Click += new System.EventHandler(this.fillColor_Button_Click);
            // 
            // labelPosition_ComboBox
            // 
            this.labelPosition_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.labelPosition_ComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.labelPosition_ComboBox, "labelPosition_ComboBox");
            this.labelPosition_ComboBox.Name = "labelPosition_ComboBox";
            // 
            // lineStyle_ComboBox
            // 
            this.lineStyle_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineStyle_ComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.lineStyle_ComboBox, "lineStyle_ComboBox");
            this.lineStyle_ComboBox.Name = "lineStyle_ComboBox";
            // 
            // lineColor_TextBox
            // 
            this.lineColor_TextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.lineColor_TextBox, "lineColor_TextBox");
            this.lineColor_TextBox.Name = "lineColor_TextBox";
            this.lineColor_TextBox.ReadOnly = true;
            this.lineColor_TextBox.TabStop = false;
            // 
            // fillColor_TextBox
            // 
            this.fillColor_TextBox.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.fillColor_TextBox, "fillColor_TextBox");
            this.fillColor_TextBox.Name = "fillColor_TextBox";
            this.fillColor_TextBox.ReadOnly = true;
            this.fillColor_TextBox.TabStop = false;
            // 
            // labelPosition_Label
            // 
            resources.ApplyResources(this.labelPosition_Label, "labelPosition_Label");
            this.labelPosition_Label.Name = "labelPosition_Label";
            // 
            // lineStyle_Label
            // 
            resources.ApplyResources(this.lineStyle_Label, "lineStyle_Label");
            this.lineStyle_Label.Name = "lineStyle_Label";
            // 
            // lineColor_Label
            // 
            resources.ApplyResources(this.lineColor_Label, "lineColor_Label");
            this.lineColor_Label.Name = "lineColor_Label";
            // 
            // fillColor_Label
            // 
            resources.ApplyResources(this.fillColor_Label, "fillColor_Label");
            this.fillColor_Label.Name = "fillColor_Label";
            // 
            // text_GroupBox
            // 
            this.text_GroupBox.Controls.Add(this.fontSize_TextBox);
            this.text_GroupBox.Controls.Add(this.fontStyle_TextBox);
            this.text_GroupBox.Controls.Add(this.label2);
            this.text_GroupBox.Controls.Add(this.label1);
            this.text_GroupBox.Controls.Add(this.textFont_Button);
            this.text_GroupBox.Controls.Add(this.fontName_TextBox);
            this.text_GroupBox.Controls.Add(this.textColor_TextBox);
            this.text_GroupBox.Controls.Add(this.textColor_Label);
            this.text_GroupBox.Controls.Add(this.textFont_Label);
            resources.ApplyResources(this.text_GroupBox, "text_GroupBox");
            this.text_GroupBox.Name = "text_GroupBox";
            this.text_GroupBox.TabStop = false;
            // 
            // fontSize_TextBox
            // 
            this.fontSize_TextBox.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.fontSize_TextBox, "fontSize_TextBox");
            this.fontSize_TextBox.Name = "fontSize_TextBox";
            this.fontSize_TextBox.ReadOnly = true;
            this.fontSize_TextBox.TabStop = false;
            // 
            // fontStyle_TextBox
            // 
            this.fontStyle_TextBox.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.fontStyle_TextBox, "fontStyle_TextBox");
            this.fontStyle_TextBox.Name = "fontStyle_TextBox";
            this.fontStyle_TextBox.ReadOnly = true;
            this.fontStyle_TextBox.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textFont_Button
            // 
            resources.ApplyResources(this.textFont_Button, "textFont_Button");
            this.textFont_Button.Name = "textFont_Button";
            this.textFont_Button.UseVisualStyleBackColor = true;
            this.textFont_Button.Click += new System.EventHandler(this.textFont_Button_Click);
            // 
            // fontName_TextBox
            // 
            this.fontName_TextBox.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.fontName_TextBox, "fontName_TextBox");
            this.fontName_TextBox.Name = "fontName_TextBox";
            this.fontName_TextBox.ReadOnly = true;
            this.fontName_TextBox.TabStop = false;
            // 
            // textColor_TextBox
            // 
            this.textColor_TextBox.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textColor_TextBox, "textColor_TextBox");
            this.textColor_TextBox.Name = "textColor_TextBox";
            this.textColor_TextBox.ReadOnly = true;
            this.textColor_TextBox.TabStop = false;
            // 
            // textColor_Label
            // 
            resources.ApplyResources(this.textColor_Label, "textColor_Label");
            this.textColor_Label.Name = "textColor_Label";
            // 
            // textFont_Label
            // 
            resources.ApplyResources(this.textFont_Label, "textFont_Label");
            this.textFont_Label.Name = "textFont_Label";
            // 
            // ElementAppearanceForm
            // 
            this.AcceptButton = this.ok_Button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_Button;
            this.Controls.Add(this.text_GroupBox);
            this.Controls.Add(this.element_GroupBox);
            this.Controls.Add(this.help_Button);
            this.Controls.Add(this.apply_Button);
            this.Controls.Add(this.ok_Button);
            this.Controls.Add(this.cancel_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementAppearanceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(Help);
            this.element_GroupBox.ResumeLayout(false);
            this.element_GroupBox.PerformLayout();
            this.text_GroupBox.ResumeLayout(false);
            this.text_GroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cancel_Button;
        private System.Windows.Forms.Button ok_Button;
        private System.Windows.Forms.Button apply_Button;
        private System.Windows.Forms.Button help_Button;
        private System.Windows.Forms.GroupBox element_GroupBox;
        private System.Windows.Forms.GroupBox text_GroupBox;
        private System.Windows.Forms.Label labelPosition_Label;
        private System.Windows.Forms.Label lineStyle_Label;
        private System.Windows.Forms.Label lineColor_Label;
        private System.Windows.Forms.Label fillColor_Label;
        private System.Windows.Forms.ComboBox lineStyle_ComboBox;
        private System.Windows.Forms.TextBox lineColor_TextBox;
        private System.Windows.Forms.TextBox fillColor_TextBox;
        private System.Windows.Forms.Button lineColor_Button;
        private System.Windows.Forms.Button fillColor_Button;
        private System.Windows.Forms.ComboBox labelPosition_ComboBox;
        private System.Windows.Forms.Label textColor_Label;
        private System.Windows.Forms.Label textFont_Label;
        private System.Windows.Forms.TextBox fontName_TextBox;
        private System.Windows.Forms.Button textFont_Button;
        private System.Windows.Forms.TextBox textColor_TextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox fontSize_TextBox;
        private System.Windows.Forms.TextBox fontStyle_TextBox;
        private System.Windows.Forms.CheckBox showCategory_CheckBox;
        private System.Windows.Forms.CheckBox showName_CheckBox;

    }
}
