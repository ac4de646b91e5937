namespace torneTec.SystemDesk.Components
{
  #region Using Directives


  using System.Windows.Forms;

  using torneTec.SystemDesk.ComponentFoundation;
  using torneTec.SystemDesk.Components.DiagramManager;
  using torneTec.SystemDesk.Components.DiagramManager.Properties;
  using torneTec.SystemDesk.Core;
  using torneTec.SystemDesk.Entities.Enums;
  using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
  using IDialogManager = torneTec.SystemDesk.Components.DialogManager.IDialogManager;
  using IPreference = torneTec.SystemDesk.Components.PreferenceManager.IPreference;
  using torneTec.SystemDesk.Components.ProjectManager;

  #endregion

  /// <summary>
  /// The component implementation.
  /// </summary>
  public class DiagramManagerComponent : ComponentBase
  {
    #region Public ports

    /// <summary>
    /// Every port getter returns a lazily created process-wide singleton, so all instances of this
    /// component share the same port objects.
    /// </summary>
    public DiagramManagerPort PpDiagramManager { get { return DiagramManagerPort.GetInstance(); } }
       
    #endregion Public ports

    #region Required ports

    public BasicServicesPort RpBasicServices { get { return BasicServicesPort.GetInstance(); } }
    public GuiServicesPort RpGuiServices { get { return GuiServicesPort.GetInstance(); } }
    public ProjectServicesPort RpProjectServices { get { return ProjectServicesPort.GetInstance(); } }

    #endregion Required ports
      
    #region Member variables

    /// <summary>
    /// Part that holds the internal implementation of a diagram manager.
    /// </summary>
    private DiagramManagerPart diagramManagerPart;

    #endregion Member variables
      
    #region Overrides

    /// <summary>
    /// Prepares to start the internal DiagramManagerPart.
    /// </summary>
    public override void PrepareToStart()
    {
      // CreateParts must have run first, because diagramManagerPart is dereferenced here without a
      // null check. The component diagram creates its commands before its menu, while the
      // composition diagram creates its menu before its commands and toolbar.
      this.diagramManagerPart.CreateGuiCommands();
      this.diagramManagerPart.CreateOverviewControl();
      this.diagramManagerPart.CreateToolbox();
      this.diagramManagerPart.ComponentDiagramGuiCommands.Create();
      this.diagramManagerPart.ComponentDiagramGuiCommands.CreateMenu();
      this.diagramManagerPart.CompositionDiagramGuiCommands.CreateMenu();
      this.diagramManagerPart.CompositionDiagramGuiCommands.CreateGuiCommands();
      this.diagramManagerPart.CompositionDiagramGuiCommands.CreateToolbar();
      // The preference manager is prepared after all GUI pieces exist, and the base start only
      // runs once everything above has been created.
      this.diagramManagerPart.PreparePreferenceManager();

      base.PrepareToStart();
    }

    /// <summary>
    /// Handles the ProjectSaving event of the projectService service.
    /// </summary>
    /// <param name="path">The path.</param>
    public override void ProjectSaving(string path)
    {
      // The guard lets a save go through even when no part has been created yet; in that case only
      // the base handling runs.
      if (this.diagramManagerPart != null)
      {
        this.diagramManagerPart.ProjectSaving();
      }

      // The part saves its own state before the base class handles the save.
      base.ProjectSaving(path);
    } 

    /// <summary>
    /// Calls internal ProjectOpened method to perform actions of the diagram manager.
    /// </summary>
    /// <param name="path">The path.</param>
    public override void ProjectOpened(string path)
    {
      // Unlike ProjectSaving, this has no null guard and never calls base.ProjectOpened, so the
      // part must already exist and the base handling is skipped.
      this.diagramManagerPart.ProjectOpenedInternal();      
    }

    #endregion Overrides

    #region Abstract Members

    /// <summary>
    /// Not used at that time.
    /// </summary>
    protected override void ConnectProvidedInternal()
    {
    }

    /// <summary>
    /// Not used at that time.
    /// </summary>
    protected override void ConnectRequiredInternal()
    {
    }

    /// <summary>
    /// Not used at that time.
    /// </summary>
    protected override void CreateMultiPorts()
    {
    }

    /// <summary>
    /// Needed to instantiate internal components.
    /// </summary>
    protected override void CreateParts()
    {
      // The part is registered with the legacy IDiagramManager interface as its type argument,
      // which is the same interface DiagramManagerPort exposes.
      this.diagramManagerPart = base.CreateIncludedComponentPart<DiagramManagerPart, ComponentFoundation.Legacy.IDiagramManager>(); 
    }

    #endregion Abstract Members

    #region Inner classes

    /// <summary>
    /// Port for providing a preferences service.
    /// </summary>
    public class BasicServicesPort : MultiPort<IPreference>
    {
      /// <summary>
      /// The instance of the basic service port.
      /// </summary>
      private static BasicServicesPort instance;

      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
      private BasicServicesPort()
      {
      }

      /// <summary>
      /// Gets the Preference.
      /// </summary>
      /// <value>The Preference.</value>
      public IPreference Preference
      {
        get
        {
          // Interface0 is the port's only type argument, IPreference.
          return this.Interface0;
        }
      }

      /// <summary>
      /// Checks if the instance exists.
      /// </summary>
      /// <returns>The port instance.</returns>
      internal static BasicServicesPort GetInstance()
      {
        // The instance is created on the first call, and later calls return that same object.
        if (instance == null)
        {
          instance = new BasicServicesPort();
        }

        return instance;
      }
    }

    /// <summary>
    /// Port for providing the ProjectManagement service.
    /// </summary>
    public class ProjectServicesPort : MultiPort<IProjectManager>
    {
      /// <summary>
      /// The instance of the project service port.
      /// </summary>
      private static ProjectServicesPort instance;

      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
      private ProjectServicesPort()
      {
      }

      /// <summary>
      /// Gets the ProjectManager.
      /// </summary>
      /// <value>The ProjectManager.</value>
      public IProjectManager ProjectManager
      {
        get
        {
          // Interface0 maps to IProjectManager, the single type argument.
          return this.Interface0;
        }
      }

      /// <summary>
      /// Checks if the instance exists.
      /// </summary>
      /// <returns>The port instance.</returns> 
      internal static ProjectServicesPort GetInstance()
      {
        if (instance == null)
        {
          instance = new ProjectServicesPort();
        }

        return instance;
      }
    }

    /// <summary>
    /// Port for providing own IDiagramManager interface.
    /// </summary>
    public class DiagramManagerPort : MultiPort<ComponentFoundation.Legacy.IDiagramManager>
    {
      /// <summary>
      /// The instance of the diagram manager port.
      /// </summary>
      private static DiagramManagerPort instance;

      /// <summary>
      /// Initializes a new instance of the <see cref="DiagramManagerPort"/> class.
      /// </summary>
      private DiagramManagerPort()
      {
      }

      /// <summary>
      /// Gets the DiagramManager.
      /// </summary>
      /// <value>The DiagramManager.</value>
      public ComponentFoundation.Legacy.IDiagramManager DiagramManager
      {
        get
        {
          // Interface0 maps to the legacy IDiagramManager type argument.
          return this.Interface0;
        }
      }

      /// <summary>
      /// Checks if the instance exists.
      /// </summary>
      /// <returns>The port instance.</returns>
      internal static DiagramManagerPort GetInstance()
      {
        if (instance == null)
        {
          instance = new DiagramManagerPort();
        }

        return instance;
      }
    }

    /// <summary>
    /// Port for providing GUI services.
    /// </summary>
    public class GuiServicesPort : MultiPort<IDialogManager, IBarKeeper>
    {
      /// <summary>
      /// The instance of the GUI service port.
      /// </summary>
      private static GuiServicesPort instance;

      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
      private GuiServicesPort()
      {
      }

      /// <summary>
      /// Gets the BarKeeper.
      /// </summary>
      /// <value>The BarKeeper.</value>
      public IBarKeeper BarKeeper
      {
        get
        {
          // Interface1 is the second type argument, IBarKeeper; swapping the indexes would cast to
          // the wrong interface.
          return this.Interface1;
        }
      }

      /// <summary>
      /// Gets the DialogManager.
      /// </summary>
      /// <value>The DialogManager.</value>
      public IDialogManager DialogManager
      {
        get
        {
          // Interface0 is the first type argument, IDialogManager.
          return this.Interface0;
        }
      }

      /// <summary>
      /// Checks if the instance exists.
      /// </summary>
      /// <returns>The port instance.</returns>
      internal static GuiServicesPort GetInstance()
      {
        if (instance == null)
        {
          instance = new GuiServicesPort();
        }

        return instance;
      }
    }

    #endregion

  }
}
