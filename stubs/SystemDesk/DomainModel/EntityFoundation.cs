// Stand-in for the SystemDesk host framework (the domain model's entity foundation), not the real one.
// Plain in-memory data: properties keep what is set, collections hold their children, creating, adding,
// removing and looking up really do it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The result of a check: empty when the operation may be done, else the message that says why not.</summary>
    public class ElementCheckResult
    {
        public static readonly ElementCheckResult Empty = new ElementCheckResult(null);

        public ElementCheckResult(RawMessage message) { Message = message; }

        public RawMessage Message { get; }

        public static implicit operator bool(ElementCheckResult result) => result != null && result.Message == null;

        internal static ElementCheckResult Refused(int code) =>
            new ElementCheckResult(new RawMessage(Severity.Error) { ModuleName = "Core", MainModuleNumber = 1, SubModuleNumber = 100, MessageCode = code, DialogFormat = DialogFormat.OkDialog });
    }

    /// <summary>A property of a domain element: keeps its value and tells when it changes.</summary>
    public class Property<T>
    {
        private readonly Func<T, ElementCheckResult> check;

        public Property(IBaseElement owner, string name, T value = default(T), Func<T, ElementCheckResult> check = null)
        {
            Owner = owner;
            Name = name;
            Value = value;
            this.check = check;
        }

        public IBaseElement Owner { get; }

        public string Name { get; }

        public T Value { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public ElementCheckResult CheckSet(T value)
        {
            var ownerCheck = Owner?.CheckIsWriteable() ?? ElementCheckResult.Empty;
            return !ownerCheck ? ownerCheck : check?.Invoke(value) ?? ElementCheckResult.Empty;
        }

        public ElementCheckResult TrySet(T value)
        {
            var result = CheckSet(value);
            if (result)
            {
                Set(value);
            }

            return result;
        }

        public void Set(T value)
        {
            if (EqualityComparer<T>.Default.Equals(Value, value))
            {
                return;
            }

            Value = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
            (Owner as BaseElement)?.RaisePropertyChanged(Name);
        }
    }

    /// <summary>A property that owns its value: <see cref="SetNew"/> creates the child it holds.</summary>
    public class Containment<T> : Property<T> where T : class, IBaseElement
    {
        private readonly Func<T> create;

        public Containment(BaseElement owner, string name, Func<T> create) : base(owner, name) { this.create = create; }

        public ElementCheckResult CheckSetNew() => CheckSet(null);

        public T SetNew(bool uniqueName = true)
        {
            T child = create();
            ((BaseElement)(object)child).Owner = Owner;
            Set(child);
            return child;
        }
    }

    public interface IBaseElement : INotifyPropertyChanged, torneTec.SystemDesk.Components.ProjectManager.ICloneableEntity
    {
        Guid SdId { get; }

        IBaseElement Owner { get; }

        bool IsDeleted { get; }

        ElementCheckResult CheckIsWriteable();

        IProject GetProject();

        bool CheckUniqueName(IReferrable element);

        IBaseElement CreatePasteClone();
    }

    /// <summary>Base of the in-memory domain elements.</summary>
    public abstract class BaseElement : IBaseElement
    {
        public Guid SdId { get; } = Guid.NewGuid();

        public IBaseElement Owner { get; internal set; }

        public bool IsDeleted { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler NotifyDeleted;

        public virtual ElementCheckResult CheckIsWriteable() => IsDeleted ? ElementCheckResult.Refused(2) : ElementCheckResult.Empty;

        public IProject GetProject() => Owner?.GetProject() ?? (this as IProject);

        /// <summary>True when no other child of this element has the element's short name.</summary>
        public bool CheckUniqueName(IReferrable element) =>
            Collections.SelectMany(c => c.Children).OfType<IReferrable>().All(e => e == element || e.ShortName.Value != element.ShortName.Value);

        /// <summary>A copy of this element, with new identities, for pasting.</summary>
        public IBaseElement CreatePasteClone() => Clone();

        public T DeepCopy<T>(ref torneTec.SystemDesk.Components.ProjectManager.ICloneProtocol protocol) where T : class => Clone() as T;

        /// <summary>A copy of this element (with its children) that belongs to no owner yet.</summary>
        protected virtual BaseElement Clone() => throw new NotSupportedException(GetType().Name + " cannot be copied.");

        public ElementCheckResult CheckDelete() => CheckIsWriteable();

        public bool CheckIsAlive() => !IsDeleted;

        public bool DeleteForComfortableAccess()
        {
            if (!CheckDelete())
            {
                return false;
            }

            Delete();
            return true;
        }

        public void Delete()
        {
            foreach (var collection in (Owner as BaseElement)?.Collections ?? new List<IElementCollection>())
            {
                collection.Detach(this);
            }

            IsDeleted = true;
            NotifyDeleted?.Invoke(this, EventArgs.Empty);
        }

        internal void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        internal List<IElementCollection> Collections { get; } = new List<IElementCollection>();

        /// <summary>The children of this element in all its roles.</summary>
        public IEnumerable<object> Children => Collections.SelectMany(c => c.Children);
    }

    internal interface IElementCollection
    {
        IEnumerable<object> Children { get; }

        void Detach(BaseElement element);
    }

    /// <summary>The children of an element in one role; adding a child makes the element its owner.</summary>
    public class ElementCollection<T> : ObservableCollection<T>, IElementCollection, torneTec.SystemDesk.Core.Help.IListDescriptor<T> where T : class, IBaseElement
    {
        private readonly Func<T> create;

        public ElementCollection(BaseElement owner, Func<T> create = null)
        {
            Owner = owner;
            this.create = create;
            owner.Collections.Add(this);
        }

        public BaseElement Owner { get; }

        IEnumerable<object> IElementCollection.Children => this;

        public TNew Add<TNew>(TNew element) where TNew : BaseElement, T
        {
            base.Add(element);
            return element;
        }

        public ElementCheckResult CheckAddNew() => create == null ? ElementCheckResult.Refused(3) : Owner.CheckIsWriteable();

        /// <summary>Creates a new child with a name not yet used among the children.</summary>
        public T AddNew(bool uniqueName = true) => AddNew(create);

        protected TNew AddNew<TNew>(Func<TNew> factory) where TNew : T
        {
            TNew element = factory();
            if (element is IReferrable referrable)
            {
                referrable.ShortName.Set(ElementNameHelper.GenerateDefaultName(referrable.ShortName.Value, referrable.ShortName.Value, this.OfType<IReferrable>().Select(r => r.ShortName.Value)));
            }

            base.Add(element);
            return element;
        }

        void IElementCollection.Detach(BaseElement element)
        {
            if (element is T child)
            {
                Remove(child);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (item is BaseElement element)
            {
                element.Owner = Owner;
            }

            base.InsertItem(index, item);
        }
    }

    public static class ElementNameHelper
    {
        /// <summary>True when no sibling of the element has the same short name (or the given name).</summary>
        public static bool CheckUniqueName(IBaseElement owner, IReferrable element, string name = null)
        {
            return owner == null || ((BaseElement)owner).Collections.SelectMany(c => c.Children).OfType<IReferrable>()
                .All(e => e == element || e.ShortName.Value != (name ?? element.ShortName.Value));
        }

        /// <summary>The base name, or the base name with the lowest number appended that none of the existing names has.</summary>
        public static string GenerateDefaultName(string baseName, string preferredName, IEnumerable<string> existingNames)
        {
            var names = new HashSet<string>(existingNames.Where(n => n != null));
            if (!names.Contains(preferredName))
            {
                return preferredName;
            }

            int number = 1;
            while (names.Contains(baseName + "_" + number))
            {
                number++;
            }

            return baseName + "_" + number;
        }
    }

    /// <summary>Tells a change of an element to the elements it concerns; <see cref="Owner"/> is the changed element.</summary>
    public class PropagatePropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public PropagatePropertyChangedEventArgs(IBaseElement owner, string propertyName) : base(propertyName) { Owner = owner; }

        public IBaseElement Owner { get; }
    }

    public static class ElementCheckResultHelper
    {
        /// <summary>Whether the text matches the pattern (a regular expression) as a whole.</summary>
        public static ElementCheckResult StringConfirmsPattern(this string value, string pattern) =>
            value != null && System.Text.RegularExpressions.Regex.IsMatch(value, "^(?:" + pattern + ")$") ? ElementCheckResult.Empty : ElementCheckResult.Refused(4);
    }

    /// <summary>An element with an icon.</summary>
    public interface IContainsIcons
    {
        ElementIcon ActualWpfImage { get; }
    }

    /// <summary>The icon of an element. The stand-in's icons are blank.</summary>
    public class ElementIcon
    {
        public System.Windows.Media.ImageSource Source => null;

        public static implicit operator System.Windows.Controls.Image(ElementIcon icon) => new System.Windows.Controls.Image { Source = icon?.Source };
    }

    public enum DeletionConfirmationMode { None, ByName, ElementShortName, PromptUser, WithoutConfirmationDialog }

    /// <summary>The open project: the root of the model.</summary>
    public interface IProject : IBaseElement
    {
        bool IsProjectDirty { get; set; }

        IDisposable DelayTargetResolve();

        bool DeleteElementsForComfortableAccess(IEnumerable<IBaseElement> elements, DeletionConfirmationMode mode = DeletionConfirmationMode.None);
    }

    /// <summary>The host's services, looked up by their interface; the host provides them from its start.</summary>
    public static class ServiceProvider
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>
        {
            [typeof(torneTec.SystemDesk.Core.Special.IEnvironmentManager)] = new torneTec.SystemDesk.Core.Special.EnvironmentManager(),
            [typeof(torneTec.SystemDesk.DomainModel.Services.IProjectClipboardService)] = new torneTec.SystemDesk.DomainModel.Services.ProjectClipboardService(),
        };

        public static T TryGetService<T>() where T : class => Services.TryGetValue(typeof(T), out var service) ? (T)service : null;
    }
}

namespace torneTec.SystemDesk.Components.ProjectManager
{
    /// <summary>Records what a deep copy copied (the stand-in copies each element on its own).</summary>
    public interface ICloneProtocol { }

    public interface ICloneableEntity
    {
        T DeepCopy<T>(ref ICloneProtocol protocol) where T : class;
    }
}

namespace torneTec.SystemDesk.Core.Help
{
    /// <summary>A list of elements as the host describes it.</summary>
    public interface IListDescriptor<T> : IEnumerable<T>
    {
        int Count { get; }
    }
}
