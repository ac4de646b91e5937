/*
 * Provides the editable caption of a boundary. CreateNew sets the default colour, font and text.
 * InitAfterImport then locks the caption against selection, moving and deletion while allowing
 * in-place editing, and rebuilds the font from the stored style. The FontStyle setter only stores
 * the style, which reaches the font after the next InitAfterImport.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Collections.Generic;
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    internal class BoundaryText : GoText
    {
        private FontStyle fontStyle;

        internal static BoundaryText CreateNew()
        {
            BoundaryText boundaryText = new BoundaryText();
            boundaryText.Init();
            boundaryText.InitAfterImport();
            return boundaryText;
        }

        private BoundaryText()
        {
        }

        private void Init()
        {
            this.TextColor = CommonDiagramConstants.DefaultTextColor;
            // The fontStyle field is still at its default, Regular, at this point.
            this.Font = new Font("Microsoft Sans Serif", 8.25f, this.fontStyle);
            this.Text = "New Boundary";
        }

        public void InitAfterImport()
        {
            this.AutoRescales = false;
            // Drags on the caption move the parent group.
            this.DragsNode = true;
            this.Selectable = false;
            this.Movable = false;
            this.Editable = true;
            this.Deletable = false;

            // Recreates the font with the current family and size and the stored style field.
            this.Font = new Font(FamilyName, FontSize, fontStyle);
        }

        internal FontStyle FontStyle
        {
            // Reads the current font's style, which can differ from the stored field until
            // InitAfterImport runs; with no font it reports Regular.
            get { return this.Font != null ? Font.Style : FontStyle.Regular; }
            set { this.fontStyle = value; }
        }

        // Function Name Exception: These function is necessary for SystemDesk 2.4 compatibility.
        // The function GetLegacy<Font>() must return the same value as it was in SystemDesk 2.4.
        // This is needed to determine compatibility issues when working with SystemDesk 2.4 files.
        internal FontStyle GetLegacyFontStyle()
        {
            return this.fontStyle;
        }

        internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
        {
            //Custom
            List<string> ignoreList = new List<string> { "Text", "TextColor", "FamilyName", "FontStyle", "FontSize", "Visible" };
            DiagramXmlBindingTransformerBasics.CreateNew(new BoundaryText(), ignoreList, rw);

        }
    }
}
