using System;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements {
  /// <summary>
  /// This is the view of the swc design composition diagram.
  /// </summary>
  /// <seealso cref="torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements.DiagramView" />
  internal partial class CompositionDiagramView : DiagramView {
    #region Event Handler

    /// <summary>
    /// Creates a new Operation element in a port tag if via CheckAddNewOperation check is successful.
    /// </summary>
    /// <param name="port">The diagram port element.</param>
    internal void SetNewOperation(DiagramBasePort port) {
      // A non-null port must be an AssemblyPortInCompositionDiagram, or the cast throws
      // InvalidCastException. A null port or a failed check adds nothing and raises no error.
      if (port != null && ((AssemblyPortInCompositionDiagram) port).CheckAddNewOperation()) {
        ((AssemblyPortInCompositionDiagram)port).AddNewOperationElement();
      }
    }

    /// <summary>
    /// Creates a new Trigger element in a port tag if via CheckAddNewTrigger check is successful.
    /// </summary>
    /// <param name="port">The diagram port element.</param>
    internal void SetNewTrigger(DiagramBasePort port) {
      if (port != null && ((AssemblyPortInCompositionDiagram) port).CheckAddNewTrigger()) {
        ((AssemblyPortInCompositionDiagram)port).AddNewTrigger();
      }
    }

    /// <summary>
    /// Creates a new NvData element in a port tag if via CheckAddNewNvData check is successful.
    /// </summary>
    /// <param name="port">The diagram port element.</param>
    internal void SetNewNvData(DiagramBasePort port) {
      if (port != null && ((AssemblyPortInCompositionDiagram) port).CheckAddNewNvData()) {
        ((AssemblyPortInCompositionDiagram)port).AddNewNvData();
      }
    }

    /// <summary>
    /// Creates a new Parameter element in the selected port if via CheckAddNewParameter check is successful.
    /// </summary>
    internal void SetNewParameterElement() {
      // The selected port may be null; the overload then adds nothing.
      SetNewParameterElement(GetSelectedDiagramBasePort());
    }

    /// <summary>
    /// Creates a new Parameter element in a port tag if via CheckAddNewParameter check is successful.
    /// </summary>
    /// <param name="port">The diagram port element.</param>
    internal void SetNewParameterElement(DiagramBasePort port) {
      if (port != null && ((AssemblyPortInCompositionDiagram) port).CheckAddNewParameter()) {
        ((AssemblyPortInCompositionDiagram)port).AddNewParameter();
      }
    }

    /// <summary>
    /// Creates a new Mode Switch group element in a port tag if via CheckAddNewModeDeclarationGroup check is successful.
    /// </summary>
    internal void SetNewModeSwitchGroup() {
      SetNewModeSwitchGroup(GetSelectedDiagramBasePort());
    }

    /// <summary>
    /// Creates a new Mode Switch group element in a port tag if via CheckAddNewModeDeclarationGroup check is successful.
    /// </summary>
    /// <param name="port">The diagram port element.</param>
    internal void SetNewModeSwitchGroup(DiagramBasePort port) {
      if (port != null && ((AssemblyPortInCompositionDiagram) port).CheckAddNewModeDeclarationGroup()) {
        ((AssemblyPortInCompositionDiagram)port).AddNewModeDeclarationGroup();
      }
    }

    /// <summary>
    /// The add boundary event handler, add a boundary node to the CompositionDiagramDocument.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs.</param>
    internal void AddBoundary_Click(object sender, EventArgs e) {
      // The Add transaction is opened before the check and disposed by the using block even if
      // adding throws, so check and add share one transaction.
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Add)) {
        // Without a last input there is no point to place the boundary, so nothing is added. The
        // check and the add use the same document point.
        if (LastInput != null && CheckAddNewBoundary(LastInput.DocPoint)) {
          AddNewBoundary(LastInput.DocPoint, null);
        }
      }
    }

    /// <summary>
    /// Adds the new diagram notice.
    /// </summary>
    internal override object AddNewDiagramNotice() {
      // The check result is evaluated before the notice is created. The check fails when the
      // document already has a notice.
      ElementCheckResult checkResult = CheckAddNewDiagramNotice();
      EvaluateResultForException(checkResult);

      DiagramInfoNotice diagramNotice = DiagramInfoNotice.CreateNew(Doc);

      return diagramNotice;
    }

    /// <summary>
    /// Adds the new diagram notice.
    /// </summary>
    /// <param name="position">The position.</param>
    internal override object AddNewDiagramNotice(PointF position) {
      ElementCheckResult checkResult = CheckAddNewDiagramNotice();
      EvaluateResultForException(checkResult);

      DiagramInfoNotice diagramNotice = DiagramInfoNotice.CreateNew(Doc);
      // The parameterless overload keeps whatever position CreateNew gives the notice.
      diagramNotice.Position = position;

      return diagramNotice;
    }

    private ElementCheckResult CheckAddNewDiagramNotice() {
      // At most one diagram notice per document. The message and exception are passed as factories
      // rather than built here.
      if (doc.GetDiagramNotice() != null) {
        return new ElementCheckResult(
          () => new DiagramNoticeAlreadySetMessage(),
          () => new DiagramNoticeAlreadySetException(new DiagramNoticeAlreadySetMessage()));
      }

      return ElementCheckResult.Empty;
    }
    #endregion
  }
}
