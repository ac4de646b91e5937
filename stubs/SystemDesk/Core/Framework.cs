// Stand-in for the SystemDesk host framework (torneTec.SystemDesk.Core: transactions, progress, undo/redo, help,
// clipboard, settings), not the real one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Core.Enumerations
{
    public enum UserTransactionType
    {
        Undoable, AtomarUserTransaction, Atomic, Attribute, Change, Computed, ConsciousUserAction, Data, DataExchange, DataModification,
        Default, DialogOk, DomainModel, ExecuteAndIgnore, Explicit, Generic, Graphical, Halting, Hidden, Implicit, Insert, Intern, Invisible,
        Layout, Major, Modification, ModifyModel, ModifyModelUndoAble, NoModifyModelUndoAble, NonUndoable, None, Normal, NotUndoable,
        NullUndoRedoGroupWithUndoableParts, Optimization, OwnDataChange, Read, ReadOnly, ReadOnlyTransaction, ReadWrite, Redoable, Regular,
        Standard, StronglyConnected, TransactionAndRollback, UiAction, Undo, UndoRedo, Write, Modifying, Unterminated,
        Default_None, Undefined, Local, System, Action, Add, Edit, EditLabel, EditLayout, Update, Execute, Macro, IndependentUndoable,
        AtomicNotUndoable, CommandTransaction, ChangingTransaction, NonChangingTransaction, NoTransaction, NoCommand, WorkingStep,
        InteractivelyReading, InteractivelyWriting, OfflineWork, SuppressEvents, SharedLink, NotDisplayed, DataTransaction, SystemSyncCalledByServer
    }

    /// <summary>A change of the model that the user can undo as one step.</summary>
    public interface IUserTransaction : IDisposable
    {
        string Name { get; }
    }
}

namespace torneTec.SystemDesk.Core
{
    using torneTec.SystemDesk.Core.Enumerations;

    public static partial class UserTransactionManager
    {
        public static IUserTransaction CreateTransaction(string name, string undoRedoName = null, UserTransactionType type = UserTransactionType.Undoable,
            bool showDialogWhenAborted = true, bool asynchronousTransaction = false, bool GetOnlyTransaction = false, bool affectsHistoryAndModifiedState = true, bool updateUserModified = false, bool redoable = true)
        {
            return new Transaction(name);
        }

        private class Transaction : IUserTransaction
        {
            public Transaction(string name) { Name = name; }

            public string Name { get; }

            public void Dispose()
            {
            }
        }
    }

    /// <summary>The help page of a topic.</summary>
    public interface IHelpContext
    {
        string Topic { get; }

        void Show();
    }

    public class HelpContext : IHelpContext
    {
        public HelpContext(string topic) { Topic = topic; }

        public string Topic { get; }

        /// <summary>Opens the help at the topic; the stand-in has no help viewer.</summary>
        public void Show()
        {
        }
    }

    public static class HelpManager
    {
        public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber, int topicNumber) =>
            new HelpContext($"{mainModuleNumber}.{subModuleNumber}.{topicNumber}");
    }
}

namespace torneTec.SystemDesk.Core
{
    /// <summary>The host's clipboard. The stand-in keeps it in memory instead of the system clipboard.</summary>
    public static class ClipboardManager
    {
        private static System.Windows.IDataObject data;

        public static void SetDataObject(System.Windows.IDataObject dataObject, bool copy = true) => data = dataObject;

        public static void SetImage(System.Windows.Media.Imaging.BitmapSource image)
        {
            data = new System.Windows.DataObject();
            data.SetData(System.Windows.DataFormats.Bitmap, image);
        }

        public static bool CheckGetDataObject() => data != null;

        public static object GetDataFromDataObject(string format) => data?.GetDataPresent(format) == true ? data.GetData(format) : null;

        public static bool GetDataPresentFromDataObject(string format) => data?.GetDataPresent(format) == true;

        public static void Clear() => data = null;
    }

    /// <summary>Saves application settings for the host.</summary>
    public static class SettingsManager
    {
        public static bool TrySave(System.Configuration.ApplicationSettingsBase settings)
        {
            try
            {
                settings.Save();
                return true;
            }
            catch (System.Configuration.ConfigurationException)
            {
                return false;
            }
        }
    }

