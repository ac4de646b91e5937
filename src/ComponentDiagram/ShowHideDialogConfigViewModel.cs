/*
 * Builds the checkbox tree for a component diagram's show/hide dialog, where the user picks which
 * diagram nodes stay visible. ShowHideDialogSelectionViewModel takes the diagram and a mode. Its
 * CreateTree override fills FilteredTreeViewModel with the tree roots and the matching filter
 * categories. In port prototype mode there is a single root of port prototypes; in any other mode
 * there are two roots, one of auxiliary nodes and one of port interfaces. Each leaf is a
 * ShowHideDialogTreeElementViewModel that wraps one IHideable node and carries the FilterCategory
 * the category predicates test. A leaf starts selected when its node is currently Visible.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
	#region Show / Hide Port Interfaces Dialog

	/// <summary>
	/// Selection view model for the show/hide dialog; the tree content depends on the mode given at
	/// construction.
	/// </summary>
	internal class ShowHideDialogSelectionViewModel : CustomSelectionViewModel
	{
		/// <summary>
		/// Diagram whose view nodes are listed; every root is named after its software component's
		/// ShortName.
		/// </summary>
		private readonly ComponentDiagram componentDiagram;
		/// <summary>
		/// Only PortPrototypeMode is tested; any other value produces the auxiliary and interface
		/// trees.
		/// </summary>
		private readonly ShowHideDialogSelectionViewModelMode showHideDialogSelectionViewModelMode;

		public ShowHideDialogSelectionViewModel(ComponentDiagram componentDiagram, ShowHideDialogSelectionViewModelMode showHideDialogSelectionViewModelMode)
			: base()
		{
			this.componentDiagram = componentDiagram;
			this.showHideDialogSelectionViewModelMode = showHideDialogSelectionViewModelMode;
			// Multiple selection lets several leaves be ticked at once, and the property view is
			// switched off for this dialog.
			this.FilteredTreeViewModel.SelectionMode = SelectionMode.MultipleSelection;
			this.ShowPropertyView = false;
		}

		/// <summary>
		/// The owner argument is not used; all content comes from componentDiagram.
		/// </summary>
		protected override void CreateTree(IBaseElement owner)
		{
			if (this.showHideDialogSelectionViewModelMode == ShowHideDialogSelectionViewModelMode.PortPrototypeMode)
			{
				// Only ShowHideDialogTreeElementViewModel leaves tagged PortPrototypeElements pass
				// this predicate; plain CustomTreeElementViewModel roots and any other element
				// return false.
				FilterCategoryItem portPrototypeCategory = new FilterCategoryItem((x) =>
				{
					if (x is ShowHideDialogTreeElementViewModel showHideDialogTreeElementViewModel)
					{
						return showHideDialogTreeElementViewModel.FilterCategory == FilterCategory.PortPrototypeElements;
					}
					return false;
				}, Resource.PortsCategoryCaption, Resource.PortsCategoryDescription);

				// The root is added to Elements before the category is registered and selected, so
				// the category filters an already filled tree.
				this.FilteredTreeViewModel.Elements.Add(CreatePortPrototypeFilterCategoryItemValues());
				this.FilteredTreeViewModel.Categories.Add(portPrototypeCategory);
				this.FilteredTreeViewModel.SelectedCategory = portPrototypeCategory;
			}
			else
			{
				// Same test as the port predicate, but matching AuxilaryElements.
				FilterCategoryItem auxilaryCategory = new FilterCategoryItem((x) =>
				{
					if (x is ShowHideDialogTreeElementViewModel showHideDialogTreeElementViewModel)
					{
						return showHideDialogTreeElementViewModel.FilterCategory == FilterCategory.AuxilaryElements;
					}
					return false;
				}, Resource.AuxiliariesCategoryCaption, Resource.AuxiliariesCategoryDescription);

				FilterCategoryItem portInterfaceCategory = new FilterCategoryItem((x) =>
				{
					if (x is ShowHideDialogTreeElementViewModel showHideDialogTreeElementViewModel)
					{
						return showHideDialogTreeElementViewModel.FilterCategory == FilterCategory.InterfaceElements;
					}
					return false;
				}, Resource.InterfacesCategoryCaption, Resource.InterfacesCategoryDescription);

				// Two separate roots are added, both named after the same software component, one
				// per category.
				this.FilteredTreeViewModel.Elements.Add(CreateAuxilaryFilterCategoryItemValues());
				this.FilteredTreeViewModel.Elements.Add(CreatePortInterfaceFilterCategoryItemValues());
				// The interface category is registered first and made the selected one, so the
				// dialog opens on port interfaces; the auxiliary category comes second.
				this.FilteredTreeViewModel.Categories.Add(portInterfaceCategory);
				this.FilteredTreeViewModel.Categories.Add(auxilaryCategory);
				this.FilteredTreeViewModel.SelectedCategory = portInterfaceCategory;
			}
		}

		/// <summary>
		/// Collects four kinds of auxiliary node in a fixed order: boundaries, then notes, then
		/// texts, then free text notes. The leaves therefore appear grouped by kind in that order.
		/// A diagram with none of these gives a root with no children.
		/// </summary>
		private CustomTreeElementViewModel CreateAuxilaryFilterCategoryItemValues()
		{
			CustomTreeElementViewModel root = new CustomTreeElementViewModel(this.componentDiagram.ComponentDiagramModel.GraphicalComponentDiagram.SoftwareComponent.ShortName.Value, DomainImages.GraphicalComponentDiagram.Source);

			IEnumerable<BoundaryViewModel> boundaryViewModels = this.componentDiagram.componentDiagramView.NodesSource.OfType<BoundaryViewModel>();
			// ToList takes a snapshot of the matching nodes before the loop runs.
			foreach (BoundaryViewModel boundaryViewModel in boundaryViewModels.ToList())
			{
				// Only Visibility.Visible counts as selected; Hidden and Collapsed nodes both
				// start unticked. Each leaf shares the tree's CategoryFilter.
				ShowHideDialogTreeElementViewModel child = new ShowHideDialogTreeElementViewModel(boundaryViewModel, FilterCategory.AuxilaryElements, this, DiagramManagerImages.Boundary.Source)
				{
					IsSelected = boundaryViewModel.IsVisible == System.Windows.Visibility.Visible,
					Owner = root,
					CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
				};
				root.Children.Add(child);
				// Reports the initial selection through SelectionChanged once the child is
				// attached to root and has its Owner set.
				child.SelectionChanged(child.IsSelected);
			}

			IEnumerable<DiagramNoteViewModel> diagramNoteViewModels = this.componentDiagram.componentDiagramView.NodesSource.OfType<DiagramNoteViewModel>();
			foreach (DiagramNoteViewModel diagramNoteViewModel in diagramNoteViewModels.ToList())
			{
				ShowHideDialogTreeElementViewModel child = new ShowHideDialogTreeElementViewModel(diagramNoteViewModel, FilterCategory.AuxilaryElements, this, DiagramManagerImages.DiagramNote.Source)
				{
					IsSelected = diagramNoteViewModel.IsVisible == System.Windows.Visibility.Visible,
					Owner = root,
					CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
				};
				root.Children.Add(child);
				child.SelectionChanged(child.IsSelected);
			}

			IEnumerable<DiagramTextViewModel> diagramTextViewModels = this.componentDiagram.componentDiagramView.NodesSource.OfType<DiagramTextViewModel>();
			foreach (DiagramTextViewModel diagramTextViewModel in diagramTextViewModels.ToList())
			{
				ShowHideDialogTreeElementViewModel child = new ShowHideDialogTreeElementViewModel(diagramTextViewModel, FilterCategory.AuxilaryElements, this, DiagramManagerImages.DiagramText.Source)
				{
					IsSelected = diagramTextViewModel.IsVisible == System.Windows.Visibility.Visible,
					Owner = root,
					CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
				};
				root.Children.Add(child);
				child.SelectionChanged(child.IsSelected);
			}

			IEnumerable<FreeTextNoticeViewModel> freeTextNoticeViewModels = this.componentDiagram.componentDiagramView.NodesSource.OfType<FreeTextNoticeViewModel>();
			foreach (FreeTextNoticeViewModel freeTextNoticeViewModel in freeTextNoticeViewModels.ToList())
			{
				ShowHideDialogTreeElementViewModel child = new ShowHideDialogTreeElementViewModel(freeTextNoticeViewModel, FilterCategory.AuxilaryElements, this, DiagramManagerImages.FreeTextNote.Source)
				{
					IsSelected = freeTextNoticeViewModel.IsVisible == System.Windows.Visibility.Visible,
					Owner = root,
					CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
				};
				root.Children.Add(child);
				child.SelectionChanged(child.IsSelected);
			}

			return root;
		}

		/// <summary>
		/// Port interface leaves take their icon from each interface's ActualWpfImage instead of a
		/// fixed image.
		/// </summary>
		private CustomTreeElementViewModel CreatePortInterfaceFilterCategoryItemValues()
		{
			CustomTreeElementViewModel root = new CustomTreeElementViewModel(this.componentDiagram.ComponentDiagramModel.GraphicalComponentDiagram.SoftwareComponent.ShortName.Value, DomainImages.GraphicalComponentDiagram.Source);

			IEnumerable<PortInterfaceViewModel> portInterfaceViewModels = this.componentDiagram.componentDiagramView.NodesSource.OfType<PortInterfaceViewModel>();
			foreach (PortInterfaceViewModel portInterfaceViewModel in portInterfaceViewModels.ToList())
			{
				ShowHideDialogTreeElementViewModel child = new ShowHideDialogTreeElementViewModel(portInterfaceViewModel, FilterCategory.InterfaceElements, this, portInterfaceViewModel.PortInterface.ActualWpfImage.Source)
				{
					IsSelected = portInterfaceViewModel.IsVisible == System.Windows.Visibility.Visible,
					Owner = root,
					CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
				};
				root.Children.Add(child);
				child.SelectionChanged(child.IsSelected);
			}

			return root;
		}

		/// <summary>
		/// Lists the port prototypes of every software component type shown in the diagram, all
		/// under one root rather than one root per component.
		/// </summary>
		private CustomTreeElementViewModel CreatePortPrototypeFilterCategoryItemValues()
		{
			CustomTreeElementViewModel root = new CustomTreeElementViewModel(this.componentDiagram.ComponentDiagramModel.GraphicalComponentDiagram.SoftwareComponent.ShortName.Value, DomainImages.GraphicalComponentDiagram.Source);

			IEnumerable<SwComponentTypeViewModel> swComponentTypeViewModels = this.componentDiagram.componentDiagramView.NodesSource.OfType<SwComponentTypeViewModel>();
			foreach (SwComponentTypeViewModel swComponentTypeViewModel in swComponentTypeViewModels.ToList())
			{
				// Union joins the four sides in the order left, right, top, bottom and drops
				// duplicates by default equality. For example, if a port view model is in both the
				// left and top lists, it yields one leaf. A component with no ports adds nothing.
				IEnumerable<AssemblyPortPrototypeViewModelInComponentDiagram> assemblyPortPrototypeViewModels = swComponentTypeViewModel.PortPrototypesLeft.Union(swComponentTypeViewModel.PortPrototypesRight.Union(swComponentTypeViewModel.PortPrototypesTop.Union(swComponentTypeViewModel.PortPrototypesBottom)));
				foreach (AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel in assemblyPortPrototypeViewModels.ToList())
				{
					ShowHideDialogTreeElementViewModel child = new ShowHideDialogTreeElementViewModel(assemblyPortPrototypeViewModel, FilterCategory.PortPrototypeElements, this, assemblyPortPrototypeViewModel.PortPrototype.ActualWpfImage.Source)
					{
						IsSelected = assemblyPortPrototypeViewModel.IsVisible == System.Windows.Visibility.Visible,
						Owner = root,
						CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
					};
					root.Children.Add(child);
					child.SelectionChanged(child.IsSelected);
				}
			}

			return root;
		}
	}

	/// <summary>
	/// Tree leaf that links one hideable diagram node to its checkbox in the dialog.
	/// </summary>
	internal class ShowHideDialogTreeElementViewModel : CustomTreeElementViewModel
	{
		/// <summary>
		/// Tag compared by the FilterCategoryItem predicates in CreateTree to decide which category
		/// shows this leaf.
		/// </summary>
		private readonly FilterCategory filterCategory;
		private readonly IHideable hideableElement;
		private readonly ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel;

		/// <summary>
		/// The leaf's caption is the node's EditorName, which the base call reads, so
		/// hideableElement must not be null.
		/// </summary>
		public ShowHideDialogTreeElementViewModel(IHideable hideableElement, FilterCategory filterCategory, ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel, ImageSource icon)
			: base(hideableElement.EditorName, icon)
		{
			this.filterCategory = filterCategory;
			this.hideableElement = hideableElement;
			this.showHideDialogSelectionViewModel = showHideDialogSelectionViewModel;
		}

		public FilterCategory FilterCategory => this.filterCategory;

		/// <summary>
		/// Exposes the wrapped diagram node whose visibility this leaf stands for.
		/// </summary>
		public IHideable HideableElement => this.hideableElement;

		/// <summary>
		/// Back-reference to the selection view model that created this leaf.
		/// </summary>
		public ShowHideDialogSelectionViewModel ShowHideDialogSelectionViewModel => this.showHideDialogSelectionViewModel;
	}

	#endregion
}
