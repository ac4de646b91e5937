using System.Drawing;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    /// <summary>
    /// The name shown beside a port. Ports on the top or bottom of a component show it turned by 90 or 270 degrees.
    /// </summary>
    internal class PortText : GoGroup
    {
        private readonly DiagramBasePort port;
        private GoText rotatedText;
        private float angle;

        /// <summary>
        /// Creates the text of a port.
        /// </summary>
        /// <param name="port">The port that shows the text.</param>
        /// <returns>The new text.</returns>
        internal static PortText CreateNew(DiagramBasePort port)
        {
            // Init runs after the constructor, so CreateNew is the only way to get a text that
            // already holds its GoText child.
            PortText portText = new PortText(port);
            portText.Init();
            return portText;
        }

        private PortText(DiagramBasePort port)
        {
            this.port = port;
        }

        private void Init()
        {
            using (new InitializeHelper(this))
            {
                this.rotatedText = new GoText
                {
                    TextColor = CommonDiagramConstants.DefaultTextColor,
                    Font = new Font("Microsoft Sans Serif", DiagramBasicsConstants.PortTextFontSize),
                    Selectable = false,
                    Editable = false,
                };
                this.Add(this.rotatedText);
                this.Selectable = false;
                this.Movable = false;
                this.Deletable = false;
                // A drag on the text moves the owning node, since the group itself is neither
                // movable nor selectable.
                this.DragsNode = true;
            }
        }

        /// <summary>
        /// The text object itself, unturned.
        /// </summary>
        internal GoText RotatedText
        {
            get { return this.rotatedText; }
        }

        /// <summary>
        /// The port that shows the text.
        /// </summary>
        internal DiagramBasePort Port
        {
            get { return this.port; }
        }

        internal string Text
        {
            get { return this.rotatedText.Text; }
            set { this.rotatedText.Text = value; }
        }

        /// <summary>
        /// The angle the text is turned by, in degrees (0, 90, 180 or 270).
        /// </summary>
        internal float Angle
        {
            get { return this.angle; }
            // Only stores the angle; GetRealBounds reads it to swap width and height.
            set { this.angle = value; }
        }

        /// <summary>
        /// The bounds the text takes in the diagram, turned by its angle.
        /// </summary>
        /// <returns>The bounds.</returns>
        internal RectangleF GetRealBounds()
        {
            RectangleF bounds = this.rotatedText.Bounds;
            // Odd quarter turns swap the sides: 270 gives 3, so a 40 x 10 text takes 10 x 40,
            // while 180 gives 2 and keeps 40 x 10.
            bool upright = ((int)this.angle / 90) % 2 != 0;
            // The top-left corner stays where the unturned text has it; only the size is swapped.
            return upright ? new RectangleF(bounds.X, bounds.Y, bounds.Height, bounds.Width) : bounds;
        }
    }
}
