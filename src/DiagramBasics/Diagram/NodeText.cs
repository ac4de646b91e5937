/*
 * Shows a diagram node's name as an editable label and keeps that name in the model in step with
 * the label text. CreateNew constructs the label and styles it in Init. Editing starts only when
 * the node's Entity exists and is writeable. When editing ends, the text is checked with CheckSet
 * and stored in the Prototype's short name if the node is IPrototypeable, otherwise in the
 * Entity's short name. A rejected name shows the check message, restores the stored name and
 * cancels the view's mouse action.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal class NodeText : GoText
	{
		/// <summary>
		/// This is the node whose Prototype or Entity short name the label edits.
		/// </summary>
		private readonly DiagramBaseNode graphicalComponent;

		internal static NodeText CreateNew(DiagramBaseNode graphicalComponent)
		{
			NodeText instance = new NodeText(graphicalComponent);
			instance.Init();
			return instance;
		}

		private NodeText(DiagramBaseNode graphicalComponent)
		{
			this.graphicalComponent = graphicalComponent;
		}

		private NodeText()
		{
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
				this.TextColor = Color.Black;
				this.FamilyName = "MS Sans Serif";
				this.FontSize = DiagramBasicsConstants.NodeTextFontSize;
				this.Selectable = false;
				this.Editable = true;
				this.Copyable = false;
				this.Deletable = false;
				this.Movable = false;
				this.Reshapable = false;
				this.DragsNode = true;
				this.StringTrimming = StringTrimming.EllipsisCharacter;
			}
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}

			set
			{
				base.Visible = value;
				// Printing follows visibility, so a hidden label is also left out of printed
				// output.
				base.Printable = value;
			}
		}

		public override void DoEndEdit(GoView view)
		{
			base.DoEndEdit(view);

			// For prototyped nodes the check, the Set and the fallback value all use the
			// Prototype, so a rejected edit reverts to the Prototype's name rather than the
			// Entity's.
			if (this.graphicalComponent is IPrototypeable)
			{
				ElementCheckResult result = ((IPrototypeable)this.graphicalComponent).Prototype.ShortName.CheckSet(Text);
				if (result)
				{
					((IPrototypeable)this.graphicalComponent).Prototype.ShortName.Set(this.Text);
				}
				else
				{
					result.Message.Submit().Display();
					this.Text = ((IPrototypeable)this.graphicalComponent).Prototype.ShortName.Value;
					// The mouse action is cancelled only on rejection; an accepted edit leaves the
					// view's mouse state alone.
					view.DoCancelMouse();
				}
			}
			else
			{
				ElementCheckResult result = this.graphicalComponent.Entity.ShortName.CheckSet(this.Text);
				if (result)
				{
					this.graphicalComponent.Entity.ShortName.Set(this.Text);
				}
				else
				{
					result.Message.Submit().Display();
					this.Text = this.graphicalComponent.Entity.ShortName.Value;
					view.DoCancelMouse();
				}
			}
		}

		public override void DoBeginEdit(GoView view)
		{
			// Skipping base.DoBeginEdit means no editor opens. The check always uses Entity, even
			// for prototyped nodes whose edits go to the Prototype.
			if (this.graphicalComponent.Entity != null
				&& this.graphicalComponent.Entity.CheckIsWriteable())
			{
				base.DoBeginEdit(view);
			}
		}
	}
}
