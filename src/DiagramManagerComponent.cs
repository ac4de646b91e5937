/*
 * Connects the diagram manager part to the project lifecycle and to undo/redo. The part is created
 * in CreateAndPublishParts and set up in PrepareToStart. After that, project events are forwarded
 * to it: opening or creating a project creates the overview, closing one closes the overview and
 * resets styles and the clipboard, and saving first saves the open diagrams. Every Allow method
 * returns null. For undo and redo, the Started method prepares each live diagram window, and the
 * Finished method reloads those windows and returns a wait handle for each reload.
 */
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace torneTec.SystemDesk.Components.DiagramManager
{
  public class DiagramManagerComponent : 
    ComponentBase,
    IProjectCloseAdmin,
    IProjectSaveAdmin,
    IProjectCreationAdmin,
    IProjectOpenAdmin,
    IWaitableUndoRedo
  {
    /// <summary>
    /// Assigned only in CreateAndPublishParts; the other members use it without a null check, so
    /// they depend on that method having run first.
    /// </summary>
    private DiagramManagerPart diagramManagerPart;

    public RawMessage ProjectAllowClosing(string path)
    {
      return (RawMessage) null;
    }

    public void ProjectClosed(string path)
    {
      // ProjectClosing runs the same three steps. Clearing the static clipboard means anything
      // copied in one project is gone after it closes.
      this.diagramManagerPart.CloseOverview();
      StyleManager.Reset();
      DiagramManagerClipboardStore.Clear();
    }

    public void ProjectClosing(string path)
    {
      this.diagramManagerPart.CloseOverview();
      StyleManager.Reset();
      DiagramManagerClipboardStore.Clear();
    }

    public void ProjectCreating(string path)
    {
      this.diagramManagerPart.CreateOverview();
    }

    public void ProjectCreated(string path)
    {
    }

    public RawMessage ProjectAllowCreating(string path)
    {
      return (RawMessage) null;
    }

    public void ProjectOpening(string path)
    {
      this.diagramManagerPart.CreateOverview();
    }

    public RawMessage ProjectAllowOpening(string path)
    {
      return (RawMessage) null;
    }

    public void ProjectOpened(string path)
    {
    }

    public RawMessage ProjectAllowSaving(string path)
    {
      return (RawMessage) null;
    }

    public void ProjectSaved(string path, bool success)
    {
    }

    public void ProjectSaving(string path)
    {
      this.diagramManagerPart.SaveOpenDiagrams();
    }

    public void UndoStarted()
    {
      // Loops over a ToList copy of MdiWindows, so the loop does not depend on the live collection
      // staying unchanged.
      foreach (IWindow window in BarKeeperComponentAccess.BarKeeper.MdiWindows.ToList())
      {
        // Only windows whose diagram has an owner chain two levels deep and is not deleted are
        // prepared. All other windows are left for UndoFinished to handle.
        if (window.Content is IDiagram content && content.GraphicalDiagram?.Owner?.Owner != null && !content.GraphicalDiagram.IsDeleted)
        {
          content.CloseEditorInstances();
          // On undo, the diagram is saved after its editors are closed and before
          // PrepareForUndoRedo runs. RedoStarted leaves out the save step.
          content.SaveDiagram();
          content.PrepareForUndoRedo();
        }
      }
    }

    public IEnumerable<WaitHandle> UndoFinished(string undoStepName)
    {
      List<WaitHandle> waitHandleList = new List<WaitHandle>();
      foreach (IWindow window in BarKeeperComponentAccess.BarKeeper.MdiWindows.ToList())
      {
        if (window.Content is IDiagram content)
        {
          // After undo, a diagram that has lost its owner chain or has been deleted cannot be
          // reloaded, so its window is closed. The returned list holds one handle per reload, so
          // callers can wait for all of them; it is empty when no diagram window survives.
          if (content?.GraphicalDiagram?.Owner?.Owner != null && !content.GraphicalDiagram.IsDeleted)
            waitHandleList.Add(content.ReloadDiagram(UndoRedoStep.Undo, undoStepName));
          else
            window.Close();
        }
      }
      return (IEnumerable<WaitHandle>) waitHandleList;
    }

    public void RedoStarted()
    {
      foreach (IWindow window in BarKeeperComponentAccess.BarKeeper.MdiWindows.ToList())
      {
        if (window.Content is IDiagram content && content.GraphicalDiagram?.Owner?.Owner != null && !content.GraphicalDiagram.IsDeleted)
        {
          content.CloseEditorInstances();
          content.PrepareForUndoRedo();
        }
      }
    }

    public IEnumerable<WaitHandle> RedoFinished(string redoStepName)
    {
      List<WaitHandle> waitHandleList = new List<WaitHandle>();
      foreach (IWindow window in BarKeeperComponentAccess.BarKeeper.MdiWindows.ToList())
      {
        if (window.Content is IDiagram content)
        {
          // Follows the same rule as UndoFinished: live diagrams are reloaded with the Redo step,
          // and the windows of any others are closed.
          if (content?.GraphicalDiagram?.Owner?.Owner != null && !content.GraphicalDiagram.IsDeleted)
            waitHandleList.Add(content.ReloadDiagram(UndoRedoStep.Redo, redoStepName));
          else
            window.Close();
        }
      }
      return (IEnumerable<WaitHandle>) waitHandleList;
    }

    protected override void CreateAndPublishParts()
    {
      // Creates the part and publishes it under the IDiagramManager interface.
      this.diagramManagerPart = this.CreateIncludedComponentPart<DiagramManagerPart, IDiagramManager>();
    }

    public override void PrepareToStart()
    {
      // The part is set up before base.PrepareToStart runs.
      this.diagramManagerPart.SetupComponent();
      base.PrepareToStart();
    }
  }
}
