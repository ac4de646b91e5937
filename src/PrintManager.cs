namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System.Drawing.Printing;
    using System.Windows.Controls;

    /// <summary>
    /// Handles print settings and status
    /// </summary>
    internal static class PrintManager
    {
        /// <summary>
        /// The PrintDialog instance, there should be only one instance of this class
        /// </summary>
        private static readonly PrintDialog PrintDialogInstance;

        /// <summary>
        /// A bool indicating whether the system supports printing or not
        /// </summary>
        private static readonly bool SystemSupportsPrintingInstance;

        /// <summary>
        /// Initializes static members of the <see cref="PrintManager"/> class. 
        /// Initializes a new instance of the printDialog class
        /// </summary>
        static PrintManager()
        {
            // Both fields are readonly and set only here. The printer check runs once per process,
            // so printers installed later are not reflected by SystemSupportsPrinting.
            SystemSupportsPrintingInstance = false;

            // One PrintDialog is shared by all callers, so settings chosen in it carry over
            // between uses.
            PrintDialogInstance = new PrintDialog();
            SystemSupportsPrintingInstance = AnyPrinterInstalled();
        }

        /// <summary>
        /// Checks whether any printer is installed on the current computer
        /// </summary>
        /// <returns>True if any printer is installed, false if not or on error</returns>
        public static bool AnyPrinterInstalled()
        {
            try
            {
                // This queries the system on every call, unlike SystemSupportsPrinting, which
                // returns the value cached at startup.
                return PrinterSettings.InstalledPrinters.Count > 0;
            }
            catch
            {
                // Any exception is treated as no printer installed.
                return false;
            }
        }

        /// <summary>
        /// Gets the shared print dialog
        /// </summary>
        /// <returns>The single print dialog instance</returns>
        public static PrintDialog GetPrintDialog()
        {
            return PrintDialogInstance;
        }

        /// <summary>
        /// Returns whether the system supports printing
        /// </summary>
        /// <returns>True if printing is supported, false otherwise</returns>
        public static bool SystemSupportsPrinting()
        {
            return SystemSupportsPrintingInstance;
        }
    }
}
