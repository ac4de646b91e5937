/*
 * Holds copied diagram content in two static lists shared across the whole process. Plain copied
 * elements go into Store. Items tied to an identifier go into AssociationStore and are looked up
 * by Id alone or by Id plus sub-element Id. Adding always appends, so duplicates are kept. Clear
 * empties both lists together.
 */
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager
{
  internal static class DiagramManagerClipboardStore
  {
    /// <summary>
    /// An entry whose SubElementId is null is found only by the one-argument lookup, and one with a
    /// SubElementId only by the two-argument lookup.
    /// </summary>
    public static readonly List<GraphicalCopyItem> AssociationStore;
    public static readonly List<object> Store;

    static DiagramManagerClipboardStore()
    {
      Store = new List<object>();
      AssociationStore = new List<GraphicalCopyItem>();
    }

    public static void AddAssociatedElements(IEnumerable<GraphicalCopyItem> graphicalCopyItems)
    {
      AssociationStore.AddRange(graphicalCopyItems);
    }

    public static void AddElements(IEnumerable<object> elements)
    {
      Store.AddRange(elements);
    }

    public static void Clear()
    {
      Store.Clear();
      AssociationStore.Clear();
    }

    /// <summary>
    /// Matches Id with invariant-culture, case-insensitive comparison and returns every match in
    /// insertion order, or an empty list if none match. For example, an item with Id "Port1" and a
    /// null SubElementId is returned for "PORT1".
    /// </summary>
    public static List<object> GetAssociatedElement(string associatedElementIdentifier)
    {
      List<object> objectList = new List<object>();
      foreach (GraphicalCopyItem associationStore in AssociationStore)
      {
        if (associationStore.Id.Equals(associatedElementIdentifier, StringComparison.InvariantCultureIgnoreCase) && associationStore.SubElementId == null)
          objectList.Add(associationStore.Element);
      }
      return objectList;
    }

    public static List<object> GetAssociatedElement(string associatedElementIdentifier, string associatedSubElementIdentifier)
    {
      List<object> objectList = new List<object>();
      foreach (GraphicalCopyItem associationStore in AssociationStore)
      {
        // SubElementId is tested for null first so Equals is never called on a null reference; a
        // null associatedSubElementIdentifier matches nothing, because string.Equals returns false
        // for a null argument.
        if (associationStore.SubElementId != null && associationStore.Id.Equals(associatedElementIdentifier, StringComparison.InvariantCultureIgnoreCase) && associationStore.SubElementId.Equals(associatedSubElementIdentifier, StringComparison.InvariantCultureIgnoreCase))
          objectList.Add(associationStore.Element);
      }
      return objectList;
    }
  }
}
