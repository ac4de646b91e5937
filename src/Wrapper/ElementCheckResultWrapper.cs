using System;
using System.Linq;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using DC = torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class shall be used internally to convert the entity ElementCheckResult to diagram DiagramCheckResult
    /// </summary>
    public class ElementCheckResultWrapper
    {
        private ElementCheckResult elementCheckResult;

        /// <summary>
        /// Private, so instances only come from the implicit conversions below.
        /// </summary>
        private ElementCheckResultWrapper() { }

        /// <summary>
        /// This creates an ElementCheckResultWrapper from the entity ElementCheckResult  
        /// </summary>
        public static implicit operator ElementCheckResultWrapper(ElementCheckResult result)
        {
            ElementCheckResultWrapper wrapper = new ElementCheckResultWrapper();
            wrapper.elementCheckResult = result;
            return wrapper;
        }

        /// <summary>
        /// This creates an ElementCheckResultWrapper from the diagram DiagramCheckResult
        /// </summary>
        public static implicit operator ElementCheckResultWrapper(DC.DiagramCheckResult result)
        {
            // A passing diagram result maps to ElementCheckResult.Empty, dropping any message it
            // carries. A failing one keeps its message and exception through delegates that read
            // the diagram result.
            if (!result)
            {
                ElementCheckResultWrapper wrapper = new ElementCheckResultWrapper();
                wrapper.elementCheckResult = new ElementCheckResult(() => { return result.Message; }, () => { return result.Exception; });
                return wrapper;
            }
            else
            {
                return new ElementCheckResultWrapper() { elementCheckResult = ElementCheckResult.Empty };
            }
        }

        /// <summary>
        ///  This converts the ElementCheckResultWrapper to entity ElementCheckResult
        /// </summary>
        public static implicit operator ElementCheckResult(ElementCheckResultWrapper wrapper)
        {
            // Only a failing result is rebuilt; a passing one always becomes
            // ElementCheckResult.Empty. A null wrapper throws NullReferenceException here.
            if (!wrapper.elementCheckResult)
            {
                return new ElementCheckResult(() => { return wrapper.elementCheckResult.Message; }, () => { return wrapper.elementCheckResult.Exception; });
            }
            else
            {
                return ElementCheckResult.Empty;
            }
        }

        /// <summary>
        /// This converts the ElementCheckResultWrapper to diagram DiagramCheckResult
        /// </summary>
        public static implicit operator DC.DiagramCheckResult(ElementCheckResultWrapper wrapper)
        {
            // Message and Exception are passed on whether the check passed or failed. The diagram
            // result is built from these two values alone.
            return new DC.DiagramCheckResult(wrapper.elementCheckResult.Message, wrapper.elementCheckResult.Exception);
        }

    }
}
