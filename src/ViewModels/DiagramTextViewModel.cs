/*
 * Holds the view model for a free-text node on a diagram: rich text in RTF form plus a background
 * brush, a border brush, a border thickness and visibility. The RTF string is the single source
 * for font family, font size, foreground colour and plain text. Each of those accessors parses
 * Value with RichTextEditApi, changes one aspect and writes the regenerated RTF back through the
 * Value setter, so every edit passes its length check and raises its change notification. The
 * constructor builds a fixed-order list of graphical property descriptors that the style-copy
 * methods walk by index. MakeXElement turns the state into the element saved with the diagram.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.Linq;
    using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
    using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
    using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
    using torneTec.SystemDesk.Components.DiagramManager.Messages;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using Northwoods.GoXam.Model;

    internal sealed class DiagramTextViewModel : DiagramBaseNodeViewModel, IContainsSdId, IRemoveable, IRemoteFontFamilyConfiguratable,
        IRemoteIdentifierRetrievable, IHelpdeskEntryPoint, IGraphicalPropertyEditable,
        IStyleApplieable, IEditable, IRemoteBackgroundColorConfiguratable,
        IRemoteBorderColorConfiguratable, IRemoteForegroundColorConfiguratable, IRemoteTextConfiguratable, IRemoteFontSizeConfiguratable,
        IRemoteBorderThicknessConfiguratable, IHideable, IRemoteVisibleStateConfiguratable, ICopyable, ICleanup
    {
        /// <summary>
        /// Background fill brush, exposed through Color, the first graphical descriptor and
        /// RemoteBackgroundColorAccessor, and saved as BackgroundColor.
        /// </summary>
        private SolidColorBrush color;

        /// <summary>
        /// Built once by CreateGraphicalDescriptors and set to null by a full Cleanup. The index
        /// order of this list is what both ApplyStyleFrom overloads rely on.
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;

        /// <summary>
        /// Never assigned in the constructor, so it starts at the enum default, Visibility.Visible,
        /// and a new text node is shown.
        /// </summary>
        private Visibility isVisible;

        /// <summary>
        /// The same model passed to the base constructor, kept here for Remove and Clone. A full
        /// Cleanup sets it to null.
        /// </summary>
        private IAbstractDiagramModel model;

        private SolidColorBrush stroke;

        /// <summary>
        /// Starts at 1. The thickness descriptor is given MinimumThicknessValue and
        /// MaximumThicknessValue as its bounds.
        /// </summary>
        private int strokeThickness;

        /// <summary>
        /// Raw RTF exactly as last stored. The Value getter returns a re-rendered copy of it rather
        /// than this string itself.
        /// </summary>
        private string text;
        
        public DiagramTextViewModel(IAbstractDiagramModel model)
            : base(model)
        {
            this.model = model;
            this.strokeThickness = 1;
            this.Category = "DiagramText";
            // A fresh GUID string for every instance, including clones, because Clone goes through
            // this constructor and does not copy SdId.
            this.SdId = Guid.NewGuid().ToString();
            
            // The default caption is converted to RTF so the backing field holds RTF from the
            // start. Every RichTextEditApi parse then receives RTF, never plain text.
            this.text = Properties.Resource.DefaultDiagramTextValue.ConvertToRtf();

            this.Width = DefaultLayoutFactory.DefaultFreeTextNodeWidth;
            this.Height = DefaultLayoutFactory.DefaultFreeTextNodeHeight;

            this.color = DefaultLayoutFactory.GetDefaultDiagramTextBrush();
            this.stroke = DefaultLayoutFactory.GetDefaultDiagramTextStroke();

            // Runs last so the descriptors are created after all fields are set. Their lambdas
            // capture this, so they read and write the live properties.
            this.CreateGraphicalDescriptors();
        }
        
        
        public SolidColorBrush Color
        {
            get => this.color;
            // Raises the change notification on every assignment, passing the old and new brush,
            // even when the same brush is assigned again.
            set
            {
                SolidColorBrush oldValue = this.color;
                this.color = value;

                this.RaisePropertyChanged("Color", oldValue, value);
            }
        }
        
        /// <summary>
        /// Uses the same minimum that the height descriptor is given as its lower bound.
        /// </summary>
        public override int MinHeight
        {
            get { return DefaultLayoutFactory.MinimumDiagramTextHeight; }
        }

        public override int MinWidth
        {
            get { return DefaultLayoutFactory.MinimumDiagramTextWidth; }
        }
        
        public SolidColorBrush Stroke
        {
            get => this.stroke;

            set
            {
                SolidColorBrush oldValue = this.stroke;
                this.stroke = value;
                this.RaisePropertyChanged("Stroke", oldValue, value);
            }
        }

        public int StrokeThickness
        {
            get => this.strokeThickness;

            set
            {
                int oldValue = this.strokeThickness;
                this.strokeThickness = value;
                this.RaisePropertyChanged("StrokeThickness", oldValue, value);
            }
        }
        
        /// <summary>
        ///     sets and gets the rich text of the diagram text
        /// </summary>
        public string Value
        {
            get
            {
                // Re-parses the stored RTF on every read and returns the API's RtfText. A read can
                // therefore differ textually from what was set.
                RichTextEditApi api = new RichTextEditApi(this.text);
                return api.RtfText;
            }

            set
            {
                // Accepts lengths from 1 to 19,999 characters of RTF, markup included, not visible
                // text. For example, a 20,000-character string is rejected.
                if (value.Length > 0 && value.Length < 20000)
                {
                    string oldName = this.text;
                    this.text = value;
                    this.RaisePropertyChanged("Value", oldName, value);
                }
                else
                {
                    // A rejected value leaves the stored text unchanged and raises no change.
                    // Instead it submits and displays an error message: the empty-input message
                    // for length 0, otherwise the too-long message.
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
        ///     Cleanup method
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            // With onlyUnregister set to true this method does nothing. With false it releases the
            // descriptors and the model, after which Remove, Clone and the style methods cannot
            // use them.
            if (!onlyUnregister)
            {
                this.graphicalPropertyDescriptors.Clear();
                this.model = null;

                this.graphicalPropertyDescriptors = null;
            }
        }

        public string SdId { get; set; }
        
        /// <summary>
        /// Check if the object can be copied.
        /// </summary>
        /// <returns>returns true if the object can be copied.</returns>
        public bool CanCopy()
        {
            return true;
        }

        /// <summary>
        /// Get the list of object which have to be copied if the element is copied.
        /// </summary>
        public List<GraphicalCopyItem> GetDependingElementsCopyList()
        {
            // A text node has no dependent graphical elements that must be copied with it.
            return new List<GraphicalCopyItem>();
        }

        /// <summary>
        /// Get list of elements which have also to be part of the copy operation. 
        /// DiagramElements are working with a combination of model (EntityModel) objects and Viewmodels. At least both need to be copied.
        /// </summary>
        public List<IBaseElement> GetEntityCopyList()
        {
            // A text node has no entity model objects behind it, so only the view model itself is
            // copied.
            return new List<IBaseElement>();
        }

        /// <summary>
        /// Get list of elements which have also to be part of the copy operation. 
        /// DiagramElements are working with a combination of model (EntityModel) objects and Viewmodels. At least both need to be copied.
        /// </summary>
        public List<object> GetGraphicalCopyList()
        {
            // The copy consists of this view model alone.
            return new List<object>
                       {
                           this
                       };
        }
        
        public bool OpenTextEditor()
        {
            // The dialog is seeded with the current RTF. Value is assigned only when ShowDialog
            // returns true, so Cancel leaves the text untouched.
            TextEditorDialog dialog = new TextEditorDialog { PrimaryText = this.Value };
            if (dialog.ShowDialog() == true)
            {
                // Goes through the Value setter, so the length check decides whether the text
                // actually changes. The method still returns true because the dialog was
                // confirmed.
                this.Value = dialog.PrimaryText;
                return true;
            }

            return false;
        }

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get { return this.graphicalPropertyDescriptors; }
        }
        
        public void OpenAssociatedHelpDeskPage()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.DiagramText);
        }
        
        public Image EditorIcon
        {
            get { return DiagramManagerImages.DiagramText; }
        }

        public override string EditorName
        {
            // The editor shows the plain text extracted from the RTF, not the markup.
            get { return this.GetPrimarilyText(); }
        }
        
        public override Visibility IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                // Unlike Color, Stroke and StrokeThickness, this setter raises a notification only
                // on a real change.
                if (this.isVisible != value)
                {
                    var oldValue = isVisible;
                    this.isVisible = value;
                    
                    this.RaisePropertyChanged("IsVisible", oldValue, value);
                }
            }
        }
        
        /// <summary>
        /// Can the IsVisible property be changed for this object?
        /// </summary>
        public bool CanHide()
        {
            return true;
        }

        /// <summary>
        /// Gets/sets the model properties BackgroundColor
        /// </summary>
        public System.Windows.Media.Color RemoteBackgroundColorAccessor
        {
            get
            {
                // Reads the colour of the current brush. The setter always wraps the value in a
                // new SolidColorBrush and goes through Color, so it notifies.
                return this.Color.Color;
            }
            set
            {
                this.Color = new SolidColorBrush(value);
            }
        }
        
        /// <summary>
        /// Gets/sets the model properties BorderColor
        /// </summary>
        public System.Windows.Media.Color RemoteBorderColorAccessor
        {
            get
            {
                return this.Stroke.Color;
            }
            set
            {
                this.Stroke = new SolidColorBrush(value); 
            }
        }
        
        /// <summary>
        /// Gets/sets the model properties for the border thickness
        /// </summary>
        public int RemoteBorderThicknessAccessor
        {
            get
            {
                return this.StrokeThickness;
            }
            set
            {
                this.StrokeThickness = value;
            }
        }
        
        /// <summary>
        /// Gets/sets the FontFamiliy
        /// </summary>
        public string RemoteFontFamilyAccessor
        {
            get
            {
                // The font family is read from the parsed RTF. The setter writes the regenerated
                // RTF back through Value.
                var api = new RichTextEditApi(this.Value);
                return api.FontFamily;
            }
            set
            {
                var api = new RichTextEditApi(this.Value){ FontFamily = value};
                this.Value = api.RtfText;
            }
        }
        
        /// <summary>
        /// Gets/sets the FontSize
        /// </summary>
        public float RemoteFontSizeAccessor
        {
            get
            {
                var api = new RichTextEditApi(this.Value);
                // The API's font size is narrowed to float for the interface.
                return (float)api.FontSize;
            }
            set
            {
                var api = new RichTextEditApi(this.Value){ FontSize = value};
                this.Value = api.RtfText;
            }
        }
        
        /// <summary>
        /// Gets/sets the ForegroundColor and text has to be take from the rtf text property
        /// </summary>
        public System.Windows.Media.Color RemoteForegroundColorAccessor
        {
            get
            {
                var api = new RichTextEditApi(this.Value);
                // Copies the A, R, G and B channels into a new WPF Color.
                var retVal = new System.Windows.Media.Color { A = api.ForegroundColor.A, R = api.ForegroundColor.R, G = api.ForegroundColor.G, B = api.ForegroundColor.B };
                
                return retVal;
            }
            set
            {
                // The regenerated RTF goes back through Value, so its length check also applies to
                // colour changes.
                var api = new RichTextEditApi(this.Value) { ForegroundColor = value };
                this.Value = api.RtfText;
            }
        }

        /// <summary>
        ///     Gets the SdId in the model. This identifier identifies an unique entry in the sid manager of SystemDesk.
        /// </summary>
        public string RemoteIdentifierAccessor
        {
            get
            {
                return this.SdId;
            }
        }
        
        public string RemoteTextAccessor
        {
            get
            {
                var api = new RichTextEditApi(this.Value);
                // Plain text without formatting. The setter keeps the formatting that
                // RichTextEditApi carries over and replaces only the text.
                return api.Text;
            }
            set
            {
                var api = new RichTextEditApi(this.Value){ Text = value};
                this.Value = api.RtfText;
            }
        }

        /// <summary>
        /// Gets/sets the model properties visible
        /// </summary>
        public bool RemoteVisibleAccessor
        {
            get
            {
                // Hidden and Collapsed both read as false. Setting false always uses Collapsed.
                return this.IsVisible == Visibility.Visible;
            }
            set
            {
                this.IsVisible = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Removes the element from designs data-structure.
        /// </summary>
        public void Remove()
        {
            // Removal is delegated to the model, so this requires the model reference that a full
            // Cleanup clears.
            this.model.RemoveDiagramTextViewModel(this);
        }
        
        /// <summary>
        /// Applies the graphical properties of the passed element to this object
        /// </summary>
        /// <param name="element">the source element</param>
        public void ApplyStyleFrom(IStyleApplieable element)
        {
            // An obsolete source is ignored. Values are copied by index, so the source's
            // descriptor list must have the same order and at least the same length.
            // CanApplyStyleFrom ensures this by requiring the same runtime type. For example,
            // index 3 copies Width to Width.
            if (!element.IsObsolete)
            {
                for (int i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
                {
                    // Descriptors flagged IgnoreDuringStyleApply keep their current value. Every
                    // other descriptor receives the value at the same index.
                    if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                    {
                        this.graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
                    }
                }
            }
        }
            
        /// <summary>
        /// Applies the graphical properties of the passed element to this object
        /// </summary>
        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            // A null list is ignored. Otherwise the values must follow the descriptor order built
            // in CreateGraphicalDescriptors: background, border colour, thickness, width, height,
            // visibility.
            if (graphicalPropertyDescriptorsValues != null)
            {
                for (int i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
                {
                    if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                    {
                        this.graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
                    }
                }
            }  
        }
        
        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            // Style transfer is allowed only from a non-null, non-obsolete element of exactly this
            // runtime type, which guarantees a matching descriptor layout.
            return element != null && !element.IsObsolete && this.GetType() == element.GetType();
        }
        
        /// <summary>
        ///     Clone function creates a copy of the entity
        /// </summary>
        /// <returns>clone of type IShape, which has to be casted to the correct type</returns>
        public override object Clone()
        {
            // The new instance gets a fresh SdId and its own descriptors. Width and Height are not
            // copied, so they take the constructor defaults. The brushes are shared by reference,
            // and Value passes through the length check.
            return new DiagramTextViewModel(this.model)
            {
                Text = this.text, Value = this.text, Color = this.color, Stroke = this.stroke, StrokeThickness = this.strokeThickness
            };
        }
        
        /// <summary>
        ///     Gets text used to save and display.
        /// </summary>
        /// <returns></returns>
        public override string GetPrimarilyText()
        {
            // The returned text is what EditorName shows.
            RichTextEditApi api = new RichTextEditApi(this.Value);
            return api.Text;
        }
        
        /// <summary>
        ///     Overrides the makeXElement method which will be called when the diagram is saved
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public override XElement MakeXElement(XName n)
        {
            XElement result = new XElement(n);
            // Each attribute call also receives a default value of matching type: empty string, 0,
            // or true for Visible.
            result.Add(XHelper.Attribute("Id", this.SdId, string.Empty));
            result.Add(XHelper.Attribute("ElementType", "DiagramText", string.Empty));
            result.Add(XHelper.Attribute("X", this.Location.X, 0d));
            result.Add(XHelper.Attribute("Y", this.Location.Y, 0d));
            result.Add(XHelper.Attribute("Width", this.Width, 0));
            result.Add(XHelper.Attribute("Height", this.Height, 0));
            // Saves the re-rendered RTF from the Value getter, not the raw field.
            result.Add(XHelper.Attribute("Text", this.Value, string.Empty));
            result.Add(XHelper.Attribute("BorderThickness", this.StrokeThickness, 0));
            // WPF Color.ToString produces the #AARRGGBB hex form.
            result.Add(XHelper.Attribute("BackgroundColor", this.Color.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("BorderColor", this.Stroke.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("ZIndex", this.ZIndex, 0));
            result.Add(XHelper.Attribute("Visible", this.IsVisible == Visibility.Visible, true));
            
            return result;
        }


        private void CreateGraphicalDescriptors()
        {
            // The order built here is fixed: 0 background, 1 border colour, 2 border thickness, 3
            // width, 4 height, 5 visibility. Both ApplyStyleFrom overloads index by it, so a
            // reorder breaks style copying between instances.
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();
            
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.Color = x, () => this.Color, Resource.BackgroundColorCaption));
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.Stroke = x, () => this.Stroke, Resource.BorderColorCaption));
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.StrokeThickness = x, () => this.StrokeThickness, Resource.BorderThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue, false));
            // The width bounds use the text-specific minimum, the same value as MinWidth, and the
            // generic base-node maximum.
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.Width = x, () => this.Width, Resource.WidthCaption, DefaultLayoutFactory.MinimumDiagramTextWidth, DefaultLayoutFactory.MaximumDiagramBaseNodeWidth, true));
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.Height = x, () => this.Height, Resource.HeightCaption, DefaultLayoutFactory.MinimumDiagramTextHeight, DefaultLayoutFactory.MaximumDiagramBaseNodeHeight, true));
            // Maps the boolean to Visible or Collapsed in the same way as RemoteVisibleAccessor.
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.IsVisible = x ? Visibility.Visible : Visibility.Collapsed, () => this.IsVisible == Visibility.Visible, Resource.IsVisibleCaption));
        }
    }
}
