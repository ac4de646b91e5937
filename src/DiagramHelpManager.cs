/*
 * Opens the help page for a diagram-related screen. Each HelpContextIdentifier is mapped to a
 * fixed triple of numbers, which is passed to HelpManager.CreateHelpContext. The returned context
 * is shown if it is not null. Every case repeats the same create, null-check and show steps. An
 * identifier without a case does nothing.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager
{
  internal static class DiagramHelpManager
  {
    /// <summary>
    /// Returns without showing anything, and without raising an error, when the identifier has no
    /// case or when HelpManager returns no context.
    /// </summary>
    public static void CallHelpContextPage(
      HelpContextIdentifier helpContextIdentifier)
    {
      switch (helpContextIdentifier)
      {
        case HelpContextIdentifier.ApperiancesDialog:
          // The three numbers are passed to HelpManager.CreateHelpContext exactly as written; only
          // that method gives them meaning. Changing any one of them changes which page opens.
          IHelpContext appearancesDialogHelp = HelpManager.CreateHelpContext(94, 200, 3);
          // A null context ends the switch quietly, so a missing help page never reaches the user
          // as an exception.
          if (appearancesDialogHelp == null)
            break;
          appearancesDialogHelp.Show();
          break;
        case HelpContextIdentifier.ComponentDiagram:
          // ComponentDiagram and CompositionDiagram differ only in the second value (400 versus
          // 300). FindDiagrams, further down, uses 200 with the same trailing 0.
          IHelpContext componentDiagramHelp = HelpManager.CreateHelpContext(94, 400, 0);
          if (componentDiagramHelp == null)
            break;
          componentDiagramHelp.Show();
          break;
        case HelpContextIdentifier.CompositionDiagram:
          IHelpContext compositionDiagramHelp = HelpManager.CreateHelpContext(94, 300, 0);
          if (compositionDiagramHelp == null)
            break;
          compositionDiagramHelp.Show();
          break;
        case HelpContextIdentifier.DiagramNote:
          // The four cases DiagramNote, DiagramText, FreeTextNote and Boundary all share 101 and
          // 420. They differ only in the last value, which runs from 183 down to 180.
          IHelpContext diagramNoteHelp = HelpManager.CreateHelpContext(101, 420, 183);
          if (diagramNoteHelp == null)
            break;
          diagramNoteHelp.Show();
          break;
        case HelpContextIdentifier.DiagramText:
          IHelpContext diagramTextHelp = HelpManager.CreateHelpContext(101, 420, 182);
          if (diagramTextHelp == null)
            break;
          diagramTextHelp.Show();
          break;
        case HelpContextIdentifier.FreeTextNote:
          IHelpContext freeTextNoteHelp = HelpManager.CreateHelpContext(101, 420, 181);
          if (freeTextNoteHelp == null)
            break;
          freeTextNoteHelp.Show();
          break;
        case HelpContextIdentifier.Boundary:
          IHelpContext boundaryHelp = HelpManager.CreateHelpContext(101, 420, 180);
          if (boundaryHelp == null)
            break;
          boundaryHelp.Show();
          break;
        case HelpContextIdentifier.Overview:
          // Most dialog cases share 94 and 200 and are told apart by the last value alone. For
          // example, Overview uses 5, Toolbox uses 1 and ApperiancesDialog uses 3. Two cases that
          // end up with the same triple would open the same page.
          IHelpContext overviewHelp = HelpManager.CreateHelpContext(94, 200, 5);
          if (overviewHelp == null)
            break;
          overviewHelp.Show();
          break;
        case HelpContextIdentifier.Toolbox:
          IHelpContext toolboxHelp = HelpManager.CreateHelpContext(94, 200, 1);
          if (toolboxHelp == null)
            break;
          toolboxHelp.Show();
          break;
        case HelpContextIdentifier.FindDiagrams:
          IHelpContext findDiagramsHelp = HelpManager.CreateHelpContext(94, 200, 0);
          if (findDiagramsHelp == null)
            break;
          findDiagramsHelp.Show();
          break;
        case HelpContextIdentifier.ZOrderModificationDialog:
          // ZOrderModificationDialog through ShowHideDialog use consecutive last values from 10 to
          // 18. A new dialog needs its own case added here; otherwise asking for its help does
          // nothing.
          IHelpContext zOrderModificationDialogHelp = HelpManager.CreateHelpContext(94, 200, 10);
          if (zOrderModificationDialogHelp == null)
            break;
          zOrderModificationDialogHelp.Show();
          break;
        case HelpContextIdentifier.SelectByTypeDialog:
          IHelpContext selectByTypeDialogHelp = HelpManager.CreateHelpContext(94, 200, 11);
          if (selectByTypeDialogHelp == null)
            break;
          selectByTypeDialogHelp.Show();
          break;
        case HelpContextIdentifier.PortPrototypeHidingToolDialog:
          IHelpContext portPrototypeHidingToolDialogHelp = HelpManager.CreateHelpContext(94, 200, 12);
          if (portPrototypeHidingToolDialogHelp == null)
            break;
          portPrototypeHidingToolDialogHelp.Show();
          break;
        case HelpContextIdentifier.SwConnectorHideToolDialog:
          IHelpContext swConnectorHideToolDialogHelp = HelpManager.CreateHelpContext(94, 200, 13);
          if (swConnectorHideToolDialogHelp == null)
            break;
          swConnectorHideToolDialogHelp.Show();
          break;
        case HelpContextIdentifier.ConnectPortPrototypesDialog:
          IHelpContext connectPortPrototypesDialogHelp = HelpManager.CreateHelpContext(94, 200, 14);
          if (connectPortPrototypesDialogHelp == null)
            break;
          connectPortPrototypesDialogHelp.Show();
          break;
        case HelpContextIdentifier.Preferences:
          IHelpContext preferencesHelp = HelpManager.CreateHelpContext(94, 200, 15);
          if (preferencesHelp == null)
            break;
          preferencesHelp.Show();
          break;
        case HelpContextIdentifier.MultiplePortPrototypesDialog:
          IHelpContext multiplePortPrototypesDialogHelp = HelpManager.CreateHelpContext(94, 200, 16);
          if (multiplePortPrototypesDialogHelp == null)
            break;
          multiplePortPrototypesDialogHelp.Show();
          break;
        case HelpContextIdentifier.SetLineStyleDialog:
          IHelpContext setLineStyleDialogHelp = HelpManager.CreateHelpContext(94, 200, 17);
          if (setLineStyleDialogHelp == null)
            break;
          setLineStyleDialogHelp.Show();
          break;
        case HelpContextIdentifier.ShowHideDialog:
          IHelpContext showHideDialogHelp = HelpManager.CreateHelpContext(94, 200, 18);
          if (showHideDialogHelp == null)
            break;
          showHideDialogHelp.Show();
          break;
      }
    }
  }
}
