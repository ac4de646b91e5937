namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Contains information about the size(width/height) of the paper
    /// </summary>
    internal static class PaperSizeDefinitions
    {
        /// <summary>
        /// A4 paper size definition in portrait orientation
        /// </summary>
        public static readonly PaperSizeDefinition A4 = new PaperSizeDefinition("A4", 8.3, 11.7, PaperOrientation.Portrait, true);

        /// <summary>
        /// A0 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition A0 = new PaperSizeDefinition("A0", 33.1, 46.8);

        /// <summary>
        /// A1 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition A1 = new PaperSizeDefinition("A1", 23.4, 33.1);

        /// <summary>
        /// A2 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition A2 = new PaperSizeDefinition("A2", 16.5, 23.4);

        /// <summary>
        /// A3 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition A3 = new PaperSizeDefinition("A3", 11.7, 16.5);

        /// <summary>
        /// A5 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition A5 = new PaperSizeDefinition("A5", 5.8, 8.3);

        /// <summary>
        /// A6 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition A6 = new PaperSizeDefinition("A6", 4.1, 5.8);

        /// <summary>
        /// B0 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B0 = new PaperSizeDefinition("B0", 39.4, 55.7);

        /// <summary>
        /// B1 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B1 = new PaperSizeDefinition("B1", 27.8, 39.4);

        /// <summary>
        /// B2 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B2 = new PaperSizeDefinition("B2", 19.7, 27.8);

        /// <summary>
        /// B3 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B3 = new PaperSizeDefinition("B3", 13.9, 19.7);

        /// <summary>
        /// B4 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B4 = new PaperSizeDefinition("B4", 9.8, 13.9);

        /// <summary>
        /// B5 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B5 = new PaperSizeDefinition("B5", 6.9, 9.8);

        /// <summary>
        /// B6 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition B6 = new PaperSizeDefinition("B6", 4.9, 6.9);

        /// <summary>
        /// C2 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition C2 = new PaperSizeDefinition("C2", 18.0, 25.5);

        /// <summary>
        /// C3 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition C3 = new PaperSizeDefinition("C3", 12.8, 18.0);

        /// <summary>
        /// C4 paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition C4 = new PaperSizeDefinition("C4", 9.0, 12.8);

        /// <summary>
        /// Half Letter paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition HalfLetter = new PaperSizeDefinition("Half Letter", 5.5, 8.5);

        /// <summary>
        /// Letter paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition Letter = new PaperSizeDefinition("Letter", 8.5, 11.0);

        /// <summary>
        /// Legal paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition Legal = new PaperSizeDefinition("Legal", 8.5, 14.0);

        /// <summary>
        /// Junior Legal paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition JuniorLegal = new PaperSizeDefinition("Junior Legal", 5.0, 8.0);

        /// <summary>
        /// Ledger Tabloid paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition Ledger = new PaperSizeDefinition("Ledger/Tabloid", 11, 17);

        /// <summary>
        /// Monarch paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition Monarch = new PaperSizeDefinition("Envelope Monarch", 7.5, 3.875);

        /// <summary>
        /// Full Size paper size definition
        /// </summary>
        public static readonly PaperSizeDefinition FullSize = new PaperSizeDefinition("Full Size", double.NaN, double.NaN);

        /// <summary>
        /// A list with all available size definitions with all orientations
        /// </summary>
        public static readonly PaperSizeDefinition[] CompletePaperSizeDefinitionList =
        {
           FullSize,

           A0,
           A1,
           A2,
           A3,
           A4,
           A5,
           A6,
           PaperSizeDefinition.Rotate(A0),
           PaperSizeDefinition.Rotate(A1),
           PaperSizeDefinition.Rotate(A2),
           PaperSizeDefinition.Rotate(A3),
           PaperSizeDefinition.Rotate(A4),
           PaperSizeDefinition.Rotate(A5),
           PaperSizeDefinition.Rotate(A6),

           B0,
           B1,
           B2,
           B3,
           B4,
           B5,
           B6,
           PaperSizeDefinition.Rotate(B0),
           PaperSizeDefinition.Rotate(B1),
           PaperSizeDefinition.Rotate(B2),
           PaperSizeDefinition.Rotate(B3),
           PaperSizeDefinition.Rotate(B4),
           PaperSizeDefinition.Rotate(B5),
           PaperSizeDefinition.Rotate(B6),

           C2,
           C3,
           C4,
           PaperSizeDefinition.Rotate(C2),
           PaperSizeDefinition.Rotate(C3),
           PaperSizeDefinition.Rotate(C4),

           HalfLetter,
           Letter,
           Legal,
           JuniorLegal,
           Ledger,
           Monarch,
           PaperSizeDefinition.Rotate(HalfLetter),
           PaperSizeDefinition.Rotate(Letter),
           PaperSizeDefinition.Rotate(Legal),
           PaperSizeDefinition.Rotate(JuniorLegal),
           PaperSizeDefinition.Rotate(Ledger),
           PaperSizeDefinition.Rotate(Monarch)
        };

        /// <summary>
        /// A list with all available size definitions without rotated sizes(For example: A4 (Portrait) is available, but not A4 (Landscape)
        /// </summary>
        public static readonly PaperSizeDefinition[] PaperSizeDefinitionList =
        {
           A0,
           A1,
           A2,
           A3,
           A4,
           A5,
           A6,

           B0,
           B1,
           B2,
           B3,
           B4,
           B5,
           B6,

           C2,
           C3,
           C4,

           HalfLetter,
           Letter,
           Legal,
           JuniorLegal,
           Ledger,
           Monarch
        };
    }
}
