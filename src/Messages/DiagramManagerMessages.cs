using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Builds the user messages of the diagram manager that have no message class of their own.
    /// </summary>
    internal static class DiagramManagerMessages
    {
        /// <summary>
        /// Use this message if an unexpected error occurred.
        /// </summary>
        /// <param name="errorText">The text of the error.</param>
        public static RawMessage UnspecifiedErrorMessage(string errorText)
        {
            // Codes 4000 to 4014 are used once each in this class, so a new message here needs a
            // code not yet taken.
            return Create(Severity.Error, 4000, DialogFormat.OkDialog, errorText);
        }

        /// <summary>
        /// Use this message if the new name is already used by another element.
        /// </summary>
        public static RawMessage NamesNotUniqueMessage()
        {
            return Create(Severity.Error, 4001, DialogFormat.OkDialog);
        }

        /// <summary>
        /// Use this message if an empty text was entered where a text is needed.
        /// </summary>
        public static RawMessage InputStringMayNotBeEmptyErrorMessage()
        {
            return Create(Severity.Error, 4002, DialogFormat.OkDialog);
        }

        /// <summary>
        /// Use this message if the entered text is too long.
        /// </summary>
        public static RawMessage InputStringTooLongErrorMessage()
        {
            return Create(Severity.Error, 4003, DialogFormat.OkDialog);
        }

        /// <summary>
        /// Use this message if an entered text violates the pattern of the edited element.
        /// </summary>
        /// <param name="text">The entered text.</param>
        /// <param name="pattern">The pattern that the text must match.</param>
        public static RawMessage RegexPatternViolationMessage(string text, string pattern)
        {
            return Create(Severity.Error, 4004, DialogFormat.OkDialog, text, pattern);
        }

        /// <summary>
        /// The message under which the steps of a diagram export are reported.
        /// </summary>
        /// <param name="fileName">The file the diagram is exported to.</param>
        public static RawMessage ExportDiagramMessage(string fileName)
        {
            return Create(Severity.Info, 4005, DialogFormat.OnlyMessage, fileName);
        }

        /// <summary>
        /// Use this message if a diagram was exported successfully.
        /// </summary>
        public static RawMessage ExportSuccessfullyMessage()
        {
            return Create(Severity.Info, 4006, DialogFormat.OnlyMessage);
        }

        /// <summary>
        /// Use this message if the diagram holds no elements to export.
        /// </summary>
        public static RawMessage NoElementsFoundForExportMessage()
        {
            return Create(Severity.Warning, 4007, DialogFormat.OkDialog);
        }

        /// <summary>
        /// The message under which the steps of a diagram import are reported.
        /// </summary>
        /// <param name="fileName">The file the diagram is imported from.</param>
        public static RawMessage ImportDiagramMessage(string fileName)
        {
            return Create(Severity.Info, 4008, DialogFormat.OnlyMessage, fileName);
        }

        /// <summary>
        /// Use this message if a diagram was imported successfully.
        /// </summary>
        public static RawMessage ImportSuccessfullyMessage()
        {
            return Create(Severity.Info, 4009, DialogFormat.OnlyMessage);
        }

        /// <summary>
        /// The message under which the problems of a paste as link are reported.
        /// </summary>
        public static RawMessage PasteAsLinkErrorMessage()
        {
            return Create(Severity.Error, 4010, DialogFormat.OkDialog);
        }

        /// <summary>
        /// Use this message if a pasted element is already linked in the target.
        /// </summary>
        /// <param name="element">The element that already exists.</param>
        public static RawMessage ElementAlreadyExistsDuringPasteAsLinkErrorMessage(object element)
        {
            // The element must not be null, because its ToString() result becomes the message
            // parameter.
            return Create(Severity.Error, 4011, DialogFormat.OkDialog, element.ToString());
        }

        /// <summary>
        /// Use this message if the source of a copied element no longer exists.
        /// </summary>
        /// <param name="elementId">The id of the copied element.</param>
        public static RawMessage ElementSourceNotFoundDuringPasteAsLinkErrorMessage(string elementId)
        {
            return Create(Severity.Error, 4012, DialogFormat.OkDialog, elementId);
        }

        /// <summary>
        /// Use this message if no printer is available.
        /// </summary>
        public static RawMessage PrinterNotFoundMessage()
        {
            // This message and IdenticallyNamedMessage come from their own classes, so Create does
            // not set their module name, module numbers or dialog format.
            return new NoPrinterAvailableMessage();
        }

        /// <summary>
        /// Use this message if several elements have the same name.
        /// </summary>
        public static RawMessage IdenticallyNamedMessage()
        {
            return new IdenticallyNamedMessage();
        }

        /// <summary>
        /// Asks whether the preferences shall be reset to their defaults.
        /// </summary>
        public static RawMessage ResetToDefaultSettingsMessage()
        {
            // This is the only message here built as a question, and the only one with a Yes/No
            // dialog.
            return Create(Severity.Question, 4013, DialogFormat.YesNoDialog);
        }

        /// <summary>
        /// Use this message if the searched text was not found in the diagram.
        /// </summary>
        public static RawMessage SpecifiedTextNotFoundMessage()
        {
            return Create(Severity.Info, 4014, DialogFormat.OkDialog);
        }

        /// <summary>
        /// Every message of this module shares one module name and the main and sub module numbers
        /// 94 and 200. Only severity, code, dialog format and parameters differ between messages.
        /// </summary>
        private static RawMessage Create(Severity severity, int messageCode, DialogFormat dialogFormat, params string[] parameters)
        {
            RawMessage message = new RawMessage(severity)
            {
                ModuleName = "DiagramManager",
                MainModuleNumber = 94,
                SubModuleNumber = 200,
                MessageCode = messageCode,
                DialogFormat = dialogFormat
            };
            // Parameters are added in argument order, so RegexPatternViolationMessage gives the
            // text as the first parameter and the pattern as the second. With no arguments, no
            // parameters are added.
            foreach (string parameter in parameters)
            {
                message.AddParameter(parameter);
            }

            return message;
        }
    }
}
