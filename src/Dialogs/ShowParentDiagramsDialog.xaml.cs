namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs;

using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

/// <summary>
/// Interaction logic for the show parent diagrams dialog
/// </summary>
/// <seealso cref="torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.BaseView" />
internal partial class ShowParentDiagramsDialog : BaseView
{
    #region Fields

    /// <summary>
    /// Assigned from outside. FilteredTreeViewModel dereferences it, so it must be set before that
    /// property is read.
    /// </summary>
    private ShowParentDiagramsViewModel viewModel;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ShowParentDiagramsDialog"/> class.
    /// </summary>
    public ShowParentDiagramsDialog()
    {
        this.InitializeComponent();
    }

    #region Properties

    /// <summary>
    /// Gets the filtered tree view model.
    /// </summary>
    public FilteredTreeViewModel FilteredTreeViewModel => this.ViewModel.FilteredTreeViewModel;

    /// <summary>
    /// Gets or sets the view model.
    /// </summary>
    public ShowParentDiagramsViewModel ViewModel
    {
        get => this.viewModel;
        set => this.viewModel = value;
    }

    #endregion
}

/// <summary>
/// Tree node for one parent diagram. The name and image are taken once at construction, so later
/// changes to the diagram are not shown. A null diagram throws in the base call.
/// </summary>
internal class ShowParentDiagramsTreeNodeViewModel : CustomTreeElementViewModel
{
    #region Fields

    private readonly IGraphicalCompositionDiagram diagram;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ShowParentDiagramsTreeNodeViewModel"/> class.
    /// </summary>
    /// <param name="diagram">The diagram.</param>
    public ShowParentDiagramsTreeNodeViewModel(IGraphicalCompositionDiagram diagram)
        : base(diagram.Name.Value, diagram.ActualWpfImage.Source)
    {
        this.diagram = diagram;
    }

    #region Properties

    /// <summary>
    /// Gets the diagram.
    /// </summary>
    public IGraphicalCompositionDiagram Diagram => this.diagram;
    #endregion
}

/// <summary>
/// Implements the logic behind the show parent diagram dialog.
/// </summary>
/// <seealso cref="BaseViewModel{ShowParentDiagramsDialog}" />
internal class ShowParentDiagramsViewModel : BaseViewModel<ShowParentDiagramsDialog>
{
    #region Fields

    private readonly IDiagramManager diagramManagerPart;
    private readonly List<IGraphicalCompositionDiagram> graphicalCompositionDiagrams;
    private FilteredTreeViewModel filteredTreeViewModel;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ShowParentDiagramsViewModel"/> class.
    /// </summary>
    /// <param name="graphicalCompositionDiagrams">The graphical composition diagrams.</param>
    /// <param name="diagramManagerPart">The diagram manager part.</param>
    public ShowParentDiagramsViewModel(List<IGraphicalCompositionDiagram> graphicalCompositionDiagrams, IDiagramManager diagramManagerPart)
    {
        this.diagramManagerPart = diagramManagerPart;
        this.graphicalCompositionDiagrams = graphicalCompositionDiagrams;

        // The tree is built only here, so diagrams added to the list afterwards never appear.
        this.GenerateFilteredViewModel();
    }

    #region Props

    public override string DialogTitle
    {
        get
        {
            return Resource.NavigateToParentCaption;
        }
    }
    /// <summary>
    /// Gets the filtered tree view model.
    /// </summary>
    public FilteredTreeViewModel FilteredTreeViewModel => this.filteredTreeViewModel;
    #endregion

    protected override bool CanHitHelpButton()
    {
        return true;
    }

    protected override void OnCancelButtonClicked()
    {
        base.OnCancelButtonClicked();

        // Runs the base cancel handling first, then always closes the dialog.
        this.Dialog.Close();
    }

    protected override void OnHelpButtonClicked()
    {
        DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.NavigateToParent);
    }

    protected override void OnOkButtonClicked()
    {
        // Only the first selected element counts. An element that is not a
        // ShowParentDiagramsTreeNodeViewModel yields null.
        var node = this.filteredTreeViewModel.SelectedTreeElements.FirstOrDefault() as ShowParentDiagramsTreeNodeViewModel;
        var diag = node?.Diagram;

        // With nothing usable selected, the dialog still closes without opening a diagram.
        if (diag != null)
        {
            this.diagramManagerPart.OpenGraphicalCompositionDiagram(diag, null, true);
        }

        this.Dialog.Close();
    }

    protected override bool CanHitOkButton()
    {
        var node = this.filteredTreeViewModel.SelectedTreeElements.FirstOrDefault() as ShowParentDiagramsTreeNodeViewModel;
        var diag = node?.Diagram;
        // OK is enabled only when the base allows it and a diagram node is selected.
        return base.CanHitOkButton() && diag != null;
    }

    private void GenerateFilteredViewModel()
    {
        this.filteredTreeViewModel = new FilteredTreeViewModel();

        foreach (var diag in this.graphicalCompositionDiagrams)
        {
            this.filteredTreeViewModel.Elements.Add(new ShowParentDiagramsTreeNodeViewModel(diag));
        }

        // The filter box is shown and the tree starts expanded.
        this.filteredTreeViewModel.ShowFilter = true;
        this.filteredTreeViewModel.IsExpanded = true;
    }
}
