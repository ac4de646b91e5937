/*
 * Exception carrying only a message, thrown when a color preference value fails validation.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
  internal class PreferenceValueCannotBeSetException : Exception
  {
    public PreferenceValueCannotBeSetException(string message) : base(message)
    {
    }
  }
}
