/*
 * Integer graphical property with a minimum and maximum. The bounds are given either as fixed
 * numbers or as functions evaluated on each read, so they can follow other state. It is the only
 * descriptor shown that forwards `ignoreDuringStyleApply`.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    internal class NumericIntegerDescriptor : AbstractGraphicalPropertyDescriptor<int>
    {
        private readonly int maxValue;

        private readonly int minValue;

        private readonly Func<int> minValueFunction;

        private readonly Func<int> maxValueFunction;


        public NumericIntegerDescriptor(Action<int> setFunction, Func<int> getFunction, string name, int minValue, int maxValue, bool ignoreDuringStyleApply = false)
            : base(setFunction, getFunction, name, ignoreDuringStyleApply)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        /// <summary>
        /// With this constructor the fixed bound fields stay 0.
        /// </summary>
        public NumericIntegerDescriptor(Action<int> setFunction, Func<int> getFunction, string name, Func<int> minValueFunction, Func<int> maxValueFunction, bool ignoreDuringStyleApply = false)
            : base(setFunction, getFunction, name, ignoreDuringStyleApply)
        {
            this.minValueFunction = minValueFunction;
            this.maxValueFunction = maxValueFunction;
        }

        public override bool IsNumericIntegerDescriptor
        {
            get { return true; }
        }

        /// <summary>
        /// A non-null function wins; otherwise the fixed field is returned. If the function
        /// constructor was given a null function, that bound falls back to 0.
        /// </summary>
        public int MaxValue => this.maxValueFunction == null ? this.maxValue : this.maxValueFunction();

        public int MinValue => this.minValueFunction == null ? this.minValue : this.minValueFunction();
    }
}
