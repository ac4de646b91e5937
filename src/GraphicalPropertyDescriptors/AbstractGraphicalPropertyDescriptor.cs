/*
 * Base class for a named graphical property that reads and writes its value through
 * caller-supplied getter and setter delegates. `Value` always goes through those delegates and
 * holds no copy of its own, so reads reflect the live source. The `Is…Descriptor` flags default to
 * false; each subclass overrides its one flag so callers can branch without type checks.
 * `GetValue` and `SetValue` give untyped access for generic editors.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    public abstract class AbstractGraphicalPropertyDescriptor<T> : IGraphicalPropertyDescriptor
    {
        private readonly Func<T> getFunction;

        /// <summary>
        /// When true, the property is flagged to be left out when a style is applied. It is set
        /// only through the constructor and defaults to false.
        /// </summary>
        private readonly bool ignoreDuringStyleApply;

        private readonly string name;

        private readonly Action<T> setFunction;


        protected AbstractGraphicalPropertyDescriptor(Action<T> setFunction, Func<T> getFunction, string name, bool ignoreDuringStyleApply = false)
        {
            this.name = name;
            this.setFunction = setFunction;
            this.getFunction = getFunction;
            this.ignoreDuringStyleApply = ignoreDuringStyleApply;
        }


        public Func<T> GetFunction => this.getFunction;

        public Action<T> SetFunction => this.setFunction;

        public T Value
        {
            get { return this.GetFunction(); }
            set { this.SetFunction(value); }
        }

        public bool IgnoreDuringStyleApply => this.ignoreDuringStyleApply;

        public virtual bool IsBooleanDescriptor
        {
            get { return false; }
        }

        public virtual bool IsBrushDescriptor
        {
            get { return false; }
        }

        public virtual bool IsChoiseDescriptor
        {
            get { return false; }
        }

        public virtual bool IsFontDescriptorDescriptor
        {
            get { return false; }
        }

        public virtual bool IsNumericFloatDescriptor
        {
            get { return false; }
        }

        public virtual bool IsNumericIntegerDescriptor
        {
            get { return false; }
        }

        public string Name => this.name;


        public object GetValue()
        {
            return this.Value;
        }


        /// <summary>
        /// The cast throws `InvalidCastException` for a value of the wrong type, and
        /// `NullReferenceException` when null is passed for a value-type `T`.
        /// </summary>
        public void SetValue(object value)
        {
            this.Value = (T)value;
        }
    }
}
