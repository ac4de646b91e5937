// Stand-in for the SystemDesk host framework (torneTec.SystemDesk.Core.Special), not the real one.
namespace torneTec.SystemDesk.Core.Special
{
    /// <summary>What the host tells about itself; the host registers it with the ServiceProvider.</summary>
    public interface IEnvironmentManager
    {
        string ShortTechnicalVersion { get; }

        string BuildVersionString { get; }
    }

    /// <summary>The host's environment: the version of the SystemDesk that writes the diagrams.</summary>
    public class EnvironmentManager : IEnvironmentManager
    {
        public string ShortTechnicalVersion => "7.1";

        public string BuildVersionString => ShortTechnicalVersion + ".0";
    }
}
