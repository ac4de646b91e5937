using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools
{
	/// <summary>
	/// Derived from <see cref="GoToolDragging"/> to adapt to the according diagram.
	/// </summary>
	public class DiagramToolDragging : GoToolDragging
	{
		#region Fields

		private DiagramDragRectangle dragRectangle;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagramToolDragging"/> class.
		/// </summary>
		/// <param name="view">The according diagram view.</param>
		internal DiagramToolDragging(DiagramBaseView view)
			: base(view)
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Stops this tool.
		/// </summary>
		/// <remarks>
		/// Additional: Nulls the drag rectangle, sizes the diagram view to fit and updates the view.
		/// </remarks>
		public override void Stop()
		{
			// Stop clears the drag rectangle, fits the view to its content and redraws it before
			// the base class stops.
			this.dragRectangle = null;

            ((DiagramView)this.View).SizeToFit();
            this.View.UpdateView();

			base.Stop();
		}

		/// <summary>
		/// This method returns whether this tool will be copying.
		/// </summary>
		/// <returns>
        /// This is only of relevance for custom shortcuts and models.
        /// See comment of corresponding SystemDesk Base method.
		/// </returns>
		public override bool MayBeCopying()
		{
			// This tool never copies; a drag always moves or is rejected.
			return false;
		}

		/// <summary>
		/// This method returns whether this tool will be copying.
		/// </summary>
		/// <returns>
        /// This is only of relevance for custom shortcuts and models.
        /// See comment of corresponding SystemDesk Base method.
		/// </returns>
		public override bool MustBeCopying()
		{
            return false;
		}

		/// <summary>
		/// This methods hast to be called while a drag and drop operation is in progress
        /// and it needs to move <see cref="IGoObject"/>s because the mouse was moved.
        /// It is not intended to be called directly.
		/// </summary>
		public override void DoMouseMove()
		{
			// The drop effect is decided in two steps. It is None when the drag rectangle has a
			// negative top or left, otherwise Move only if MayBeMoving allows it. A selection drop
			// rejection can still force None afterwards. Dragging goes on in every case.
			if (this.LastInput != null)
			{
				bool reject = false;
				System.Windows.Forms.DragEventArgs ev = this.LastInput.DragEventArgs;

				if (ev != null)
				{
					if (this.dragRectangle != null)
					{
						// Position of drag rectangle is negative?!
						if (0 > this.dragRectangle.Top || 0 > this.dragRectangle.Left)
						{
							// No effect but still continue dragging
							ev.Effect = DragDropEffects.None;

							reject = true;
						}
					}

					//
					// Rejecting dragging by setting no effect and cancel
					// all other operations for this mouse moving is not
					// possible yet, since the the actual drag and drop
					// operation is yet unknown
					//
					if (!reject)
					{
						if (this.MayBeMoving())
						{
							ev.Effect = DragDropEffects.Move;
						}
						else
						{
							ev.Effect = DragDropEffects.None;
						}
					}
				}

				// Marks the input as an ongoing drag before DoDragging runs.
				this.LastInput.InputState = GoInputState.Continue;

				if (ev != null && this.View.DoSelectionDropReject(this.LastInput))
				{
					ev.Effect = DragDropEffects.None;
				}

				this.DoDragging(GoInputState.Continue);

				//
				// Do post processing
				//

				this.DoMouseOver(this.LastInput);
				// Scrolling comes before the scroll bar, view and extent updates, so these reflect
				// the scrolled position and the moved objects.
				this.View.DoAutoScroll(this.LastInput.ViewPoint);

				this.View.UpdateScrollBars();
				this.View.UpdateView();
				this.View.UpdateExtent();
			}
		}

		#endregion Methods
	}
}
