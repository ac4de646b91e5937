// Stand-in for the SystemDesk host framework (the domain model's entity foundation), not the real one.
// Plain in-memory data: properties keep what is set, collections hold their children.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The result of a check: empty when the operation may be done, else the message that says why not.</summary>
    public class ElementCheckResult
    {
        public static readonly ElementCheckResult Empty = new ElementCheckResult(null);

        public ElementCheckResult(RawMessage message) { Message = message; }

        public RawMessage Message { get; }

        public string MessageText => Message?.GetMessageText() ?? string.Empty;

        public static implicit operator bool(ElementCheckResult result) => result != null && result.Message == null;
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

    public interface IBaseElement : INotifyPropertyChanged
    {
        Guid SdId { get; }

        IBaseElement Owner { get; }

        bool IsDeleted { get; }

        ElementCheckResult CheckIsWriteable();
    }

    /// <summary>Base of the in-memory domain elements.</summary>
    public abstract class BaseElement : IBaseElement
    {
        public Guid SdId { get; } = Guid.NewGuid();

        public IBaseElement Owner { get; internal set; }

        public bool IsDeleted { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual ElementCheckResult CheckIsWriteable() => ElementCheckResult.Empty;

        public void Delete()
        {
            foreach (var collection in (Owner as BaseElement)?.Collections ?? Enumerable.Empty<IElementCollection>())
            {
                collection.Detach(this);
            }

            IsDeleted = true;
        }

        internal void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        internal List<IElementCollection> Collections { get; } = new List<IElementCollection>();
    }

    internal interface IElementCollection
    {
        void Detach(BaseElement element);
    }

    /// <summary>The children of an element in one role; adding a child makes the element its owner.</summary>
    public class ElementCollection<T> : ObservableCollection<T>, IElementCollection where T : class, IBaseElement
    {
        public ElementCollection(BaseElement owner)
        {
            Owner = owner;
            owner.Collections.Add(this);
        }

        public BaseElement Owner { get; }

        public TNew Add<TNew>(TNew element) where TNew : BaseElement, T
        {
            element.Owner = Owner;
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

    /// <summary>The host's services, looked up by their interface.</summary>
    public static class ServiceProvider
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        public static void Register<T>(T service) where T : class => Services[typeof(T)] = service;

        public static T TryGetService<T>() where T : class => Services.TryGetValue(typeof(T), out var service) ? (T)service : null;
    }
}
