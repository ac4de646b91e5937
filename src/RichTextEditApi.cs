/*
 * Wraps an RTF string in a private RichTextBox so callers can read and change its plain text, font
 * size, font family and foreground colour, and read it back as RTF. Every property selects the
 * whole document first, so each value is read from or applied to all of the text at once. Each
 * setter first captures the other two formatting values through the getters and re-applies them
 * after its own change, so the text ends up with one uniform size, family and colour.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using Color = System.Windows.Media.Color;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    public class RichTextEditApi
    {
        /// <summary>
        /// Holds the FlowDocument that every property reads and edits; it is created once in the
        /// constructor.
        /// </summary>
        private readonly RichTextBox richTextBoxControl;

        /// <summary>
        /// Parses the RTF into a new FlowDocument; an empty string skips loading and leaves the
        /// document empty.
        /// </summary>
        public RichTextEditApi(string rtfText)
        {
            FlowDocument document = new FlowDocument();
            // The string is turned into bytes with the default encoding because TextRange.Load
            // reads RTF from a stream.
            byte[] rtfTextBytes = System.Text.Encoding.Default.GetBytes(rtfText);
            MemoryStream memoryStream = new MemoryStream(rtfTextBytes) { Position = 0 };

            TextRange tr = new TextRange(document.ContentStart, document.ContentEnd);
            if(rtfTextBytes.Length != 0)
            {
                tr.Load(memoryStream, DataFormats.Rtf);
            }

            richTextBoxControl = new RichTextBox(document);
        }

        public string Text
        {
            get
            {
                 TextRange tr = new TextRange(richTextBoxControl.Document.ContentStart, richTextBoxControl.Document.ContentEnd);
                 // Trailing whitespace is removed, including the paragraph break the document ends
                 // with.
                 return tr.Text.TrimEnd();
            }

            set
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;

                // These are read before the text is replaced, because afterwards the getters would
                // report the formatting of the new run instead of the old one.
                string templateFontFamily = FontFamily;
                double templateFontSize = FontSize;
                Color templateForegroundColor = ForegroundColor;
                selection.Text = value;

                // Assigning an empty string leaves an empty selection, so no formatting is
                // applied.
                if (!selection.IsEmpty)
                {
                    selection.ApplyPropertyValue(TextElement.FontSizeProperty, templateFontSize);
                    selection.ApplyPropertyValue(TextElement.FontFamilyProperty, templateFontFamily);
                    selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(templateForegroundColor));
                }
            }
        }

        public string RtfText
        {
            get
            {
                string content;

                MemoryStream memoryStream = new MemoryStream();
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;

                // Saving the whole selection writes the entire document as RTF.
                selection.Save(memoryStream, DataFormats.Rtf);

                // The stream is rewound after writing, otherwise the reader would start at the end
                // and return an empty string.
                memoryStream.Position = 0;
                using (StreamReader reader = new StreamReader(memoryStream))
                {
                    content = reader.ReadToEnd();
                }

                return content;
            }
        }

        public double FontSize
        {
            get
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;
                object fontSizeValue = selection.GetPropertyValue(TextElement.FontSizeProperty);
                // With mixed sizes GetPropertyValue does not return a double (for example, text at
                // 12 and 14 points), so the document's own FontSize is returned instead.
                return fontSizeValue is double ? (double)fontSizeValue : richTextBoxControl.Document.FontSize;
            }

            set
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;

                // The family and colour are captured so that re-applying them gives every run the
                // same values alongside the new size.
                string templateFontFamily = FontFamily;
                Color templateForegroundColor = ForegroundColor;


                if (!selection.IsEmpty)
                {
                    selection.ApplyPropertyValue(TextElement.FontSizeProperty, value);
                    selection.ApplyPropertyValue(TextElement.FontFamilyProperty, templateFontFamily);
                    selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(templateForegroundColor));
                }
            }
        }

        public string FontFamily
        {
            get
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;


                // The value is returned as its string form, which is the form the Text and
                // FontSize setters pass back to ApplyPropertyValue.
                return selection.GetPropertyValue(TextElement.FontFamilyProperty).ToString();
            }

            set
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;

                // Size and colour are captured before the family changes and re-applied with it.
                double templateFontSize = FontSize;
                Color templateForegroundColor = ForegroundColor;

                if (!selection.IsEmpty)
                {
                  selection.ApplyPropertyValue(TextElement.FontFamilyProperty, value);
                  selection.ApplyPropertyValue(TextElement.FontSizeProperty, templateFontSize);
                  selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(templateForegroundColor));
                }
            }
        }

        public Color ForegroundColor
        {
            get
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;

                // The brush's string form is handed to FromHex to build the Color.
                string colorCode = selection.GetPropertyValue(TextElement.ForegroundProperty).ToString();

                return colorCode.FromHex();
            }

            set
            {
                richTextBoxControl.SelectAll();
                TextSelection selection = richTextBoxControl.Selection;

                // Size and family are captured before the colour changes and re-applied with it.
                double templateFontSize = FontSize;
                string templateFontFamily = FontFamily;

                if (!selection.IsEmpty)
                {
                    selection.ApplyPropertyValue(TextElement.FontFamilyProperty, templateFontFamily);
                    selection.ApplyPropertyValue(TextElement.FontSizeProperty, templateFontSize);
                    // A new SolidColorBrush is built from the colour, because the Foreground
                    // property takes a brush rather than a Color.
                    selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(value));
                }
            }
        }
    }
}
