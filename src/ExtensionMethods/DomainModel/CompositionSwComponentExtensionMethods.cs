/*
 * Extension methods on a composition type that check whether a connector of one kind already joins
 * the given prototypes and ports. Each method filters `Connectors` to one connector interface and
 * scans it in order. It returns true at the first connector whose two ends match the arguments in
 * either orientation, and false when none does. In every condition `&&` binds tighter than `||`,
 * so each test reads as "orientation one OR orientation two".
 */
using System.Linq;

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;

namespace torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel
{
    internal static class CompositionSwComponentExtensionMethods
    {
        /// <summary>
        /// Component prototypes are compared by `SdId`, but port prototypes are compared with `==`.
        /// Example: a connector with right end (A, p1) and left end (B, p2), called with (B, p2, A,
        /// p1). In the first test, right A against B fails, but right A against prototype2 and left
        /// B against prototype1 both hold. In the second test, right p1 against port2 and left p2
        /// against port1 both hold, so the method returns true. An empty connector list returns
        /// false.
        /// </summary>
        public static bool AssemblySwConnectorAlreadyExists(this ICompositionSwComponentType compositionSwComponentType, ISwComponentPrototype swComponentPrototype1, IPortPrototype assemblyPortPrototype1, ISwComponentPrototype swComponentPrototype2, IPortPrototype assemblyPortPrototype2)
        {
            foreach (var assemblySwConnector in compositionSwComponentType.Connectors.OfType<IAssemblySwConnector>())
            {
                // A connector passes this test only when its two component ends are exactly the
                // two given prototypes, in either order.
                if (assemblySwConnector.GetRightComponentPrototype().SdId == swComponentPrototype1.SdId && 
                    assemblySwConnector.GetLeftComponentPrototype().SdId == swComponentPrototype2.SdId ||
                    assemblySwConnector.GetRightComponentPrototype().SdId == swComponentPrototype2.SdId &&
                    assemblySwConnector.GetLeftComponentPrototype().SdId == swComponentPrototype1.SdId)
                {
                    // The port pair is checked separately from the component pair, again allowing
                    // both orientations.
                    if (assemblySwConnector.GetRightPortPrototype() == assemblyPortPrototype1 &&
                        assemblySwConnector.GetLeftPortPrototype() == assemblyPortPrototype2 ||
                        assemblySwConnector.GetRightPortPrototype() == assemblyPortPrototype2 &&
                        assemblySwConnector.GetLeftPortPrototype() == assemblyPortPrototype1)
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }


        /// <summary>
        /// Matches when the given component prototype is on either end and the two ports appear in
        /// either orientation. The component check and the port check are independent, so the
        /// component may sit on either end whatever the port order.
        /// </summary>
        public static bool DelegationSwConnectorAlreadyExists(this ICompositionSwComponentType compositionSwComponentType, IPortPrototype delegationPortPrototype, ISwComponentPrototype swComponentPrototype, IPortPrototype assemblyPortPrototype)
        {
            foreach (var delegationSwConnector in compositionSwComponentType.Connectors.OfType<IDelegationSwConnector>())
            {
                if (delegationSwConnector.GetRightComponentPrototype() == swComponentPrototype || 
                    delegationSwConnector.GetLeftComponentPrototype() == swComponentPrototype)
                {
                    if (delegationSwConnector.GetRightPortPrototype() == delegationPortPrototype &&
                                delegationSwConnector.GetLeftPortPrototype() == assemblyPortPrototype ||
                                delegationSwConnector.GetLeftPortPrototype() == delegationPortPrototype &&
                                delegationSwConnector.GetRightPortPrototype() == assemblyPortPrototype)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        public static bool PassThroughSwConnectorAlreadyExists(this ICompositionSwComponentType compositionSwComponentType, IPortPrototype delegationPortPrototype1, IPortPrototype delegationPortPrototype2)
        {
            foreach (var passThroughSwConnector in compositionSwComponentType.Connectors.OfType<IPassThroughSwConnector>())
            {
                // Connectors missing either outer port reference are skipped, so they never count
                // as duplicates.
                if (passThroughSwConnector.ProvidedOuterPortRef.Value != null && passThroughSwConnector.RequiredOuterPortRef.Value != null)
                {
                    // Matches the provided and required outer ports against the two arguments in
                    // either order.
                    if (passThroughSwConnector.ProvidedOuterPortRef.Value == delegationPortPrototype1 && passThroughSwConnector.RequiredOuterPortRef.Value == delegationPortPrototype2 ||
                        passThroughSwConnector.ProvidedOuterPortRef.Value == delegationPortPrototype2 && passThroughSwConnector.RequiredOuterPortRef.Value == delegationPortPrototype1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
