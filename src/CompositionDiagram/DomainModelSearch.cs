/*
 * Looks up a port prototype or a component prototype inside a composition by one of three keys.
 * The keys are an SdId string parsed as a GUID, a UUID string compared without regard to case, or
 * a short name compared without regard to case. Each single-key lookup scans the composition's
 * Ports or Components in order and returns the first match, or null if nothing matches. The
 * combined lookups try SdId, then UUID, then short name, and return the first non-null result.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal static class DomainModelSearch
    {
        #region DelegationPortPrototype
        /// <summary>
        /// Returns null without scanning when sdId is null, empty or not a valid GUID, because
        /// Guid.TryParse fails on all of these.
        /// </summary>
        public static IPortPrototype SearchDelegationPortPrototypeBySdId(this ICompositionSwComponentType compositionSwComponentType, string sdId)
        {
            if (Guid.TryParse(sdId, out Guid id))
            {
                foreach (IPortPrototype port in compositionSwComponentType.Ports)
                {
                    if (port.SdId.Equals(id))
                    {
                        return port;
                    }
                }
            }

            return null;
        }

        public static IPortPrototype SearchDelegationPortPrototypeByUuid(ICompositionSwComponentType compositionSwComponentType, string identifier)
        {
            foreach (IPortPrototype port in compositionSwComponentType.Ports)
            {
                // The static string.Equals accepts null on either side, so a null identifier
                // matches only a port whose Uuid.Value is also null.
                if (string.Equals(port.Uuid.Value, identifier, StringComparison.InvariantCultureIgnoreCase))
                {
                    return port;
                }
            }

            return null;
        }

        public static IPortPrototype SearchDelegationPortPrototypeBySdIdOrUuidOrShortName(ICompositionSwComponentType compositionSwComponentType, string sdid, string uuid, string shortname)
        {
            // The first key that finds a port wins, even if a later key would name a different
            // port. For example, if sdid is "abc", TryParse fails and the result is null, so the
            // UUID is tried next and the short name only after that.
            var portPrototype = SearchDelegationPortPrototypeBySdId(compositionSwComponentType, sdid) ??
                                SearchDelegationPortPrototypeByUuid(compositionSwComponentType, uuid) ??
                                SearchDelegationPortPrototypeByShortName(compositionSwComponentType, shortname);
            return portPrototype;
        }

        public static IPortPrototype SearchDelegationPortPrototypeByShortName(ICompositionSwComponentType compositionSwComponentType, string identifier)
        {
            foreach (IPortPrototype port in compositionSwComponentType.Ports)
            {
                // The null check comes first because calling Equals on a null short name would
                // throw. Ports without a short name are skipped, and a null identifier never
                // matches.
                if (port.ShortName.Value != null && port.ShortName.Value.Equals(identifier, StringComparison.InvariantCultureIgnoreCase))
                {
                    return port;
                }
            }

            return null;
        }
        #endregion

        #region AssemblySwComponentPrototype
        /// <summary>
        /// Same as the port lookup by SdId, but it scans the composition's Components instead of
        /// its Ports.
        /// </summary>
        public static ISwComponentPrototype SearchSwComponentPrototypeBySdId(this ICompositionSwComponentType compositionSwComponentType, string sdId)
        {
            if (Guid.TryParse(sdId, out Guid id))
            {
                foreach (ISwComponentPrototype component in compositionSwComponentType.Components)
                {
                    if (component.SdId.Equals(id))
                    {
                        return component;
                    }
                }
            }

            return null;
        }

        public static ISwComponentPrototype SearchSwComponentPrototypeByUuid(ICompositionSwComponentType compositionSwComponentType, string identifier)
        {
            foreach (ISwComponentPrototype component in compositionSwComponentType.Components)
            {
                // As with ports, a null identifier matches only a component whose Uuid.Value is
                // null.
                if (string.Equals(component.Uuid.Value, identifier, StringComparison.InvariantCultureIgnoreCase))
                {
                    return component;
                }
            }

            return null;
        }

        public static ISwComponentPrototype SearchSwComponentPrototypeBySdIdOrUuidOrShortName(
            ICompositionSwComponentType compositionSwComponentType, string sdid, string uuid, string shortname)
        {
            // Uses the same precedence as the port lookup: SdId, then UUID, then short name.
            var componentProtoype = SearchSwComponentPrototypeBySdId(compositionSwComponentType, sdid) ??
                   SearchSwComponentPrototypeByUuid(compositionSwComponentType, uuid) ??
                   SearchSwComponentPrototypeByShortName(compositionSwComponentType, shortname);
            return componentProtoype;
        }


        public static ISwComponentPrototype SearchSwComponentPrototypeByShortName(ICompositionSwComponentType compositionSwComponentType, string identifier)
        {
            foreach (ISwComponentPrototype component in compositionSwComponentType.Components)
            {
                // Components with a null short name are skipped, so Equals is never called on
                // null.
                if (component.ShortName.Value != null && component.ShortName.Value.Equals(identifier, StringComparison.InvariantCultureIgnoreCase))
                {
                    return component;
                }
            }

            return null;
        }
        #endregion
    }
}
