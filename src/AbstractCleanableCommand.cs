/*
 * Base for commands that subclasses make release their instances through CleanUpInstances, with a
 * pause flag that starts false.
 */
using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    internal abstract class AbstractCleanableCommand : AbstractCommand
    {
        /// <summary>
        /// Never assigned here; subclasses set it.
        /// </summary>
        protected bool                        canExecute;

        public bool PauseCommand { get; set; }

        public abstract void CleanUpInstances();

        protected AbstractCleanableCommand()
        {
            // default is false
            PauseCommand = false;
        }
    }
}
