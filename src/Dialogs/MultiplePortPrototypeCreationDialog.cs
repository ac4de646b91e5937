using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs;
/// <summary>
/// interaction logic for the multiple prototypes dialog 
/// </summary>
internal partial class MultiplePortPrototypeCreationDialog : DiagramPropertyWindow
{
    public MultiplePortPrototypeCreationDialog()
    {
        InitializeComponent();
        // The window height is set by Init, so maximizing or minimizing is not offered.
        WindowHelper.HideMaxButton(this);
        WindowHelper.HideMinButton(this);
    }

    /// <summary>
    /// true if "provided port" spin edit is enabled/visible, false otherwise
    /// </summary>
    public bool CanAddPPortPrototypes
    {
        get => numberOfPPortPrototypes.IsEnabled;
        set => numberOfPPortPrototypes.IsEnabled = value;
    }

    /// <summary>
    /// true if "provided required port" spin edit is enabled/visible, false otherwise
    /// </summary>
    public bool CanAddPrPortPrototypes
    {
        get => numberOfPRPortPrototypes.IsEnabled;
        set => numberOfPRPortPrototypes.IsEnabled = value;
    }

    /// <summary>
    /// true if "required port" spin edit is enabled/visible, false otherwise
    /// </summary>
    public bool CanAddRPortPrototypes
    {
        get => numberOfRPortPrototypes.IsEnabled;
        set => numberOfRPortPrototypes.IsEnabled = value;
    }

    /// <summary>
    /// Gets the value from the "provided port" spin edit
    /// </summary>
    public int NumberOfPPortPrototypes
    {
        get
        {
            return (int)numberOfPPortPrototypes.Value;
        }
    }

    /// <summary>
    /// Gets the value from the "provided required port" spin edit
    /// </summary>
    public int NumberOfPrPortPrototypes
    {
        get
        {
            return (int)numberOfPRPortPrototypes.Value;
        }
    }

    /// <summary>
    /// Gets the value from the "required port" spin edit
    /// </summary>
    public int NumberOfRPortPrototypes
    {
        get
        {
            return (int)numberOfRPortPrototypes.Value;
        }
    }

    /// <summary>
    /// Hides absent labels and spinners and sets the size of the dialog
    /// </summary>
    public void Init()
    {
        // Call this only after setting the CanAdd properties, because it reads IsEnabled to decide
        // what to collapse and how tall the window becomes.
        int enabledSpinners = 0;
        if (!CanAddPPortPrototypes)
        {
            ProvidedPortsLabel.Visibility = Visibility.Collapsed;
            numberOfPPortPrototypes.Visibility = Visibility.Collapsed;
        }
        else
        {
            enabledSpinners++;
        }
        if (!CanAddRPortPrototypes)
        {
            RequiredPortsLabel.Visibility = Visibility.Collapsed;
            numberOfRPortPrototypes.Visibility = Visibility.Collapsed;
        }
        else
        {
            enabledSpinners++;
        }
        if (!CanAddPrPortPrototypes)
        {
            ProvidedRequiredPortsLabel.Visibility = Visibility.Collapsed;
            numberOfPRPortPrototypes.Visibility = Visibility.Collapsed;
        }
        else
        {
            enabledSpinners++;
        }
        // One shown kind gives 90 + 35 = 125, two give 160; none or all three fall back to the
        // full 190.
        if (enabledSpinners is 1 or 2) //new dialog height if only one or two kinds of ports can be created 
        {
            Height = 90 + (35 * enabledSpinners);
        }
        else
        {
            Height = 190;
        }
    }

    /// <summary>
    /// This keeps the Ok button in step with validation while the user types.
    /// </summary>
    private void OnNumberOfPortPrototypesKeyUp(object sender, KeyEventArgs e)
    {
        UpdateErrorHandling();
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        // This check runs again because the Ok button state is refreshed only on key-up, so a
        // value changed without a key press could still be invalid here.
        if (!UpdateErrorHandling())
        {
            // On error the dialog stays open and DialogResult is left unset.
            return;
        }
        DialogResult = true;
        Close();
    }

    /// <summary>
    /// Updates the Ok button and return false if errors occurred (and true otherwise)
    /// </summary>
    /// <returns></returns>
    private bool UpdateErrorHandling()
    {
        // All three spinners count, including hidden ones.
        bool noError = (numberOfPPortPrototypes.ValidationError == null)
                       && (numberOfRPortPrototypes.ValidationError == null)
                       && (numberOfPRPortPrototypes.ValidationError == null);

        OkButton.IsEnabled = noError;
        return noError;
    }

    private void OnHelpClick(object sender, RoutedEventArgs e)
    {
        DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.MultiplePortPrototypesDialog);
    }
}
