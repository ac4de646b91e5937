namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    partial class FindElementsWithoutDiagramForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView elementsWithoutDiagram_treeView;
        private System.Windows.Forms.Button help_button;
        private System.Windows.Forms.Button show_button;
        private System.Windows.Forms.Button close_button;
        private System.Windows.Forms.GroupBox findOptions_groupBox;
        private System.Windows.Forms.CheckBox deepSearch_checkBox;
        private System.Windows.Forms.CheckBox calibrationComponents_checkBox;
        private System.Windows.Forms.CheckBox compositions_checkBox;
        private System.Windows.Forms.CheckBox atomicSWC_checkBox;
        private System.Windows.Forms.CheckBox delegationPort_checkBox;
        private System.Windows.Forms.Button find_button;

               /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindElementsWithoutDiagramForm));
            this.elementsWithoutDiagram_treeView = new System.Windows.Forms.TreeView();
            this.help_button = new System.Windows.Forms.Button();
            this.show_button = new System.Windows.Forms.Button();
            this.close_button = new System.Windows.Forms.Button();
            this.findOptions_groupBox = new System.Windows.Forms.GroupBox();
            this.delegationPort_checkBox = new System.Windows.Forms.CheckBox();
            this.deepSearch_checkBox = new System.Windows.Forms.CheckBox();
            this.calibrationComponents_checkBox = new System.Windows.Forms.CheckBox();
            this.compositions_checkBox = new System.Windows.Forms.CheckBox();
            this.atomicSWC_checkBox = new System.Windows.Forms.CheckBox();
            this.find_button = new System.Windows.Forms.Button();
            this.findOptions_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementsWithoutDiagram_treeView
            // 
            resources.ApplyResources(this.elementsWithoutDiagram_treeView, "elementsWithoutDiagram_treeView");
            this.elementsWithoutDiagram_treeView.Name = "elementsWithoutDiagram_treeView";
            this.elementsWithoutDiagram_treeView.DoubleClick += new System.EventHandler(this.elementsWithoutDiagram_treeView_DoubleClick);
            // 
            // help_button
            // 
            resources.ApplyResources(this.help_button, "help_button");
            this.help_button.Name = "help_button";
            this.help_button.UseVisualStyleBackColor = true;
            this.help_button.Click += new System.EventHandler(this.help_button_Click);
            // 
            // show_button
            // 
            resources.ApplyResources(this.show_button, "show_button");
            this.show_button.Name = "show_button";
            this.show_button.UseVisualStyleBackColor = true;
            this.show_button.Click += new System.EventHandler(this.Show_button_Click);
            // 
            // close_button
            // 
            this.close_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.close_button, "close_button");
            this.close_button.Name = "close_button";
            this.close_button.UseVisualStyleBackColor = true;
            // 
            // findOptions_groupBox
            // 
            this.findOptions_groupBox.Controls.Add(this.delegationPort_checkBox);
            this.findOptions_groupBox.Controls.Add(this.deepSearch_checkBox);
            this.findOptions_groupBox.Controls.Add(this.calibrationComponents_checkBox);
            this.findOptions_groupBox.Controls.Add(this.compositions_checkBox);
            this.findOptions_groupBox.Controls.Add(this.atomicSWC_checkBox);
            resources.ApplyResources(this.findOptions_groupBox, "findOptions_groupBox");
            this.findOptions_groupBox.Name = "findOptions_groupBox";
            this.findOptions_groupBox.TabStop = false;
            // 
            // delegationPort_checkBox
            // 
            resources.ApplyResources(this.delegationPort_checkBox, "delegationPort_checkBox");
            this.delegationPort_checkBox.Checked = true;
            this.delegationPort_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.delegationPort_checkBox.Name = "delegationPort_checkBox";
            this.delegationPort_checkBox.UseVisualStyleBackColor = true;
            // 
            // deepSearch_checkBox
            // 
            resources.ApplyResources(this.deepSearch_checkBox, "deepSearch_checkBox");
            this.deepSearch_checkBox.Checked = true;
            this.deepSearch_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.deepSearch_checkBox.Name = "deepSearch_checkBox";
            this.deepSearch_checkBox.UseVisualStyleBackColor = true;
            // 
            // calibrationComponents_checkBox
            // 
            resources.ApplyResources(this.calibrationComponents_checkBox, "calibrationComponents_checkBox");
            this.calibrationComponents_checkBox.Checked = true;
            this.calibrationComponents_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.calibrationComponents_checkBox.Name = "calibrationComponents_checkBox";
            this.calibrationComponents_checkBox.UseVisualStyleBackColor = true;
            // 
            // compositions_checkBox
            // 
            resources.ApplyResources(this.compositions_checkBox, "compositions_checkBox");
            this.compositions_checkBox.Checked = true;
            this.compositions_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.compositions_checkBox.Name = "compositions_checkBox";
            this.compositions_checkBox.UseVisualStyleBackColor = true;
            // 
            // atomicSWC_checkBox
            // 
            resources.ApplyResources(this.atomicSWC_checkBox, "atomicSWC_checkBox");
            this.atomicSWC_checkBox.Checked = true;
            this.atomicSWC_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.atomicSWC_checkBox.Name = "atomicSWC_checkBox";
            this.atomicSWC_checkBox.UseVisualStyleBackColor = true;
            // 
            // find_button
            // 
            resources.ApplyResources(this.find_button, "find_button");
            this.find_button.Name = "find_button";
            this.find_button.UseVisualStyleBackColor = true;
            // 
            // FindElementsWithoutDiagramForm
            // 
            this.AcceptButton = this.find_button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.close_button;
            this.Controls.Add(this.find_button);
            this.Controls.Add(this.findOptions_groupBox);
            this.Controls.Add(this.close_button);
            this.Controls.Add(this.show_button);
            this.Controls.Add(this.help_button);
            this.Controls.Add(this.elementsWithoutDiagram_treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindElementsWithoutDiagramForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Help);
            this.findOptions_groupBox.ResumeLayout(false);
            this.findOptions_groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        
        #endregion
    }
}
