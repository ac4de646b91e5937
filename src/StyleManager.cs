/*
 * Keeps one element in static state, together with a snapshot of the values of its graphical
 * property descriptors, listed in descriptor order. Set records both at once and Reset clears
 * them.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    static class StyleManager
    {
        #region Properties
        private static IStyleApplieable element;

        public static IStyleApplieable Element
        {
            get { return element; }
        }

        private static IReadOnlyList<object> graphicalProperties;
        public static IReadOnlyList<object> GraphicalProperties
        {
            get { return graphicalProperties; }
        }

        #endregion

        #region Public Method
        /// <summary>
        /// After this call both Element and GraphicalProperties return null.
        /// </summary>
        public static void Reset()
        {
            element = null;
            graphicalProperties = null;
        }

        public static void Set(IStyleApplieable styleApplieableElement)
        {
            // Values are collected before either field is assigned, so if a GetValue call throws,
            // the previous element and values stay in place.
            var propertyValues = new List<object>();
            foreach (IGraphicalPropertyDescriptor descriptor in styleApplieableElement.GraphicalPropertyDescriptors)
            {
                propertyValues.Add(descriptor.GetValue());
            }
            element = styleApplieableElement;
            graphicalProperties = propertyValues.AsReadOnly();
        }
        #endregion

    }
}
