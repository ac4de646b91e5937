/*
 * Edits text in the component diagram under licence and identifier rules, with undo support.
 * CanStart adds a licence check for the component diagram kind. DoAcceptText wraps a changed text
 * in user and graphical undo transactions; if the base rejects it through IsValidText, the
 * graphical transaction is aborted, a pattern-violation message is shown and editing is cancelled.
 * The original TextBlock is hidden while editing and shown again on deactivation.
 */
#region

using System;
using System.Windows;
using Northwoods.GoXam.Tool;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using static torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ElementCheckResultHelper;

using torneTec.SystemDesk.Components.DiagramManager.Properties;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool
{
    /// <summary>
    ///   Custom <see cref="TextEditingTool" /> for the <see cref="ComponentDiagram" />,
    /// </summary>
    internal class ComponentDiagramTextEditingTool : TextEditingTool
    {
        /// <summary>
        /// Diagram used to name and scope the rename transactions.
        /// </summary>
        private readonly ComponentDiagram componentDiagram;

        /// <summary>
        /// Passed to StringConfirmsPattern and to the violation message: a letter followed by
        /// letters, digits or underscores.
        /// </summary>
        private const string pattern = @"[a-zA-Z][a-zA-Z0-9_]*";

        public ComponentDiagramTextEditingTool(ComponentDiagram componentDiagram) : base()
        {
            this.componentDiagram = componentDiagram;
        }

        public override bool CanStart()
        {
            return base.CanStart() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram);
        }

        protected override bool DoAcceptText()
        {
            var newString = TextEditor.TextEditingTool.TextEditor.Text;
            var oldString = TextBlock.Text;

            // Comparison uses the current culture. Unchanged text skips the transactions and goes
            // straight to the base acceptance.
            if (!(oldString.Equals(newString, StringComparison.CurrentCulture)))
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(),
                                                         GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                                                             string.Format(Resource.RenameTransaction, oldString, newString), componentDiagram)))
                {
                    using (var manager =
                        GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram))
                    {
                        // If the text is not acceptable (does not confirm with regular expression)
                        // cancel this operation
                        var isValid = base.DoAcceptText();

                        // Rejected text aborts the graphical transaction, reports the pattern,
                        // then cancels editing; the false result is still returned to the caller.
                        if (!isValid)
                        {
                            manager.Abort();
                            DiagramManagerMessages.RegexPatternViolationMessage(newString, pattern).Submit().Display();
                            DoCancel();
                        }

                        return isValid;
                    }
                }
            }

            // The text is either valid or the undo operation has been cancelled in between
            return base.DoAcceptText();
        }

        protected override bool IsValidText(string oldstring, string newstring)
        {
            // Text must pass both the base validation and the identifier pattern.
            return base.IsValidText(oldstring, newstring) && (bool)newstring.StringConfirmsPattern(pattern);
        }

        public override void DoActivate()
        {
            base.DoActivate();

            // Need to hide TextBlock here, otherwise text will be rendered twice.
            TextBlock.Visibility = Visibility.Hidden;
        }

        public override void DoDeactivate()
        {
            // Need to show TextBlock here, otherwise text would be empty afterwards.
            TextBlock.Visibility = Visibility.Visible;

            base.DoDeactivate();
        }
    }
}
