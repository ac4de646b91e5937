/*
 * Provides the search bar of the composition diagram. Pressing Enter runs TriggerSearch, which
 * scans the model's component nodes, the ports on all four sides of each component, and the
 * delegation ports, and tests their names, descriptions, interface names and service kinds as the
 * option flags allow. Hits go into searchResultElements in scan order, and currentIndex marks the
 * one on show. Next and previous wrap around that list, and each step scrolls the view if needed
 * and selects the node or port. Editing the text or clicking the clear button empties the hits and
 * disables navigation, so stepping needs a new search; CompositionDiagram must be set before any
 * search or selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class DiagramToolbar : UserControl
    {
        #region variables

        /// <summary>
        /// Hits of the last search, in scan order: a component comes before its own ports, and
        /// delegation ports come after all components. The list is emptied whenever the text
        /// changes or the clear button is clicked.
        /// </summary>
        private readonly List<ISearchableElement> searchResultElements;
        /// <summary>
        /// Taken from the edit control's first two buttons on the first edit-value change and null
        /// until then, which is why the clear handler checks both before use.
        /// </summary>
        private ButtonInfoBase searchButtonInfo;
        private ButtonInfoBase deleteButtonInfo;
        /// <summary>
        /// Search, navigation and select-all use this without a null check, so it must be assigned
        /// through the property first.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        /// <summary>
        /// Zero-based position of the shown hit, displayed one-based in the counter text.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Defaults: plain, case-insensitive matching over component, port and interface names,
        /// descriptions and service kinds.
        /// </summary>
        private bool isCaseSensitiveOption = false;
        private bool searchInterfaceOption = true;
        private bool searchPortShortnameOption = true;
        private bool searchServiceKindOption = true;
        private bool searchSwcShortnameOption = true;
        private bool useDescriptionOption = true;
        private bool useRegularExpressionOption = false;

        #endregion

        #region C'tor

        public DiagramToolbar()
        {
            // Created before InitializeComponent so the list already exists if a handler wired in
            // the markup runs while the control loads.
            searchResultElements = new List<ISearchableElement>();
            InitializeComponent();
        }

        #endregion

        #region properties

        public CompositionDiagram CompositionDiagram
        {
            set => compositionDiagram = value;
            get => compositionDiagram;
        }

        public bool IsCaseSensitiveOption => isCaseSensitiveOption;

        public string SearchExpression
        {
            get
            {
                // Concatenating with an empty string turns a null EditValue into "" and any other
                // value into its text, so callers can Trim the result without a null check.
                return searchExpressionStaticBarItem.EditValue + string.Empty;
            }
        }

        public bool SearchInterfaceOption => searchInterfaceOption;

        public bool SearchPortShortnameOption => searchPortShortnameOption;

        public bool SearchServiceKindOption => searchServiceKindOption;

        public bool SearchSwcShortnameOption => searchSwcShortnameOption;
        public bool UseDescriptionOption => useDescriptionOption;
        public bool UseRegularExpressionOption => useRegularExpressionOption;
        #endregion

        #region internal methods

        public void FocusEditor()
        {
            // Focuses the first on-screen link of the search edit item, if one exists.
            if (searchExpressionStaticBarItem.Links
                    .FirstOrDefault() is BarEditItemLink barEditItemLink)
            {
                barEditItemLink.Focus();
            }
        }

        public void SearchNextElement()
        {
            if (searchResultElements.Any())
            {
                // Wraps to the start: with 3 hits, index 2 becomes 0, and any lower index just
                // advances.
                if (currentIndex >= searchResultElements.Count - 1)
                {
                    currentIndex = 0;
                }
                else
                {
                    currentIndex++;
                }

                if (currentIndex < searchResultElements.Count)
                {
                    var elementToFocus = searchResultElements[currentIndex % searchResultElements.Count];
                    SelectSearchResultElement(elementToFocus);
                }
            }
        }

        public void SearchPreviousElement()
        {
            if (searchResultElements.Any())
            {
                // Wraps to the end: with 3 hits, index 0 becomes 2, and any higher index just
                // steps back.
                if (currentIndex <= 0)
                {
                    currentIndex = searchResultElements.Count - 1;
                }
                else
                {
                    currentIndex--;
                }

                if (currentIndex >= 0)
                {
                    var elementToFocus = searchResultElements[currentIndex % searchResultElements.Count];
                    SelectSearchResultElement(elementToFocus);
                }
            }
        }

        private void SelectAll()
        {
            var foundNodes = new List<Node>();

            if (searchResultElements.Any())
            {
                // Both the element selection and the view's SelectedParts are cleared first, so
                // the selection afterwards holds the hits instead of adding them to what was
                // selected before.
                compositionDiagram.compositionDiagramView.ClearSelectedElements();
                compositionDiagram.compositionDiagramView.SelectedParts.Clear();
                foreach (var foundPort in searchResultElements.Where(x => x.RelevantForSearch)
                    .OfType<IGraphicalAssemblyPortPrototypeViewModel>())
                {
                    foundPort.IsSelected = true;
                    compositionDiagram.compositionDiagramView.SelectedPorts.Add(foundPort);
                }

                // Only node view models are mapped, through FindNodeForData, to the diagram Node
                // that shows them in the current model; ports were handled in the loop above.
                foreach (var searchResult in searchResultElements.Where(x => x.RelevantForSearch))
                {
                    if (searchResult is DiagramBaseNodeViewModel)
                    {
                        var foundNode = compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(
                            searchResult, compositionDiagram.Model);
                        foundNodes.Add(foundNode);
                    }
                }

                // All found nodes are selected in one call after the ports.
                compositionDiagram.compositionDiagramView.Select(foundNodes);
            }
        }
        #endregion

        #region event handling

        private void OnCloseBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // The toggle item that shows this bar is unchecked as well, so its checked state
            // follows the bar's visibility.
            Visibility = Visibility.Collapsed;
            if (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.ShowDiagramSearchBarCheckItem) is BarCheckItem
                barCheckItem)
            {
                barCheckItem.IsChecked = false;
            }
        }

        private void OnDeleteButtonInfoClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resets the search entirely: no hits, navigation disabled, empty text, and the search
            // button shown again in place of the clear button.
            searchResultElements.Clear();
            searchNextBarButtonItem.IsEnabled = false;
            selectAllBarButtonItem.IsEnabled = false;
            searchPreviousBarButtonItem.IsEnabled = false;
            searchExpressionStaticBarItem.EditValue = string.Empty;
            searchResultElements.Clear();
            // Null until the first edit-value change has captured the buttons.
            if (searchButtonInfo != null)
            {
                searchButtonInfo.Visibility = System.Windows.Visibility.Visible;
            }
            if(deleteButtonInfo != null)
            {
                deleteButtonInfo.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void OnDiagramToolbarPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Shift+Enter steps back and returns, so the plain-Enter branch below does not
                // also start a new search.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    SearchPreviousElement();
                    return;
                }
            }

            // Plain Enter starts a new search, while F3 steps to the next hit of the current one.
            if (e.Key == Key.Enter)
            {
                TriggerSearch();
            }
            else if (e.Key == Key.F3)
            {
                SearchNextElement();
            }
        }

        private void OnSearchControlEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (sender is ButtonEdit buttonEdit)
            {
                // Index 0 is used as the search button and index 1 as the clear button, so the
                // edit needs at least two buttons.
                searchButtonInfo = buttonEdit.Buttons[0];
                deleteButtonInfo = buttonEdit.Buttons[1];
                // Only a null new value brings back the search button; any other value, an empty
                // string included, shows the clear button.
                if(e.NewValue == null)
                {
                    searchButtonInfo.Visibility = System.Windows.Visibility.Visible;
                    deleteButtonInfo.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    searchButtonInfo.Visibility = System.Windows.Visibility.Collapsed;
                    deleteButtonInfo.Visibility = System.Windows.Visibility.Visible;
                }
            }

        }
        private void OnSearchExpressionStaticBarItemEditValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // value changed, therefore not searched
            searchNextBarButtonItem.IsEnabled = false;
            searchPreviousBarButtonItem.IsEnabled = false;
            selectAllBarButtonItem.IsEnabled = false;
            // Dropping the old hits keeps next and previous from stepping through results that
            // belong to earlier text.
            searchResultElements.Clear();
            searchExpressionResultStaticBarItem.Content = string.Empty;
        }

        private void OnSearchNextBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            SearchNextElement();
        }

        private void OnSelectAllBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            SelectAll();
        }

        private void OnSearchPreviousBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            SearchPreviousElement();
        }

        #endregion

        #region methods

        private void SelectSearchResultElement(ISearchableElement elementToFocus)
        {
            var foundPort = elementToFocus as IGraphicalAssemblyPortPrototypeViewModel;
            // The hit's bounds come from its Location, Width and Height.
            var foundBounds = new System.Windows.Rect(elementToFocus.Location,
                new System.Windows.Size(elementToFocus.Width, elementToFocus.Height));

            // The view is centred only when the hit is not already fully in view, so visible hits
            // don't make it jump.
            if (!compositionDiagram.compositionDiagramView.Panel.ViewportBounds.Contains(foundBounds))
            {
                compositionDiagram.compositionDiagramView.Panel.CenterRect(foundBounds);
            }

            // A node is mapped to its diagram Node and selected only if one is found; a port
            // clears both the port and the ordinary selection and is then marked and added to
            // SelectedPorts.
            if (elementToFocus is DiagramBaseNodeViewModel)
            {
                var foundNode =
                    compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(elementToFocus,
                        compositionDiagram.Model);
                if (foundNode != null)
                {
                    compositionDiagram.compositionDiagramView.RemovePortSelection();
                    compositionDiagram.compositionDiagramView.Select(foundNode);
                }
            }
            else if (foundPort != null)
            {
                compositionDiagram.compositionDiagramView.RemovePortSelection();
                compositionDiagram.compositionDiagramView.ClearSelection();
                foundPort.IsSelected = true;
                compositionDiagram.compositionDiagramView.SelectedPorts.Add(foundPort);
            }

            // One-based position and total, for example index 1 of 5 hits shows "2 (5)".
            searchExpressionResultStaticBarItem.Content =
                (currentIndex + 1).ToString() + " (" + searchResultElements.Count + ")";
        }

        private void TriggerSearch()
        {
            // The whole search, including the selection of the first hit, runs inside one
            // Change-type user transaction that is disposed when the block ends.
            using (var userTransaction = UserTransactionManager.CreateTransaction(
                UserTransactionManagerExtensions.GenerateTransactionName("TriggerSearch"),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                    Resource.SearchElementsTransaction),
                UserTransactionType.Change))
            {
                // Reset before the scan so stepping starts from the first new hit.
                currentIndex = 0;
                searchResultElements.Clear();
                // Text that is empty or only whitespace skips the scan, leaves the list empty and
                // leads to the not-found branch below.
                if (SearchExpression.Trim().Length != 0)
                {
                    var allSwcsInComposition =
                        compositionDiagram.compositionDiagramView.Model.NodesSource.OfType<SwComponentPrototypeViewModel>()
                            .ToList();
                    foreach (var swc in allSwcsInComposition)
                    {
                        // A component is a hit on its short name, or on its description when
                        // descriptions are enabled. With this option off, components are never
                        // hits, but their ports are still tested.
                        if (SearchSwcShortnameOption)
                        {
                            if (swc.SwComponentPrototype.GetSwComponentPrototypeShortName().Contains(SearchExpression, IsCaseSensitiveOption, UseRegularExpressionOption)
                                || (useDescriptionOption && swc.SwComponentPrototype.GetSwComponentPrototypeDescription().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption)))
                            {
                                // Elements not relevant for search are left out even when they
                                // match.
                                if (swc.RelevantForSearch)
                                {
                                    searchResultElements.Add(swc);
                                }
                            }
                        }

                        // Union drops a port that appears in more than one side list, so each port
                        // is tested once per component.
                        var allSwcPorts = swc.PortPrototypesLeft.Union(swc.PortPrototypesRight)
                            .Union(swc.PortPrototypesTop).Union(swc.PortPrototypesBottom).ToList();
                        foreach (var swcPort in allSwcPorts)
                        {
                            // A port is a hit if any enabled test matches: its short name or
                            // description under the port option, its interface short name or
                            // description under the interface option, or its interface service
                            // kind under the service-kind option. Descriptions count only when
                            // useDescriptionOption is set.
                            if (SearchPortShortnameOption && (swcPort.PortPrototype.GetPortPrototypeShortName().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption) || (useDescriptionOption && swcPort.PortPrototype.GetPortPrototypeDescription().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption))) || (SearchInterfaceOption && (swcPort.PortPrototype.GetInterfaceShortName().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption) || (useDescriptionOption && swcPort.PortPrototype.GetInterfaceDescription().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption))) || (SearchServiceKindOption && swcPort.PortPrototype.GetInterfaceServiceKind().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption))))
                            {
                                if (swcPort.RelevantForSearch)
                                {
                                    searchResultElements.Add(swcPort);
                                }
                            }
                        }
                    }

                    // Delegation ports are separate nodes in NodesSource and use the same tests,
                    // so they always land after all component hits.
                    var delPorts = compositionDiagram.compositionDiagramView.Model.NodesSource
                        .OfType<DelegationPortPrototypeViewModel>()
                        .ToList();
                    foreach (var delPort in delPorts)
                    {
                        if (SearchPortShortnameOption && (delPort.PortPrototype.GetPortPrototypeShortName().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption) || (useDescriptionOption && delPort.PortPrototype.GetPortPrototypeDescription().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption))) || (SearchInterfaceOption && (delPort.PortPrototype.GetInterfaceShortName().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption) || (useDescriptionOption && delPort.PortPrototype.GetInterfaceDescription().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption))) || (SearchServiceKindOption && delPort.PortPrototype.GetInterfaceServiceKind().Contains(SearchExpression, isCaseSensitiveOption, useRegularExpressionOption))))
                        {
                            if (delPort.RelevantForSearch)
                            {
                                searchResultElements.Add(delPort);
                            }
                        }
                    }
                }

                // "switch" buttons
                if (searchResultElements.Any())
                {
                    searchNextBarButtonItem.IsEnabled =
                        true; // for a successful search, we automatically jump to the first search result and can step through all other search results the ones
                    searchPreviousBarButtonItem.IsEnabled = true;
                    selectAllBarButtonItem.IsEnabled = true;
                    // Selecting the first hit also writes the counter, since currentIndex is still
                    // 0.
                    SelectSearchResultElement(searchResultElements.First());
                    searchExpressionResultStaticBarItem.Content = "1" + " (" + searchResultElements.Count + ")";
                }
                else
                {
                    searchNextBarButtonItem.IsEnabled = false;
                    searchPreviousBarButtonItem.IsEnabled = false;
                    selectAllBarButtonItem.IsEnabled = false;
                    // With no hits, the counter shows its initial caption and a not-found message
                    // is displayed to the user.
                    searchExpressionResultStaticBarItem.Content = Resource.InitialSearchResultCounterValueCaption;
                    DiagramManagerMessages.SpecifiedTextNotFoundMessage().Submit().Display();
                }
            }
        }

        /// <summary>
        /// Disables navigation and blanks the counter but keeps searchResultElements and
        /// currentIndex as they are.
        /// </summary>
        public void ResetSearchResult()
        {
            searchNextBarButtonItem.IsEnabled = false;
            searchPreviousBarButtonItem.IsEnabled = false;
            selectAllBarButtonItem.IsEnabled = false;
            searchExpressionResultStaticBarItem.Content = string.Empty;
        }

        #endregion
    }
}
