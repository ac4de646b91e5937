// Stand-in for the SystemDesk host framework (the older API's user transactions), not the real one: a transaction
// only marks a stretch of work; there is no undo stack here.
using System;

namespace torneTec.SystemDesk.Core
{
    using torneTec.SystemDesk.Core.Enumerations;

    public sealed class UserTransaction : IDisposable
    {
        internal UserTransaction(UserTransactionType type) { Type = type; }

        public UserTransactionType Type { get; }

        public void Dispose() { }
    }

    /// <summary>The older API's calls: a transaction of a kind, without a name.</summary>
    public static partial class UserTransactionManager
    {
        public static UserTransaction CreateTransaction() => new UserTransaction(UserTransactionType.Normal);

        public static UserTransaction CreateTransaction(UserTransactionType type) => new UserTransaction(type);
    }
}
