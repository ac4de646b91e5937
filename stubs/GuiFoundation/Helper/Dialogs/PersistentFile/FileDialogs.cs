// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
// Plain data: runs without WPF. The host's dialog manager shows the dialog.
namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile
{
    /// <summary>The category under which a file dialog remembers its last folder.</summary>
    public enum PersistentFileDialogCategories
    {
        None,
        ImportExport,
    }

    /// <summary>What a save file dialog shows.</summary>
    public class SaveFileDialogConfiguration
    {
        public string Filter { get; set; }
        public string DefaultExt { get; set; }
        public bool ValidateNames { get; set; }
        public bool CheckPathExists { get; set; }
        public bool CreatePrompt { get; set; }
    }

    /// <summary>What an open file dialog shows.</summary>
    public class OpenFileDialogConfiguration
    {
        public string Filter { get; set; }
    }

    /// <summary>The outcome of an open file dialog; true when the user chose a file.</summary>
    public class OpenFileDialogResult
    {
        public OpenFileDialogResult(bool accepted, string fileName)
        {
            Accepted = accepted;
            FileName = fileName;
        }

        public bool Accepted { get; }
        public string FileName { get; }

        public static implicit operator bool(OpenFileDialogResult result) => result != null && result.Accepted;
    }

    /// <summary>The outcome of a save file dialog; true when the user chose a file.</summary>
    public class SaveFileDialogResult
    {
        public SaveFileDialogResult(bool accepted, string fileName)
        {
            Accepted = accepted;
            FileName = fileName;
        }

        public bool Accepted { get; }
        public string FileName { get; }

        public static implicit operator bool(SaveFileDialogResult result) => result != null && result.Accepted;
    }
}
