using System.Collections.Generic;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// The diagram elements of a kind, asked in the shorter ways the component diagram uses: below a document or group
    /// without saying how deep (all of them, at any depth), or of the whole document saying how deep.
    /// </summary>
    internal static class DiagramBaseDocumentExtensions
    {
        /// <summary>
        /// Always recursive, so ports and icons inside nodes are included; the result is a list
        /// snapshot.
        /// </summary>
        internal static IEnumerable<T> GetDiagramElements<T>(this DiagramBaseDocument document, IGoCollection element) where T : class
        {
            return document.GetDiagramElements<T>(element, true);
        }

        internal static IEnumerable<T> GetDiagramElements<T>(this DiagramBaseDocument document, bool recursive) where T : class
        {
            return document.GetDiagramElements<T>(document, recursive);
        }
    }
}
