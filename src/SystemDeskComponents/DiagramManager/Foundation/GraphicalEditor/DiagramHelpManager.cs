using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager
{
  internal static class DiagramHelpManager
  {
    public static void CallHelpContextPage(
      HelpContextIdentifier helpContextIdentifier)
    {
      switch (helpContextIdentifier)
      {
        case HelpContextIdentifier.ApperiancesDialog:
          IHelpContext helpContext1 = HelpManager.CreateHelpContext(94, 200, 3);
          if (helpContext1 == null)
            break;
          helpContext1.Show();
          break;
        case HelpContextIdentifier.ComponentDiagram:
          IHelpContext helpContext2 = HelpManager.CreateHelpContext(94, 400, 0);
          if (helpContext2 == null)
            break;
          helpContext2.Show();
          break;
        case HelpContextIdentifier.CompositionDiagram:
          IHelpContext helpContext3 = HelpManager.CreateHelpContext(94, 300, 0);
          if (helpContext3 == null)
            break;
          helpContext3.Show();
          break;
        case HelpContextIdentifier.DiagramNote:
          IHelpContext helpContext4 = HelpManager.CreateHelpContext(101, 420, 183);
          if (helpContext4 == null)
            break;
          helpContext4.Show();
          break;
        case HelpContextIdentifier.DiagramText:
          IHelpContext helpContext5 = HelpManager.CreateHelpContext(101, 420, 182);
          if (helpContext5 == null)
            break;
          helpContext5.Show();
          break;
        case HelpContextIdentifier.FreeTextNote:
          IHelpContext helpContext6 = HelpManager.CreateHelpContext(101, 420, 181);
          if (helpContext6 == null)
            break;
          helpContext6.Show();
          break;
        case HelpContextIdentifier.Boundary:
          IHelpContext helpContext7 = HelpManager.CreateHelpContext(101, 420, 180);
          if (helpContext7 == null)
            break;
          helpContext7.Show();
          break;
        case HelpContextIdentifier.Overview:
          IHelpContext helpContext8 = HelpManager.CreateHelpContext(94, 200, 5);
          if (helpContext8 == null)
            break;
          helpContext8.Show();
          break;
        case HelpContextIdentifier.Toolbox:
          IHelpContext helpContext9 = HelpManager.CreateHelpContext(94, 200, 1);
          if (helpContext9 == null)
            break;
          helpContext9.Show();
          break;
        case HelpContextIdentifier.FindDiagrams:
          IHelpContext helpContext10 = HelpManager.CreateHelpContext(94, 200, 0);
          if (helpContext10 == null)
            break;
          helpContext10.Show();
          break;
        case HelpContextIdentifier.ZOrderModificationDialog:
          IHelpContext helpContext11 = HelpManager.CreateHelpContext(94, 200, 10);
          if (helpContext11 == null)
            break;
          helpContext11.Show();
          break;
        case HelpContextIdentifier.SelectByTypeDialog:
          IHelpContext helpContext12 = HelpManager.CreateHelpContext(94, 200, 11);
          if (helpContext12 == null)
            break;
          helpContext12.Show();
          break;
        case HelpContextIdentifier.PortPrototypeHidingToolDialog:
          IHelpContext helpContext13 = HelpManager.CreateHelpContext(94, 200, 12);
          if (helpContext13 == null)
            break;
          helpContext13.Show();
          break;
        case HelpContextIdentifier.SwConnectorHideToolDialog:
          IHelpContext helpContext14 = HelpManager.CreateHelpContext(94, 200, 13);
          if (helpContext14 == null)
            break;
          helpContext14.Show();
          break;
        case HelpContextIdentifier.ConnectPortPrototypesDialog:
          IHelpContext helpContext15 = HelpManager.CreateHelpContext(94, 200, 14);
          if (helpContext15 == null)
            break;
          helpContext15.Show();
          break;
        case HelpContextIdentifier.Preferences:
          IHelpContext helpContext16 = HelpManager.CreateHelpContext(94, 200, 15);
          if (helpContext16 == null)
            break;
          helpContext16.Show();
          break;
        case HelpContextIdentifier.MultiplePortPrototypesDialog:
          IHelpContext helpContext17 = HelpManager.CreateHelpContext(94, 200, 16);
          if (helpContext17 == null)
            break;
          helpContext17.Show();
          break;
        case HelpContextIdentifier.SetLineStyleDialog:
          IHelpContext helpContext18 = HelpManager.CreateHelpContext(94, 200, 17);
          if (helpContext18 == null)
            break;
          helpContext18.Show();
          break;
        case HelpContextIdentifier.ShowHideDialog:
          IHelpContext helpContext19 = HelpManager.CreateHelpContext(94, 200, 18);
          if (helpContext19 == null)
            break;
          helpContext19.Show();
          break;
      }
    }
  }
}
