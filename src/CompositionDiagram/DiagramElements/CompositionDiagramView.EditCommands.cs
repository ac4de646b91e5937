using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Enums;
using System.Drawing;
using System.Xml;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    /// <summary>
    /// A class implementing the IDiagramView for the DiagramEditor.
    /// </summary>
    /// <remarks>
    /// This class implements the visual of the DiagramEditor, whereas 
    /// CompositionDiagramController implements the controller.
    /// </remarks>
    internal partial class CompositionDiagramView : DiagramView
    {
        /// <summary>
        /// This method is called from the editor whenever the view is given or loses
        /// the focus. It allows us to enable or disable some zoom commands.
        /// </summary>
        /// <param name="hasFocus">'true' if the View has the focus, 'false' otherwise</param>
        private void EnableZoomGuiCommands(bool hasFocus)
        {
            // Check for null-reference, because this method can be called before
            // initialization has ended.
            if (diagramManagerPart != null && CompositionDiagram != null)
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.ZoomInGuiCommand != null)
                {
                    // Zoom commands stay disabled whenever the zoom factor cannot be set, even to
                    // its current value; only then does focus decide.
                    diagramManagerPart.CompositionDiagramGuiCommands.ZoomInGuiCommand.Enabled =
                        !CompositionDiagram.ZoomFactor.CheckSet(CompositionDiagram.ZoomFactor.Value)
                            ? false
                            : hasFocus;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.ZoomOutGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.ZoomOutGuiCommand.Enabled =
                        !CompositionDiagram.ZoomFactor.CheckSet(CompositionDiagram.ZoomFactor.Value)
                            ? false
                            : hasFocus;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.ZoomTo100GuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.ZoomTo100GuiCommand.Enabled =
                        !CompositionDiagram.ZoomFactor.CheckSet(CompositionDiagram.ZoomFactor.Value)
                            ? false
                            : hasFocus;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.ZoomToFitGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.ZoomToFitGuiCommand.Enabled =
                        !CompositionDiagram.ZoomFactor.CheckSet(CompositionDiagram.ZoomFactor.Value)
                            ? false
                            : hasFocus;
                }
            }
        }

        /// <summary>
        /// This method is called from the editor whenever the view is given or loses
        /// the focus. It allows us to enable or disable some grid commands.
        /// </summary>
        /// <param name="hasFocus">'true' if the View has the focus, 'false' otherwise</param>
        private void EnableGridGuiCommands(bool hasFocus)
        {
            // Check for null-reference, because this method can be called before
            // initialization has ended.
            if (diagramManagerPart != null && CompositionDiagram != null)
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.ShowGridGuiCommand != null)
                {
                    // The grid command is enabled only if the grid size accepts the value 5f;
                    // otherwise focus has no effect.
                    diagramManagerPart.CompositionDiagramGuiCommands.ShowGridGuiCommand.Enabled =
                        !CompositionDiagram.GridSize.CheckSet(5f)
                            ? false
                            : hasFocus;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridGuiCommand != null)
                {
                    // The probe uses the inverted current value, because the command toggles
                    // snapping and must be able to write the opposite state.
                    diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridGuiCommand.Enabled =
                        !CompositionDiagram.SnapToGrid.CheckSet(!CompositionDiagram.SnapToGrid.Value)
                            ? false
                            : hasFocus;
                }
            }
        }

        /// <summary>
        /// This method is called from the editor whenever there is a change in the
        /// selection. It's used to enable or disable some commands that are usable for
        /// objects. 
        /// Multibehaviors from Northwood's Go
        /// </summary>
        private void EnableMultiGuiCommands()
        {
            // Check for null-reference, because this method can be called before
            // initialization has ended.
            if (diagramManagerPart != null && Selection != null && CompositionDiagram != null)
            {
                bool enableCommand;
                bool enableCommandTwo = false;

                // Alignment needs at least two items; with one item or an invalid multi-selection
                // all align and sizing commands are disabled.
                if (IsValidMultiSelection() && Selection.Count > 1)
                {
                    enableCommand = true;
                    // Boundaries and diagram info notices do not count for the sizing commands.
                    // Example: 3 selected items with 2 boundaries leave 1, so the sizing commands
                    // stay disabled while alignment is enabled.
                    enableCommandTwo = (Selection != null && (Selection.Count -
                       Selection.Where(item => item is Boundary || item is DiagramInfoNotice).Count()) > 1);
                }
                else
                {
                    enableCommand = false;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.AlignLeftsGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.AlignLeftsGuiCommand.Enabled = enableCommand;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.AlignRightsGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.AlignRightsGuiCommand.Enabled = enableCommand;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.AlignTopsGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.AlignTopsGuiCommand.Enabled = enableCommand;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.AlignBottomsGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.AlignBottomsGuiCommand.Enabled = enableCommand;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.MakeSameHeightsGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.MakeSameHeightsGuiCommand.Enabled = enableCommandTwo;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.MakeSameWidthsGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.MakeSameWidthsGuiCommand.Enabled = enableCommandTwo;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.MakeSameSizeGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.MakeSameSizeGuiCommand.Enabled = enableCommandTwo;
                }

                // Spacing needs at least three items, because two items have no gap to distribute
                // between them; CanSpacingAcross and CanSpacingDown add their own conditions.
                if (IsValidMultiSelection() && Selection.Count > 2)
                {
                    enableCommand = true;
                }
                else
                {
                    enableCommand = false;
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.SpaceBetweenAcrossGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.SpaceBetweenAcrossGuiCommand.Enabled =
                        enableCommand && CanSpacingAcross();
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.SpaceBetweenDownGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.SpaceBetweenDownGuiCommand.Enabled =
                        enableCommand && CanSpacingDown();
                }
            }
        }

        /// <summary>
        /// This method determines the visibility of the commandUI commands: "Cut".
        /// </summary>
        private bool EnableCutGuiCommand(List<IDiagramElement> elements)
        {
            bool enableCommand = false;

            if (CheckSelectionNotEmpty(elements))
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand != null)
                {
                    // Cut requires a writeable diagram, because it removes elements; Copy has no
                    // such requirement.
                    enableCommand = CompositionDiagram.CheckIsWriteable();
                    // A selection holding any assembly port, interface or interface element cannot
                    // be cut.
                    enableCommand = enableCommand && CheckSelectionContainsNot(
                        new[] {typeof (AssemblyPortInDiagramBasics), typeof (InterfaceInDiagramBasics), typeof (InterfaceElementInDiagramBasics)});
                    // A selection made up only of connections cannot be cut.
                    enableCommand = enableCommand && !CheckSelectionContainsOnly(
                        new[] {typeof (ConnectionInDiagramBasics)});
                    diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand.Enabled = enableCommand;   
                }
            }
            else
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand.Enabled = false;
                }
            }
            // EditCut acts on this result; it stays false when the command object is null, even
            // for a valid selection.
            return enableCommand;
        }

        /// <summary>
        /// This method determines the visibility of the commandUI commands: "Copy".
        /// </summary>
        private bool EnableCopyGuiCommand(List<IDiagramElement> elements)
        {
            bool enableCommand = false;

            if (CheckSelectionNotEmpty(elements))
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand != null)
                {
                    // Copy uses the same type rules as Cut but does not require a writeable
                    // diagram.
                    enableCommand = CheckSelectionNotEmpty(elements);
                    enableCommand = enableCommand && CheckSelectionContainsNot(
                        new[] { typeof(AssemblyPortInDiagramBasics), typeof(InterfaceInDiagramBasics), typeof(InterfaceElementInDiagramBasics) });
                    enableCommand = enableCommand && !CheckSelectionContainsOnly(
                        new[] { typeof(ConnectionInDiagramBasics) });
                    diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand.Enabled = enableCommand;
                }
            }
            else
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand.Enabled = false;
                }
            }
            return enableCommand;
        }

        /// <summary>
        /// This method determines the visibility of the commandUI commands: "Paste".
        /// </summary>
        internal bool EnablePasteGuiCommand()
        {
            bool enableCommand = false;
            if (diagramManagerPart.CompositionDiagramGuiCommands.PasteGuiCommand != null)
            {
                if (CompositionDiagram.CheckIsWriteable())
                {
                    // Paste is offered only while nothing is selected.
                    if (Selection == null || Selection.Count == 0)
                    {
                        // Without the source entry from CopyElementsToClipboard, clipboard data in
                        // Format alone does not enable paste.
                        if (!Clipboard.ContainsData("DiagramCompositionSource"))
                            return false;

                        IDataObject ido = Clipboard.GetDataObject();
                        if (ido != null && ido.GetDataPresent(Format))
                        {
                            // Parse the Data and get the guids
                            String data = ido.GetData(Format) as String;
                            // An empty or non-string payload keeps paste disabled.
                            if (!string.IsNullOrEmpty(data))
                            {
                                enableCommand = true;
                            }
                        }
                    }
                }
                diagramManagerPart.CompositionDiagramGuiCommands.PasteGuiCommand.Enabled = enableCommand;
            }
            return enableCommand;
        }

        /// <summary>
        /// Enable the visibility of the commandUI commands: "Delete".
        /// </summary>
        private void EnableDeleteGuiCommand()
        {
            diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Enabled = CheckDelete();
        }

        /// <summary>
        /// This method enables the commands of the "Extended Systemdesk Diagrams(AUTOSAR) Menu" and the
        /// "Context Menu" for the DiagramEditor.
        /// </summary>
        internal void EnableDiagramContextGuiCommands()
        {
            // Both menu items must exist; otherwise neither check mark is touched.
            if (diagramManagerPart.CompositionDiagramGuiCommands.ShowGridMenuItem != null &&
                diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridMenuItem != null)
            {
                if (diagramManagerPart.CompositionDiagramView != null)
                {
                    diagramManagerPart.CompositionDiagramGuiCommands.ShowGridMenuItem.Checked =
                        diagramManagerPart.CompositionDiagramView.Grid;
                    diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridMenuItem.Checked =
                        diagramManagerPart.CompositionDiagramView.SnapToGrid;
                }
                else
                {
                    // Without a view, both check marks are cleared.
                    diagramManagerPart.CompositionDiagramGuiCommands.ShowGridMenuItem.Checked = false;
                    diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridMenuItem.Checked = false;
                }
            }
        }
        
        /// <summary>
        /// This method handles the specific requirements for the node editors in the header of the diagram.
        /// Otherwise in diagram, the base action is executed.
        /// </summary>
        public override void EditDelete()
        {
            // While an in-place editor is active, Delete clears its TextBox instead of deleting
            // diagram elements; a non-TextBox editor makes this a no-op.
            if (EditControl != null)
            {
                Control c = EditControl.FindControl(this);
                if (c != null && c is TextBox)
                {
                    c.Text = string.Empty;
                }
            }
            else
            {
                base.EditDelete();
            }
        }

        /// <summary>
        /// This method handles the specific requirements for the node editors in the header of the diagram.
        /// Otherwise in diagram, the base action is executed.
        /// </summary>
        public override void EditCopy()
        {
            if (EditControl != null)
            {
                Control c = EditControl.FindControl(this);
                if (c != null && c is TextBox)
                {
                    ((TextBox)c).Copy();
                }
            }
            else
            {
                List<IDiagramElement> selectedDiagramElements = GetSelectedDiagramElements();
                // The list is copied with ToList because the loop adds notice text nodes to
                // selectedDiagramElements; adding to a List while enumerating it throws
                // InvalidOperationException.
                foreach (IDiagramElementWithNotices diagramElement in selectedDiagramElements.OfType<IDiagramElementWithNotices>().ToList())
                {
                    // add notice text nodes, if selected
                    foreach (TextNoticePort textNoticePort in diagramElement.TextNoticePorts)
                    {
                        // The Contains check keeps a notice node that is already selected from
                        // being added to Selection and to the copy list twice. Note that copying
                        // also grows the visible selection by these nodes.
                        if (!Selection.Contains(textNoticePort.NoticeTextNode))
                        {
                            Selection.Add(textNoticePort.NoticeTextNode);
                            selectedDiagramElements.Add(textNoticePort.NoticeTextNode);
                        }
                    }
                    DiagramBaseNode diagramBaseNode = diagramElement as DiagramBaseNode;
                    if (diagramBaseNode != null)
                    {
                        // Notices attached to the node's ports are collected as well, so a copied
                        // node takes both its own notices and its ports' notices along.
                        GoNodePortEnumerator ports = diagramBaseNode.Ports;
                        foreach (DiagramBasePort port in ports)
                        {
                            foreach (TextNoticePort textNoticePort in port.TextNoticePorts)
                            {
                                if (!Selection.Contains(textNoticePort.NoticeTextNode))
                                {
                                    Selection.Add(textNoticePort.NoticeTextNode);
                                    selectedDiagramElements.Add(textNoticePort.NoticeTextNode);
                                }
                            }
                        }
                    }
                }
                // EnableCopyGuiCommand also updates the Copy command state; the copy runs only if
                // the extended selection passes its checks.
                if (EnableCopyGuiCommand(selectedDiagramElements))
                {
                    CopyElementsToClipboard(selectedDiagramElements);
                }
            }
        }

        /// <summary>
        /// This method handles the specific requirements for the node editors in the header of the diagram.
        /// Otherwise in diagram, the base action is executed.
        /// </summary>
        public override void EditCut()
        {
            if (EditControl != null)
            {
                Control c = EditControl.FindControl(this);
                if (c != null && c is TextBox)
                {
                    ((TextBox)c).Cut();
                }
            }
            else
            {
                // Connections are filtered out before the cut, so they are neither written to the
                // clipboard nor removed by the loop below.
                List<IDiagramElement> selectedDiagramElements = GetSelectedDiagramElements().Where(item => !(item is ConnectionInDiagramBasics)).ToList();
                if (EnableCutGuiCommand(selectedDiagramElements))
                {
                    CopyElementsToClipboard(selectedDiagramElements);
                    // Elements are removed only after the clipboard write and the project manager
                    // registration both succeeded, so a failed copy never loses the cut elements.
                    if (!copyToClipboardSucceeded)
                    {
                        return;
                    }

                    // A snapshot is iterated, so the loop is unaffected should removal alter the
                    // list.
                    foreach (IDiagramElement diagramElement in selectedDiagramElements.ToArray())
                    {
                        diagramElement.RemoveFromDiagram();
                    }
                    // The diagram is updated once after all removals rather than per element.
                    Doc.UpdateDiagram();
                }
            }
        }

        /// <summary>
        /// This method handles the specific requirements for the node editors in the header of the diagram.
        /// Otherwise in diagram, the base action is executed.
        /// </summary>
        public override void EditPaste()
        {
            if (EditControl != null)
            {
                Control c = EditControl.FindControl(this);
                if (c != null && c is TextBox)
                {
                    ((TextBox)c).Paste();
                }
            }
            else if (EnablePasteGuiCommand())
            {
                // Get the data-object from the clipboard
                IDataObject ido = Clipboard.GetDataObject();

                // Do we have it? 
                if (ido != null && ido.GetDataPresent(Format) && ido.GetDataPresent("DiagramCompositionSource"))
                {
                    // Parse the Data and get the guids
                    String data = ido.GetData(Format) as String;
                    // An empty or non-string payload is ignored without changing the diagram.
                    if (!string.IsNullOrEmpty(data))
                    {
                        try
                        {
                            // Get the Clipboard-Part
                            XmlDocument xmlDocument = new XmlDocument();
                            // With no resolver, references to external DTDs or entities in the
                            // clipboard XML are not fetched while loading.
                            xmlDocument.XmlResolver = null;
                            xmlDocument.LoadXml(data);

                            ((CompositionDiagramDocument)Doc).GetElementsFromXml(xmlDocument, (Guid)ido.GetData("DiagramCompositionSource"));
                        }
                        catch (Exception)
                        {
                            // Something went wrong, do Nothing
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 'true' if the last call of CopyElementsToClipboard put the elements into the clipboard.
        /// </summary>
        private bool copyToClipboardSucceeded;

        /// <summary>
        /// Copies elements of current diagram to clipboard.
        /// </summary>
        private void CopyElementsToClipboard(List<IDiagramElement> elements)
        {
            // Reset first, so any early exit or exception below leaves the flag false; EditCut
            // reads it to decide whether to remove the elements.
            copyToClipboardSucceeded = false;
            if (CheckSelectionNotEmpty(elements))
            {
                try
                {
                    // Get xmlDocument for elements
                    XmlDocument xmlDocument = ((CompositionDiagramDocument)Doc).GetXmlFromElements(elements);
                    if (xmlDocument != null)
                    {
                        // Create Clipboard-Data
                        DataFormats.Format theFormat = DataFormats.GetFormat(Format);
                        IDataObject dataObject = new DataObject();

                        dataObject.SetData(theFormat.Name, false, xmlDocument.InnerXml);
                        // The SdId of the source composition travels with the XML; EditPaste
                        // requires this entry and hands the Guid to GetElementsFromXml.
                        dataObject.SetData("DiagramCompositionSource", CompositionSwComponentType.SdId);
                        // With copy set to false, the data stays on the clipboard only while this
                        // application is running.
                        Clipboard.SetDataObject(dataObject, false);

                        List<IBaseElement> listOfEntities = new List<IBaseElement>();
                        List<Type> listOfTypes = new List<Type>();
                        List<Guid> listOfSdIds = new List<Guid>();
                        foreach (IDiagramElement element in elements)
                        {
                            if (element is IDiagramElementWithEntity)
                            {
                                IDiagramElementWithEntity diagramNode = (IDiagramElementWithEntity) element;
                                /* Prototyping-Patch */
                                if (diagramNode is IPrototypeable)
                                {
                                    listOfEntities.Add(((IPrototypeable) diagramNode).Prototype);
                                    listOfTypes.Add(((IPrototypeable) diagramNode).Prototype.GetType());
                                    listOfSdIds.Add(((IPrototypeable)diagramNode).Prototype.SdId);
                                }
                                else
                                {
                                    listOfEntities.Add(diagramNode.Entity);
                                    listOfTypes.Add(diagramNode.Entity.GetType());
                                    listOfSdIds.Add(diagramNode.Entity.SdId);
                                }
                            }
                        }

                        // FÜP-05936-R51-37100 Copy-Paste mit Löschen des Typen führt zum Absturz
                        // We have to let SystemDesk know, that we have entities in the clipboard
                        // It uses the data object to get access to the entities in the clipboard
                        // To create gui commands for pasting the content like paste as copy and so forth and
                        // for the validation manager to keep the entities which are copied
                        diagramManagerPart.RpProjectManager.SetClipboardData(listOfEntities);
                        // Set only after both the clipboard write and SetClipboardData returned,
                        // so a throw in either leaves the flag false.
                        copyToClipboardSucceeded = true;
                    }
                }
                catch (Exception)
                {
                    // Something went wrong, do Nothing
                }
            }
        }


        /// <summary>
        /// Test if selection can be removed from the diagram.
        /// </summary>
        internal bool CheckDelete()
        {
            bool returnValue = false;
            // Deletion needs a writeable composition and a non-empty selection; a single entity
            // refusing deletion disables it for the whole selection.
            if (CompositionDiagram.Composition.CheckIsWriteable() && Selection != null && !Selection.IsEmpty)
            {
                returnValue = true;
                foreach (GoObject goObject in Selection)
                {
                    IDiagramElementWithEntity ele = goObject as IDiagramElementWithEntity;
                    if (ele != null)
                    {
                        // Elements without an entity, or whose entity is null, do not block
                        // deletion.
                        IBaseElement tempEntity = ele.Entity;
                        if (tempEntity != null)
                        {
                            if (!tempEntity.CheckDelete())
                            {
                                returnValue = false;
                                break;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Test if there are assemblyPorts, or connections in the Selection.
        /// Remove is only for components.
        /// </summary>
        internal bool CheckRemove()
        {
            bool returnValue = false;
            if (Selection != null)
            {
                returnValue = true;

                // A null selection gives false, while an empty selection gives true; any assembly
                // port or connection makes it false.
                returnValue &= Selection.OfType<AssemblyPortInCompositionDiagram>().Count() == 0;
                returnValue &= Selection.OfType<ConnectionInDiagramBasics>().Count() == 0;
            }
            return returnValue;
        }

        /// <summary>
        /// Test if the selection model has no item selected, or if the only item is the diagram.
        /// </summary>
        /// <returns>True, if no item is selected</returns>
        private bool CheckSelection()
        {
            if (Selection != null)
            {
                // Only an empty selection, or a grid or boundary as primary item, allows adding
                // elements.
                if (Selection.IsEmpty || // always valid, because the report is added to the diagram.
                    Selection.Primary is GoGrid || // valid, the report is added to the diagram
                    Selection.Primary is Boundary) // valid, it's possible to add a report into a boundary
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Test if the DelegationPort can be added to the diagram (AUTOSAR).
        /// </summary>
        internal bool CheckAddNewDelegationPort(IPortPrototype port)
        {
            if (CheckSelection())
            {
                // Without a port, the general check runs at PointF.Empty; with a port it runs at
                // the origin. Both are the point (0, 0).
                if (port == null)
                {
                    return CheckAddNewDelegationPort(PointF.Empty);
                }
                return CheckAddNewDelegationPort(port, new PointF(0f, 0f));
            }
            return false;
        }

        /// <summary>
        /// Test if a Boundary can be added to the diagram.
        /// </summary>
        internal bool CheckAddNewBoundary()
        {
            return CheckSelection() && CompositionDiagram.CheckIsWriteable();
        }

        /// <summary>
        /// Test if a DiagramNote can be added to the diagram.
        /// </summary>
        internal bool CheckAddNewDiagramNote()
        {
            if (CheckSelection())
            {
                // The note is allowed only when the notice check returns ElementCheckResult.Empty
                // and the diagram is writeable.
                if (CheckAddNewDiagramNotice().Equals(ElementCheckResult.Empty))
                {
                    return CompositionDiagram.CheckIsWriteable();
                }
            }
            return false;
        }

        /// <summary>
        /// Test if a Text note can be added to the diagram.
        /// </summary>
        internal bool CheckAddNewTextNote()
        {
            // Unlike the other add checks, a text note ignores the selection and needs only a
            // writeable diagram.
            return CompositionDiagram.CheckIsWriteable();
        }

        /// <summary>
        /// Test if a TextDiagramElement can be added to the diagram.
        /// </summary>
        internal bool CheckAddNewText()
        {
            return CheckSelection() && CompositionDiagram.CheckIsWriteable();
        }

        /// <summary>
        /// Test if a component can be added to the diagram (AUTOSAR).
        /// </summary>
        internal bool CheckAddNewComponent(ISwComponentType softwareComponentType, ISwComponentPrototype softwareComponentPart)
        {
            if (Selection != null && CheckSelection())
            {
                if (softwareComponentType == null && softwareComponentPart == null)
                {
                    // With neither type nor part given, the three component kinds are checked at
                    // the default position; each further check is combined only while the result
                    // is not ElementCheckResult.Empty.
                    ElementCheckResult result = CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                    if (!result.Equals(ElementCheckResult.Empty))
                    {
                        result &= CheckAddNewComposition(GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                    if (!result.Equals(ElementCheckResult.Empty))
                    {
                        result &= CheckAddNewCalibrationComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                    return result;
                }
                if(softwareComponentType != null)
                {
                    // for Compositions: Type is never a Composition Type, because this would produce invalid models
                    if (softwareComponentType == CompositionSwComponentType)
                    {
                        return false;
                    }
                    // A type that is not atomic, composition or parameter falls through to the
                    // part checks and, without a part, to false.
                    if (softwareComponentType is IAtomicSwComponentType)
                    {
                        return CheckAddNewAtomicSoftwareComponent((IAtomicSwComponentType)softwareComponentType, GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                    if (softwareComponentType is ICompositionSwComponentType)
                    {
                        return CheckAddNewComposition((ICompositionSwComponentType)softwareComponentType, GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                    if (softwareComponentType is IParameterSwComponentType)
                    {
                        return CheckAddNewCalibrationComponent((IParameterSwComponentType)softwareComponentType, GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                }
                if (softwareComponentPart != null)
                {
                    // The part's type reference must resolve, and the part must be owned by this
                    // composition; otherwise nothing can be added.
                    if (!softwareComponentPart.TypeTref.CheckGet())
                    {
                        return false;
                    }
                    if (softwareComponentPart.Owner != CompositionSwComponentType)
                    {
                        return false;
                    }
                    // The part is checked by the kind of its referenced type, mirroring the type
                    // checks above.
                    if (softwareComponentPart.TypeTref.Value is IAtomicSwComponentType)
                    {
                        return CheckAddNewAtomicSoftwareComponent(softwareComponentPart, GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                    if (softwareComponentPart.TypeTref.Value is ICompositionSwComponentType)
                    {
                        return CheckAddNewComposition(softwareComponentPart, GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                    if (softwareComponentPart.TypeTref.Value is IParameterSwComponentType)
                    {
                        return CheckAddNewCalibrationComponent(softwareComponentPart, GraphicalConstants.DefaultSoftwareComponentPosition);
                    }
                }
            }
            return false;
        }
    }
}
