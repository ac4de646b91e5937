using System.Runtime.CompilerServices;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    internal static class UserTransactionManagerExtensions
    {
        /// <summary>Generates a name for a SystemDesk transaction based on the caller and the DiagramManager component</summary>
        public static string GenerateTransactionName([CallerMemberName] string name = "")
        {
            // A caller named DeleteShape gets "DeleteShape(DiagramManager)"; with no caller name
            // it is just "(DiagramManager)".
            return name + "(DiagramManager)";
        }
    }
}
