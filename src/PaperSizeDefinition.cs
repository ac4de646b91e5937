namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// A class to represent a paper size definition, returning width in inches and height in inches and corresponding string
    /// </summary>
    internal class PaperSizeDefinition
    {
        /// <summary>
        /// A bool indicating whether this paper is preferred by default
        /// </summary>
        private readonly bool isDefault;

        /// <summary>
        /// The ISO name, for example (A4, A5, ...)
        /// </summary>
        private readonly string name;

        /// <summary>
        /// The height of the paper in inches
        /// </summary>
        private double height;

        /// <summary>
        /// The orientation of the paper, determines whether the page is landscape or portrait
        /// </summary>
        private PaperOrientation orientation;

        /// <summary>
        /// The width of the paper in inches
        /// </summary>
        private double width;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSizeDefinition"/> class.
        /// </summary>
        /// <param name="name"> the ISO name, for example (A4, A5, ...)</param>
        /// <param name="width">the width of the paper in inches</param>
        /// <param name="height">the height of the paper in inches</param>
        /// <param name="orientation">the orientation of the paper, determines whether the page is landscape or portrait</param>
        /// <param name="isDefault">determines whether this paper is preferred by default</param>
        public PaperSizeDefinition(string name, double width, double height,
            PaperOrientation orientation = PaperOrientation.Portrait, bool isDefault = false)
        {
            // Nothing is validated here. NaN for both width and height marks a size without fixed
            // dimensions, as Full Size does.
            this.name = name;
            this.width = width;
            this.height = height;
            this.orientation = orientation;
            this.isDefault = isDefault;
        }

        /// <summary>
        /// The paper size name displayed in Sd1001, for example (A4 (Portrait), A4 (Landscape), A5 (Portrait), Full size, ...)
        /// </summary>
        public string Name
        {
            get
            {
                // The suffix is dropped only when both dimensions are NaN; a single NaN still gets
                // an orientation label.
                if (double.IsNaN(this.width) && double.IsNaN(this.height))
                {
                    return this.name;
                }

                if (this.Orientation == PaperOrientation.Landscape)
                {
                    return this.name + " (Landscape)";
                }

                 if (this.Orientation == PaperOrientation.Portrait)
                {
                    return this.name + " (Portrait)";
                }

                // Reached only for orientation values other than Landscape and Portrait.
                return this.name;
            }
        }

        /// <summary>
        /// The paper size name, for example (A4, A5, ...)
        /// </summary>
        public string ShortName => this.name;

        /// <summary>
        /// The width of the paper in inches
        /// </summary>
        public double Width => this.width;

        /// <summary>
        /// The height of the paper in inches
        /// </summary>
        public double Height => this.height;

        /// <summary>
        /// The orientation of the paper, determines whether the page is landscape or portrait
        /// </summary>
        public PaperOrientation Orientation
        {
            get => this.orientation;
            // Setting this changes only the label, not Width or Height. Rotate swaps both.
            set => this.orientation = value;
        }

        /// <summary>
        /// Determines whether this paper is preferred by default
        /// </summary>
        public bool IsDefault => this.isDefault;

        /// <summary>
        /// Rotates the landscape/portrait orientation
        /// </summary>
        /// <param name="originalDefinition">the original definition</param>
        /// <returns>The changed paper size definition</returns>
        public static PaperSizeDefinition Rotate(PaperSizeDefinition originalDefinition)
        {
            // The object initializer runs after the constructor, so width and height end up
            // swapped. isDefault is not carried over, so a rotated A4 has IsDefault false.
            // Example: A4 at 8.3 x 11.7 Portrait becomes 11.7 x 8.3, shown as "A4 (Landscape)".
            var newDefinition = new PaperSizeDefinition(originalDefinition.name, originalDefinition.width, originalDefinition.height)
            {
                height = originalDefinition.width,
                width = originalDefinition.height
            };

            // For any other orientation the copy keeps the constructor's Portrait default, with
            // width and height still swapped.
            switch (originalDefinition.Orientation)
            {
                case PaperOrientation.Landscape:
                {
                    newDefinition.Orientation = PaperOrientation.Portrait;
                    break;
                }

                case PaperOrientation.Portrait:
                {
                    newDefinition.Orientation = PaperOrientation.Landscape;
                    break;
                }
            }

            return newDefinition;
        }
    }
}
