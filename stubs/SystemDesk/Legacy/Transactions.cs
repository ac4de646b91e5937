// Stand-in for the SystemDesk host framework (the older API's user transactions), not the real one: a transaction
// only marks a stretch of work; there is no undo stack here.
using System;

namespace torneTec.SystemDesk.Core.Enumerations
{
    public enum UserTransactionType
    {
        Default_None, Undefined, Normal, Local, System, Action, Add, Edit, EditLabel, EditLayout, Update, Write, Execute,
        Macro, Undoable, IndependentUndoable, AtomicNotUndoable, CommandTransaction, ChangingTransaction,
        NonChangingTransaction, NoTransaction, NoCommand, WorkingStep, InteractivelyReading, InteractivelyWriting,
        OfflineWork, SuppressEvents, SharedLink, NotDisplayed, DataTransaction, SystemSyncCalledByServer
    }
}

namespace torneTec.SystemDesk.Core
{
    using torneTec.SystemDesk.Core.Enumerations;

    public sealed class UserTransaction : IDisposable
    {
        internal UserTransaction(UserTransactionType type) { Type = type; }

        public UserTransactionType Type { get; }

        public void Dispose() { }
    }

    public static class UserTransactionManager
    {
        public static UserTransaction CreateTransaction() => new UserTransaction(UserTransactionType.Normal);

        public static UserTransaction CreateTransaction(UserTransactionType type) => new UserTransaction(type);
    }
}
