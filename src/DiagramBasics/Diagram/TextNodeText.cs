using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Northwoods.Go.Xml;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	/// <summary>
	/// The editable, wrapping text of a notice text node or a free text node.
	/// </summary>
	internal class TextNodeText : GoText
	{
		private FontStyle fontStyle;

		/// <summary>
		/// Makes the text of a notice or free text node. The node holds it, so the document the callers name is not needed.
		/// </summary>
		internal static TextNodeText CreateNew(DiagramBaseDocument diagramBaseDocument)
		{
			TextNodeText instance = new TextNodeText();
			instance.Init();
			return instance;
		}

		private TextNodeText()
		{
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
				this.TextColor = CommonDiagramConstants.DefaultTextColor;
				this.Font = new Font("Microsoft Sans Serif", 8.25f, this.fontStyle);
				this.Text = string.Empty;
			}
		}

		public void InitAfterImport()
		{
			this.AutoRescales = false;
			this.AutoResizes = false;
			this.DragsNode = true;
			this.Selectable = false;
			this.Editable = true;
			this.Multiline = true;
			this.Wrapping = true;
			this.EditorStyle = GoTextEditorStyle.TextBox;
			this.Font = new Font(this.FamilyName, this.FontSize, this.fontStyle);
		}

		internal FontStyle FontStyle
		{
			get { return this.Font != null ? this.Font.Style : FontStyle.Regular; }
			set { this.fontStyle = value; }
		}

		// Function Name Exception: These function is necessary for SystemDesk 2.4 compatibility, as in BoundaryText.
		internal FontStyle GetLegacyFontStyle()
		{
			return this.fontStyle;
		}

		internal static void InitBindingTransformer(GoXmlReaderWriterBase rw)
		{
			List<string> propToPersist = new List<string> { "Text", "TextColor", "FamilyName", "FontSize", "Visible", "Size", "Position" };
			DiagramXmlBindingTransformerBasics.CreateNew(new TextNodeText(), propToPersist, rw);
		}
	}
}
