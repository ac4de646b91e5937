/*
 * Drives the find-diagrams dialog. The constructor builds a filterable tree of the given diagrams,
 * OK is enabled only while a diagram entry has focus, and accepting opens that diagram through
 * DiagramManagerPart. Service connection diagrams take a separate opening path that needs an
 * owning composition type, while every other diagram opens as a composition diagram. Help opens
 * the find-diagrams help page.
 */
using System.Collections.Generic;
using System.Windows;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class FindDiagramsViewModel : BaseViewModel<FindDiagramsDialog>
    {
        private readonly DiagramManagerPart diagramManagerPart;

        private readonly List<IGraphicalCompositionDiagram> graphicalCompositionDiagrams;

        private FindDiagramsFilteredViewModel filteredTreeViewModel;

        public override string DialogTitle
        {
            get
            {
                return Properties.Resource.FindDiagramCaption;
            }
        }

        public FindDiagramsFilteredViewModel FilteredTreeViewModel
        {
            get
            {
                return filteredTreeViewModel;
            }
        }

        public FindDiagramsViewModel(List<IGraphicalCompositionDiagram> graphicalCompositionDiagrams, DiagramManagerPart diagramManagerPart)
        {
            this.diagramManagerPart = diagramManagerPart;
            this.graphicalCompositionDiagrams = graphicalCompositionDiagrams;
            // Building the tree in the constructor means FilteredTreeViewModel is never null once
            // the view model exists.
            GenerateFilteredViewModel();
        }

        protected override bool CanHitHelpButton()
        {
            return true;
        }

        protected override void OnCancelButtonClicked()
        {
            base.OnCancelButtonClicked();
            base.Dialog.Close();
        }

        protected override bool CanHitOkButton()
        {
            // False when nothing has focus or when the focused entry is not a diagram entry.
            return filteredTreeViewModel.FocusedElement is GraphicalDiagramTreeElementViewModel;
        }

        protected override void OnHelpButtonClicked()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.FindDiagrams);
        }

        protected override void OnOkButtonClicked()
        {
            if (filteredTreeViewModel.FocusedElement is GraphicalDiagramTreeElementViewModel graphicalDiagramTreeElementViewModel)
            {
                // A service connection diagram whose owner is not a composition type opens
                // nothing, but the base OK handling below still runs for it.
                if (graphicalDiagramTreeElementViewModel.GraphicalDiagram is IGraphicalServiceConnectionDiagram graphicalServiceConnectionDiagram)
                {
                    if (graphicalServiceConnectionDiagram.Owner is ICompositionSwComponentType compositionSwComponentType)
                    {
                        // The composition type's root AUTOSAR element is passed for both
                        // configuration arguments; when it is not an IEcuConfiguration, both
                        // arguments are null.
                        diagramManagerPart.OpenGraphicalServiceConnectionDiagram(graphicalServiceConnectionDiagram, compositionSwComponentType.RootAutosar as IEcuConfiguration, compositionSwComponentType.RootAutosar as IEcuConfiguration);
                    }
                }
                else
                {
                    diagramManagerPart.OpenGraphicalCompositionDiagram(graphicalDiagramTreeElementViewModel.GraphicalDiagram);
                }
                base.OnOkButtonClicked();
            }
        }

        private void GenerateFilteredViewModel()
        {
            filteredTreeViewModel = new FindDiagramsFilteredViewModel(graphicalCompositionDiagrams);
            filteredTreeViewModel.CreateTree();
            // The filter is switched on only after the tree has been filled.
            filteredTreeViewModel.ShowFilter = true;
        }
    }
}
