using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Collections.Generic;
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    /// <summary>
    /// The view name of category. Independent from name, doesn't have a port. The font type is always italic.
    /// </summary>
    internal class CategoryText: GoText
    {
        /// <summary>
        /// No InitAfterImport runs. Every display and interaction flag is set once, in Init.
        /// </summary>
        internal static CategoryText CreateNew()
        {
            CategoryText categoryText = new CategoryText();
            categoryText.Init();
            return categoryText;
        }

        private CategoryText()
        {
        }

        private void Init()
        {
            // Text color is black.
            this.TextColor = Color.Black;
            // Font Family
            this.FamilyName = "MS Sans Serif";
            // Font size
            this.FontSize = 7;
            // Italic font.
            this.Italic = true;
            // The caption is fixed in place, and dragging it drags the owning node.
            this.Selectable = false;
            this.Copyable = false;
            this.Deletable = false;
            this.Movable = false;
            this.Reshapable = false;
            this.DragsNode = true;
        }

        internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
        {
            // These properties are left out of the generic XML binding.
            List<string> ignoreList = new List<string> { "Text", "FamilyName", "Font", "FontSize", "Italic", "Position", "Alignment", "Visible" };
            DiagramXmlBindingTransformerBasics.CreateNew(new CategoryText(), ignoreList, rw);
        }
    }
}
