namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs;

using System;
using System.Windows;
using System.Windows.Interop;

using torneTec.SystemDesk.Core;

/// <summary>
/// This class contains helper methods for the window interaction.
/// </summary>
internal static class WindowHelper
{
    #region Constants

    /// <summary>
    /// Win32 GWL_STYLE index, plus the WS_MAXIMIZEBOX and WS_MINIMIZEBOX style bits.
    /// </summary>
    private const int GwlStyle = -16;
    private const int WsMaximizebox = 0x00010000;
    private const int WsMinimizebox = 0x00020000;

    #endregion

    /// <summary>
    /// Hides the maximize button of the specified window.
    /// </summary>
    /// <param name="w">The window.</param>
    public static void HideMaxButton(Window w)
    {
        // The handle is zero until the window's source exists, so call this from Loaded or later.
        IntPtr hwnd = new WindowInteropHelper(w).Handle;
        // Reads the current style, clears only the maximize bit and writes it back. ToInt32 keeps
        // the low 32 bits holding the style flags.
        PInvokeHelper.SetWindowLong(hwnd, GwlStyle, PInvokeHelper.GetWindowLongPtr(hwnd, GwlStyle).ToInt32() & ~WsMaximizebox);
    }

    /// <summary>
    /// Hides the minimize button of the specified window.
    /// </summary>
    /// <param name="w">The window.</param>
    public static void HideMinButton(Window w)
    {
        IntPtr hwnd = new WindowInteropHelper(w).Handle;
        PInvokeHelper.SetWindowLong(hwnd, GwlStyle, PInvokeHelper.GetWindowLongPtr(hwnd, GwlStyle).ToInt32() & ~WsMinimizebox);
    }
}
