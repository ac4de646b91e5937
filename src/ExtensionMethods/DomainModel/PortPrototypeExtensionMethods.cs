/*
 * Extension methods that read display values and checks from a port prototype. Interface-based
 * getters resolve the interface through GetInterface and fall back to an empty string when none is
 * found. The reference-based methods test for provided, required and provided-required ports in
 * that order and use the first match. The prototype name and description getters turn a null value
 * into an empty string.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel
{
    internal static class PortPrototypeExtensionMethods
    {
        public static string GetInterfaceDescription(this IPortPrototype portPrototype)
        {
            IPortInterface iface = portPrototype.GetInterface();
            if (iface != null)
            {
                // Unlike the prototype getters, this returns a null description on a found
                // interface unchanged.
                return iface.SdDescription.Value;
            }
            return string.Empty;
        }

        public static string GetInterfaceServiceKind(this IPortPrototype portPrototype)
        {
            IPortInterface iface = portPrototype.GetInterface();
            if (iface != null)
            {
                return iface.ServiceKind.Value.ToString();
            }
            return string.Empty;
        }

        public static string GetInterfaceShortName(this IPortPrototype portPrototype)
        {
            IPortInterface iface = portPrototype.GetInterface();
            if (iface != null)
            {
                return iface.ShortName.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the original AUTOSAR path recorded on the port's interface reference; a port of
        /// none of the three kinds gives an empty string.
        /// </summary>
        public static string GetOriginalAutosarPath(this IPortPrototype portPrototype)
        {
            IPPortPrototype iPPortPrototype = portPrototype as IPPortPrototype;
            if (iPPortPrototype != null)
            {
                return iPPortPrototype.ProvidedInterfaceTref.AUTOSARReference.OriginalAUTOSARPath;
            }
            IRPortPrototype iRPortPrototype = portPrototype as IRPortPrototype;
            if (iRPortPrototype != null)
            {
                return iRPortPrototype.RequiredInterfaceTref.AUTOSARReference.OriginalAUTOSARPath;
            }
            IPRPortPrototype iPRPortPrototype = portPrototype as IPRPortPrototype;
            if (iPRPortPrototype != null)
            {
                return iPRPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.OriginalAUTOSARPath;
            }
            return string.Empty;
        }

        public static string GetPortPrototypeDescription(this IPortPrototype portPrototype)
        {
            if (portPrototype.SdDescription.Value != null)
            {
                return portPrototype.SdDescription.Value;
            }
            return string.Empty;
        }

        public static string GetPortPrototypeShortName(this IPortPrototype portPrototype)
        {
            if (portPrototype.ShortName.Value != null)
            {
                return portPrototype.ShortName.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// True when the interface reference's access error is NONE or NAMESPACE_NOT_ALLOWED, so a
        /// reference outside an allowed namespace still counts as resolvable. Any other error, or a
        /// port of none of the three kinds, gives false.
        /// </summary>
        public static bool IsPortInterfaceResolveable(this IPortPrototype portPrototype)
        {
            IPPortPrototype iPPortPrototype = portPrototype as IPPortPrototype;
            if (iPPortPrototype != null)
            {
                return iPPortPrototype.ProvidedInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.NAMESPACE_NOT_ALLOWED || iPPortPrototype.ProvidedInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.NONE;
            }
            IRPortPrototype iRPortPrototype = portPrototype as IRPortPrototype;
            if (iRPortPrototype != null)
            {
                return iRPortPrototype.RequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.NAMESPACE_NOT_ALLOWED || iRPortPrototype.RequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.NONE;
            }
            IPRPortPrototype iPRPortPrototype = portPrototype as IPRPortPrototype;
            if (iPRPortPrototype != null)
            {
                return iPRPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.NAMESPACE_NOT_ALLOWED || iPRPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.NONE;
            }
            return false;
        }

        public static bool IsServiceInterface(this IPortPrototype portPrototype)
        {
            // A port whose interface cannot be found is not treated as a service port.
            IPortInterface portInterface = portPrototype.GetInterface();
            if (portInterface == null)
            {
                return false;
            }
            // A null IsService value makes the comparison null == true, which is false, so an
            // unset flag counts as not a service; otherwise the calculated value decides.
            return portInterface.IsService.Value?.CalculatedValue() == true;
        }
    }
}
