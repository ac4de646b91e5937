/*
 * Displays an RTF string as read-only rich text with a transparent background, no border and no
 * hit testing, so it draws text and leaves mouse input to whatever lies beneath it. Setting the
 * RichText dependency property parses the string into a new FlowDocument and replaces the
 * control's document.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    internal class RichTextViewControl : RichTextBox
    {
        public RichTextViewControl()
        {
            var bg = new SolidColorBrush();
            IsReadOnly = true;
            bg.Opacity = 0;
            Background = bg;
            BorderThickness = new Thickness(0);
            IsHitTestVisible = false;
        }

        public const string RichTextPropertyName = "RichText";
        public string RichText
        {
            get { return (string)(GetValue(RichTextProperty)); }
            set { SetValue(RichTextProperty, value); }
        }

        public static readonly DependencyProperty RichTextProperty =
            DependencyProperty.Register(RichTextPropertyName, typeof(string), typeof(RichTextViewControl),
            new PropertyMetadata(RichTextPropertyChanged));

        /// <summary>
        /// Runs on every change of RichText; a null or empty value skips parsing and gives the
        /// control an empty document.
        /// </summary>
        private static void RichTextPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            FlowDocument document = new FlowDocument();
            byte[] rtfTextBytes = System.Text.Encoding.Default.GetBytes(dependencyPropertyChangedEventArgs.NewValue?.ToString() ?? string.Empty);
            MemoryStream memoryStream = new MemoryStream(rtfTextBytes) { Position = 0 };

            TextRange tr = new TextRange(document.ContentStart, document.ContentEnd);
            if(rtfTextBytes.Length != 0)
            {
                tr.Load(memoryStream, DataFormats.Rtf);
            }
            
            ((RichTextBox)dependencyObject).Document = document;
        }
    }
}
