/*
 * Builds the small bordered plus/minus handle used to collapse and expand an interface list group.
 * The constructor is private, so every instance comes from CreateNew, which applies the style
 * before handing it out.
 */
using Northwoods.Go;
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

	internal class InterfaceListGroupCollapsibleHandle : GoCollapsibleHandle
	{
		internal static InterfaceListGroupCollapsibleHandle CreateNew()
		{
			InterfaceListGroupCollapsibleHandle instance = new InterfaceListGroupCollapsibleHandle();
			instance.Init();
			return instance;
		}

		private InterfaceListGroupCollapsibleHandle()
		{
		}

		private void Init()
		{
			using (new InitializeHelper(this))
			{
				this.Style = GoCollapsibleHandleStyle.PlusMinus;
				this.Bordered = true;
				this.Size = new SizeF(8, 8);
				this.Pen = new Pen(CommonDiagramConstants.CollapsingHandlePenColor);
				// With no brush the 8 by 8 box is not filled, so only its border and the plus or
				// minus sign are drawn.
				this.Brush = null;
				this.Visible = true;
			}
		}
	}
}
