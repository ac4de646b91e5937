// Stand-in for the SystemDesk licence server coupling (LMCouple), not the real one: it refuses every licence.
namespace torneTec.SystemDesk.Components
{
    public enum LicenseType { SdMod, SdGen }

    public static class LMCouple
    {
        /// <summary>Asks the licence server for a licence. No licence server is here, so no licence is granted.</summary>
        public static bool CheckLicense(LicenseType licenseType, bool showDialog) => false;
    }
}
