/*
 * Decides whether an operation on a diagram may go ahead, based on the diagram kind and on the
 * licence checks made through LMCouple.CheckLicense. Each check is run again on every call; no
 * result is stored.
 */
using System.Runtime.CompilerServices;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    internal static class LicenceManager
    {
        public static bool UserOwnsSdModLicence()
        {
            return LMCouple.CheckLicense(LicenseType.SdMod, false);
        }
        
        public static bool UserOwnsSdGenLicence()
        {
            return LMCouple.CheckLicense(LicenseType.SdGen, false);
        }

        /// <summary>
        /// Component and composition diagrams need the SdMod licence. Service connection diagrams
        /// accept either SdMod or SdGen, and SdGen is checked only when SdMod fails. Every other
        /// kind is refused.
        /// </summary>
        public static bool AllowOperation(DiagramKind diagramKind)
        {
            switch (diagramKind)
            {
                case DiagramKind.ComponentDiagram:
                    {
                        return UserOwnsSdModLicence();
                    }
                    
                case DiagramKind.CompositionDiagram:
                    {
                        return UserOwnsSdModLicence();
                    }
                    
                case DiagramKind.ServiceConnectionDiagram:
                    {
                        return UserOwnsSdModLicence() || UserOwnsSdGenLicence();
                    }

                default:
                    return false;
            }
        }
    }
}
