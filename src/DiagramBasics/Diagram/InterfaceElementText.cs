/*
 * Shows an interface element's name as a single-line, editable label in a diagram and writes edits
 * back to the element's short name. CreateNew builds each instance and then applies fixed styling
 * in Init inside an InitializeHelper scope. When editing ends, the view's selection is cleared and
 * the typed text is checked with CheckSet. Accepted text is stored; rejected text shows the check
 * message and reverts to the stored name.
 */
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal class InterfaceElementText : GoText
	{
		private readonly InterfaceElementInDiagramBasics interfaceElement;

		/// <summary>
		/// The constructors are private, so instances made here always go through Init and get the
		/// label styling.
		/// </summary>
		internal static InterfaceElementText CreateNew(InterfaceElementInDiagramBasics interfaceElementInDiagramBasics)
		{
			InterfaceElementText instance = new InterfaceElementText(interfaceElementInDiagramBasics);
			instance.Init();
			return instance;
		}

		private InterfaceElementText(InterfaceElementInDiagramBasics interfaceElement)
		{
			this.interfaceElement = interfaceElement;
		}

		private InterfaceElementText()
		{
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
				this.AutoResizes = true;
				this.TransparentBackground = true;
				this.Visible = true;
				this.EditorStyle = GoTextEditorStyle.TextBox;
				this.Selectable = false;
				this.Editable = true;
				this.Copyable = false;
				this.Deletable = false;
				this.Movable = false;
				this.Multiline = false;
				this.Resizable = false;
				this.Reshapable = false;
				this.Wrapping = false;
				// The label cannot move by itself, so a drag on it moves its parent node instead.
				this.DragsNode = true;
				this.FamilyName = "Microsoft Sans Serif";
				this.FontSize = CommonDiagramConstants.InterfaceElementFontSize;
				this.TextColor = CommonDiagramConstants.InterfaceElementTextColor;
				this.Italic = false;
				this.Bold = false;
				this.Bordered = false;
				this.Shadowed = false;
				this.Underline = false;
				// Wrapping and Multiline are off, so text that is too long is cut with an
				// ellipsis.
				this.StringTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			}
		}

		public override void DoEndEdit(GoView view)
		{
			base.DoEndEdit(view);
			if (view != null)
			{
				view.Selection.Clear();
			}

			// The proposed name is only passed to Set when the check result converts to true.
			ElementCheckResult result = this.interfaceElement.Entity.ShortName.CheckSet(this.Text);
			if (result)
			{
				this.interfaceElement.Entity.ShortName.Set(this.Text);
			}
			else
			{
				result.Message.Submit().Display();
				// Restores the displayed text to the stored name, so the label never shows a
				// rejected value.
				this.Text = this.interfaceElement.Entity.ShortName.Value;
			}

			if (view != null)
			{
				// Runs on both outcomes and ends any mouse action still active in the view.
				view.DoCancelMouse();
			}
		}
	}
}
