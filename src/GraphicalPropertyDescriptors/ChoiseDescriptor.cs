/*
 * Integer-valued graphical property for a choice among enum members. It carries an `Enum` value
 * that identifies the choices and a list of values to exclude from them.
 */
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    internal class ChoiseDescriptor : AbstractGraphicalPropertyDescriptor<int>
    {
        /// <summary>
        /// Holds an enum value, not a `System.Type`.
        /// </summary>
        private readonly Enum enumType;

        private readonly List<object> excludeList;


        public ChoiseDescriptor(Action<int> setFunction, Func<int> getFunction, Enum enumType, string name)
            : base(setFunction, getFunction, name)
        {
            this.enumType = enumType;
            // Without an explicit list, an empty one is created, so `ExcludeList` is never null on
            // this path.
            this.excludeList = new List<object>();
        }


        public ChoiseDescriptor(Action<int> setFunction, Func<int> getFunction, Enum enumType, string name, List<object> excludeList)
            : base(setFunction, getFunction, name)
        {
            this.enumType = enumType;
            // The caller's list is stored as given, not copied. Later changes to it by the caller
            // show through `ExcludeList`, and a null argument stays null.
            this.excludeList = excludeList;
        }


        public Enum EnumType => this.enumType;

        public List<object> ExcludeList => this.excludeList;

        public override bool IsChoiseDescriptor
        {
            get { return true; }
        }
    }
}
