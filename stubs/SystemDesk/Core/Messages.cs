// Stand-in for the SystemDesk host framework (torneTec.SystemDesk.Core messages), not the real one.
// The host looks message texts up in its message catalog, which is not here: a message's text is its
// identifier followed by its parameters.
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Core
{
    public enum Severity { Info, Warning, Error, Question }

    public enum DialogFormat { Simple, OnlyMessage, OkButton, OkDialog, OkCancelDialog, YesNoDialog, ShowStackTrace }

    public enum DialogResultCode { None, Cancel, Yes }

    public interface IRawMessage
    {
        IList<RawMessage> ChildMessages { get; }
        void AddChild(RawMessage child);
        RawMessage Submit();
    }

    /// <summary>The answer of the message dialog.</summary>
    public class MessageDisplayResult
    {
        public DialogResultCode DialogResult { get; set; }
    }

    public class RawMessage : IRawMessage
    {
        private readonly List<string> parameters = new List<string>();

        public RawMessage() { }

        public RawMessage(Severity severity) { Severity = severity; }

        public Severity Severity { get; }
        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }
        public IList<string> Parameters => parameters;
        public IList<RawMessage> ChildMessages { get; } = new List<RawMessage>();

        public string MessageIdentifier => $"{Severity}({MainModuleNumber},{SubModuleNumber},{MessageCode})";

        public void AddParameter(string parameter) => parameters.Add(parameter);

        public void AddChild(RawMessage child) => ChildMessages.Add(child);

        public string GetMessageText() =>
            parameters.Count == 0 ? MessageIdentifier : MessageIdentifier + ": " + string.Join(", ", parameters);

        /// <summary>Puts the message into the host's message window; the stand-in has none.</summary>
        public RawMessage Submit() => this;

        /// <summary>Lets the message dialog open with the child messages shown.</summary>
        public RawMessage ShowDetails() => this;

        /// <summary>Shows the message dialog. No user answers here, so no button is pressed.</summary>
        public MessageDisplayResult Display() => new MessageDisplayResult { DialogResult = DialogResultCode.None };

        public override string ToString() =>
            string.Join("\n", new[] { GetMessageText() }.Concat(ChildMessages.Select(c => "  " + c)));
    }
}

namespace torneTec.SystemDesk.Core.Messages
{
    public class ErrorMessage : RawMessage { public ErrorMessage() : base(Severity.Error) { } }

    public class InfoMessage : RawMessage { public InfoMessage() : base(Severity.Info) { } }

    public class WarningMessage : RawMessage { public WarningMessage() : base(Severity.Warning) { } }

    public class QuestionMessage : RawMessage { public QuestionMessage() : base(Severity.Question) { } }
}
