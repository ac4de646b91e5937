using System.Xml;
using System.Xml.Linq;

using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.UndoRedo;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.Components.DiagramManager.Properties;


namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System;

    using torneTec.SystemDesk.Core.Enumerations;

    /// <summary>
    /// An undo step in the diagram manager.
    /// </summary>
    internal class GraphicalUndoRedoManagerTransaction : IDisposable
    {
        /// <summary>
        /// The transaction tree level
        /// </summary>
        private static int level;

        /// <summary>
        /// The undo redo command
        /// </summary>
        private UndoRedoCommand undoRedoCommand;

        /// <summary>
        /// A value indicating whether the abort undo step should be ignored.
        /// </summary>
        private bool abortUndoStep;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicalUndoRedoManagerTransaction"/> class.
        /// </summary>
        /// <param name="name">The name of the transaction.</param>
        /// <param name="diagram">The diagram.</param>
        public GraphicalUndoRedoManagerTransaction(string name, IDiagram diagram)
        {
            this.Name = name;

            // Only the outermost transaction, at level 0, snapshots the diagram XML. Nested
            // transactions record nothing, so the whole nesting becomes one undo step. With no
            // graphical diagram, or one not completely loaded, no command is built and nothing is
            // recorded for this step.
            if (level == 0 && diagram.GraphicalDiagram != null && diagram.IsCompletelyLoaded)
            {
                IGraphicalDiagram graphicalDiagram = diagram.GraphicalDiagram;
                XElement diagramXmlDocument = diagram.GetDiagramXmlDocument();
                this.undoRedoCommand = new UndoRedoCommand(new UndoCommand(this, graphicalDiagram, diagramXmlDocument), null);
            }

            // level is static, so it is shared by every instance and every diagram. It is
            // incremented even when no snapshot was taken, so each instance must be disposed
            // exactly once. If one is not, the depth stays off and later outer transactions never
            // snapshot.
            level++;
        }

        /// <summary>
        /// Gets the name of the transaction.
        /// </summary>
        /// <value>
        /// The name of the transaction.
        /// </value>
        public string Name { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [abort undo step].
        /// </summary>
        /// <value><c>true</c> if [abort undo step]; otherwise, <c>false</c>.</value>
        public bool AbortUndoStep
        {
            get
            {
                return this.abortUndoStep;
            }

            set
            {
                this.abortUndoStep = value;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Decrement first, so the command is handed over only when the outermost instance is
            // disposed. That is the only instance that can hold a command.
            level--;

            if (level == 0 && this.undoRedoCommand != null && !this.abortUndoStep)
            {
                UndoRedoManager.Instance.AddCommand(this.undoRedoCommand);
                // Cleared so the same command is never handed to the manager a second time.
                this.undoRedoCommand = null;
            }
        }

        /// <summary>
        /// Aborts this undo step.
        /// </summary>
        public void Abort()
        {
            // This only has an effect on the outermost instance. Nested instances never hold a
            // command, so their flag is never consulted.
            this.abortUndoStep = true;
        }

        /// <summary>
        /// Runs an undo step.
        /// </summary>
        /// <param name="graphicalDiagram">The graphical diagram.</param>
        /// <param name="undoXmlDocument">The undo XML document.</param>
        /// <param name="redoCommand">The UndoRedoCommand for undo/redo</param>
        private void Undo(IGraphicalDiagram graphicalDiagram, XElement undoXmlDocument, IUndoRedoCommand redoCommand)
        {
            // Tracking is suppressed so that setting the document here does not itself record a
            // new undo step.
            using (UndoRedoManager.IgnoreUndoRedoTracking())
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Undo"), Resource.ExecutingUndoStepTransaction, UserTransactionType.Undo))
                {
                    XmlDocument oldValue = new XmlDocument();
                    // The current value is taken before Set, so redo can restore the state that
                    // this undo replaces.
                    XmlDocument newValue = graphicalDiagram.DiagramXmlDocument.Value;
                    oldValue.LoadXml(undoXmlDocument.ToString());
                    graphicalDiagram.DiagramXmlDocument.Set(oldValue); // change values in the model

                    // Without a redo command the snapshot is still restored; only the redo entry
                    // is skipped.
                    if (redoCommand == null)
                    {
                        return;
                    }

                    redoCommand.AddRedoAction(new RedoCommand(graphicalDiagram, newValue));
                }
            }
        }

        /// <summary>
        /// Defines redo command for files
        /// </summary>
        private class RedoCommand : IUndoOrRedoCommand
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RedoCommand"/> class.
            /// </summary>
            /// <param name="graphicalDiagram">The diagram.</param>
            /// <param name="oldDiagramXmlDocumentValue">The old diagram XML document value.</param>
            internal RedoCommand(IGraphicalDiagram graphicalDiagram, XmlDocument oldDiagramXmlDocumentValue)
            {
                this.GraphicalDiagram = graphicalDiagram;
                this.OldDiagramXmlDocumentValue = oldDiagramXmlDocumentValue;
            }

            /// <summary>
            /// Gets the graphical diagram.
            /// </summary>
            /// <value>The graphical diagram.</value>
            private IGraphicalDiagram GraphicalDiagram { get; }

            /// <summary>
            /// Gets the old diagram XML document value.
            /// </summary>
            /// <value>The old diagram XML document value.</value>
            private XmlDocument OldDiagramXmlDocumentValue { get; }

            /// <summary>
            /// Restores the stored diagram XML document value.
            /// </summary>
            /// <param name="redoCommand">The UndoRedoCommand for undo/redo</param>
            public void Run(IUndoRedoCommand redoCommand)
            {
                // As in Undo, tracking is suppressed so the restore is not recorded as a new step.
                using (UndoRedoManager.IgnoreUndoRedoTracking())
                {
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Run"), Resource.ExecutingRedoStepTransaction, UserTransactionType.Undo))
                    {
                        this.GraphicalDiagram.DiagramXmlDocument.Set(this.OldDiagramXmlDocumentValue); // change values in the model
                    }
                }
            }
        }

        /// <summary>
        /// Defines undo command for files
        /// </summary>
        private class UndoCommand : IUndoOrRedoCommand
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="UndoCommand"/> class.
            /// </summary>
            /// <param name="graphicalUndoRedoManagerTransaction">The GraphicalUndoRedoManagerTransaction</param>
            /// <param name="graphicalDiagram">The diagram.</param>
            /// <param name="oldDiagramXmlDocumentValue">The old diagram XML document value.</param>
            internal UndoCommand(GraphicalUndoRedoManagerTransaction graphicalUndoRedoManagerTransaction, IGraphicalDiagram graphicalDiagram, XElement oldDiagramXmlDocumentValue)
            {
                this.GraphicalUndoRedoManagerTransaction = graphicalUndoRedoManagerTransaction;
                this.GraphicalDiagram = graphicalDiagram;
                this.OldDiagramXmlDocumentValue = oldDiagramXmlDocumentValue;
            }

            /// <summary>
            /// Gets the graphical diagram.
            /// </summary>
            /// <value>The graphical diagram.</value>
            private IGraphicalDiagram GraphicalDiagram { get; }

            /// <summary>
            /// Gets the old diagram XML document value.
            /// </summary>
            /// <value>The old diagram XML document value.</value>
            private XElement OldDiagramXmlDocumentValue { get; }

            /// <summary>
            /// Gets the <see cref="GraphicalUndoRedoManagerTransaction"/>.
            /// </summary>
            /// <value>The GraphicalUndoRedoManagerTransaction.</value>
            private GraphicalUndoRedoManagerTransaction GraphicalUndoRedoManagerTransaction { get; }

            /// <summary>
            /// Runs <see cref="GraphicalUndoRedoManagerTransaction.Undo(IGraphicalDiagram,System.Xml.Linq.XElement,IUndoRedoCommand)"/> for the <see cref="UndoRedoCommand"/>.
            /// </summary>
            /// <param name="redoCommand">The UndoRedoCommand for undo/redo</param>
            public void Run(IUndoRedoCommand redoCommand)
            {
                // Delegates to the owning transaction's private Undo. That is why this command
                // keeps a reference to the transaction.
                this.GraphicalUndoRedoManagerTransaction.Undo(this.GraphicalDiagram, this.OldDiagramXmlDocumentValue, redoCommand);
            }
        }
    }

}
