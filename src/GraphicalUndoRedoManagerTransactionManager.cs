namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The <see cref="GraphicalUndoRedoManagerTransaction"/> manager.
    /// </summary>
    internal static class GraphicalUndoRedoManagerTransactionManager
    {
        /// <summary>
        /// Creates a new transaction.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        /// <param name="name">The name of the transaction.</param>
        /// <returns>The new transaction.</returns>
        public static GraphicalUndoRedoManagerTransaction CreateTransaction(this IDiagram diagram, [CallerMemberName] string name = "")
        {
            // With CallerMemberName the calling method's name becomes the transaction name unless
            // one is passed.
            return new GraphicalUndoRedoManagerTransaction(name, diagram);
        }

        /// <summary>
        /// Creates and appends the name of the diagram to the name of the undo stepif the diagram has a valid diagram name assigned
        /// </summary>
        /// <param name="transactionName">Transaction name</param>
        /// <param name="diagram">The diagram.</param>
        /// <returns>Undo name for the new undo step</returns>
        public static string CreateTransactionName(string transactionName, IDiagram diagram = null)
        {
            // If any of these is null, the name comes back unchanged, null included.
            if (diagram != null && transactionName != null && diagram.GraphicalDiagram != null && diagram.DiagramName != null)
            {
                string diagramNameEdited = diagram.DiagramName;
                const int maxLength = 35;

                if (diagramNameEdited.Length > maxLength)
                {
                    // A 40-character diagram name becomes its first 35 characters plus "...", 38
                    // characters in all.
                    diagramNameEdited = diagramNameEdited.Substring(0, maxLength) + "...";
                }

                // Trailing dots are trimmed so the ellipsis appears only once: "Delete..." on
                // diagram "Main" gives "Delete (Main)...".
                return transactionName.TrimEnd('.') + " (" + diagramNameEdited + ")...";
            }

            // No diagram: return transaction name unchanged
            return transactionName;
        }
    }
}
