/*
 * Preview key handlers let Delete reach OnDelete even when a text box handles the key. While
 * Control or Windows is held, they also record the keyboard device and mark clipboard link
 * handling as keyboard-driven until any key is released. A default style change reloads the
 * diagram and reapplies node, link and template styles.
 */
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    internal partial class ComponentDiagram
    {
        #region ComponentEventHandler
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Can't use OnDelete in OnKeyDown as textbox are handled and eventhandlers are not called.
            if (e.Key == Key.Delete)
            {
                OnDelete();
            }
            // Other keys leave any earlier device and flag in place.
            if (IsModificationKeyDown(e.KeyboardDevice))
            {
                _keyboardDevice = e.KeyboardDevice;
                ClipBoardLinkHandler.IsKeyboardEvent = true;
            }
        }

        private void OnPreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key release clears both, even while a modifier stays held.
            _keyboardDevice = null;
            ClipBoardLinkHandler.IsKeyboardEvent = false;
        }

        /// <summary>
        /// This method handles the IDiagramStyle.DefaultDiagramStyleChanged event.
        /// </summary>
        protected virtual void OnDefaultDiagramStyleChanged()
        {
            // The reload is skipped when Diagram is null, but styles are still reapplied.
            Diagram?.ReloadDiagram(ViewModel);
            ReInitializeDiagram();
        }

        private void ReInitializeDiagram()
        {
            var configurator = new DiagramStyleConfigurator();

            configurator.SetupStyleNodes(this);
            configurator.SetupStyleLinks(this);
            configurator.SetupTemplates(this);
        }

        private static bool IsModifierKeyDown(ModifierKeys keys)
        {
            // Shift and Alt are ignored; Control or Windows alone gives true.
            return (keys & (ModifierKeys.Control | ModifierKeys.Windows)) != 0;
        }

        private bool IsModificationKeyDown(KeyboardDevice device)
        {
            return device is not null && IsModifierKeyDown(device.Modifiers);
        }
        #endregion
    }
}
