/*
 * Extension methods that read a software component prototype's description and short name. Each
 * returns the property's Value when it is not null and an empty string otherwise, so neither
 * method returns null.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;

namespace torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel
{
    internal static class SwComponentPrototypeExtensionMethods
    {
        public static string GetSwComponentPrototypeDescription(this ISwComponentPrototype swComponentPrototype)
        {
            if (swComponentPrototype.SdDescription.Value != null)
            {
                return swComponentPrototype.SdDescription.Value;
            }
            return string.Empty;
        }

        public static string GetSwComponentPrototypeShortName(this ISwComponentPrototype swComponentPrototype)
        {
            if (swComponentPrototype.ShortName.Value != null)
            {
                return swComponentPrototype.ShortName.Value;
            }
            return string.Empty;
        }
    }
}
