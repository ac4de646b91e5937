namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

/// <summary>
/// Dialog for defining the settings to select elements in a diagram by their element type.
/// </summary>
internal partial class SelectElementsByTypeDialog : DiagramPropertyWindow
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SelectElementsByTypeDialog"/> class.
    /// </summary>
    public SelectElementsByTypeDialog()
    {
        this.InitializeComponent();
    }

    #region Properties

    /// <summary>
    /// Gets the checked state of the Boundary Element check box.
    /// </summary>
    public bool SelectBoundaryElements => this.boundaries.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the provided port prototypes of a delegation path check box.
    /// </summary>
    public bool SelectDelegationProvidedPortPrototyes => this.providedDelegationPortPrototypes.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the provided required port prototypes of a delegation path check box.
    /// </summary>
    public bool SelectDelegationProvidedRequiredPortPrototyes => this.providedRequiredDelegationPortPrototypes.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the required port prototypes of a delegation path check box.
    /// </summary>
    public bool SelectDelegationRequiredPortPrototyes => this.requriedDelegationPortPrototypes.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the Diagram Note check box.
    /// </summary>
    public bool SelectDiagramNotes => this.diagramNotes.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the port prototype/software component prototype check box.
    /// </summary>
    public bool SelectSwComponentPrototypes => this.swComponentPrototypes.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the software port connector check box.
    /// </summary>
    public bool SelectSwConnectors => this.swConnectors.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the Text element check box.
    /// </summary>
    public bool SelectTextElements => this.textElements.IsChecked.GetValueOrDefault();

    /// <summary>
    /// Gets the checked state of the Text Note check box.
    /// </summary>
    public bool SelectTextNotes => this.textNotes.IsChecked.GetValueOrDefault();

    #endregion

    /// <summary>
    /// Sets all three delegation boxes from the parent box. The parent box is read instead of the
    /// sender, and a null (indeterminate) parent counts as unchecked, so all three children are
    /// cleared. Example: parent null gives false, false, false.
    /// </summary>
    private void OnDelegationPortPrototyesChecked(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkbox)
        {
            // The sender only filters for CheckBox sources. The state always comes from the
            // delegationPortPrototyes box.
            bool isChecked = this.delegationPortPrototyes.IsChecked == true;

            this.providedDelegationPortPrototypes.IsChecked = isChecked;
            this.requriedDelegationPortPrototypes.IsChecked = isChecked;
            this.providedRequiredDelegationPortPrototypes.IsChecked = isChecked;
        }
    }

    private void OnHelpClick(object sender, RoutedEventArgs e)
    {
        DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.SelectByTypeDialog);
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;

        this.Close();
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // F1 opens the same help page as the Help button. The event is not marked handled, so it
        // keeps routing.
        if (e.Key == Key.F1)
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.SelectByTypeDialog);
        }
    }

    /// <summary>
    /// Recomputes the parent box from the three children. All checked gives true, all unchecked
    /// gives false, and any mix gives null.
    /// </summary>
    private void OnProvidedDelegationPortPrototypesChecked(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkbox)
        {
            // The parent is reset to null before the tests, so any mixed combination keeps the
            // indeterminate state. Example: true, false, true leaves the parent at null.
            this.delegationPortPrototyes.IsChecked = null;

            if (this.providedRequiredDelegationPortPrototypes.IsChecked == true
                && this.providedDelegationPortPrototypes.IsChecked == true
                && this.requriedDelegationPortPrototypes.IsChecked == true)
            {
                this.delegationPortPrototyes.IsChecked = new bool?(true);
            }

            // A null child matches neither test, so it also leaves the parent at null.
            if (this.providedRequiredDelegationPortPrototypes.IsChecked == false
                 && this.providedDelegationPortPrototypes.IsChecked == false
                 && this.requriedDelegationPortPrototypes.IsChecked == false)
            {
                this.delegationPortPrototyes.IsChecked = new bool?(false);
            }
        }
    }

    /// <summary>
    /// Applies the same parent rule as the provided-port handler.
    /// </summary>
    private void OnProvidedRequiredDelegationPortPrototypesChecked(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkbox)
        {
            this.delegationPortPrototyes.IsChecked = null;

            if (this.providedRequiredDelegationPortPrototypes.IsChecked == true
                && this.providedDelegationPortPrototypes.IsChecked == true
                && this.requriedDelegationPortPrototypes.IsChecked == true)
            {
                this.delegationPortPrototyes.IsChecked = new bool?(true);
            }

            if (this.providedRequiredDelegationPortPrototypes.IsChecked == false
                 && this.providedDelegationPortPrototypes.IsChecked == false
                 && this.requriedDelegationPortPrototypes.IsChecked == false)
            {
                this.delegationPortPrototyes.IsChecked = new bool?(false);
            }
        }
    }

    /// <summary>
    /// Applies the same parent rule as the provided-port handler.
    /// </summary>
    private void OnRequiredDelegationPortPrototypesChecked(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox checkbox)
        {
            this.delegationPortPrototyes.IsChecked = null;

            if (this.providedRequiredDelegationPortPrototypes.IsChecked == true
                && this.providedDelegationPortPrototypes.IsChecked == true
                && this.requriedDelegationPortPrototypes.IsChecked == true)
            {
                this.delegationPortPrototyes.IsChecked = new bool?(true);
            }

            if (this.providedRequiredDelegationPortPrototypes.IsChecked == false
                 && this.providedDelegationPortPrototypes.IsChecked == false
                 && this.requriedDelegationPortPrototypes.IsChecked == false)
            {
                this.delegationPortPrototyes.IsChecked = new bool?(false);
            }
        }
    }
}
