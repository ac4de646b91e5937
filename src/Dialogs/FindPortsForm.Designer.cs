using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    partial class FindPortsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPortsForm));
            this.findPorts_treeView = new TreeView();
            this.findOptions_groupBox = new GroupBox();
            this.requiredInterfaces_checkBox = new CheckBox();
            this.unconnectedPorts_checkBox = new CheckBox();
            this.help_button = new Button();
            this.find_button = new Button();
            this.show_button = new Button();
            this.close_button = new Button();
            this.findOptions_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // findPorts_treeView
            // 
            this.findPorts_treeView.FullRowSelect = true;
            resources.ApplyResources(this.findPorts_treeView, "findPorts_treeView");
            this.findPorts_treeView.Name = "findPorts_treeView";
            this.findPorts_treeView.PathSeparator = "/";
            this.findPorts_treeView.ShowLines = false;
            this.findPorts_treeView.ShowPlusMinus = false;
            this.findPorts_treeView.ShowRootLines = false;
            // 
            // findOptions_groupBox
            // 
            this.findOptions_groupBox.Controls.Add(this.requiredInterfaces_checkBox);
            this.findOptions_groupBox.Controls.Add(this.unconnectedPorts_checkBox);
            resources.ApplyResources(this.findOptions_groupBox, "findOptions_groupBox");
            this.findOptions_groupBox.Name = "findOptions_groupBox";
            this.findOptions_groupBox.TabStop = false;
            // 
            // requiredInterfaces_checkBox
            // 
            resources.ApplyResources(this.requiredInterfaces_checkBox, "requiredInterfaces_checkBox");
            this.requiredInterfaces_checkBox.Name = "requiredInterfaces_checkBox";
            this.requiredInterfaces_checkBox.UseVisualStyleBackColor = true;
            // 
            // unconnectedPorts_checkBox
            // 
            resources.ApplyResources(this.unconnectedPorts_checkBox, "unconnectedPorts_checkBox");
            this.unconnectedPorts_checkBox.Checked = true;
            this.unconnectedPorts_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.unconnectedPorts_checkBox.Name = "unconnectedPorts_checkBox";
            this.unconnectedPorts_checkBox.UseVisualStyleBackColor = true;
            // 
            // help_button
            // 
            resources.ApplyResources(this.help_button, "help_button");
            this.help_button.Name = "help_button";
            this.help_button.UseVisualStyleBackColor = true;
            // 
            // find_button
            // 
            resources.ApplyResources(this.find_button, "find_button");
            this.find_button.Name = "find_button";
            this.find_button.UseVisualStyleBackColor = true;
            // 
            // show_button
            // 
            resources.ApplyResources(this.show_button, "show_button");
            this.show_button.Name = "show_button";
            this.show_button.UseVisualStyleBackColor = true;
            // 
            // close_button
            // 
            this.close_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.close_button, "close_button");
            this.close_button.Name = "close_button";
            this.close_button.UseVisualStyleBackColor = true;
            // 
            // FindPortsForm
            // 
            this.AcceptButton = this.find_button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.close_button;
            this.Controls.Add(this.close_button);
            this.Controls.Add(this.show_button);
            this.Controls.Add(this.find_button);
            this.Controls.Add(this.help_button);
            this.Controls.Add(this.findOptions_groupBox);
            this.Controls.Add(this.findPorts_treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindPortsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.findOptions_groupBox.ResumeLayout(false);
            this.findOptions_groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TreeView findPorts_treeView;
        private GroupBox findOptions_groupBox;
        private CheckBox requiredInterfaces_checkBox;
        private CheckBox unconnectedPorts_checkBox;
        private Button help_button;
        private Button find_button;
        private Button show_button;
        private Button close_button;
    }
}
