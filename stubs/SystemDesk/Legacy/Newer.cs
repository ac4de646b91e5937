// Stand-in for the SystemDesk host framework, not the real one: the types of the host that main's stubs/SystemDesk
// already has (Components/ComponentFoundation.cs, Core/Framework.cs), in the shape they have there, for this branch
// only. When the branch is merged into main this file is deleted; main's ComponentBase, UserTransactionManager and
// ComplexSelectionViewModel become partial, ComponentBase calls OnPartCreated, and the enum gets the older kinds.
using System.Collections.Generic;

namespace torneTec.SystemDesk.ComponentFoundation
{
    public abstract partial class ComponentBase
    {
        public virtual void PrepareToStart()
        {
        }

        /// <summary>Creates a part and publishes it as the provided port <typeparamref name="TPort"/>.</summary>
        protected TPart CreateIncludedComponentPart<TPart, TPort>() where TPart : TPort, new()
        {
            var part = new TPart();
            OnPartCreated(part);
            return part;
        }

        partial void OnPartCreated(object part);
    }
}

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
    /// <summary>A page of the host's online help.</summary>
    public interface IHelpContext
    {
        string Topic { get; }

        void Show();
    }

    public class HelpContext : IHelpContext
    {
        public HelpContext(string topic) { Topic = topic; }

        public string Topic { get; }

        /// <summary>Opens the help at the topic; the stand-in has no help viewer and records the topic.</summary>
        public void Show() => HelpManager.ShownTopics.Add(Topic);
    }

    public static class HelpManager
    {
        public static IList<string> ShownTopics { get; } = new List<string>();

        public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber, int topicNumber) =>
            new HelpContext($"{mainModuleNumber}.{subModuleNumber}.{topicNumber}");
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    public partial class ComplexSelectionViewModel
    {
    }
}
