/*
 * Handles keyboard input for diagram views. DoKeyDown reads the last input event and marks it
 * handled. It then maps key combinations to actions: clipboard, delete or remove, select all,
 * context menu, rename, nudging or neighbour selection with the arrows, properties, help, default
 * action, escape and scrolling. Each action runs inside a changing or non-changing user
 * transaction, and the event then usually goes on to the base GoToolManager. Control with an arrow
 * key calls MoveSelection, which first checks the assembly-port rules; a plain arrow calls
 * SelectNext, which picks the spatial neighbour of a single selected object. A typed reference to
 * the DiagramBaseView sits beside the base View for the view-specific calls.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools
{
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.Enums;
    using torneTec.SystemDesk.Core;
    using Northwoods.Go;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class DiagramToolManager : GoToolManager
    {
        #region Fields (1) 

        /// <summary>
        /// Same object as the base View, held with its DiagramBaseView type so calls such as
        /// EditCopy, RemoveSelection, ShowHelp and MakeDefaultAction need no cast.
        /// </summary>
        private readonly DiagramBaseView diagramView;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Internal, so only code in this assembly creates the manager; the view goes both to the
        /// GoToolManager base and to the typed field.
        /// </summary>
        internal DiagramToolManager(DiagramBaseView view)
            : base(view)
        {
            this.diagramView = view;
        }

        #endregion Constructors 

        #region Methods (11) 

        // Private Methods (6) 


        private void Escape()
        {
            // The selection is cleared only when the view allows selecting objects; otherwise
            // Escape just cancels the mouse action.
            if (View.CanSelectObjects())
            {
                this.Selection.Clear();
            }
            // Aborts any mouse-driven tool in progress, whether or not the selection was cleared.
            DoCancelMouse();
        }

        private void MoveSelection(Direction moveDirection)
        {
            // Unit offsets of -1, 0 or 1 per axis, scaled by ArrowMoveSmall below; a Direction
            // other than the four handled leaves both at zero, giving a zero-size move.
            float hMove = 0;
            float vMove = 0;

            switch (moveDirection)
            {
                case Direction.Left:
                    hMove = -1;
                    break;
                case Direction.Up:
                    vMove = -1;
                    break;
                case Direction.Right:
                    hMove = 1;
                    break;
                case Direction.Down:
                    vMove = 1;
                    break;
            }

            // Nothing moves for a null or empty selection, so the predicates below never see an
            // empty selection from this path.
            if (diagramView.Selection != null && !diagramView.Selection.IsEmpty)
            {
                // A move goes ahead only when the selection holds no assembly ports at all, or
                // holds only assembly ports of one parent that stay inside that parent's margin;
                // mixed selections and ports of different parents stay put. The && short-circuits,
                // so AssemblyPortsCanBeMovedPerPixel runs only once its cast of Selection.First is
                // known to succeed.
                if ((this.SelectionContainsOnlyAssemblyPortsWithSameParentComponent()
                        && AssemblyPortsCanBeMovedPerPixel(hMove, vMove)) ||
                    this.SelectionContainsNoAssemblyPorts())
                {
                    // The distance per key press; if ArrowMoveSmall were 5, Left would give an
                    // offset of (-5, 0).
                    var steps = View.ArrowMoveSmall;

                    // The items are gathered into a separate GoSelection that has no view (null
                    // argument), and that collection is what gets moved and scrolled to.
                    var selectedItems = new GoSelection(null);

                    foreach (GoObject item in diagramView.Selection)
                    {
                        selectedItems.Add(item);
                    }

                    // Move all selected objects in the right direction - one step.
                    View.MoveSelection(selectedItems, new SizeF(hMove * steps, vMove * steps), false);

                    // Lets listeners of the view know the selection moved, since this path does
                    // not go through a mouse drag.
                    View.RaiseSelectionMoved();

                    // Shows the object which was dragged around
                    View.ScrollRectangleToVisible(selectedItems.Primary.Bounds);

                    // Re-runs hover handling at the last input position, as the objects under the
                    // pointer may have changed.
                    View.DoMouseOver(LastInput);

                    // Auto-scrolls relative to the last input's view point after the move.
                    View.DoAutoScroll(LastInput.ViewPoint);
                }


            }
        }


        private void SelectNext(Direction nextSelectionObject)
        {
            // Acts only when exactly one object is selected; with none or several, the arrow keys
            // do nothing here.
            if (diagramView.Document != null && this.Selection != null && this.Selection.Count == 1)
            {
                // Candidates are the visible document objects, minus port texts, interface
                // connections and interface connection ports, so arrow navigation skips those.
                var orderedObjects = diagramView.Document.Where(item => item.Visible && !(item is PortText) && !(item is InterfaceConnectionInDiagramBasics) && !(item is InterfaceConnectionPortInDiagramBasics));
                GoObject[] objArray = orderedObjects.ToArray();
                GoObject previousObject = null;

                if (nextSelectionObject == Direction.Left || nextSelectionObject == Direction.Right)
                {
                    // Left and Right navigate over the candidates as ordered by the comparer's
                    // horizontal sorting; Up and Down use its vertical sorting.
                    IComparer<GoObject> comparer = new ObjectPositionComparer(Sorting.Horizontal);

                    System.Array.Sort(objArray, comparer);

                    // IndexOf gives -1 when the primary selection is not among the candidates.
                    // Then Left finds nothing (index > 0 fails), while Right takes objArray[0]
                    // because -1 + 1 = 0 is below Length.
                    var index = System.Array.IndexOf(objArray, Selection.Primary);

                    if (nextSelectionObject == Direction.Left)
                    {
                        if (index > 0)
                        {
                            previousObject = objArray[index-1];
                        }
                    }
                    else
                    {
                        if (index + 1 < objArray.Length)
                        {
                            previousObject = objArray[index + 1];
                        }
                    }
                }
                else
                {
                    IComparer<GoObject> comparer = new ObjectPositionComparer(Sorting.Vertical);

                    System.Array.Sort(objArray, comparer);


                    var index = System.Array.IndexOf(objArray, Selection.Primary);


                    if (nextSelectionObject == Direction.Up)
                    {
                        if (index > 0)
                        {
                            previousObject = objArray[index - 1];
                        }
                    }
                    else
                    {
                        if (index + 1 < objArray.Length)
                        {
                            previousObject = objArray[index + 1];
                        }
                    }
              
                }
                
                // Despite its name, previousObject holds the chosen neighbour; it stays null at
                // either end of the order, leaving the selection unchanged.
                if (previousObject != null)
                {
                    // The neighbour becomes the selection and is scrolled into view.
                    Selection.Select(previousObject);
                    diagramView.ScrollRectangleToVisible(previousObject.Bounds);
                }
            }
        }

        private void ShowContextMenu()
        {
            // A synthetic input event whose ViewPoint tells the context-click handler where to
            // place the menu.
            GoInputEventArgs evt = new GoInputEventArgs();

            // With a selection, the menu is opened on the last selected object at its centre. An
            // object at (100, 40) of size 60×20 gives the document point (130, 50), which is then
            // converted to view coordinates.
            if (Selection != null && Selection.Last != null)
            {
                PointF point = Selection.Last.Position;
                PointF docPt =
                    new PointF(point.X + Selection.Last.Width / 2,
                               Selection.Last.Position.Y + Selection.Last.Height / 2);

                evt.ViewPoint = View.ConvertDocToView(docPt);
                Selection.Last.OnContextClick(evt, View);

            }
            else
            {
                // Without a selection, the point is the view's Location plus half its width and
                // height. Location (10, 20) with size 400×300 gives (210, 170), used directly as
                // the view point for the view's own context click.
                Point point = View.Location;
                Point docPt =
                    new Point(point.X + View.Width / 2,
                              View.Location.Y + View.Height / 2);

                evt.ViewPoint = docPt;
                diagramView.OnContextClick(evt);
            }
        }


        public override void DoKeyDown()
        {
            // LastInput can be null; then no shortcut runs and only the base handling follows.
            GoInputEventArgs evt = LastInput;
            if (evt != null)
            {
                bool control = evt.Control;
                bool shift = evt.Shift;
                bool alt = evt.Alt;
                Keys key = evt.Key;

                // Set before dispatch, so the Windows Forms key event counts as handled even for
                // keys that match nothing below.
                evt.KeyEventArgs.Handled = true;

                // A separate if rather than part of the else-if chain; after a copy, the chain
                // below is still tested but matches nothing for Ctrl+C or Ctrl+Insert. Copy
                // changes no data, hence the non-changing transaction.
                if (control && key == Keys.Insert || control && key == Keys.C)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        diagramView.EditCopy();
                    }
                }

                // From here on only the first matching branch runs, so branch order decides
                // overlaps, such as Shift+Delete before plain Delete and Alt+Return before Return.
                if (control && key == Keys.X)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        diagramView.EditCut();
                    }
                }
                else if (shift && key == Keys.Insert || control && key == Keys.V)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        diagramView.EditPaste();
                    }
                }
                else if (shift && key == Keys.Delete)
                {
                    // Shift+Delete deletes through EditDelete. In a composition view it runs only
                    // if CheckDelete agrees, and the method returns at once, skipping
                    // base.DoKeyDown; the using block still disposes the transaction.
                    using (UserTransaction userTransaction = UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        if (View is CompositionDiagramView)
                        {
                            if (((CompositionDiagramView)View).CheckDelete())
                                diagramView.EditDelete();
                            return;
                        }
                        else diagramView.EditDelete();
                    }
                }
                else if (key == Keys.Delete && !control)
                {
                    // Plain Delete (Ctrl+Delete matches neither branch) calls RemoveSelection
                    // rather than EditDelete. A composition view gates it on CheckRemove and
                    // returns early in the same way.
                    using (UserTransaction userTransaction = UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        if (View is CompositionDiagramView)
                        {
                            if (((CompositionDiagramView)View).CheckRemove())
                                diagramView.RemoveSelection();
                            return;
                        }
                        else diagramView.RemoveSelection();
                    }
                }
                else if (control && key == Keys.A)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        View.SelectAll();
                    }
                }
                else if ((shift && key == Keys.F10) || key == Keys.Apps)
                {
                    // Shift+F10 or the Applications key opens the context menu from the keyboard.
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        ShowContextMenu();
                    }
                }
                else if (key == Keys.F2)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        Rename();
                    }
                }
                else if (key == Keys.Left)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        // Control nudges the selection one step; without Control, including with
                        // Shift, the arrow moves the selection to the neighbouring object.
                        if (control) { MoveSelection(Direction.Left); }
                        else { SelectNext(Direction.Left); }
                    }
                }
                else if (key == Keys.Right)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        if (control) { MoveSelection(Direction.Right); }
                        else { SelectNext(Direction.Right); }
                    }
                }
                else if (key == Keys.Up)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        if (control) { MoveSelection(Direction.Up); }
                        else { SelectNext(Direction.Up); }
                    }
                }
                else if (key == Keys.Down)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        if (control) { MoveSelection(Direction.Down); }
                        else { SelectNext(Direction.Down); }
                    }
                }
                else if (alt && key == Keys.Return)
                {
                    // Must stay ahead of the plain Return branch, which would otherwise also match
                    // Alt+Return.
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        // Pending window messages are processed both before and after the
                        // properties are shown.
                        System.Windows.Forms.Application.DoEvents();
                        diagramView.ShowProperties();
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                else if (key == Keys.F1)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        // In a component view the help topic follows the type of the first
                        // selected object. Annotation-like objects get fixed context ids; nodes,
                        // ports and interfaces show their entity's own help and return.
                        if (View is ComponentDiagramView)
                        {
                            var cdView = (ComponentDiagramView)View;
                            var firstSelection = cdView.Selection.First;

                            if (firstSelection != null)
                            {
                                // Zero means no fixed topic was chosen; with no topic, or if
                                // CreateHelpContext returns null, the general ShowHelp(0) is used.
                                int contextId = 0;

                                if (firstSelection is Boundary)
                                {
                                    contextId = 180;
                                }
                                else if (firstSelection is NoticeTextNode)
                                {
                                    contextId = 181;
                                }
                                else if (firstSelection is FreeTextNode)
                                {
                                    contextId = 182;
                                }
                                else if (firstSelection is DiagramInfoNotice)
                                {
                                    contextId = 183;
                                }
                                else
                                {
                                    if (firstSelection is DiagramBaseNode)
                                    {
                                        ((DiagramBaseNode)firstSelection).Entity.GetHelpContext().Show();
                                        return;

                                    }
                                    else if (firstSelection is DiagramBasePort)
                                    {
                                        ((DiagramBasePort)firstSelection).Entity.GetHelpContext().Show();
                                        return;
                                    }
                                    else if (firstSelection is InterfaceInDiagramBasics)
                                    {
                                        ((InterfaceInDiagramBasics)firstSelection).Entity.GetHelpContext().Show();
                                        return;
                                    }
                                }

                                if (contextId != 0)
                                {
                                    var helpContext = HelpManager.CreateHelpContext(101, 420, contextId);

                                    if (helpContext != null)
                                    {
                                        helpContext.Show();
                                        return;
                                    }
                                }
                            }

                            diagramView.ShowHelp(0);
                        }
                        else if (View is CompositionDiagramView)
                        {
                            // Same scheme as the component view, with two differences: interfaces
                            // get no special case, and a node without an Entity falls back to
                            // context id 999 instead of dereferencing null.
                            var cdView = (CompositionDiagramView)View;
                            var firstSelection = cdView.Selection.First;

                            if (firstSelection != null)
                            {
                                int contextId = 0;

                                if (firstSelection is Boundary)
                                {
                                    contextId = 180;
                                }
                                else if (firstSelection is NoticeTextNode)
                                {
                                    contextId = 181;
                                }
                                else if (firstSelection is FreeTextNode)
                                {
                                    contextId = 182;
                                }
                                else if (firstSelection is DiagramInfoNotice)
                                {
                                    contextId = 183;
                                }
                                else
                                {
                                    if (firstSelection is DiagramBaseNode)
                                    {
                                        if (((DiagramBaseNode)firstSelection).Entity != null)
                                        {
                                            ((DiagramBaseNode)firstSelection).Entity.GetHelpContext().Show();
                                            return;

                                        }
                                        contextId = 999;
                                    }
                                    else if (firstSelection is DiagramBasePort)
                                    {
                                        ((DiagramBasePort)firstSelection).Entity.GetHelpContext().Show();
                                        return;
                                    }
                                }

                                if (contextId != 0)
                                {
                                    var helpContext = HelpManager.CreateHelpContext(101, 420, contextId);

                                    if (helpContext != null)
                                    {
                                        helpContext.Show();
                                        return;
                                    }
                                }
                            }

                            diagramView.ShowHelp(0);
                        }
                        else
                        {
                            diagramView.ShowHelp(0);
                        }
                    }
                }
                else if (key == Keys.Return)
                {
                    // Plain Return runs the view's default action under a changing transaction.
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        diagramView.MakeDefaultAction();
                    }
                }
                else if (key == Keys.Escape)
                {
                    // Escape runs in a changing transaction even though it only clears the
                    // selection and cancels the mouse action.
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.ChangingTransaction))
                    {
                        Escape();
                    }
                }
                else if (key == Keys.Home)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        // Ctrl+Home scrolls to the document origin; Home alone scrolls to the left
                        // edge and keeps the vertical position.
                        if (control) { diagramView.DocPosition = new PointF(0, 0); }
                        else { diagramView.DocPosition = new PointF(0, diagramView.DocPosition.Y); }
                    }
                }
                else if (key == Keys.End)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        // End aligns the right edge of the document bounds with the right of the
                        // visible extent. With bounds X 0 and width 2000 and an extent width of
                        // 800, X becomes 1200; Ctrl+End does the same vertically.
                        RectangleF docBounds = diagramView.ComputeDocumentBounds();
                        SizeF docMax = diagramView.DocExtentSize;

                        PointF newPos;
                        if (control)
                        {
                            newPos = new PointF(docBounds.X + docBounds.Width - docMax.Width, docBounds.Y + docBounds.Height - docMax.Height);
                        }
                        else
                        {
                            newPos = new PointF(docBounds.X + docBounds.Width - docMax.Width, View.DocPosition.Y);
                        }

                        // Both coordinates are clamped at zero. A document 500 wide in an 800-wide
                        // extent would give -300, which becomes 0.
                        diagramView.DocPosition = new PointF(System.Math.Max(0, newPos.X), System.Math.Max(0, newPos.Y));
                    }
                }
                else if (key == Keys.PageDown)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        // Shift turns PageDown and PageUp into horizontal page scrolling; without
                        // Shift they scroll vertically.
                        if (shift) { View.ScrollPage(1, 0); }
                        else { View.ScrollPage(0, 1); }
                    }
                }
                else if (key == Keys.PageUp)
                {
                    using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.NonChangingTransaction))
                    {
                        if (shift) { View.ScrollPage(-1, 0); }
                        else { View.ScrollPage(0, -1); }
                    }
                }

            }

            // Default tool-manager key handling runs after the shortcuts; branches that return
            // early skip it.
            base.DoKeyDown();
        }


        /// <summary>
        /// Starts in-place editing of the text belonging to the primary selection: the label of a
        /// node or port, the text of a notice or free text node, or the caption of a boundary. A
        /// null text part or any other type does nothing; it is virtual so subclasses can change
        /// which text is edited.
        /// </summary>
        protected virtual void Rename()
        {
            if (this.Selection != null && this.Selection.Primary != null)
            {
                if (this.Selection.Primary is DiagramBaseNode)
                {
                    if (((DiagramBaseNode)this.Selection.Primary).Label != null)
                    {
                        ((DiagramBaseNode)this.Selection.Primary).Label.DoBeginEdit(this.View);
                    }
                }
                else if (this.Selection.Primary is DiagramBasePort)
                {
                    if (((DiagramBasePort)this.Selection.Primary).Label != null)
                    {
                        ((DiagramBasePort)this.Selection.Primary).Label.DoBeginEdit(this.View);
                    }
                }
                else if (this.Selection.Primary is NoticeTextNode)
                {
                    if (((NoticeTextNode)this.Selection.Primary).TextNodeText != null)
                    {
                        ((NoticeTextNode)this.Selection.Primary).TextNodeText.DoBeginEdit(this.View);
                    }
                }
                else if (this.Selection.Primary is FreeTextNode)
                {
                    if (((FreeTextNode)this.Selection.Primary).TextNodeText != null)
                    {
                        ((FreeTextNode)this.Selection.Primary).TextNodeText.DoBeginEdit(this.View);
                    }
                }
                else if (this.Selection.Primary is Boundary)
                {
                    if (((Boundary)this.Selection.Primary).Caption != null)
                    {
                        ((Boundary)this.Selection.Primary).Caption.DoBeginEdit(this.View);
                    }
                }
            }
        }

        /// <summary>
        /// True when every selected item is an assembly port and all share one ParentComponent. A
        /// null or empty selection also yields true, so callers must check emptiness themselves.
        /// </summary>
        protected bool SelectionContainsOnlyAssemblyPortsWithSameParentComponent()
        {
            if (this.Selection != null)
            {
                DiagramBaseNode parentComponent = null;

                foreach (var item in this.Selection)
                {
                    var assemblyPort = item as AssemblyPortInDiagramBasics;

                    if (assemblyPort == null)
                    {
                        return false;
                    }

                    // Each port's parent is compared by reference with the previous one; the first
                    // differing parent ends the check with false.
                    if (parentComponent != null && parentComponent != assemblyPort.ParentComponent)
                    {
                        return false;
                    }

                    parentComponent = assemblyPort.ParentComponent;
                }
            }

            return true;
        }

        /// <summary>
        /// True when no selected item is an assembly port; a null or empty selection also yields
        /// true.
        /// </summary>
        protected bool SelectionContainsNoAssemblyPorts()
        {
            if (this.Selection != null)
            {
                foreach (var item in this.Selection)
                {
                    if (item is AssemblyPortInDiagramBasics)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool AssemblyPortsCanBeMovedPerPixel(float leftRight, float upDown)
        {
            // The first selected item must be an assembly port or this cast throws; MoveSelection
            // ensures that through its short-circuit check. Its alignment is applied to every port
            // tested below.
            PortAlignmentInDiagram currentAlignment = ((AssemblyPortInDiagramBasics)this.Selection.First).Alignment;

            foreach (var assemPort in this.Selection.Where(item => item is AssemblyPortInDiagramBasics))
            {
                var curAssemPort = (AssemblyPortInDiagramBasics)assemPort;
                var parentComp = curAssemPort.ParentComponent;

                switch (currentAlignment)
                {
                    case PortAlignmentInDiagram.Left:
                    case PortAlignmentInDiagram.Right:
                        // Left- and right-aligned ports slide vertically and must keep a 15-unit
                        // margin from the parent figure's top and bottom; only the vertical offset
                        // is tested. With Top 100, a port at Y 115 moving up reaches 114 < 115 and
                        // is refused.
                        if ((curAssemPort.Position.Y + upDown) < (parentComp.Figure.Top + 15))
                        {
                            return false;
                        }
                        // With Bottom 300 and port height 10, the limit is 285: Y 274 moving down
                        // gives 275 + 10 = 285 and is allowed, while Y 275 gives 286 and is
                        // refused.
                        if (((curAssemPort.Position.Y + upDown) + curAssemPort.Size.Height) > (parentComp.Figure.Bottom - 15))
                        {
                            return false;
                        }
                        break;
                    case PortAlignmentInDiagram.Top:
                    case PortAlignmentInDiagram.Bottom:
                        // Top- and bottom-aligned ports slide horizontally and keep the same
                        // 15-unit margin from the figure's left and right; only the horizontal
                        // offset is tested.
                        if ((curAssemPort.Position.X + leftRight) < (parentComp.Figure.Left + 15))
                        {
                            return false;
                        }
                        if (((curAssemPort.Position.X + leftRight) + curAssemPort.Size.Width) > (parentComp.Figure.Right - 15))
                        {
                            return false;
                        }
                        break;
                    // Any other alignment refuses the move, so such ports cannot be nudged with
                    // the arrows.
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when every selected object's position stays non-negative on both axes after adding
        /// the offset; an empty selection yields true.
        /// </summary>
        private bool ObjectsCanBeMovedPerPixel(float leftRight, float upDown)
        {
            foreach (var obj in this.Selection)
            {
                if ((obj.Position.Y + upDown) < 0)
                    return false;
                if ((obj.Position.X + leftRight) < 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True when every selected item is a delegation port; an empty selection also yields true.
        /// </summary>
        protected bool SelectionContainsOnlyDelegationPorts()
        {
            foreach (var item in this.Selection)
            {
                if (!(item is DelegationPortInDiagramBasics))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion Methods 
    }
}
