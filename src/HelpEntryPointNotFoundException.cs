using System;

using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.UndoRedo;
using torneTec.SystemDesk.DomainModel.Diagrams;


namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Represents an exception which is thrown if an <see cref="IXMLFragmentObject"/>
    /// could not find a help entry point in the layouted file.
    /// </summary>
    internal class HelpEntryPointNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HelpEntryPointNotFoundException"/> class.
        /// </summary>
        public HelpEntryPointNotFoundException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpEntryPointNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public HelpEntryPointNotFoundException(string message)
            : base(message)
        {
        }
    }
}
