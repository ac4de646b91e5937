// Stand-in for the SystemDesk host framework (torneTec.SystemDesk.Core.Exceptions), not the real one.
using System;
using System.Runtime.Serialization;

namespace torneTec.SystemDesk.Core.Exceptions
{
    /// <summary>Base of the exceptions that the host hands to remote callers.</summary>
    [Serializable]
    public class BaseException : Exception
    {
        public BaseException() { }
        public BaseException(string message) : base(message) { }
        public BaseException(string message, Exception innerException) : base(message, innerException) { }
        protected BaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
