/*
 * Float graphical property that carries a decimal minimum and maximum, marked through
 * `IsNumericFloatDescriptor`.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    internal class NumericFloatDescriptor : AbstractGraphicalPropertyDescriptor<float>
    {
        /// <summary>
        /// The bounds are stored and exposed only; `Value`'s setter does not clamp against them.
        /// </summary>
        private readonly decimal maxValue;

        private readonly decimal minValue;


        public NumericFloatDescriptor(Action<float> setFunction, Func<float> getFunction, string name, decimal minValue, decimal maxValue)
            : base(setFunction, getFunction, name)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        public override bool IsNumericFloatDescriptor
        {
            get { return true; }
        }

        public decimal MaxValue => this.maxValue;

        public decimal MinValue => this.minValue;
    }
}
