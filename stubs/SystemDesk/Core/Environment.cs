// Stand-in for the SystemDesk host framework (torneTec.SystemDesk.Core.Special), not the real one.
namespace torneTec.SystemDesk.Core.Special
{
    /// <summary>What the host tells about itself; the host registers it with the ServiceProvider.</summary>
    public interface IEnvironmentManager
    {
        string ShortTechnicalVersion { get; }

        string BuildVersionString { get; }
    }
}
