namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Xml.Linq;

  using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
  using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
  using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
  using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
  using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Components.DiagramManager.Properties;
  using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

  using Northwoods.GoXam.Model;


  /// <summary>
  /// Represents a free text notice element.
  /// </summary>
  internal sealed class FreeTextNoticeViewModel : DiagramBaseNodeViewModel, IContainsSdId, IHideable, IRemoteVisibleStateConfiguratable, IRemoveable,
    IRemoteFontFamilyConfiguratable, IRemoteIdentifierRetrievable, IHelpdeskEntryPoint, IGraphicalPropertyEditable, IStyleApplieable, IEditable,
    IRemoteBackgroundColorConfiguratable, IRemoteBorderColorConfiguratable, IRemoteForegroundColorConfiguratable, IRemoteTextConfiguratable,
    IRemoteFontSizeConfiguratable, IRemoteBorderThicknessConfiguratable, ICopyable, ICleanup
  {
    #region Private fields

    /// <summary>
    /// Original SDId of this element
    /// </summary>
    private string originalId;

    /// <summary>
    /// Background color of the representation.
    /// </summary>
    private SolidColorBrush color;

    /// <summary>
    /// The graphical property descriptors of the representation.
    /// </summary>
    private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;

    /// <summary>
    /// Represents the visibility state of the representation.
    /// </summary>
    private Visibility isVisible;

    /// <summary>
    /// The diagram object this element is hosted in.
    /// </summary>
    private IAbstractDiagramModel model;

    /// <summary>
    /// Border color of the representation.
    /// </summary>
    private SolidColorBrush stroke;

    /// <summary>
    /// Border thickness of the representation.
    /// </summary>
    private int strokeThickness;

    /// <summary>
    /// Text value of representation
    /// </summary>
    private string text;

    #endregion

    #region Public constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FreeTextNoticeViewModel"/> class.
    /// </summary>
    /// <param name="model">The diagram this element is hosted in.</param>
    public FreeTextNoticeViewModel(IAbstractDiagramModel model) :
      base(model)
    {
      this.model = model;
      this.strokeThickness = 1;
      this.Category = "FreeTextNotice";
      this.SdId = Guid.NewGuid().ToString();

      // This starts equal to SdId. Copy and paste may overwrite it, and MakeXElement writes this
      // value, not SdId, as the Id.
      this.originalId = this.SdId;

      // Set default values
      this.Width = DefaultLayoutFactory.DefaultFreeTextNodeWidth;
      this.Height = DefaultLayoutFactory.DefaultFreeTextNodeHeight;
      this.color = DefaultLayoutFactory.GetDefaultFreeTextNoticeBrush();
      this.stroke = DefaultLayoutFactory.GetDefaultFreeTextNoticeStroke();
      // Value always holds RTF, starting from the converted default text. The Remote text and font
      // accessors parse and rewrite it.
      this.text = Resource.DefaultFreeTextNoticeValue.ConvertToRtf();

      this.CreateGraphicalDescriptors();
    }

    #endregion Public constructors

    #region Public properties

    /// <summary>
    /// Gets or sets the representation background color.
    /// </summary>
    /// <value>The representation background color.</value>
    public SolidColorBrush Color
    {
      get
      {
        return this.color;
      }

      set
      {
        var oldValue = this.color;

        this.color = value;

        this.RaisePropertyChanged("Color", oldValue, value);
      }
    }

    /// <summary>
    /// Gets or sets the representation border color.
    /// </summary>
    /// <value>The representation border color.</value>
    public SolidColorBrush Stroke
    {
      get
      {
        return this.stroke;
      }

      set
      {
        var oldValue = this.stroke;

        this.stroke = value;

        this.RaisePropertyChanged("Stroke", oldValue, value);
      }
    }

    /// <summary>
    /// Gets or sets the representation border thickness.
    /// </summary>
    /// <value>The representation border thickness.</value>
    public int StrokeThickness
    {
      get
      {
        return this.strokeThickness;
      }

      set
      {
        var oldValue = this.strokeThickness;

        this.strokeThickness = value;

        this.RaisePropertyChanged("StrokeThickness", oldValue, value);
      }
    }

    /// <summary>
    /// Gets or sets the representation text value.
    /// </summary>
    /// <value>The representation text value.</value>
    public string Value
    {
      get
      {
        return this.text;
      }

      set
      {
        // Accepted lengths are 1 to 19,999 characters, and 20,000 or more is rejected. A rejected
        // value leaves the text unchanged, raises no notification and only shows a message,
        // without throwing.
        if (value.Length > 0 && value.Length < 20000)
        {
          var oldText = this.text;

          this.text = value;

          this.RaisePropertyChanged("Value", oldText, value);
        }
        else
        {
          if (value.Length <= 0)
          {
            DiagramManagerMessages.InputStringMayNotBeEmptyErrorMessage().Submit().Display();
          }
          else
          {
            DiagramManagerMessages.InputStringTooLongErrorMessage().Submit().Display();
          }
        }
      }
    }

    /// <summary>
    /// Returns the first found port prototype view model that is connected to the <see cref="FreeTextNoticeViewModel" />.
    /// Null if there is no port prototype present.
    /// </summary>
    /// <value>The target port prototype model.</value>
    public IGraphicalPortPrototypeViewModel TargetPortPrototypeViewModel
    {
      get
      {
        // The first notice connector with a resolvable port wins, in the order the model returns
        // links. Its property is evaluated again for the return value, so the model is queried
        // twice.
        var connectors = this.model.GetLinksForNode(this);

        foreach (var targetPortPrototypeViewModel in connectors.OfType<FreeTextNoticeConnectorViewModel>())
        {
          if (targetPortPrototypeViewModel.TargetPortPrototypeViewModel != null)
          {
            return targetPortPrototypeViewModel.TargetPortPrototypeViewModel;
          }
        }

        return null;
      }
    }

    #endregion Public properties

    #region Public methods

    public void Cleanup(bool onlyUnregister = false)
    {
      if (!onlyUnregister)
      {
        // The list is cleared before the reference is dropped, so anyone still holding it from
        // GraphicalPropertyDescriptors sees it empty. After a full cleanup, members that use the
        // model or the descriptors throw NullReferenceException. With onlyUnregister true, nothing
        // happens here.
        this.graphicalPropertyDescriptors.Clear();
        this.model = null;
        this.graphicalPropertyDescriptors = null;
      }
    }

    /// <summary>
    /// Gets the id given by systemdesk.
    /// </summary>
    /// <value>The id given by systemdesk.</value>
    public string SdId { get; }

    /// <summary>
    /// Gets or sets the original id. This is used while copying/pasting elements.
    /// </summary>
    public string OriginalSdId
    {
      get
      {
        return this.originalId;
      }

      set
      {
        this.originalId = value;
      }
    }

    /// <summary>
    /// Returns a <see cref="Boolean"/> value indicating whether the element can be copied.
    /// </summary>
    /// <returns>True if the element can be copied. Otherwise false.</returns>
    public bool CanCopy()
    {
      return true;
    }

    /// <summary>
    /// Gets the depending elements copy list.
    /// </summary>
    /// <returns>The list of depending elements.</returns>
    public List<GraphicalCopyItem> GetDependingElementsCopyList()
    {
      return new List<GraphicalCopyItem>();
    }

    /// <summary>
    /// Gets the entity copy list.
    /// </summary>
    /// <returns>List of entities.</returns>
    public List<IBaseElement> GetEntityCopyList()
    {
      return new List<IBaseElement>();
    }

    /// <summary>
    /// Gets the graphical copy list.
    /// </summary>
    /// <returns>List of graphical items.</returns>
    public List<object> GetGraphicalCopyList()
    {
      return new List<object> { this };
    }

    public bool OpenTextEditor()
    {
      var textDialog = new TextEditorDialog { PrimaryText = this.Value };

      // ShowDialog returns a nullable bool, and only an explicit true counts as confirmation.
      if (textDialog.ShowDialog().GetValueOrDefault())
      {
        // True reports a confirmed dialog, but Value may still reject the text and keep the
        // previous content.
        this.Value = textDialog.PrimaryText;

        return true;
      }

      return false;
    }

    /// <summary>
    /// Gets the graphical property descriptors.
    /// </summary>
    /// <value>The graphical property descriptors.</value>
    public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
    {
      get
      {
        return this.graphicalPropertyDescriptors;
      }
    }

    public void OpenAssociatedHelpDeskPage()
    {
      DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.FreeTextNote);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the editor icon.
    /// </summary>
    /// <value>The editor icon.</value>
    public Image EditorIcon
    {
      get
      {
        return DiagramManagerImages.FreeTextNote;
      }
    }

    /// <summary>
    /// Gets the displayed name of the <see cref="FreeTextNoticeViewModel"/> used for editing.
    /// </summary>
    /// <value>The displayed name of the <see cref="FreeTextNoticeViewModel"/> used for editing.</value>
    public override string EditorName
    {
      get { return this.GetPrimarilyText(); }
    }

    /// <summary>
    /// Gets or sets a value indicating the element would render its contents to screen
    /// </summary>
    /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
    public override Visibility IsVisible
    {
      get
      {
        // The field starts as Visibility.Visible, the zero value of the enum.
        return this.isVisible;
      }

      set
      {
        var tempValue = this.isVisible;
        // The new value is stored before the loop because AreBothPortPrototypeEndpointsVisible
        // reads this node's IsVisible as one end of the link.
        this.isVisible = value;

        foreach (var itemConnector in this.model.GetLinksForNode(this))
        {
          // Only links that use this notice's SdId as both node and port are touched. A link
          // follows the notice only if both of its ends are visible; otherwise it is hidden, even
          // when the notice becomes visible.
          if (itemConnector.From == this.SdId && itemConnector.FromPort == this.SdId)
          {
            if (itemConnector.AreBothPortPrototypeEndpointsVisible())
            {
              itemConnector.IsVisible = value;
            }
            else
            {
              itemConnector.IsVisible = Visibility.Hidden;
            }
          }

          if (itemConnector.To == this.SdId && itemConnector.ToPort == this.SdId)
          {
            if (itemConnector.AreBothPortPrototypeEndpointsVisible())
            {
              itemConnector.IsVisible = value;
            }
            else
            {
              itemConnector.IsVisible = Visibility.Hidden;
            }
          }
        }

        this.RaisePropertyChanged("IsVisible", tempValue, value);
      }
    }

    /// <summary>
    /// Returns a boolean value indicating if the visual representation can be hidden or not.
    /// </summary>
    /// <returns>True if the element can be hidden. Otherwise false.</returns>
    public bool CanHide()
    {
      var connectors = this.model.GetLinksForNode(this);

      // The first connector with a resolved port decides alone, by that port's visibility. Without
      // one, every IHideable to-node must be visible; with no to-nodes the check passes.
      foreach (var connectionAdornerViewModel in connectors.OfType<FreeTextNoticeConnectorViewModel>())
      {
        if (connectionAdornerViewModel.TargetPortPrototypeViewModel is
          not null)
        {
          return connectionAdornerViewModel.TargetPortPrototypeViewModel.IsVisible == Visibility.Visible;
        }
      }

      return this.model.GetToNodesForNode(this).OfType<IHideable>().All(element => element.IsVisible == Visibility.Visible);
    }

    /// <summary>
    /// The color of the areas which are not filled by any other visual element.
    /// </summary>
    /// <value>The remote background color accessor.</value>
    public Color RemoteBackgroundColorAccessor
    {
      get { return this.Color.Color; }
      // A new brush is created instead of changing the current one, so the previous brush object
      // keeps its color and a change notification is raised.
      set { this.Color = new SolidColorBrush(value); }
    }

    /// <summary>
    /// The color of the border of the element.
    /// </summary>
    /// <value>The remote border color accessor.</value>
    public Color RemoteBorderColorAccessor
    {
      get { return this.Stroke.Color; }
      set { this.Stroke = new SolidColorBrush(value); }
    }

    /// <summary>
    /// The thickness of the border of the element.
    /// </summary>
    /// <value>The remote border thickness accessor.</value>
    public int RemoteBorderThicknessAccessor
    {
      get { return this.StrokeThickness; }
      set { this.StrokeThickness = value; }
    }

    /// <summary>
    /// The remote font family accessor.
    /// </summary>
    /// <value>The remote font family accessor.</value>
    public string RemoteFontFamilyAccessor
    {
      get
      {
        var api = new RichTextEditApi(this.Value);
        return api.FontFamily;
      }

      set
      {
        // Each Remote text or font setter reparses the current RTF, changes one aspect and writes
        // the result back through Value. The length check and change notification therefore apply,
        // and an over-long result is rejected.
        var api = new RichTextEditApi(this.Value) { FontFamily = value };
        this.Value = api.RtfText;
      }
    }

    /// <summary>
    /// The remote font size accessor.
    /// </summary>
    /// <value>The remote font size accessor.</value>
    public float RemoteFontSizeAccessor
    {
      get
      {
        var api = new RichTextEditApi(this.Value);
        return (float)api.FontSize;
      }

      set
      {
        var api = new RichTextEditApi(this.Value) { FontSize = value };
        this.Value = api.RtfText;
      }
    }

    /// <summary>
    /// A secondary color of the element which may be rendered on top of the main color.
    /// </summary>
    /// <value>The remote font color accessor.</value>
    public Color RemoteForegroundColorAccessor
    {
      get
      {
        var api = new RichTextEditApi(this.Value) { };

        return api.ForegroundColor;
      }

      set
      {
        var api = new RichTextEditApi(this.Value) { ForegroundColor = value };
        this.Value = api.RtfText;
      }
    }

    /// <summary>
    /// Identifier-attribute of the element.
    /// </summary>
    /// <value>The remote identifier accessor.</value>
    public string RemoteIdentifierAccessor
    {
      get { return this.SdId; }
    }

    /// <summary>
    /// The remote text accessor.
    /// </summary>
    /// <value>The remote text accessor.</value>
    public string RemoteTextAccessor
    {
      get
      {
        var api = new RichTextEditApi(this.Value);
        return api.Text;
      }

      set
      {
        var api = new RichTextEditApi(this.Value) { Text = value };
        this.Value = api.RtfText;
      }
    }

    /// <summary>
    /// Visible-attribute of the element.
    /// </summary>
    /// <value>The remote visible accessor.</value>
    public bool RemoteVisibleAccessor
    {
      get
      {
        return this.IsVisible == Visibility.Visible;
      }

      set
      {
        // False maps to Hidden, the same mapping the visibility descriptor uses.
        this.IsVisible = value ? Visibility.Visible : Visibility.Hidden;
      }
    }

    /// <summary>
    /// Marks this instance for removal from the underlying data model.
    /// </summary>
    public void Remove()
    {
      this.model.RemoveFreeTextNoticeViewModel(this);
    }

    /// <summary>
    /// Apply the style of the given element to the current one.
    /// </summary>
    /// <param name="element">The element which style should be applied</param>
    public void ApplyStyleFrom(IStyleApplieable element)
    {
      // Descriptors pair by index, so the source must build the same list in the same order.
      // CanApplyStyleFrom ensures this by requiring the exact same type.
      for (var i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
      {
        if (this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply == false)
        {
          this.graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
        }
      }
    }

    public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
    {
      for (var i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
      {
        if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
        {
          // values[i] must belong to descriptor i, and the list needs at least as many entries as
          // there are descriptors. Entries for skipped descriptors still take up their position.
          this.graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
        }
      }
    }

    /// <summary>
    /// Determines whether the style of the given element can be applied to the current one.
    /// </summary>
    /// <param name="element">The element which style should be applied</param>
    /// <returns>True if the style can be applied. Otherwise false.</returns>
    public bool CanApplyStyleFrom(IStyleApplieable element)
    {
      return
        element != null &&
        !element.IsObsolete &&
        this.GetType() == element.GetType();
    }

    /// <summary>
    /// Create a copy of this instance.
    /// </summary>
    /// <returns>The copy of the current instance</returns>
    public override object Clone()
    {
      // The copy gets a fresh SdId, and its OriginalSdId is that new id, not this element's. Only
      // text, colors and border thickness are copied; size comes from the constructor defaults.
      // The assignments go through the setters, so the Value length check applies.
      return new FreeTextNoticeViewModel(this.model)
      {
        Value = this.text,
        Color = this.color,
        Stroke = this.stroke,
        StrokeThickness = this.strokeThickness,
      };
    }

    /// <summary>
    /// Gets the textual content for this element.
    /// </summary>
    /// <returns>The text which represents this element, as string.</returns>
    public override string GetPrimarilyText()
    {
      var api = new RichTextEditApi(this.Value);
      return api.Text;
    }

    /// <summary>
    /// Makes a xml representation of the element.
    /// </summary>
    /// <param name="n">The name tag.</param>
    /// <returns>returns an <see cref="XElement"/> containing the xml representation.</returns>
    public override XElement MakeXElement(XName n)
    {
      var xmlRepresentation = new XElement(n);
      IDependingFreeTextNoticeElement referencingElement = null;
      // Only the first to-node and the first to-link are considered. The port is looked up by the
      // link's ToPort only when that node is a SwComponentTypeViewModel or
      // SwComponentPrototypeViewModel.
      var referencingObject = this.model.GetToNodesForNode(this).FirstOrDefault() as
        IDependingFreeTextNoticeElement;
      var link = this.model.GetToLinksForNode(this).FirstOrDefault();

      var swcTypeVm = referencingObject as SwComponentTypeViewModel;
      if (swcTypeVm != null && link != null)
      {
        referencingElement = swcTypeVm.FindPortPrototypeViewModel(link.ToPort);
      }

      var swcPrototypeVm = referencingObject as SwComponentPrototypeViewModel;
      if (swcPrototypeVm != null && link != null)
      {
        referencingElement = swcPrototypeVm.FindPortPrototypeViewModel(link.ToPort);
      }

      // Colors are written with Color.ToString in the #AARRGGBB form, so opaque black becomes
      // "#FF000000".
      xmlRepresentation.Add(
        XHelper.Attribute("Id", this.OriginalSdId, string.Empty),
        XHelper.Attribute("ElementType", "FreeTextNotice", string.Empty),
        XHelper.Attribute("X", this.Location.X, 0d),
        XHelper.Attribute("Y", this.Location.Y, 0d),
        XHelper.Attribute("Width", this.Width, 0),
        XHelper.Attribute("Height", this.Height, 0),
        XHelper.Attribute("Text", this.Value, string.Empty),
        XHelper.Attribute("BorderThickness", this.StrokeThickness, 0),
        XHelper.Attribute("BackgroundColor", this.Color.Color.ToString(), string.Empty),
        XHelper.Attribute("BorderColor", this.Stroke.Color.ToString(), string.Empty),
        XHelper.Attribute("Visible", this.IsVisible == Visibility.Visible, true),
        referencingObject != null
            ? XHelper.Attribute("ReferencingElementId", referencingObject.SdId, string.Empty)
            : XHelper.Attribute("ReferencingElementId", string.Empty, string.Empty),
        referencingObject != null
            ? XHelper.Attribute("ReferencingElementName", referencingObject.Name, string.Empty)
            : XHelper.Attribute("ReferencingElementName", string.Empty, string.Empty),
        referencingElement != null
            ? XHelper.Attribute("ReferencingPortElementId", referencingElement.SdId, string.Empty)
            : XHelper.Attribute("ReferencingPortElementId", string.Empty, string.Empty),
        referencingElement != null
            ? XHelper.Attribute("ReferencingPortElementName", referencingElement.Name, string.Empty)
            : XHelper.Attribute("ReferencingPortElementId", string.Empty, string.Empty),
        XHelper.Attribute("ZIndex", this.ZIndex, 0));

      return xmlRepresentation;
    }

    /// <summary>
    /// The order here is a contract for index-based style transfer: 0 background, 1 border color, 2
    /// border thickness, 3 width, 4 height, 5 visibility. Reordering or inserting an entry shifts
    /// every later index.
    /// </summary>
    private void CreateGraphicalDescriptors()
    {
      this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

      // The setters go through the public properties, so each descriptor edit raises a change
      // notification.
      this.GraphicalPropertyDescriptors.Add(
        new BrushDescriptor(
          x =>
            {
              this.Color = x;
            }, () => { return this.Color; }, Resource.BackgroundColorCaption));

      this.GraphicalPropertyDescriptors.Add(
        new BrushDescriptor(
          x =>
            {
              this.Stroke = x;
            }, () => { return this.Stroke; }, Resource.BorderColorCaption));

      this.GraphicalPropertyDescriptors.Add(
        new NumericIntegerDescriptor(
          x =>
          {
            this.StrokeThickness = x;
          }, () => this.StrokeThickness, Resource.BorderThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue, false));

      this.GraphicalPropertyDescriptors.Add(
        new NumericIntegerDescriptor(
          x =>
          {
            this.Width = x;
          }, () => this.Width, Resource.WidthCaption, DefaultLayoutFactory.MinimumDiagramBaseNodeWidth, DefaultLayoutFactory.MaximumDiagramBaseNodeWidth, true));

      this.GraphicalPropertyDescriptors.Add(
        new NumericIntegerDescriptor(
          x =>
          {
            this.Height = x;
          }, () => this.Height, Resource.HeightCaption, DefaultLayoutFactory.MinimumDiagramBaseNodeHeight, DefaultLayoutFactory.MaximumDiagramBaseNodeHeight, true));

      this.GraphicalPropertyDescriptors.Add(
        new BooleanDescriptor(
          x =>
          {
            this.IsVisible = x ? Visibility.Visible : Visibility.Hidden;
          }, () => this.IsVisible == Visibility.Visible, Resource.IsVisibleCaption));
    }
    #endregion
  }
}
