/*
 * Text editing tool for composition diagrams that starts only when the licence allows operations
 * on the diagram's kind and hides the text block while the editor is open, restoring it on
 * deactivation. Changed text is accepted inside a rename transaction and must match an identifier
 * pattern unless the edited part is a boundary. A rejected rename aborts the transaction, reports
 * the pattern violation and cancels editing.
 */
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System;
using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    internal class CompositionDiagramTextEditingTool : TextEditingTool
    {
        private readonly CompositionDiagram compositionDiagram;

        /// <summary>
        /// A letter followed by letters, digits or underscores, such as Port_1; it is also passed
        /// to the violation message.
        /// </summary>
        const string pattern = "[a-zA-Z][a-zA-Z0-9_]*";

        public CompositionDiagramTextEditingTool(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }

        public override bool CanStart()
        {
            return base.CanStart() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
        }

        public override void DoActivate()
        {
            base.DoActivate();
            TextBlock.Visibility = Visibility.Hidden;
        }

        protected override bool DoAcceptText()
        {
            // s is the edited text and t the text shown before editing, so the transaction name
            // reads as a rename from t to s.
            string s = this.TextEditor.TextEditingTool.TextEditor.Text;
            string t = TextBlock.Text;

            // Unchanged text skips the transactions and the violation message and goes straight to
            // the base acceptance.
            if (!t.Equals(s, StringComparison.CurrentCulture))
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(DoAcceptText)),
                                                                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(string.Format(Properties.Resource.RenameTransaction, t, s), compositionDiagram)))
                using (GraphicalUndoRedoManagerTransaction transaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(DoAcceptText)))
                {
                    var result = base.DoAcceptText();

                    // A false result from the base acceptance is reported here as a pattern
                    // violation.
                    if (!result)
                    {
                        transaction.Abort();
                        DiagramManagerMessages.RegexPatternViolationMessage(s, pattern).Submit().Display();
                        DoCancel();
                    }

                    return result;
                }
            }

            return base.DoAcceptText();
        }

        protected override bool IsValidText(string oldstring, string newstring)
        {
            var part = (TextBlock?.DataContext as PartManager.PartBinding);

            // Boundary labels are exempt from the identifier pattern and only get the base check.
            if (part != null && part.Data is BoundaryViewModel)
            {
                return base.IsValidText(oldstring, newstring);
            }

            return base.IsValidText(oldstring, newstring) && (bool)ElementCheckResultHelper.StringConfirmsPattern(newstring, pattern);
        }

        public override void DoDeactivate()
        {
            TextBlock.Visibility = Visibility.Visible;
            base.DoDeactivate();
        }

    }
}
