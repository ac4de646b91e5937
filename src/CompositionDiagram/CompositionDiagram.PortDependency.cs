/*
 * Builds a dialog that lists the connectors attached to a selected port and lets the user jump
 * from an entry to its place in the composition diagram. The DependentPortElementsViewModel
 * constructor creates a DependentPortElementsFilteredViewModel over the connector list. That tree
 * model builds three levels: connector, the port at the connector's other end, and then that
 * port's component prototype or owner. A double-click in the dialog or the OK button calls
 * NavigateToElement. It scrolls the diagram when the target is out of view and selects the focused
 * port or component there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
	#region DependencyPortElementIdentifieableTreeElementViewModel

	/// <summary>
	/// Tree node for an IIdentifiable, labelled with its short name and WPF icon; CreateTree uses
	/// it for the owner of a delegation port.
	/// </summary>
	internal class DependencyPortElementIdentifieableTreeElementViewModel : CustomTreeElementViewModel
	{
		private readonly IIdentifiable identifiable;

		public DependencyPortElementIdentifieableTreeElementViewModel(IIdentifiable identifiable)
			: base(identifiable.ShortName.Value, identifiable.ActualWpfImage.Source)
		{
			this.identifiable = identifiable;
		}

		public IIdentifiable Identifiable
		{
			get { return identifiable; }
		}
	}

	#endregion

	#region DependencyPortElementPortPrototypeTreeElementViewModel

	/// <summary>
	/// Tree node for a port; NavigateToElement reads the port back from it to scroll to it and
	/// select it.
	/// </summary>
	internal class DependencyPortElementPortPrototypeTreeElementViewModel : CustomTreeElementViewModel
	{
		private readonly IGraphicalPortPrototypeViewModel graphicalPortPrototypeViewModel;

		public DependencyPortElementPortPrototypeTreeElementViewModel(
			IGraphicalPortPrototypeViewModel graphicalPortPrototypeViewModel)
			: base(graphicalPortPrototypeViewModel.PortPrototype.ShortName.Value,
				graphicalPortPrototypeViewModel.PortPrototype.ActualWpfImage.Source)
		{
			this.graphicalPortPrototypeViewModel = graphicalPortPrototypeViewModel;
		}

		public IGraphicalPortPrototypeViewModel GraphicalPortPrototypeViewModel
		{
			get { return graphicalPortPrototypeViewModel; }
		}
	}

	#endregion

	#region DependencyPortElementSwComponentPrototypeTreeElementViewModel

	/// <summary>
	/// Tree node for a component prototype, labelled with the view model's Name rather than a short
	/// name.
	/// </summary>
	internal class DependencyPortElementSwComponentPrototypeTreeElementViewModel : CustomTreeElementViewModel
	{
		private readonly SwComponentPrototypeViewModel swComponentPrototypeViewModel;

		public DependencyPortElementSwComponentPrototypeTreeElementViewModel(
			SwComponentPrototypeViewModel swComponentPrototypeViewModel)
			: base(swComponentPrototypeViewModel.Name, swComponentPrototypeViewModel.SwComponentIcon)
		{
			this.swComponentPrototypeViewModel = swComponentPrototypeViewModel;
		}

		public SwComponentPrototypeViewModel SwComponentPrototypeViewModel
		{
			get { return swComponentPrototypeViewModel; }
		}
	}

	#endregion

	#region DependencyPortElementSwConnectorTreeElementViewModel

	/// <summary>
	/// Top-level tree node for one connector; CanHitOkButton rejects it and NavigateToElement
	/// ignores it, so it only groups its port entry.
	/// </summary>
	internal class DependencyPortElementSwConnectorTreeElementViewModel : CustomTreeElementViewModel
	{
		private readonly SwConnectorViewModel swConnectorViewModel;

		public DependencyPortElementSwConnectorTreeElementViewModel(SwConnectorViewModel swConnectorViewModel)
			: base(swConnectorViewModel.Connector.ShortName.Value, swConnectorViewModel.Connector.ActualWpfImage.Source)
		{
			this.swConnectorViewModel = swConnectorViewModel;
		}

		public SwConnectorViewModel SwConnectorViewModel
		{
			get { return swConnectorViewModel; }
		}
	}

	#endregion

	#region DependentPortElementsDialog

	internal partial class DependentPortElementsDialog : BaseView
	{
		#region Fields

		private DependentPortElementsViewModel viewModel;

		#endregion

		#region Constructors

		public DependentPortElementsDialog()
		{
			InitializeComponent();
		}
		#endregion

		#region Properties

		/// <summary>
		/// ViewModel must be assigned before this is read, or the access throws a
		/// NullReferenceException.
		/// </summary>
		public FilteredTreeViewModel FilteredTreeViewModel
		{
			get { return ViewModel.FilteredTreeViewModel; }
		}

		public DependentPortElementsViewModel ViewModel
		{
			get { return viewModel; }
			set { viewModel = value; }
		}

		#endregion



		private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// The view model comes from DataContext, not from the ViewModel property, so the
			// DataContext must be set for a double-click to do anything. Unlike OK, the dialog
			// stays open after navigating.
			DependentPortElementsViewModel viewModel = DataContext as DependentPortElementsViewModel;
			viewModel?.NavigateToElement();
		}
	}

	#endregion

	#region DependentPortElementsFilteredViewModel

	internal class DependentPortElementsFilteredViewModel : FilteredTreeViewModel
	{
		private readonly List<SwConnectorViewModel> elements;
		private readonly IGraphicalPortPrototypeViewModel selectedPortPrototypeViewModel;

		public DependentPortElementsFilteredViewModel(List<SwConnectorViewModel> elements,
			IGraphicalPortPrototypeViewModel selectedPortPrototypeViewModel)
		{
			this.elements = elements;
			this.selectedPortPrototypeViewModel = selectedPortPrototypeViewModel;
		}

		/// <summary>
		/// The tree is built from the end of each connector that is not the selected port. It
		/// starts with the To end and switches to the From end when To is the selected port by
		/// reference; for a connector A→B with B selected, A is used. A connector whose far end is
		/// neither a visible assembly port nor a visible delegation port gets no node at all.
		/// Elements is not cleared here, so a second call adds every entry again.
		/// </summary>
		public void CreateTree()
		{
			foreach (SwConnectorViewModel swConnectorViewModel in elements)
			{
				IGraphicalPortPrototypeViewModel endOfDependentElement = swConnectorViewModel.ToPortPrototypeViewModel;
				if (endOfDependentElement == selectedPortPrototypeViewModel)
				{
					endOfDependentElement = swConnectorViewModel.FromPortPrototypeViewModel;
				}

				// Despite the names, the connector node is the root and the port node is added
				// beneath it.
				DependencyPortElementSwConnectorTreeElementViewModel child =
					new DependencyPortElementSwConnectorTreeElementViewModel(swConnectorViewModel);
				DependencyPortElementPortPrototypeTreeElementViewModel parent =
					new DependencyPortElementPortPrototypeTreeElementViewModel(endOfDependentElement);
				AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel =
					endOfDependentElement as AssemblyPortPrototypeViewModel;
				// For a visible assembly port, the leaf is the component prototype that carries
				// the port.
				if (assemblyPortPrototypeViewModel != null &&
					assemblyPortPrototypeViewModel.IsVisible == Visibility.Visible)
				{
					parent.Children.Add(
						new DependencyPortElementSwComponentPrototypeTreeElementViewModel(
							assemblyPortPrototypeViewModel.SwComponentPrototypeViewModel));
					child.Children.Add(parent);
					Elements.Add(child);
				}
				else
				{
					DelegationPortPrototypeViewModel delegationPortPrototypeViewModel =
						endOfDependentElement as DelegationPortPrototypeViewModel;
					// For a visible delegation port, the leaf is the port's Owner shown as an
					// identifiable.
					if (delegationPortPrototypeViewModel != null &&
						delegationPortPrototypeViewModel.IsVisible == Visibility.Visible)
					{
						parent.Children.Add(
							new DependencyPortElementIdentifieableTreeElementViewModel(delegationPortPrototypeViewModel
								.Owner));
						child.Children.Add(parent);
						Elements.Add(child);
					}
				}
			}
		}
	}

	#endregion

	#region DependentPortElementsViewModel

	internal class DependentPortElementsViewModel : BaseViewModel<DependentPortElementsDialog>
	{
		#region Fields

		private readonly CompositionDiagram compositionDiagram;
		private readonly IGraphicalPortPrototypeViewModel selectedPortPrototypeViewModel;
		private readonly List<SwConnectorViewModel> swConnectorViewModels;

		private DependentPortElementsFilteredViewModel filteredTreeViewModel;

		#endregion

		public DependentPortElementsViewModel(List<SwConnectorViewModel> swConnectorViewModels,
			CompositionDiagram compositionDiagram, IGraphicalPortPrototypeViewModel selectedPortPrototypeViewModel)
		{
			this.compositionDiagram = compositionDiagram;
			this.swConnectorViewModels = swConnectorViewModels;
			this.selectedPortPrototypeViewModel = selectedPortPrototypeViewModel;
			// The tree is built once here, so later changes to the connector list do not show in
			// the dialog.
			GenerateFilteredViewModel();
		}

		#region Properties

		public override string DialogTitle
		{
			get { return Resource.PortDependencyCaption; }
		}

		public DependentPortElementsFilteredViewModel FilteredTreeViewModel
		{
			get { return filteredTreeViewModel; }
		}

		public IGraphicalPortPrototypeViewModel SelectedPortPrototypeViewModel
		{
			get { return selectedPortPrototypeViewModel; }
		}

		#endregion

		#region Overrides

		protected override bool CanHitHelpButton()
		{
			return true;
		}

		protected override void OnCancelButtonClicked()
		{
			base.OnCancelButtonClicked();
			// Cancel closes without navigating, leaving the diagram selection untouched.
			Dialog.Close();
		}

		protected override void OnHelpButtonClicked()
		{
			DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.PortDependencyElementDialog);
		}

		protected override void OnOkButtonClicked()
		{
			// Navigation runs before the dialog closes, so the focused tree element is still
			// available when it is read.
			NavigateToElement();
			Dialog.Close();
		}

		public void NavigateToElement()
		{
			// Only one of the two casts can succeed because both read the same focused element,
			// and the port branch is checked first. A focused connector node, or no focus at all,
			// leaves both null and the method does nothing.
			SwComponentPrototypeViewModel swComponentPrototypeViewModel =
				(filteredTreeViewModel.FocusedElement as DependencyPortElementSwComponentPrototypeTreeElementViewModel)
				?.SwComponentPrototypeViewModel;
			IGraphicalPortPrototypeViewModel portPrototypeViewModel =
				(filteredTreeViewModel.FocusedElement as DependencyPortElementPortPrototypeTreeElementViewModel)
				?.GraphicalPortPrototypeViewModel;
			if (portPrototypeViewModel != null)
			{
				// A fixed 50×50 box at the port's absolute position stands for the port area. The
				// view is re-centred only when that box is not fully inside the viewport, so a
				// target already in view keeps the current scroll position.
				Rect bounds = new Rect(portPrototypeViewModel.AbsolutePosition, new Size(50, 50));
				if (!compositionDiagram.compositionDiagramView.Panel.ViewportBounds.Contains(bounds))
				{
					compositionDiagram.compositionDiagramView.Panel.CenterRect(bounds);
				}

				DelegationPortPrototypeViewModel delegationPortPrototypeViewModel =
					portPrototypeViewModel as DelegationPortPrototypeViewModel;
				AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel =
					portPrototypeViewModel as AssemblyPortPrototypeViewModel;
				// Assembly ports are selected through SelectedPorts and their IsSelected flag,
				// while delegation ports are selected as a diagram node found through PartManager.
				// Both paths clear the previous selection first.
				if (assemblyPortPrototypeViewModel != null)
				{
					compositionDiagram.compositionDiagramView.ClearSelection();
					compositionDiagram.compositionDiagramView.ClearSelectedElements();
					compositionDiagram.compositionDiagramView.SelectedPorts.Add(assemblyPortPrototypeViewModel);
					assemblyPortPrototypeViewModel.IsSelected = true;
				}
				else if (delegationPortPrototypeViewModel != null)
				{
					compositionDiagram.compositionDiagramView.ClearSelection();
					compositionDiagram.compositionDiagramView.ClearSelectedElements();
					compositionDiagram.compositionDiagramView.SelectedNode =
						compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(
							delegationPortPrototypeViewModel, compositionDiagram.Model);
				}
			}
			else if (swComponentPrototypeViewModel != null)
			{
				// The component's own Location, Width and Height give the box that is checked
				// against the viewport.
				Rect bounds = new Rect(swComponentPrototypeViewModel.Location,
					new Size(swComponentPrototypeViewModel.Width, swComponentPrototypeViewModel.Height));
				if (!compositionDiagram.compositionDiagramView.Panel.ViewportBounds.Contains(bounds))
				{
					compositionDiagram.compositionDiagramView.Panel.CenterRect(bounds);
				}


				// Here selection goes only through SelectedNode; the two clearing calls used in
				// the port branch are not made.
				compositionDiagram.compositionDiagramView.SelectedNode =
					compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(
						swComponentPrototypeViewModel, compositionDiagram.Model);
			}
		}


		protected override bool CanHitOkButton()
		{
			// Enables OK for the same two node types that NavigateToElement acts on.
			return
				(filteredTreeViewModel.FocusedElement is DependencyPortElementSwComponentPrototypeTreeElementViewModel) ||
				(filteredTreeViewModel.FocusedElement is DependencyPortElementPortPrototypeTreeElementViewModel);
		}

		#endregion

		#region Private

		private void GenerateFilteredViewModel()
		{
			filteredTreeViewModel = new DependentPortElementsFilteredViewModel(swConnectorViewModels,
				selectedPortPrototypeViewModel);
			filteredTreeViewModel.CreateTree();
			// Filtering and expansion are switched on after the tree has been filled.
			filteredTreeViewModel.ShowFilter = true;
			filteredTreeViewModel.IsExpanded = true;
		}

		#endregion
	}

	#endregion
}
