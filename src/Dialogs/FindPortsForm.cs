/*
 * Builds a dialog that lists the ports of a composition component that no delegation connector in
 * that composition refers to, and lets the user locate a chosen port in the diagram. The
 * constructor runs a search right away; the Find button repeats it, and the option check boxes
 * choose which ports are collected. Each result node keeps its port in Tag, and the Show button
 * passes that Tag to RpArView.Locate. The permanentDeactivation flag records that the last search
 * found nothing, so that later selections in the tree cannot enable Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    public partial class FindPortsForm : Form
    {
        private DiagramManagerPart diagramManagerPart;
        private readonly object element;
        private bool permanentDeactivation;

        /// <summary>
        /// InitializeComponent must run before the handlers are attached and before Find, because
        /// all of them use the designer-created controls.
        /// </summary>
        public FindPortsForm(object element, DiagramManagerPart diagramManagerPart)
        {
            this.element = element;
            this.diagramManagerPart = diagramManagerPart;
            InitializeComponent();
            InitializeImageList();

            find_button.Click += Find_button_Click;
            help_button.Click += Help_button_Click;
            show_button.Click += Show_button_Click;
            unconnectedPorts_checkBox.Enabled = false;
            unconnectedPorts_checkBox.Click += UnconnectedPorts_checkBox_Click;
            findPorts_treeView.AfterSelect += FindPorts_treeView_AfterSelect;

            Find();
        }

        /// <summary>
        /// The required-interfaces option only matters inside the unconnected-ports branch of
        /// FindPortParts, so it is enabled only while that box is checked.
        /// </summary>
        private void UnconnectedPorts_checkBox_Click(object sender, EventArgs e)
        {
            if (unconnectedPorts_checkBox.Checked)
            {
                requiredInterfaces_checkBox.Enabled = true;
            }
            else
            {
                requiredInterfaces_checkBox.Enabled = false;
            }
        }

        private void Show_button_Click(object sender, EventArgs e)
        {
            // The no-results node has no Tag, so selecting it and pressing Show locates nothing.
            if (findPorts_treeView.SelectedNode != null && findPorts_treeView.SelectedNode.Tag != null)
            {
                diagramManagerPart.RpArView.Locate(findPorts_treeView.SelectedNode.Tag, true);
            }
        }

        private static void Help_button_Click(object sender, EventArgs e)
        {
            DiagramManagerPart.ShowHelp(2);
        }

        private void FindPorts_treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // After an empty search the only node is the no-results placeholder, so
            // permanentDeactivation keeps Show disabled even when that node is selected.
            if ((findPorts_treeView.SelectedNode != null) && (permanentDeactivation != true))
            {
                show_button.Enabled = true;
            }
            else
            {
                show_button.Enabled = false;
            }
        }

        private void Find_button_Click(object sender, EventArgs e)
        {
            Find();
        }

        private static void Help(object sender, HelpEventArgs hlpevent)
        {
            DiagramManagerPart.ShowHelp(2);
        }

        private void InitializeImageList()
        {
            findPorts_treeView.ImageList = new ImageList();
            findPorts_treeView.ImageList.TransparentColor = System.Drawing.Color.Magenta;
        }

        private void Find()
        {
            // The type test also rejects null, so any element that is not a composition leaves the
            // tree unchanged.
            if ((element != null) && (element is ICompositionSwComponentType))
            {
                FindPortParts((ICompositionSwComponentType) element);
            }
        }

        /// <summary>
        /// If the unconnected-ports box is unchecked, the list stays empty and the no-results node
        /// is shown.
        /// </summary>
        private void FindPortParts(ICompositionSwComponentType softwareComponent)
        {
            if (softwareComponent != null)
            {
                List<IPortPrototype> ports = new List<IPortPrototype>();
                if (unconnectedPorts_checkBox.Checked)
                {
                    if (requiredInterfaces_checkBox.Checked)
                    {
                        // Keeps only R-ports for which RequiredInterfaceTref.CheckGet() returns
                        // true and that no delegation connector refers to; the Cast restores the
                        // common port type for AddRange.
                        ports.AddRange(softwareComponent.Ports.OfType<IRPortPrototype>()
                            .Where(x => x.RequiredInterfaceTref.CheckGet()).Where(x => !(CheckhasPortConnections(softwareComponent, x))).Cast<IPortPrototype>());
                    }
                    else
                    {
                        ports.AddRange(softwareComponent.Ports.Where(x => !(CheckhasPortConnections(softwareComponent, x))));
                    }

                }
                ShowResults(ports);
            }
        }

        /// <summary>
        /// Returns true as soon as one delegation connector names the port as its inner P-port,
        /// inner R-port or outer port; other connector kinds are skipped. Ports are matched by the
        /// string form of SdId, not by reference. For example, a port whose SdId equals that of a
        /// connector's outer port returns true and is left out of the results.
        /// </summary>
        private bool CheckhasPortConnections(ICompositionSwComponentType composition, IPortPrototype port)
        {
            foreach (ISwConnector connector in composition.Connectors)
            {
                if (connector is IDelegationSwConnector)
                {
                    IDelegationSwConnector dconnector = (IDelegationSwConnector)connector;
                    if (dconnector.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                    {
                        IPPortPrototype innerPort = ((IPPortInCompositionInstanceRef)dconnector.InnerPortIref.Value).TargetPPortRef.Value;
                        IPortPrototype outerPort = dconnector.OuterPortRef.Value as IPortPrototype;
                        if (!((innerPort != null && innerPort.SdId.ToString().Equals(port.SdId.ToString())) || (outerPort != null && outerPort.SdId.ToString().Equals(port.SdId.ToString()))))
                        {
                            continue;
                        }
                        return true;
                    }
                    if (dconnector.InnerPortIref.Value is IRPortInCompositionInstanceRef)
                    {
                        IRPortPrototype innerPort = ((IRPortInCompositionInstanceRef)dconnector.InnerPortIref.Value).TargetRPortRef.Value;
                        IPortPrototype outerPort = dconnector.OuterPortRef.Value as IPortPrototype;
                        if (!((innerPort != null && innerPort.SdId.ToString().Equals(port.SdId.ToString())) || (outerPort != null && outerPort.SdId.ToString().Equals(port.SdId.ToString()))))
                        {
                            continue;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the tree first, so each search replaces the previous results instead of adding to
        /// them.
        /// </summary>
        private void ShowResults(List<IPortPrototype> ports)
        {
            findPorts_treeView.Nodes.Clear();
            if (ports.Count > 0)
            {
                CreateNodes(ports);
                show_button.Enabled = true;
                permanentDeactivation = false;
            }
            else
            {
                CreateNoResultsNode();
                show_button.Enabled = false;
                permanentDeactivation = true;
            }
        }

        private void CreateNoResultsNode()
        {
            if (findPorts_treeView != null)
            {
                TreeNode noResultNode = new TreeNode(DiagramManagerResources.NoPortsResult);
                findPorts_treeView.Nodes.Add(noResultNode);
            }
        }

        private void CreateNodes(List<IPortPrototype> ports)
        {
            if (ports != null)
            {
                foreach (IPortPrototype port in ports)
                {
                    string shortName = string.Empty;

                    // The label is the port short name with every "<component short name>/"
                    // removed; for component "Comp" and port "Comp/PortA" the label is "PortA". If
                    // the element has no short name or the port has none, the label stays empty.
                    if ((element != null) && (element is ISwComponentType) &&
                        (((ISwComponentType) element).ShortName.Value != null))
                    {
                        string swcShortName = ((ISwComponentType) element).ShortName.Value.ToString();
                        swcShortName += "/";

                        if (port != null && port.ShortName.Value != null)
                        {
                            string portShortName = port.ShortName.Value;
                            shortName = portShortName.Replace(swcShortName, "");
                        }

                    }
                    TreeNode node = new TreeNode(shortName);
                    // The port is stored in Tag so that Show_button_Click can pass it to Locate
                    // later.
                    node.Tag = port;
                    findPorts_treeView.Nodes.Add(node);
                }
            }
        }
    }
}
