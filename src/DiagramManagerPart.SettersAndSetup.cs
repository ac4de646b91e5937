/*
 * Implements the diagram manager's remote-facing setters and its startup wiring. Each element
 * setter casts the passed object to one capability interface and, only when the cast succeeds and
 * any value check passes, opens an explicit user transaction with a graphical undo/redo
 * transaction on the element's own diagram nested inside it, assigns the property and returns;
 * otherwise it throws RemoteOperationNotSupportedForTheSpecifiedElementException. Diagram-wide
 * settings such as grid, snapping and rendering instead locate the open window through
 * FindBarKeeperWindow and act on the component or composition diagram control it holds.
 * SetupComponent builds the toolbox and overview panels and fills bar items, and the overview
 * state lives in fields shared by the create, reset and close methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
    {
        #region sendBackSendToBottom

        /// <summary>
        /// Sends back a selected diagram element.
        /// </summary>
        /// <param name="goObject">The GO object (The diagram element)</param>
        public void SendBack(object goObject)
        {
            // The 'as' cast yields null both for a null argument and for an object without z-order
            // support, so both cases end in the exception at the bottom rather than in a
            // NullReferenceException.
            var remoteSendBackConfiguratable = goObject as IRemoteZOrderConfiguratable;
            if (remoteSendBackConfiguratable != null)
            {
                // The explicit user transaction is opened first and the graphical undo/redo
                // transaction on the element's diagram is nested inside it, so the z-order change
                // is recorded in both.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SendBack"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteSendBackConfiguratable.Diagram, "SendBack"))
                    {
                        // The element performs the z-order change itself; this method only
                        // supplies the transaction scope around it.
                        remoteSendBackConfiguratable.RemoteSendBackExecution();
                        // Returning inside both using blocks disposes the graphical transaction
                        // first and then the user transaction before control reaches the caller.
                        return;
                    }
                }
            }
            // Reached only when the cast failed, because a successful call always returns from
            // inside the using blocks.
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sends a selected diagram element to bottom.
        /// </summary>
        /// <param name="goObject"></param>
        public void SendToBottom(object goObject)
        {
            // Checks the same IRemoteZOrderConfiguratable interface as SendBack, so any element
            // that can be sent back can also be sent to the bottom.
            var remoteZOrderConfiguratable = goObject as IRemoteZOrderConfiguratable;
            if (remoteZOrderConfiguratable != null)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SendToBottom"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteZOrderConfiguratable.Diagram, "SendToBottom"))
                    {
                        remoteZOrderConfiguratable.RemoteSendToBottomExecution();
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        #endregion

        #region background, border, foreground colors

        /// <summary>
        /// Sets the background color
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="a"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public void SetBackgroundColor(object goObject, byte? a = null, byte? r = null, byte? g = null, byte? b = null)
        {
            // Each colour channel is nullable, so a caller may pass only some of them, for example
            // SetBackgroundColor(obj, r: 255) leaves a, g and b as null.
            var remoteBackgroundColorConfiguratable = goObject as IRemoteBackgroundColorConfiguratable;
            if (remoteBackgroundColorConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetBackgroundColor"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteBackgroundColorConfiguratable.Diagram, "SetBackgroundColor"))
                    {
                        // AggregateColor receives the four channel arguments together with the
                        // element's current background colour, and its result is written back to
                        // the same accessor inside the transactions.
                        remoteBackgroundColorConfiguratable.RemoteBackgroundColorAccessor = AggregateColor(a, r, g, b, remoteBackgroundColorConfiguratable.RemoteBackgroundColorAccessor);
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sets the border color
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="a"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public void SetBorderColor(object goObject, byte? a = null, byte? r = null, byte? g = null, byte? b = null)
        {
            // Border colour follows the same read-combine-write path as the background colour,
            // using IRemoteBorderColorConfiguratable instead.
            var remoteBorderColorConfiguratable = goObject as IRemoteBorderColorConfiguratable;
            if (remoteBorderColorConfiguratable != null)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetBorderColor"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteBorderColorConfiguratable.Diagram, "SetBorderColor"))
                    {
                        // The current border colour is read from RemoteBorderColorAccessor before
                        // the combined value is assigned back to it.
                        remoteBorderColorConfiguratable.RemoteBorderColorAccessor = AggregateColor(a, r, g, b, remoteBorderColorConfiguratable.RemoteBorderColorAccessor);
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sets the border style to a selected diagram element
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetBorderStyle(object goObject, string value)
        {
            var remoteBorderStyleConfiguratable = goObject as IRemoteBorderStyleConfiguratable;
            // A null style string is rejected together with unsupported elements, so the caller
            // gets the same exception type for both cases.
            if(remoteBorderStyleConfiguratable != null && value != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetBorderStyle"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteBorderStyleConfiguratable.Diagram, "SetBorderStyle"))
                    {
                        // This Enum.TryParse overload is case-sensitive, so a string that does not
                        // parse to a RemoteBorderStyle, for example one with different casing or a
                        // misspelling, is stored as Solid instead of causing an exception.
                        remoteBorderStyleConfiguratable.RemoteBorderStyleAccessor = Enum.TryParse(value, out RemoteBorderStyle style) ? style : RemoteBorderStyle.Solid;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }


        /// <summary>
        /// Sets the border thickness.
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetBorderThickness(object goObject, int value)
        {
            var remoteBorderThicknessConfiguratable = goObject as IRemoteBorderThicknessConfiguratable;
            // Accepts 1 to 50 inclusive: 1 and 50 are applied, while 0, negative values and 51
            // throw the same not-supported exception as an unsuitable element, so the exception
            // type alone does not tell the caller which check failed.
            if(remoteBorderThicknessConfiguratable != null && value > 0 && value <= 50)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetBorderThickness"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteBorderThicknessConfiguratable.Diagram, "SetBorderThickness"))
                    {
                        remoteBorderThicknessConfiguratable.RemoteBorderThicknessAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        #endregion

        #region caption

        /// <summary>
        /// Sets the caption of the specified diagram element.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetCaption(IGraphicalDiagram diagram, object goObject, string value)
        {
            // The caption is assigned as given, null or empty included, because only the element's
            // capability is checked before the assignment.
            var remoteCaptionConfiguratable = goObject as IRemoteCaptionConfiguratable;
            if (remoteCaptionConfiguratable != null)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetCaption"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteCaptionConfiguratable.Diagram, "SetCaption"))
                    {
                        remoteCaptionConfiguratable.RemoteCaptionAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        #endregion

        #region font size and family 

        /// <summary>
        /// Sets the font family
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetFontFamily(object goObject, string value)
        {
            // No validation of the family name happens here; whatever string arrives, null
            // included, is handed to the element's accessor.
            var remoteFontFamilyConfiguratable = goObject as IRemoteFontFamilyConfiguratable;
            if (remoteFontFamilyConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetFontFamily"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteFontFamilyConfiguratable.Diagram, "SetFontFamily"))
                    {
                        remoteFontFamilyConfiguratable.RemoteFontFamilyAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
        #endregion

        #region font size
        /// <summary>
        /// Sets the font size.
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetFontSize(object goObject, float value)
        {
            var remoteFontSizeConfiguratable = goObject as IRemoteFontSizeConfiguratable;
            // Font size is limited to 6 through 72 inclusive; for example 5.5 and 72.5 are
            // rejected while 6 and 72 are applied, and NaN fails both comparisons and is rejected
            // as well.
            if (remoteFontSizeConfiguratable != null && value >= 6 && value <= 72)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetFontSize"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteFontSizeConfiguratable.Diagram, "SetFontSize"))
                    {
                        remoteFontSizeConfiguratable.RemoteFontSizeAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        #endregion

        #region foreground
        /// <summary>
        /// Sets the foreground color.
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="a"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public void SetForegroundColor(object goObject, byte? a = null, byte? r = null, byte? g = null, byte? b = null)
        {
            // Foreground colour uses the same nullable-channel scheme as background and border
            // colour.
            var remoteForegroundColorConfiguratable = goObject as IRemoteForegroundColorConfiguratable;
            if (remoteForegroundColorConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetForegroundColor"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteForegroundColorConfiguratable.Diagram, "SetForegroundColor"))
                    {
                        // The element's current foreground colour is passed to AggregateColor
                        // along with the channel arguments, and the result replaces it.
                        remoteForegroundColorConfiguratable.RemoteForegroundColorAccessor = AggregateColor(a, r, g, b, remoteForegroundColorConfiguratable.RemoteForegroundColorAccessor);
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
        #endregion

        #region set grid size

        /// <summary>
        /// Sets the grid size.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="value"></param>
        public void SetGridSize(IGraphicalDiagram diagram, double value)
        {
            // Pattern matching picks the control type; a diagram that is neither a component nor a
            // composition diagram, or a null diagram, matches neither branch and the call does
            // nothing.
            if(diagram is IGraphicalComponentDiagram graphicalComponentDiagram)
            {
                // Unlike the element setters, no transaction is opened here;
                // FindGraphicalComponentDiagram opens its own transaction and throws
                // DiagramNotOpenedException when the diagram has no window.
                var uiForComponentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                // The grid size is written straight to the control's model without a range check.
                uiForComponentDiagram.Model.GridSize = value;
            }
            else if(diagram is IGraphicalCompositionDiagram graphicalCompositionDiagram)
            {
                // The composition branch mirrors the component branch, using the composition
                // diagram lookup.
                var uiForCompositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                uiForCompositionDiagram.Model.GridSize = value;
            }
        }

        #endregion

        #region setLabelAlignments

        /// <summary>
        /// Sets the label alignment of the specified diagram element
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetLabelAlignment(IGraphicalDiagram diagram, object goObject, string value)
        {
            var remoteLabelAlignmentConfiguratable = goObject as IRemoteLabelAlignmentConfiguratable;
            // A null alignment string throws; a string that does not parse to a
            // RemoteLabelAlignment falls back to Left, matching the Solid fallback in
            // SetBorderStyle.
            if (remoteLabelAlignmentConfiguratable != null && value != null)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetLabelAlignment"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteLabelAlignmentConfiguratable.Diagram, "SetLabelAlignment"))
                    {
                        remoteLabelAlignmentConfiguratable.RemoteLabelAlignmentAccessor = Enum.TryParse(value, out RemoteLabelAlignment alignment) ? alignment : RemoteLabelAlignment.Left;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
        #endregion

        #region positions, sizes

        /// <summary>
        /// Sets the position of the specified diagram element.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="newPosition"></param>
        public void SetPosition(IGraphicalDiagram diagram, object goObject, Point newPosition)
        {
            var remotePositionConfiguratable = goObject as IRemotePositionConfiguratable;
            if (remotePositionConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetPosition"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remotePositionConfiguratable.Diagram, "SetPosition"))
                    {
                        // The connections are refreshed only after the new position is stored, and
                        // both steps run inside the same pair of transactions.
                        remotePositionConfiguratable.RemotePositionAccessor = newPosition;
                        // Only composition diagram controls refresh their component connections;
                        // for any other diagram the position change is the only effect.
                        if(remotePositionConfiguratable.Diagram is CompositionDiagram.CompositionDiagram compositionDiagram)
                        {
                            compositionDiagram.UpdateCompositionSwComponentConnections();
                        }
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sets the relative assembly port position.
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="relativePosition"></param>
        public void SetRelativeAssemblyPortPosition(object goObject, int relativePosition)
        {
            // The relative position is an int with no range check, so any value reaches the
            // element's RemoteRelativePositionAccessor.
            var remoteRelativeOneDimensionalPositionConfiguratable = goObject as IRemoteRelativeOneDimensionalPositionConfiguratable;
            if (remoteRelativeOneDimensionalPositionConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetRelativeAssemblyPortPosition"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteRelativeOneDimensionalPositionConfiguratable.Diagram, "SetRelativeAssemblyPortPosition"))
                    {
                        remoteRelativeOneDimensionalPositionConfiguratable.RemoteRelativePositionAccessor = relativePosition;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }
        #endregion

        #region Diagramproperties

        /// <summary>
        /// Sets the show category flag.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetShowCategory(IGraphicalDiagram diagram, object goObject, bool value)
        {
            // Elements that do not implement IRemoteCategoryVisibleStateConfiguratable throw
            // instead of ignoring the flag.
            var remoteCategoryShownConfiguratable = goObject as IRemoteCategoryVisibleStateConfiguratable;
            if (remoteCategoryShownConfiguratable != null)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetShowCategory"), null, UserTransactionType.Explicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteCategoryShownConfiguratable.Diagram, "SetShowCategory"))
                    {
                        remoteCategoryShownConfiguratable.RemoteCategoryVisibleAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sets the show grid flag.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="value"></param>
        public void SetShowGrid(IGraphicalDiagram diagram, bool value)
        {
            // Like SetGridSize, this opens no transaction of its own and ignores diagram types it
            // does not match; an unopened diagram surfaces as DiagramNotOpenedException from the
            // lookup helpers.
            switch (diagram)
            {
                case IGraphicalComponentDiagram graphicalComponentDiagram:
                    {
                        ComponentDiagram.ComponentDiagram uiForComponentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                        // The flag goes to the typed ComponentDiagramModel, whereas SetGridSize
                        // and SetSnapToGrid write to the control's Model property.
                        uiForComponentDiagram.ComponentDiagramModel.ShowGrid = value;
                        break;
                    }
                case IGraphicalCompositionDiagram graphicalCompositionDiagram:
                    {
                        CompositionDiagram.CompositionDiagram uiForCompositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                        uiForCompositionDiagram.CompositionDiagramModel.ShowGrid = value;
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the show name flag.
        /// </summary>
        /// <param name="goObject"></param>
        /// <param name="diagram"></param>
        /// <param name="value"></param>
        public void SetShowName(IGraphicalDiagram diagram, object goObject, bool value)
        {
            // Elements that do not implement IRemoteNameVisibleStateConfiguratable throw the
            // not-supported exception rather than ignoring the flag.
            var remoteNameShownConfiguratable = goObject as IRemoteNameVisibleStateConfiguratable;
            if(remoteNameShownConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetShowName"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteNameShownConfiguratable.Diagram, "SetShowName"))
                    {
                        remoteNameShownConfiguratable.RemoteNameVisibleAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sets the visible size of a diagram element.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="newValue"></param>
        public void SetSize(IGraphicalDiagram diagram, object goObject, Size newValue)
        {
            // The size is assigned unchanged; no minimum or maximum is enforced here, unlike the
            // thickness and font size setters.
            var remoteSizeConfiguratable = goObject as IRemoteSizeConfiguratable;
            if (remoteSizeConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetSize"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteSizeConfiguratable.Diagram, "SetSize"))
                    {
                        remoteSizeConfiguratable.RemoteSizeAccessor = newValue;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }


        /// <summary>
        /// Sets the snap to grid flag.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="value"></param>
        public void SetSnapToGrid(IGraphicalDiagram diagram, bool value)
        {
            // Same dispatch as SetGridSize: component diagrams first, then composition diagrams,
            // and anything else is left untouched.
            if(diagram is IGraphicalComponentDiagram graphicalComponentDiagram)
            {
                var uiForComponentDiagram = FindGraphicalComponentDiagram(graphicalComponentDiagram);
                uiForComponentDiagram.Model.SnapToGrid = value;
            }
            else if(diagram is IGraphicalCompositionDiagram graphicalCompositionDiagram)
            {              
                var uiForCompositionDiagram = FindGraphicalCompositionDiagram(graphicalCompositionDiagram);
                uiForCompositionDiagram.Model.SnapToGrid = value;
            }
        }

        #endregion

        #region UI change functions

        /// <summary>
        /// Sets the content text of a diagram element.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetText(IGraphicalDiagram diagram, object goObject, string value)
        {
            // The text is passed through unchanged, with no null or length check, to the element's
            // RemoteTextAccessor.
            var remoteTextConfiguratable = goObject as IRemoteTextConfiguratable;
            if (remoteTextConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetText"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteTextConfiguratable.Diagram, "SetText"))
                    {
                        remoteTextConfiguratable.RemoteTextAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        /// <summary>
        /// Sets the visibility flag.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="goObject"></param>
        /// <param name="value"></param>
        public void SetVisible(IGraphicalDiagram diagram, object goObject, bool value)
        {
            // Visibility changes go through the same transaction pair as the other element
            // setters.
            var remoteVisibleConfiguratable = goObject as IRemoteVisibleStateConfiguratable;
            if (remoteVisibleConfiguratable != null)
            {
                using(UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SetVisible"), null, UserTransactionType.Explicit))
                {
                    using(GraphicalUndoRedoManagerTransactionManager.CreateTransaction(remoteVisibleConfiguratable.Diagram, "SetVisible"))
                    {
                        remoteVisibleConfiguratable.RemoteVisibleAccessor = value;
                        return;
                    }
                }
            }
            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Shows a Find Diagram dialog for the specified logical element. Called from RemoteScript only
        /// </summary>
        /// <param name="element"></param>
        public void ShowDialogFindDiagrams(ISwComponentPrototype element)
        {
            // Both overloads forward to ShowFindDiagramDialog and differ only in which element
            // type they accept.
            ShowFindDiagramDialog(element);
        }

        /// <summary>
        /// Shows a Find Diagram dialog for the specified logical element. Called from RemoteScript only
        /// </summary>
        /// <param name="element"></param>
        public void ShowDialogFindDiagrams(IPortPrototype element)
        {
            ShowFindDiagramDialog(element);
        }

        /// <summary>
        /// This method is called from RemoteScripting! 
        /// Gets all used diagram element referenced by a composition diagram.
        /// </summary>
        /// <param name="compositionSwComponentType"></param>
        public List<IBaseElement> GetAllUsedDiagramEntities(ICompositionSwComponentType compositionSwComponentType)
        {
            // This two-argument CreateTransaction overload names the user transaction from a
            // resource string and passes no transaction type, unlike the element setters.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("GetAllUsedDiagramEntities"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.GetAllUsedDiagramEntitiesTransaction)))
            {
                var resultList = new List<IBaseElement>();
                // Results are concatenated in the order of CompositionDiagrams without removing
                // repeats; a composition with no diagrams yields an empty list, not null.
                foreach (var compositionDiagram in compositionSwComponentType.CompositionDiagrams)
                {
                    resultList.AddRange(GetDiagramElements(compositionDiagram));
                }

                // The list is returned from inside the using block, so the transaction is disposed
                // only after the list is complete.
                return resultList;
            }
        }

        /// <summary>
        /// Returns true, if a composition diagram can be created for the given composition SW component type.
        /// 
        /// Composition diagrams can be created in SD for compositions being part of an AUTOSAR package and created in OED for compositions being part of an ECU configuration
        /// </summary>
        /// <param name="compositionSwComponentType">The composition SW component type</param>
        public bool CompositionSwComponentTypeSupportsCompositionDiagrams(ICompositionSwComponentType compositionSwComponentType)
        {
            // Only the root type matters: the result is false for a composition under an
            // IEcuConfiguration and true otherwise, including when RootAutosar is null, because
            // 'is' yields false for null.
            return !(compositionSwComponentType.RootAutosar is IEcuConfiguration);
        }

        /// <summary>
        /// Returns true, if a component diagram can be created for the given composition SW component type.
        /// 
        /// Component diagrams can be created in SD for catalogs being part of an AUTOSAR package and created in OED for compositions being part of an ECU configuration
        /// </summary>
        /// <param name="compositionSwComponentType">The composition SW component type</param>
        public bool CompositionSwComponentTypeSupportsComponentDiagrams(ICompositionSwComponentType compositionSwComponentType)
        {
            // Uses exactly the same test as CompositionSwComponentTypeSupportsCompositionDiagrams,
            // so the two methods always return the same value for the same argument.
            return !(compositionSwComponentType.RootAutosar is IEcuConfiguration);
        }

        /// <summary>
        /// Determines wether a Graphical Object is marked obsolete.
        /// </summary>
        /// <param name="goObject"></param>
        public bool IsObsoleteDiagramElement(object goObject)
        {
            // An object that does not implement IObsolete throws instead of returning false, so
            // callers must be prepared for the exception.
            IObsolete obsolete = goObject as IObsolete;

            if (obsolete != null)
            {
                return obsolete.IsObsolete;
            }

            throw new RemoteOperationNotSupportedForTheSpecifiedElementException();           
        }

        /// <summary>
        /// Pauses the rendering of the diagram. 
        /// </summary>
        public void PauseDiagramRendering(IGraphicalDiagram graphicalDiagram)
        {
            // Component diagrams are rejected up front with NotSupportedException, a different
            // exception type from the one the element setters throw.
            if (graphicalDiagram is IGraphicalComponentDiagram)
            {
                throw new NotSupportedException("IGraphicalComponentDiagram is not supported");
            }

            // For other diagram types, a missing window or content that is not a
            // CompositionDiagram control ends the call without an error.
            IWindow window = FindBarKeeperWindow(graphicalDiagram);

            if (!(window?.Content is CompositionDiagram.CompositionDiagram compositionDiagram))
            {
                return;
            }

            // ResumeDiagramRendering uses the same lookup and guards, so pause and resume calls
            // for one diagram reach the same control.
            compositionDiagram.PauseRendering(true);
        }

        /// <summary>
        ///  Resumes the rendering of the diagram. 
        /// </summary>
        public void ResumeDiagramRendering(IGraphicalDiagram graphicalDiagram)
        {
            // Mirrors PauseDiagramRendering step for step, rejecting component diagrams and
            // calling ResumeRendering instead.
            if(graphicalDiagram is IGraphicalComponentDiagram)
            {
                throw new NotSupportedException("IGraphicalComponentDiagram is not supported"); 
            }

            IWindow window = FindBarKeeperWindow(graphicalDiagram);

            if(!(window?.Content is CompositionDiagram.CompositionDiagram compositionDiagram))
            {
                return;
            }

            compositionDiagram.ResumeRendering(true);
        }

        #endregion

        /// <summary>
        /// Closes the open window of each composition diagram of the composition, then those of its
        /// service connection diagrams; diagrams without an open window are skipped through the
        /// null-conditional Close.
        /// </summary>
        internal static void CloseAllDiagramsOfComposition(ICompositionSwComponentType compositionSwComponentType)
        {
            foreach (var diagram in compositionSwComponentType.CompositionDiagrams)
            {
                var window = FindBarKeeperWindow(diagram);

                window?.Close();
            }

            foreach(var diagram in compositionSwComponentType.ServiceConnectionDiagrams)
            {
                var serviceConnectionWindow = FindBarKeeperWindow(diagram);

                serviceConnectionWindow?.Close();

            }
        }

        /// <summary>
        /// Looks up the window for the type's ComponentDiagram.Value and closes it if one is open;
        /// no transaction is involved.
        /// </summary>
        internal static void CloseGraphicalComponentDiagram(ISwComponentType swComponentType)
        {
            var window = FindBarKeeperWindow(swComponentType.ComponentDiagram.Value);
            window?.Close();
        }

        /// <summary>
        /// Created by the first CreateOverview call and kept for reuse by later calls.
        /// </summary>
        private IWindow overviewWindow;
        /// <summary>
        /// Replaced by each CreateOverview call and cleared by CloseOverview; ResetOverview and
        /// CloseOverview do nothing while it is null.
        /// </summary>
        private DiagramOverview diagramOverview;
        /// <summary>
        /// Replaced by a new Toolbox on each CreateToolbox call.
        /// </summary>
        private Toolbox toolbox;

        /// <summary>
        /// Creates the overview.
        /// </summary>
        public void CreateOverview()
        {
            // The panel is created only while overviewWindow is null, but every line after this
            // check runs on each call: a fresh DiagramOverview, another HelpRequested
            // subscription, the icon and the content.
            if(overviewWindow == null)
            {
                overviewWindow = BarKeeperComponentAccess.BarKeeper.CreatePanel(Resource.OverviewCaption, Resource.OverviewCaption, null);
            }
            diagramOverview = new DiagramOverview();
            overviewWindow.HelpRequested += OverviewWindowHelpRequested;
            overviewWindow.WindowIcon = DiagramManagerImages.Overview.Source;
            overviewWindow.Content = diagramOverview;
        }

        /// <summary>
        /// Resets the overview.
        /// </summary>
        public void ResetOverview()
        {
            // Detaches through the current overview, if any, but keeps both the overview and its
            // window for further use.
            diagramOverview?.ResetAttacheDiagramFromOverview();
        }

        /// <summary>
        /// Closes the overview.
        /// </summary>
        public void CloseOverview()
        {
            // Drops the DiagramOverview after detaching it; overviewWindow is neither closed nor
            // cleared, so a later CreateOverview reuses that panel.
            if (diagramOverview != null)
            {
                diagramOverview.ResetAttacheDiagramFromOverview();
                diagramOverview = null;
            }
        }

        /// <summary>
        /// Creates the tool box.
        /// </summary>
        public void CreateToolbox()
        {
            // Unlike CreateOverview, each call creates a new panel and a new Toolbox; the items
            // are built before the toolbox becomes the panel's content.
            toolbox = new Toolbox();
            var window = BarKeeperComponentAccess.BarKeeper.CreatePanel(Resource.ToolboxCaption, Resource.ToolboxCaption, null);
            window.HelpRequested += ToolboxWindowHelpRequested;
            toolbox.CreateToolBoxItems();
            window.Content = toolbox;
            window.WindowIcon = DiagramManagerImages.Toolbox.Source;
        }

        private void ToolboxWindowHelpRequested(object sender, EventArgs e)
        {
            // Opens the help page registered for the toolbox context.
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.Toolbox);
        }

        private void OverviewWindowHelpRequested(object sender, EventArgs e)
        {
           
            // Opens the help page registered for the overview context.
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.Overview);
        }

        public void SetupComponent()
        {
            // Builds the toolbox and overview panels first, then sets up the zoom control, the
            // preference manager and the paper format menu.
            CreateToolbox();
            CreateOverview();
            PrepareZoomLevelConfigurationControl();
            PreparePreferenceManager();
            PreparePaperFormats();
        }

        private void PreparePaperFormats()
        {
            // If the page size bar item is missing or is not a BarSubItem, the pattern match fails
            // and no paper formats are added.
            if (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageSizeBarSubItem) is BarSubItem paperFormatBarSubItem)
            {
                foreach (var paperSizeDefinition in PaperSizeDefinitions.PaperSizeDefinitionList)
                {
                    // One check item is added per paper size definition, in list order; its short
                    // name is shown and the definition object itself is stored in Tag.
                    BarCheckItem checkItem = new BarCheckItem();
                    paperFormatBarSubItem.Items.Add(checkItem);
                    checkItem.Content = paperSizeDefinition.ShortName;
                    checkItem.Tag = paperSizeDefinition;
                }
            }
        }

        private void PrepareZoomLevelConfigurationControl()
        {
            var barEditItem = GetZoomTrackBarEditItem();
            if(barEditItem != null)
            {
                // EditValue is set to the string "100", so Content2 becomes "100%" through
                // ToString plus the percent sign.
                barEditItem.EditValue = @"100";
                barEditItem.Content2 = barEditItem.EditValue?.ToString() + "%";
            }
        }

        internal static BarEditItem GetZoomTrackBarEditItem()
        {
            // The 'as' cast returns null when the bar item is absent or of another type, which
            // PrepareZoomLevelConfigurationControl checks before using it.
            return BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramZoomTrackBarEditItem) as BarEditItem;
        }

        private ComponentDiagram.ComponentDiagram FindGraphicalComponentDiagram(IGraphicalComponentDiagram graphicalComponentDiagram)
        {
            // The window lookup runs inside a user transaction whose name comes from the
            // open-diagram resource text.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("FindGraphicalComponentDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.OpenDiagramTransaction)))
            {
                IWindow window = FindBarKeeperWindow(graphicalComponentDiagram);
                if (window == null)
                {
                    // A diagram without a window raises DiagramNotOpenedException, so callers such
                    // as SetGridSize and SetShowGrid never receive a null window.
                    throw new DiagramNotOpenedException();
                }

                // If the window holds something other than a ComponentDiagram control, the cast
                // yields null.
                return window?.Content as ComponentDiagram.ComponentDiagram;
            }
        }

        /// <summary>
        /// Same lookup as FindGraphicalComponentDiagram, applied to composition diagrams.
        /// </summary>
        private CompositionDiagram.CompositionDiagram FindGraphicalCompositionDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("FindGraphicalCompositionDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.OpenDiagramTransaction)))
            {
                IWindow window = FindBarKeeperWindow(graphicalCompositionDiagram);
                if (window == null)
                {
                    throw new DiagramNotOpenedException();
                }

                // If the window holds something other than a CompositionDiagram control, the cast
                // yields null.
                return window.Content as CompositionDiagram.CompositionDiagram;
            }
        }
    }
}