    /// <summary>Window style calls of the Win32 API. There is no Win32 window here: the styles are kept per window handle.</summary>
    public static class PInvokeHelper
    {
        private static readonly Dictionary<IntPtr, int> Styles = new Dictionary<IntPtr, int>();

        public static IntPtr GetWindowLongPtr(IntPtr hwnd, int index) => new IntPtr(Styles.TryGetValue(hwnd, out var style) ? style : 0);

        public static int SetWindowLong(IntPtr hwnd, int index, int newStyle)
        {
            int old = GetWindowLongPtr(hwnd, index).ToInt32();
            Styles[hwnd] = newStyle;
            return old;
        }
    }
}

namespace torneTec.SystemDesk.Core.Progress
{
    public class ProgressBarSettings
    {
        public string Caption { get; private set; }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }

        public static ProgressBarSettings Create(string caption, double minimum = 0, double maximum = 100, int step = 1, bool cancelable = false, bool delayed = false, object owner = null) =>
            new ProgressBarSettings { Caption = caption, Minimum = minimum, Maximum = maximum };
    }

    /// <summary>An open progress bar.</summary>
    public class ProgressBarSet
    {
        internal ProgressBarSet(ProgressBarSettings settings) { Settings = settings; }

        public ProgressBarSettings Settings { get; }

        public int Value { get; internal set; }

        public string Text { get; internal set; }
    }

    public static class ProgressDialogManager
    {
        public static ProgressBarSet OpenProgressBar(ProgressBarSettings settings) => new ProgressBarSet(settings) { Text = settings.Caption };

        public static void ReportProgress(ProgressBarSet progressBarSet, int value) => progressBarSet.Value = value;

        public static void ReportProgress(ProgressBarSet progressBarSet, string text) => progressBarSet.Text = text;

        /// <summary>Closes the bar; the stand-in draws none.</summary>
        public static void CloseProgressBar(ProgressBarSet progressBarSet)
        {
        }
    }
}

namespace torneTec.SystemDesk.Core.UndoRedo
{
    /// <summary>One action of an undo or redo step.</summary>
    public interface IUndoOrRedoCommand
    {
        /// <summary>Runs the action; an undo action adds to <paramref name="redoCommand"/> what redoes it.</summary>
        void Run(IUndoRedoCommand redoCommand);
    }

    /// <summary>An undo step: what undoes it and, once undone, what redoes it.</summary>
    public interface IUndoRedoCommand
    {
        void AddRedoAction(IUndoOrRedoCommand redoAction);
    }

    public class UndoRedoCommand : IUndoRedoCommand
    {
        private readonly List<IUndoOrRedoCommand> undoActions = new List<IUndoOrRedoCommand>();
        private readonly List<IUndoOrRedoCommand> redoActions = new List<IUndoOrRedoCommand>();

        public UndoRedoCommand(IUndoOrRedoCommand undoAction, IUndoOrRedoCommand redoAction)
        {
            if (undoAction != null) undoActions.Add(undoAction);
            if (redoAction != null) redoActions.Add(redoAction);
        }

        public void AddRedoAction(IUndoOrRedoCommand redoAction) => redoActions.Add(redoAction);
    }

    /// <summary>The host's undo history. The stand-in host has no Undo or Redo button: it only keeps the steps.</summary>
    public class UndoRedoManager
    {
        private readonly Stack<UndoRedoCommand> undoStack = new Stack<UndoRedoCommand>();
        private static int ignoring;

        public static UndoRedoManager Instance { get; } = new UndoRedoManager();

        /// <summary>While the returned scope is open, steps are not recorded (they are undo or redo steps themselves).</summary>
        public static IDisposable IgnoreUndoRedoTracking()
        {
            ignoring++;
            return new Scope(() => ignoring--);
        }

        public void AddCommand(UndoRedoCommand command)
        {
            if (ignoring == 0)
            {
                undoStack.Push(command);
            }
        }

        private class Scope : IDisposable
        {
            private Action end;

            public Scope(Action end) { this.end = end; }

            public void Dispose()
            {
                end?.Invoke();
                end = null;
            }
        }
    }
}

namespace torneTec.SystemDesk.Core
{
    public static class ObjectExtensions
    {
        /// <summary>The value as <typeparamref name="T"/>, or null when it is something else.</summary>
        public static T As<T>(this object value) where T : class => value as T;

        public static System.Windows.Point Center(this System.Windows.Rect rect) => new System.Windows.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
    }
}
