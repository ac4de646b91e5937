// Stand-in for the SystemDesk host framework (the older entity model torneTec.SystemDesk.Entities.*: its foundation),
// not the real one. Plain in-memory data: properties keep what is set, collections hold their children, elements
// know their owner, deleting detaches.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Entities.EntityFoundation.Core
{
    /// <summary>The result of a check: empty when the operation may be done, else the message that says why not.</summary>
    public class ElementCheckResult
    {
        public static readonly ElementCheckResult Empty = new ElementCheckResult(null);

        public ElementCheckResult(RawMessage message, Exception exception = null)
        {
            Message = message;
            Exception = exception ?? (message == null ? null : new InvalidOperationException(message.GetMessageText()));
        }

        /// <summary>A refusal whose message and exception are made when asked for.</summary>
        public ElementCheckResult(Func<RawMessage> message, Func<Exception> exception) : this(message(), exception()) { }

        public RawMessage Message { get; }

        public Exception Exception { get; }

        public string MessageText => Message?.GetMessageText() ?? string.Empty;

        public static ElementCheckResult Refused(string reason) =>
            new ElementCheckResult(new RawMessage(Severity.Error) { ModuleName = "Entities", DialogFormat = DialogFormat.OkDialog, Parameters = { reason } });

        public static implicit operator bool(ElementCheckResult result) => result != null && result.Message == null;

        public static bool operator true(ElementCheckResult result) => result;

        public static bool operator false(ElementCheckResult result) => !result;

        public static ElementCheckResult operator &(ElementCheckResult a, ElementCheckResult b) => !a ? a : b;
    }

    /// <summary>A property of an element: keeps its value and tells when it changes.</summary>
    public class Property<T> : INotifyPropertyChanged
    {
        private readonly Func<T, ElementCheckResult> check;
        private readonly Func<T> create;

        public Property(BaseElement owner, string name, T value = default(T), Func<T, ElementCheckResult> check = null, Func<T> create = null)
        {
            Owner = owner;
            Name = name;
            Value = value;
            this.check = check;
            this.create = create;
        }

        public BaseElement Owner { get; }

        public string Name { get; }

        public T Value { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public ElementCheckResult CheckGet() =>
            Value is IBaseElement element && element.IsDeleted ? ElementCheckResult.Refused(Name + " refers to a deleted element") : ElementCheckResult.Empty;

        public ElementCheckResult CheckSet(T value)
        {
            ElementCheckResult writeable = Owner?.CheckIsWriteable() ?? ElementCheckResult.Empty;
            return !writeable ? writeable : check?.Invoke(value) ?? ElementCheckResult.Empty;
        }

        public ElementCheckResult TrySet(T value)
        {
            ElementCheckResult result = CheckSet(value);
            if (result) Set(value);
            return result;
        }

        public void Set(T value)
        {
            if (EqualityComparer<T>.Default.Equals(Value, value)) return;
            Value = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
            Owner?.RaisePropertyChanged(Name);
        }

        public ElementCheckResult CheckClear() => CheckSet(default(T));

        public void Clear() => Set(default(T));

        /// <summary>Whether a new element can be made for this property (it has a maker and the owner may be changed).</summary>
        public ElementCheckResult CheckSetNew() => create == null ? ElementCheckResult.Refused(Name + " has no new value") : CheckSet(default(T));

        public T SetNew()
        {
            T value = create();
            Set(value);
            return value;
        }
    }

    public enum ORTargetAccessErrorKind { None, MissingInterfaceDescription, NamespaceNotAllowed }

    /// <summary>The state of a reference: whether its target can be reached.</summary>
    public class AUTOSARReference
    {
        public ORTargetAccessErrorKind AccessError { get; set; }
    }

    /// <summary>A reference property: a property whose value is another element.</summary>
    public class Reference<T> : Property<T>, EntityDescriptors.IORPropertyDescriptor<T> where T : class
    {
        public Reference(BaseElement owner, string name) : base(owner, name) { }

        public AUTOSARReference AUTOSARReference { get; } = new AUTOSARReference();
    }

    public interface IBaseElement : INotifyPropertyChanged
    {
        Guid SdId { get; }

        IBaseElement Owner { get; }

        bool IsDeleted { get; }

        event EventHandler NotifyDeleted;

        ElementCheckResult CheckIsWriteable();

        ElementCheckResult CheckDelete();

        void Delete();

        IHelpContext GetHelpContext();
    }

    /// <summary>Base of the in-memory elements.</summary>
    public abstract class BaseElement : IBaseElement
    {
        internal readonly List<IElementCollection> Collections = new List<IElementCollection>();

        public Guid SdId { get; } = Guid.NewGuid();

        public IBaseElement Owner { get; internal set; }

        public bool IsDeleted { get; private set; }

        public string ElementType => GetType().Name + "Impl";

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler NotifyDeleted;

        public virtual ElementCheckResult CheckIsWriteable() =>
            IsDeleted ? ElementCheckResult.Refused("element is deleted") : ElementCheckResult.Empty;

        public virtual ElementCheckResult CheckDelete() => CheckIsWriteable();

        /// <summary>Takes the element out of its owner's collections and tells who listens.</summary>
        public virtual void Delete()
        {
            if (IsDeleted) return;
            foreach (IElementCollection collection in ((Owner as BaseElement)?.Collections ?? new List<IElementCollection>()).ToList())
            {
                collection.Detach(this);
            }
            IsDeleted = true;
            RaiseNotifyDeleted();
        }

        /// <summary>Tells who listens that the element is gone from where they showed it.</summary>
        internal void RaiseNotifyDeleted() => NotifyDeleted?.Invoke(this, EventArgs.Empty);

        public IHelpContext GetHelpContext() => HelpManager.CreateHelpContext(0, 0, GetType().Name.GetHashCode() & 0xffff);

        internal void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    internal interface IElementCollection
    {
        void Detach(BaseElement element);
    }

    /// <summary>The children of an element in one role; adding a child makes the element its owner.</summary>
    public class ElementCollection<T> : ObservableCollection<T>, IElementCollection where T : class, IBaseElement
    {
        private readonly Func<T> create;

        public ElementCollection(BaseElement owner, Func<T> create = null)
        {
            Owner = owner;
            this.create = create;
            owner.Collections.Add(this);
        }

        public BaseElement Owner { get; }

        /// <summary>Whether elements may be added to the collection (its owner can be changed).</summary>
        public ElementCheckResult CheckAddNew() => Owner.CheckIsWriteable();

        /// <summary>Makes a new element of the collection's kind and adds it (for collections whose owner can make one).</summary>
        public T AddNew()
        {
            if (create == null) throw new NotSupportedException("The owner makes the elements of this collection itself.");
            T element = create();
            Add(element);
            return element;
        }

        void IElementCollection.Detach(BaseElement element)
        {
            if (element is T child) Remove(child);
        }

        protected override void InsertItem(int index, T item)
        {
            if (item is BaseElement element)
            {
                (element.Owner as BaseElement)?.Collections.ToList().ForEach(c => c.Detach(element));
                element.Owner = Owner;
            }
            base.InsertItem(index, item);
        }
    }
}

namespace torneTec.SystemDesk.Entities.EntityFoundation.EntityDescriptors
{
    using System.ComponentModel;
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;

    /// <summary>The accessor of a reference (a property that points to another element), as the diagrams read it.</summary>
    public interface IORPropertyDescriptor<out T>
    {
        T Value { get; }
        ElementCheckResult CheckGet();
        ElementCheckResult CheckClear();
        void Clear();
        AUTOSARReference AUTOSARReference { get; }
        event PropertyChangedEventHandler PropertyChanged;
    }

}

namespace torneTec.SystemDesk.Entities.EntityFoundation.CustomAttributes
{
    /// <summary>A named text that the host stores with an element.</summary>
    public class StringAttribute
    {
        public string Name { get; set; }

        public string StringAttributeValue { get; set; }
    }
}

namespace torneTec.SystemDesk.Entities.Properties
{
    using System.Drawing;

    /// <summary>The host's icons of the domain elements; here blank images of icon size.</summary>
    public static class DomainIcons
    {
        private static Bitmap Icon() => new Bitmap(16, 16);

        public static Bitmap Project => Icon();
        public static Bitmap CompositionDiagram => Icon();
        public static Bitmap CompositionSwComponentType => Icon();
        public static Bitmap ApplicationSwComponentType => Icon();
        public static Bitmap ParameterSwComponentType => Icon();
        public static Bitmap PortPrototype => Icon();
        public static Bitmap SenderReceiverInterface => Icon();
        public static Bitmap ClientServerInterface => Icon();
        public static Bitmap ModeSwitchInterface => Icon();
        public static Bitmap ParameterInterface => Icon();
        public static Bitmap NvDataInterface => Icon();
        public static Bitmap TriggerInterface => Icon();
        public static Bitmap VariableDataPrototype => Icon();
        public static Bitmap ClientServerOperation => Icon();
        public static Bitmap ModeDeclarationGroupPrototype => Icon();
        public static Bitmap ParameterDataPrototype => Icon();
        public static Bitmap GenericArElementIcon => Icon();
        public static Bitmap EcuAbstractionSwComponentType => Icon();
        public static Bitmap NvBlockSwComponentType => Icon();
        public static Bitmap SensorActuatorSwComponentType => Icon();
        public static Bitmap ServiceProxySwComponentType => Icon();
        public static Bitmap ServiceSwComponentType => Icon();
        public static Bitmap PPortPrototype => Icon();
        public static Bitmap RPortPrototype => Icon();
        public static Bitmap SwcInternalBehaviour => Icon();
        public static Bitmap Implementation => Icon();
    }
}
