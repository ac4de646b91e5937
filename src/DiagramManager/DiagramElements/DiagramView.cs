/*
 * Hosts an editable AUTOSAR composition or component diagram inside a Windows Forms window and
 * connects it to the surrounding DiagramManagerPart. Deletion and synchronization events all close
 * the hosting form. Selection helpers turn the GoDiagram selection into diagram elements or
 * entity/element pairs for commands, dialogs and the global selection. Element creation runs a
 * check first (diagram writeable, then position) and throws through EvaluateResultForException
 * before anything is added to the document, so a failed check leaves the diagram unchanged.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DiagramElements   = torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
    using Diagram           = torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
    using torneTec.SystemDesk.Components;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;

    using torneTec.SystemDesk.Entities.Diagram;
    using torneTec.SystemDesk.Entities.Diagrams;
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.Entities.Enums;

    using Northwoods.Go;
    using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
    using torneTec.SystemDesk.Entities.Properties;
    using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;

    internal abstract class DiagramView : DiagramElements.DiagramBaseView
    {
        /// <summary>
        /// Owning part that supplies the BarKeeper windows, dialog manager and project manager, and
        /// performs SetView/ClearView for this view; subclasses decide which instance is returned.
        /// </summary>
        internal abstract DiagramManagerPart DiagramManagerPart { get; }

        #region ~DiagramView()

        protected DiagramView(IGraphicalDiagram diagram)
            : base(diagram)
        {
        }

        #endregion ~DiagramView()

        #region PROPERTIES

        protected override bool ProjectIsDirty
        {
            get
            {
                // Reports clean (false) when there is no diagram or it belongs to no project,
                // rather than throwing.
                return GraphicalDiagram != null && GraphicalDiagram.GetProject() != null && GraphicalDiagram.GetProject().IsProjectDirty;
            }
            set
            {
                // Without a diagram or project the assignment is silently dropped.
                if(GraphicalDiagram != null && GraphicalDiagram.GetProject() != null)
                {
                    GraphicalDiagram.GetProject().IsProjectDirty = value;
                }
            }
        }
        #endregion PROPERTIES

        #region HANDLING OF EVENTS

        /// <summary>
        /// Used for closing the window of a diagram, if the diagram is deleted
        /// </summary>
        protected void DiagramDeletedEventHandler(object sender, EventArgs e)
        {
            CloseDiagram();
        }

        /// <summary>
        /// Closes the diagram
        /// </summary>
        protected void CloseDiagram()
        {
            // The view sits in a panel whose parent is the hosting form, so the form two levels up
            // is closed; a view not hosted that way is left open.
            if (base.Parent != null && (base.Parent.Parent != null) && (base.Parent.Parent is Form))
            {
                ((Form)base.Parent.Parent).Close();
            }
        }

        /// <summary>
        /// Invoked method for event synchronization
        /// </summary>
        public void SynchronizationStatusNotification(bool started)
        {
            // Closes the window whether synchronization is starting or ending; the flag is not
            // consulted.
            CloseDiagram();
        }

        /// <summary>
        /// Event handler method for the event that the current software component's parent has been deleted.
        /// </summary>
        protected void NotifyParentDeletedEventHandler(object sender, EventArgs e)
        {
            CloseDiagram();
        }

        #endregion HANDLING OF EVENTS

        #region selection

        /// <summary>
        /// False for both a null and an empty list, so callers need only one test before acting on
        /// a selection.
        /// </summary>
        internal static bool CheckSelectionNotEmpty(List<Diagram.IDiagramElement> selection)
        {
            if (selection == null) return false;
            if (selection.Count == 0) return false;
            return true;
        }

        /// <summary>
        /// True only when the selection is non-empty and every selected object is of one of the
        /// given types or derives from one. For types {A} and a selection {A, B} with B unrelated,
        /// B finds no hit and the result is false. An empty or null selection gives false, as does
        /// an empty types array with a non-empty selection. IsSubclassOf does not match interfaces,
        /// so types must be classes.
        /// </summary>
        internal bool CheckSelectionContainsOnly(Type[] types)
        {
            if (Selection != null && !Selection.IsEmpty)
            {
                foreach (GoObject tmp in Selection)
                {
                    bool hit = false;
                    Type tmpType = tmp.GetType();
                    foreach (Type type in types)
                    {
                        if (tmpType.Equals(type) || tmpType.IsSubclassOf(type))
                        {
                            hit = true;
                            break;
                        }
                    }

                    // One unmatched object is enough to reject the whole selection.
                    if (hit == false) return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counterpart of CheckSelectionContainsOnly: false as soon as any selected object matches
        /// any given type (exactly or by derivation). A null or empty selection counts as
        /// containing none of them and yields true.
        /// </summary>
        internal bool CheckSelectionContainsNot(Type[] types)
        {
            if (Selection != null && !Selection.IsEmpty)
            {
                foreach (GoObject tmp in Selection)
                {
                    Type tmpType = tmp.GetType();
                    foreach (Type type in types)
                    {
                        if (tmpType.Equals(type) || tmpType.IsSubclassOf(type))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps only selected objects that are diagram elements, in selection order; other Go
        /// objects are skipped and a null selection gives an empty list.
        /// </summary>
        internal List<Diagram.IDiagramElement> GetSelectedDiagramElements()
        {
            List<Diagram.IDiagramElement> resultSet = new List<Diagram.IDiagramElement>();
            if (Selection != null)
            {
                foreach (GoObject selctionObject in Selection)
                {
                    Diagram.IDiagramElement element = selctionObject as Diagram.IDiagramElement;
                    if (element != null)
                    {
                        resultSet.Add(element);
                    }
                }
            }
            return resultSet;
        }

        #endregion selection

        /// <summary>
        /// Recolours magenta pixels of the passed bitmap itself to transparent before building the
        /// icon; null input yields null.
        /// </summary>
        protected static Icon ConvertBitmapToIcon(Bitmap image)
        {
            if (image != null)
            {
                image.MakeTransparent(Color.Magenta);
                return Icon.FromHandle(image.GetHicon());
            }
            return null;
        }

        protected override void SetMdiTabIcon()
        {
            // Icons are applied only when the BarKeeper exposes a window table.
            if (DiagramManagerPart.RpBarKeeper.Windows != null)
            {
                Control win = null;

                // parent = Panel, and its parent = Form
                if (Parent != null && Parent.Parent != null)
                {
                    win = Parent.Parent;
                }
                if (win != null)
                {
                    // Every BarKeeper window whose Name equals the hosting form's Name gets the
                    // icon, so several matches are all updated.
                    foreach (IWindow wnd in DiagramManagerPart.RpBarKeeper.Windows.Values)
                    {
                        if (wnd != null && win.Name == wnd.Name && GraphicalDiagram != null)
                        {
                            // Composition diagrams get the composition icon; any other diagram
                            // type falls back to the component diagram icon.
                            if (GraphicalDiagram is IGraphicalCompositionDiagram)
                                wnd.WindowIcon = ConvertBitmapToIcon(DomainIcons.CompositionDiagram);
                            else
                                wnd.WindowIcon = ConvertBitmapToIcon(ComponentDiagramResources.ComponentDiagram);
                        }
                    }
                }
            }
        }

        internal override void SetMdiTabText(string newDiagramName)
        {
            // Reads the name from the diagram rather than from the argument, and only when the
            // diagram's Name passes CheckSet and the view is hosted in a form.
            if (Parent != null && (Parent.Parent is System.Windows.Forms.Form) && GraphicalDiagram.Name.CheckSet(GraphicalDiagram.Name.Value))
            {
                // set MDI tab text
                Parent.Parent.Text = GraphicalDiagram.Name.Value;
            }
        }

        internal void OpenDialog()
        {
            if (DiagramManagerPart.RpDialogManager != null)
            {
                // Acts only for exactly one selected element that carries an entity; that entity
                // is treated as a component prototype and its referenced type is passed to the
                // dialog as a one-item list.
                if (Selection != null && Selection.Count == 1 && Selection.First is Diagram.IDiagramElementWithEntity)
                {
                    Diagram.IDiagramElementWithEntity tmpIIDiagramElementWithEntity = (Diagram.IDiagramElementWithEntity)Selection.First;
                    ISwComponentPrototype tmpISwComponentPrototype = (ISwComponentPrototype)tmpIIDiagramElementWithEntity.Entity;
                    List<ISwComponentType> tmpComponents = new List<ISwComponentType>();
                    tmpComponents.Add(tmpISwComponentPrototype.TypeTref.Value);
                    DiagramManagerPart.RpDialogManager.ShowDialog(tmpComponents);
                            
                }
            }

        }

        /// <summary>
        /// The contextID argument is not used: composition views open help sub-module 300 and
        /// component views 400, both with context 0; other views show nothing.
        /// </summary>
        internal override void ShowHelp(int contextID)
        {
            if (this is CompositionDiagramView)
                CreateHelpContext(300, 0).Show();
            else if (this is ComponentDiagramView)
                CreateHelpContext(400, 0).Show();
        }



        /// <summary>
        /// Double-click style action: a selected composition whose entity has a default diagram
        /// opens that composition diagram; every other case, including a missing entity or no
        /// primary selection, shows the properties instead.
        /// </summary>
        internal override void MakeDefaultAction()
        {
            if (Selection.Primary is CompositionInCompositionDiagram)
            {
                if (((CompositionInCompositionDiagram)Selection.Primary).Entity != null)
                {
                    if (((ICompositionSwComponentType)(((CompositionInCompositionDiagram)(Selection.Primary)).Entity)).DefaultDiagram.Value != null)
                    {
                        DiagramManagerPart.OpenCompositionDiagram(((CompositionInCompositionDiagram)Selection.Primary).Entity);
                        return;
                    }
                    else
                    {
                        ShowProperties();
                        return;
                    }
                }
                else
                {
                    ShowProperties();
                    return;
                }
            }
            else
            {
                ShowProperties();
                return;
            }
        }

        protected override void OnBackgroundContextClicked(GoInputEventArgs evt)
        {
            // Background right-clicks are routed to the same menu as element right-clicks, so both
            // share one context menu path.
            OnContextClick(evt);
        }

        public override void OnContextClick(GoInputEventArgs evt)
        {
            OpenContextMenu(evt, this);
        }

        protected override void SetView()
        {
            DiagramManagerPart.SetView();
        }

        protected override void ClearView()
        {
            DiagramManagerPart.ClearView();
        }



        /// <summary>
        /// Empty by default; subclasses supply the diagram-specific build-up.
        /// </summary>
        internal virtual void CreateDiagram()
        {
        }



        #region common checks:

        /// <summary>
        /// Converts a failed check into its stored exception, so the Add methods stop before
        /// creating anything.
        /// </summary>
        protected internal static void EvaluateResultForException(ElementCheckResult result)
        {
            if (result == false)
                throw result.Exception;
        }

        internal static ElementCheckResult IsPositionNotNegative(PointF position)
        {
            return ElementCheckResult.Empty;
        }

        protected ElementCheckResult CheckAddElement(PointF position)
        {
            // Starts from the Empty result and combines each check through the type's &= operator.
            ElementCheckResult result = ElementCheckResult.Empty;

            result &= GraphicalDiagram.CheckIsWriteable();

            // The position check is evaluated only if the diagram was found writeable.
            if (result != false)
                result &= IsPositionNotNegative(position);

            return result;
        }
        #endregion

        #region diagram element creation

        /// <summary>
        /// Generic method for adding a new boundary with a given name to a diagram at a given position.
        /// </summary>
        /// <param name="position">position on the diagram</param>
        /// <param name="name">name of the diagram element</param>
        protected internal object AddNewBoundary(PointF position, string name)
        {
            ElementCheckResult check = CheckAddNewBoundary(position);
            EvaluateResultForException(check);

            // Created at the requested position in this view's document after the check has
            // passed.
            Diagram.Boundary boundary = Diagram::Boundary.CreateNew(base.Doc, position);

            // The caption is replaced only for a non-empty name that differs from the default
            // caption, so null or "" keeps the default.
            if (!string.IsNullOrEmpty(name) && !boundary.Caption.Text.Equals(name))
                boundary.Caption.Text = name;

            return boundary;
        }

        protected ElementCheckResult CheckAddNewBoundary(PointF position)
        {
            ElementCheckResult result = CheckAddElement(position);

            return result;
        }

        /// <summary>
        /// Generic method for adding a new boundary with a given name to a diagram at the default position.
        /// </summary>
        /// <param name="name">name of the diagram element</param>
        internal object AddNewBoundary(string name)
        {
            // Uses the shared default component position, so repeated calls place boundaries on
            // top of each other.
            return AddNewBoundary(GraphicalConstants.DefaultSoftwareComponentPosition, name);
        }
        internal object AddNewTextNoticeNode(string name)
        {
            // Falls back to the default text node position defined in GraphicalConstants.
            return AddNewNoticeTextNode(GraphicalConstants.DefaultTextNodePosition, name);
        }

        internal override object AddNewNoticeTextNode(PointF position, string name)
        {
            ElementCheckResult check = CheckAddNewTextNoticeNode(position);
            EvaluateResultForException(check);

            // Unlike the boundary and free text node, the notice node also receives this view on
            // creation.
            Diagram.NoticeTextNode textNode = Diagram::NoticeTextNode.CreateNew(base.Doc, this, position);

            if (!string.IsNullOrEmpty(name) && !textNode.Text.Equals(name))
                textNode.Text = name;

            return textNode;
        }

        protected ElementCheckResult CheckAddNewTextNoticeNode(PointF position)
        {
            ElementCheckResult result = CheckAddElement(position);

            return result;
        }

        internal object AddNewFreeTextNode(string name)
        {
            // Free text nodes reuse the default software component position, not the text node
            // position.
            return AddNewFreeTextNode(GraphicalConstants.DefaultSoftwareComponentPosition, name);
        }
        internal override object AddNewFreeTextNode(PointF position, string name)
        {
            ElementCheckResult check = CheckAddNewFreeTextNode(position);
            EvaluateResultForException(check);

            Diagram.FreeTextNode freetextNode = Diagram::FreeTextNode.CreateNew(base.Doc, position);

            // Same rule as for boundaries: only a non-empty, differing name overrides the default
            // text.
            if (!string.IsNullOrEmpty(name) && !freetextNode.Text.Equals(name))
                freetextNode.Text = name;

            return freetextNode;
        }

        protected ElementCheckResult CheckAddNewFreeTextNode(PointF position)
        {
            ElementCheckResult result = CheckAddElement(position);

            return result;
        }

        #endregion

        /// <summary>
        /// Single-argument form fixes the sub-module number at 200; the two-argument form lets the
        /// caller choose it.
        /// </summary>
        internal static IHelpContext CreateHelpContext(int contextId)
        {
            return HelpManager.CreateHelpContext(94, 200, contextId);
        }

        internal static IHelpContext CreateHelpContext(int subModuleNumber, int contextId)
        {
            return HelpManager.CreateHelpContext(94, subModuleNumber, contextId);
        }

        /// <summary>
        /// Builds entity/element pairs for the selection. Elements with an entity are paired with
        /// it; if that entity is null the element is skipped entirely because of the continue.
        /// Diagram elements without an entity get a null key, and non-diagram objects are ignored.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetSelectedElements()
        {
            List<KeyValuePair<IIdentifiable, object>> resultSet = new List<KeyValuePair<IIdentifiable, object>>();
            if (Selection != null)
            {
                foreach (GoObject selctionObject in Selection)
                {
                    Diagram.IDiagramElementWithEntity elementWithEntity = selctionObject as Diagram.IDiagramElementWithEntity;
                    if (elementWithEntity != null)
                    {
                        IIdentifiable entity = elementWithEntity.Entity;
                        if(entity != null)
                            resultSet.Add(new KeyValuePair<IIdentifiable, object>(entity, elementWithEntity));
                        continue;
                    }

                    Diagram.IDiagramElement element = selctionObject as Diagram.IDiagramElement;
                    if (element != null)
                    {
                        resultSet.Add(new KeyValuePair<IIdentifiable, object>(null, element));
                    }
                }
            }
            return resultSet;
        }

        /// <summary>
        /// Updates the globally selected object
        /// </summary>
        internal override void UpdateGlobalSelection()
        {
            if (Selection != null)
            {
                // FirstOrDefault leaves null as the global selection when nothing is selected,
                // clearing the previous choice.
                this.DiagramManagerPart.RpProjectManager.GloballySelectedObject = this.Selection.FirstOrDefault();
            }
        }

        internal void SizeToFit()
        {
            GoView view = this;
            GoDocument doc = view.Document;
            // Bounds are recomputed from the document's current contents and assigned back, so the
            // document grows or shrinks to fit exactly what it holds.
            RectangleF bbox = doc.ComputeBounds();
            doc.Bounds = bbox;
        }
    }
}
