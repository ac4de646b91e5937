/*
 * Searches a composition software component type for sub-elements whose IDs appear on none of its
 * composition diagrams, and lists them in a tree view from which a chosen element can be located
 * in the main view. Find reads the kind checkboxes into a ViewConceptElementSet and calls
 * GetElementsWithoutCompositionDiagram. That method takes the ID set from GetAllDiagramElementIDs,
 * filters the composition's prototypes and ports against it, and, on deep search, recurses into
 * nested composition types. ShowResults rebuilds the tree from the flat result list, and the
 * permanentDeactivation flag it sets is read by the selection handler to decide whether the Show
 * button may be enabled.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.DomainModel.InterfaceLayer;
    using torneTec.SystemDesk.Entities.Diagrams;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog to find elements of a composition which are not shown on any composition diagram.
    /// </summary>
    public partial class FindElementsWithoutDiagramForm : Form
    {
        /// <summary>
        /// Element the dialog searches; Find acts only when it is an ICompositionSwComponentType,
        /// and CreateRootNode casts it to IReferrable for the root node's text.
        /// </summary>
        private readonly torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement composition;
        /// <summary>
        /// Supplies the diagram element IDs, the project manager checked before locating, and the
        /// view that performs the locate.
        /// </summary>
        private readonly DiagramManagerPart diagramManagerPart;
        /// <summary>
        /// True after a search that found nothing, so that selecting the placeholder node cannot
        /// enable Show; ShowResults resets it to false whenever results exist.
        /// </summary>
        private bool permanentDeactivation = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="FindElementsWithoutDiagramForm"/> class.
        /// </summary>
        public FindElementsWithoutDiagramForm(torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement element, DiagramManagerPart diagramManagerPart)
        {
            this.composition = element;
            this.diagramManagerPart = diagramManagerPart;

            // Must run before InitializeImageList and the event subscriptions below, because they
            // dereference controls that InitializeComponent creates; the find button's Click
            // handler is wired here rather than in the designer code.
            this.InitializeComponent();
            this.InitializeImageList();

            //Subscribe events
            this.elementsWithoutDiagram_treeView.AfterSelect += new TreeViewEventHandler(ElementsWithoutDiagram_treeView_AfterSelect);

            // Find button
            this.find_button.Click += new EventHandler(this.Find_button_Click);
        }

        #region Event handler

        /// <summary>
        /// Handles clicks on FindButton.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event data</param>
        private void Find_button_Click(object sender, EventArgs e)
        {
            // Runs the whole search and tree rebuild from the current checkbox states.
            this.Find();
        }

        /// <summary>
        /// Handles the change of the tree selection.
        /// </summary>
        /// <param name="sender">Tree view.</param>
        /// <param name="e">Event data.</param>
        private void ElementsWithoutDiagram_treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Show is enabled only when a node is selected and the last search had results;
            // selecting the root node also enables it, and its Tag is the searched composition
            // itself.
            if (this.elementsWithoutDiagram_treeView.SelectedNode != null && !permanentDeactivation)
            {
                this.show_button.Enabled = true;
            }
            else
            {
                this.show_button.Enabled = false;
            }
        }

        /// <summary> 
        /// Handles the double clicks on tree view items.
        /// </summary>
        /// <param name="sender">Tree view.</param>
        /// <param name="e">Event data.</param>
        private void elementsWithoutDiagram_treeView_DoubleClick(object sender, System.EventArgs e)
        {
            // Reuses the Show handler and all its guards, so a double click on an empty area or on
            // the no-results node does nothing.
            this.Show_button_Click(sender, e);
        }

        /// <summary>
        /// Handles the event to jump to selected element.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event data.</param>
        private void Show_button_Click(object sender, System.EventArgs e)
        {
            // Locating happens only with an active project; the nested checks skip a missing
            // selection and nodes without a Tag, such as the no-results placeholder.
            if (this.diagramManagerPart.RpProjectManager != null && this.diagramManagerPart.RpProjectManager.ActiveProject != null)
            {
                if (this.elementsWithoutDiagram_treeView.SelectedNode != null)
                {
                    if (this.elementsWithoutDiagram_treeView.SelectedNode.Tag != null)
                    {
                        // The node's Tag holds either the searched composition (root) or a result
                        // element, and is passed to the view's Locate method.
                        this.diagramManagerPart.RpArView.Locate(this.elementsWithoutDiagram_treeView.SelectedNode.Tag, true);
                    }
                }
            }
        }

        /// <summary>
        /// Handles clicks on the help button.
        /// </summary>
        /// <param name="sender">Empty parameter.</param>
        /// <param name="e">Empty parameter.</param>
        private void help_button_Click(object sender, System.EventArgs e)
        {
            // Opens the same help topic as the form's HelpRequested handler, so the button and the
            // F1 key behave the same.
            DiagramManagerPart.ShowHelp(HelpIDConfigDlg.FindElementsWithoutDiagramDlg);
        }

        /// <summary>
        /// Handles the help request of the form
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="hlpevent">The event parameters</param>
        private void Help(object sender, HelpEventArgs hlpevent)
        {
            // Raised on the form's help request, for example when F1 is pressed while the dialog
            // has focus.
            DiagramManagerPart.ShowHelp(HelpIDConfigDlg.FindElementsWithoutDiagramDlg);
        }


        #endregion

        #region UI logic, static methods

        /// <summary>
        /// Initializes the ImageList for TreeView.
        /// </summary>
        private void InitializeImageList()
        {
            // Each dialog gets its own image list. CreateRootNode and CreateChildNodes add images
            // to it later, the child images keyed by the element's SdId string.
            this.elementsWithoutDiagram_treeView.ImageList = new ImageList();
            this.elementsWithoutDiagram_treeView.ImageList.TransparentColor = Color.Transparent;
            this.elementsWithoutDiagram_treeView.ImageList.ImageSize = new Size(16, 16);
            this.elementsWithoutDiagram_treeView.ImageList.ColorDepth = ColorDepth.Depth32Bit;
        }
        #endregion

        /// <summary>
        /// Finds all selected kinds of elements without composition diagram.
        /// </summary>
        private void Find()
        {
            // When the element is not a composition type, nothing happens and the tree keeps its
            // previous contents.
            if (composition is Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType)
            {
                this.ShowResults(this.GetElementsWithoutCompositionDiagram(this.composition as
                    Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType, this.GetViewConceptElementSet(),
                    this.deepSearch_checkBox.Checked));
            }
        }

        /// <summary>
        /// Replaces the tree contents. Every result, including those found in nested compositions
        /// during a deep search, becomes a direct child of a single root node. For example, two
        /// results give one root with two children, while zero results give only the placeholder
        /// node and a disabled Show button.
        /// </summary>
        private void ShowResults(List<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable> elements)
        {
            this.elementsWithoutDiagram_treeView.Nodes.Clear();
            if (elements.Count > 0)
            {
                this.CreateChildNodes(elements, this.CreateRootNode());
                this.permanentDeactivation = false;
            }
            else
            {
                this.CreateNoResultsNode();
                this.show_button.Enabled = false;
                this.permanentDeactivation = true;
            }

            // Expands the root so the result nodes are visible without the user opening it.
            this.elementsWithoutDiagram_treeView.ExpandAll();
        }

        /// <summary>
        /// Returns null when the element is not a composition type; otherwise returns the union of
        /// the element IDs from all of its composition diagrams. The set is empty when the
        /// composition has no diagrams, in which case every checked kind of sub-element counts as
        /// missing.
        /// </summary>
        public HashSet<Guid> GetAllDiagramElementIDs(Entities.EntityFoundation.Core.IBaseElement element)
        {
            torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType compoisitonSwType = element as
                torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType;
            IList<torneTec.SystemDesk.Entities.Diagram.IGraphicalCompositionDiagram> compositionDiagrams = new List<Entities.Diagram.IGraphicalCompositionDiagram>();
            if (compoisitonSwType != null)
            {
                foreach (var compositionDiag in compoisitonSwType.CompositionDiagrams)
                {
                    compositionDiagrams.Add(compositionDiag);
                }
            }
            else
            {
                return null;
            }

            HashSet<Guid> elementsIdsForResult = new HashSet<Guid>();
            foreach (var compDiag in compositionDiagrams)
            {
                // The diagram manager part reads the IDs from one diagram; they are merged here so
                // that an element shown on several diagrams counts once.
                List<Guid> diagrElIds = this.diagramManagerPart.GetAllDiagramElementIDs(compDiag);
                foreach (Guid id in diagrElIds)
                {
                    if (!elementsIdsForResult.Contains(id))
                    {
                        elementsIdsForResult.Add(id);
                    }

                }
            }

            return elementsIdsForResult;
        }

        /// <summary>
        /// Returns all subelements of the given software component which where not added to any composition diagram.
        /// </summary>
        /// <returns>Search results.</returns>
        public List<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable> GetElementsWithoutCompositionDiagram(Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType compositionType, ViewConceptElementSet viewConceptElements, bool deepSearch)
        {
            List<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable> elementCollection = new List<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable>();
            // A null set only arises for a null composition type, and it makes the method return
            // an empty list.
            HashSet<Guid> diagramElementIDs = this.GetAllDiagramElementIDs(compositionType);
            if (diagramElementIDs != null)
            {
                // Each selected kind is collected in its own pass, so results are ordered by kind:
                // atomic prototypes, then calibration prototypes, then delegation ports, then
                // composition prototypes, interleaved with their deep-search results.
                if (viewConceptElements.Contains(Entities.Diagrams.ViewConceptElements.AtomicSoftwareComponent))
                {
                    foreach (Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype swcSubElement in compositionType.Components)
                    {
                        // A prototype qualifies when its SdId is on none of the composition's
                        // diagrams and its referenced type is atomic.
                        if (!diagramElementIDs.Contains(swcSubElement.SdId) && swcSubElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Components.IAtomicSwComponentType)
                        {
                            elementCollection.Add(swcSubElement);
                        }
                    }
                }

                if (viewConceptElements.Contains(Entities.Diagrams.ViewConceptElements.CalibrationComponent))
                {
                    foreach (Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype swcSubElement in compositionType.Components)
                    {
                        // Same test as the atomic pass, but it matches prototypes whose type is a
                        // parameter component type.
                        if (!diagramElementIDs.Contains(swcSubElement.SdId) && swcSubElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Components.IParameterSwComponentType)
                        {
                            elementCollection.Add(swcSubElement);
                        }
                    }
                }

                if (viewConceptElements.Contains(Entities.Diagrams.ViewConceptElements.DelegationPort))
                {
                    // Every port of the composition not shown on a diagram is collected, with no
                    // filter on the port's kind.
                    foreach (Entities.AUTOSAR403.SWComponentTemplate.Components.IPortPrototype delPort in compositionType.Ports)
                    {
                        if (!diagramElementIDs.Contains(delPort.SdId))
                        {
                            elementCollection.Add(delPort);
                        }
                    }
                }

                // A single loop both collects unshown composition prototypes and drives the deep
                // search, so both follow the order of the prototypes.
                foreach (Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype swcSubElement in compositionType.Components)
                {
                    if (viewConceptElements.Contains(Entities.Diagrams.ViewConceptElements.Composition) && !diagramElementIDs.Contains(swcSubElement.SdId))
                    {
                        if (swcSubElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType)
                        {
                            elementCollection.Add(swcSubElement);
                        }
                    }

                    // Recursion happens for every composition-typed prototype, whether or not that
                    // prototype is on a diagram and whether or not the composition kind is
                    // selected. Nested elements are checked against the nested type's own
                    // diagrams. For example, if prototype p of type B is shown in A, but B's
                    // diagrams lack q, then q is still returned.
                    if (deepSearch && swcSubElement.TypeTref.CheckGet() && swcSubElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType)
                    {
                        Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType newCompositionType = swcSubElement.TypeTref.Value as Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType;
                        elementCollection.AddRange(this.GetElementsWithoutCompositionDiagram(newCompositionType, viewConceptElements, deepSearch));
                    }
                }
            }

            // Empty when nothing was found or when no ID set could be built.
            return elementCollection;
        }

        /// <summary>
        /// Creates the root node in the TreeView.
        /// </summary>
        /// <returns>Root tree node.</returns>
        private TreeNode CreateRootNode()
        {
            TreeNode treeNode = null;
            if (this.elementsWithoutDiagram_treeView.ImageList != null)
            {
                // The composition icon is appended to the image list without a key.
                this.elementsWithoutDiagram_treeView.ImageList.Images.Add(torneTec.SystemDesk.Entities.Properties.DomainIcons.CompositionSwComponentType);
            }

            // The root node's text is the composition's short name, and its Tag is the
            // composition, so Show can locate the composition itself.
            treeNode = new TreeNode(((Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IReferrable)this.composition).ShortName.Value);
            treeNode.Tag = composition;
            this.elementsWithoutDiagram_treeView.Nodes.Add(treeNode);
            return treeNode;
        }

        private void CreateNoResultsNode()
        {
            if (this.elementsWithoutDiagram_treeView != null)
            {
                // The placeholder node has no Tag, so Show_button_Click ignores it.
                TreeNode treeNode = new TreeNode(DiagramManagerResources.NoElementsWithoutDiagramResult);
                this.elementsWithoutDiagram_treeView.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// Creates the child nodes in the TreeView.
        /// </summary>
        /// <param name="softwareComponents">List of software components to show</param>
        /// <param name="parentTreeNode">Parent tree node.</param>
        private void CreateChildNodes(List<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable> softwareComponents, TreeNode parentTreeNode)
        {
            // Each element gets its own image, stored under its SdId string and referenced by both
            // the normal and the selected image key.
            if (parentTreeNode != null && softwareComponents != null)
            {
                foreach (Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable element in softwareComponents)
                {
                    if (this.elementsWithoutDiagram_treeView != null && this.elementsWithoutDiagram_treeView.ImageList != null)
                    {
                        if (element is Entities.AUTOSAR403.SWComponentTemplate.Components.IPortPrototype)
                        {
                            // Ports always get the port prototype icon.
                            this.elementsWithoutDiagram_treeView.ImageList.Images.Add(element.SdId.ToString(), torneTec.SystemDesk.Entities.Properties.DomainIcons.PortPrototype);
                            TreeNode childTreeNode = new TreeNode((element as Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IReferrable).ShortName.Value);
                            childTreeNode.Tag = element;
                            childTreeNode.ImageKey = element.SdId.ToString();
                            childTreeNode.SelectedImageKey = element.SdId.ToString();

                            parentTreeNode.Nodes.Add(childTreeNode);
                        }
                        else if (element is torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype)
                        {
                            torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype subElement = element as Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype;

                            // A prototype whose type reference does not resolve is left out of the
                            // tree even though it is in the result list. For example, three
                            // results with one unresolved reference show only two children.
                            if (subElement.TypeTref.CheckGet())
                            {
                                if (subElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType)
                                {
                                    // The icon is chosen by the referenced type; a type matching
                                    // none of the three branches gets no image under its key, but
                                    // its node is still created.
                                    this.elementsWithoutDiagram_treeView.ImageList.Images.Add(element.SdId.ToString(), torneTec.SystemDesk.Entities.Properties.DomainIcons.CompositionSwComponentType);
                                }
                                else if (subElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Components.IParameterSwComponentType)
                                {
                                    this.elementsWithoutDiagram_treeView.ImageList.Images.Add(element.SdId.ToString(), torneTec.SystemDesk.Entities.Properties.DomainIcons.ParameterSwComponentType);
                                }
                                else if (subElement.TypeTref.Value is Entities.AUTOSAR403.SWComponentTemplate.Components.IAtomicSwComponentType)
                                {
                                    this.elementsWithoutDiagram_treeView.ImageList.Images.Add(element.SdId.ToString(), torneTec.SystemDesk.Entities.Properties.DomainIcons.ApplicationSwComponentType);
                                }

                                // The node shows the element's short name, and its Tag is the
                                // element that Show later locates.
                                TreeNode childTreeNode = new TreeNode((element as Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IReferrable).ShortName.Value);
                                childTreeNode.Tag = element;
                                childTreeNode.ImageKey = element.SdId.ToString();
                                childTreeNode.SelectedImageKey = element.SdId.ToString();

                                parentTreeNode.Nodes.Add(childTreeNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the four kind checkboxes, all checked by default, to the set that the search reads;
        /// the deep-search checkbox is read separately in Find.
        /// </summary>
        private ViewConceptElementSet GetViewConceptElementSet()
        {
            ViewConceptElementSet viewConceptElements = new ViewConceptElementSet();

            if (this.atomicSWC_checkBox.Checked)
            {
                viewConceptElements.Add(ViewConceptElements.AtomicSoftwareComponent);
            }
            if (this.compositions_checkBox.Checked)
            {
                viewConceptElements.Add(ViewConceptElements.Composition);
            }
            if (this.calibrationComponents_checkBox.Checked)
            {
                viewConceptElements.Add(ViewConceptElements.CalibrationComponent);
            }
            if (this.delegationPort_checkBox.Checked)
            {
                viewConceptElements.Add(ViewConceptElements.DelegationPort);
            }
            return viewConceptElements;
        }
    }
}
