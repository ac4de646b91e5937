namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.Linq;
    using torneTec.SystemDesk.Components.DiagramManager;
    using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using Northwoods.GoXam.Model;

    /// <summary>
    /// Class DiagramNoteViewModel.
    /// </summary>
    /// <seealso cref="torneTec.SystemDesk.Components.DiagramManager.IContainsSdId" />
    /// <seealso cref="DiagramBaseNodeViewModel" />
    internal sealed class DiagramNoteViewModel : DiagramBaseNodeViewModel,
                                                 IContainsSdId,
                                                 IRemoteVisibleStateConfiguratable,
                                                 IRemoveable,
                                                 IHideable,
                                                 IRemoteFontFamilyConfiguratable,
                                                 IRemoteIdentifierRetrievable,
                                                 IHelpdeskEntryPoint,
                                                 IGraphicalPropertyEditable,
                                                 IUpdatable,
                                                 IStyleApplieable,
                                                 IRemoteBackgroundColorConfiguratable,
                                                 IRemoteFontSizeConfiguratable,
                                                 IRemoteBorderColorConfiguratable,
                                                 IRemoteForegroundColorConfiguratable,
                                                 IRemoteBorderThicknessConfiguratable
    {
        /// <summary>
        /// The model
        /// </summary>
        private readonly IAbstractDiagramModel model;

        /// <summary>
        /// The color
        /// </summary>
        private SolidColorBrush color;

        /// <summary>
        /// The created date
        /// </summary>
        private string createdDate;

        /// <summary>
        /// The creation autor
        /// </summary>
        private string creationAutor;

        /// <summary>
        /// The font family
        /// </summary>
        private FontFamily fontFamily;

        /// <summary>
        /// The font size
        /// </summary>
        private float fontSize;

        /// <summary>
        /// The font style
        /// </summary>
        private FontStyle fontStyle;

        /// <summary>
        /// The foreground color
        /// </summary>
        private SolidColorBrush foregroundColor;

        /// <summary>
        /// The graphical property descriptors
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;

        /// <summary>
        /// The is visible
        /// </summary>
        private Visibility isVisible;

        /// <summary>
        /// The label
        /// </summary>
        private string label;

        /// <summary>
        /// The last modified date
        /// </summary>
        private string lastModifiedDate;

        /// <summary>
        /// The modification autor
        /// </summary>
        private string modificationAutor;

        /// <summary>
        /// The name (extended object name)
        /// </summary>
        private string name;

        /// <summary>
        /// The stroke
        /// </summary>
        private SolidColorBrush stroke;

        /// <summary>
        /// The stroke thickness
        /// </summary>
        private int strokeThickness;

        /// <summary>
        /// The text
        /// </summary>
        private string text;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramNoteViewModel" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public DiagramNoteViewModel(IAbstractDiagramModel model)
            : base(model)
        {
            // Fields are assigned directly, so no change notifications are raised during
            // construction.
            this.model = model;
            this.strokeThickness = 1;
            this.Category = "DiagramNote";
            this.SdId = Guid.NewGuid().ToString();
            this.fontSize = DefaultLayoutFactory.DefaultFontSize;
            this.color = DefaultLayoutFactory.GetDefaultDiagramNoteBrush();
            this.stroke = DefaultLayoutFactory.GetDefaultDiagramNoteStroke();
            this.foregroundColor = DefaultLayoutFactory.GetDefaultForegroundBrush();
            this.fontFamily = new FontFamily("Microsoft Sans Serif");

            // Author, name and dates are captured inside one user transaction. The author is the
            // operating system user name, and dates are the current date in the current culture's
            // short format, kept as strings and never parsed here.
            using (var ta = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetShortNameTransaction)))
            {
                this.creationAutor = Environment.UserName;
                // The name mirrors the diagram's name at creation; Update refreshes it later.
                this.name = this.model.DiagramName;
                this.modificationAutor = Environment.UserName;
                this.createdDate = DateTime.Now.ToShortDateString();
                this.lastModifiedDate = DateTime.Now.ToShortDateString();
                // Builds text and label from the five header fields, so it must run after all of
                // them are set.
                this.GenerateText();
            }


            // Runs after the text is built; the descriptor order here fixes the indices that style
            // apply relies on.
            this.CreateGraphicalDescriptors();
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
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
                this.RaisePropertyChanged(nameof(this.Color), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        public string CreatedDate
        {
            get
            {
                return this.createdDate;
            }

            set
            {
                var oldValue = this.createdDate;
                this.createdDate = value;
                // Changing a header field regenerates Value and Label, and GenerateText raises
                // their change notifications itself.
                this.GenerateText();
                this.RaisePropertyChanged(nameof(this.Value), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the creation autor.
        /// </summary>
        /// <value>The creation autor.</value>
        public string CreationAutor
        {
            get
            {
                return this.creationAutor;
            }

            set
            {
                var oldValue = this.creationAutor;
                this.creationAutor = value;
                this.GenerateText();
                this.RaisePropertyChanged(nameof(this.Value), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>The font family.</value>
        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                var oldValue = this.fontFamily;
                this.fontFamily = value;
                this.RaisePropertyChanged(nameof(this.FontFamily), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public float FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                var oldValue = this.fontSize;
                this.fontSize = value;
                this.RaisePropertyChanged(nameof(this.FontSize), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <value>The font style.</value>
        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }

            set
            {
                var oldValue = this.fontStyle;
                this.fontStyle = value;
                this.RaisePropertyChanged(nameof(this.FontStyle), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the color of the foreground.
        /// </summary>
        /// <value>The color of the foreground.</value>
        public SolidColorBrush ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }

            set
            {
                var oldValue = this.foregroundColor;
                this.foregroundColor = value;
                this.RaisePropertyChanged(nameof(this.ForegroundColor), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the last modified date.
        /// </summary>
        /// <value>The last modified date.</value>
        public string LastModifiedDate
        {
            get
            {
                return this.lastModifiedDate;
            }

            set
            {
                var oldValue = this.lastModifiedDate;
                this.lastModifiedDate = value;
                this.GenerateText();
                this.RaisePropertyChanged(nameof(this.Value), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the modification autor.
        /// </summary>
        /// <value>The modification autor.</value>
        public string ModificationAutor
        {
            get
            {
                return this.modificationAutor;
            }

            set
            {
                var oldValue = this.modificationAutor;
                this.modificationAutor = value;
                this.GenerateText();
                this.RaisePropertyChanged(nameof(this.Value), oldValue, value);
            }
        }

        /// <summary>
        /// Gets the minimum height.
        /// </summary>
        /// <value>The minimum height.</value>
        public override int MinHeight => 25;

        /// <summary>
        /// Gets or sets the extended object name.
        /// </summary>
        /// <value>The extended object name.</value>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                var oldValue = this.name;
                this.name = value;
                this.GenerateText();
                this.RaisePropertyChanged(nameof(this.Value), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the stroke.
        /// </summary>
        /// <value>The stroke.</value>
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
                this.RaisePropertyChanged(nameof(this.Stroke), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the stroke thickness.
        /// </summary>
        /// <value>The stroke thickness.</value>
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
                this.RaisePropertyChanged(nameof(this.StrokeThickness), oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the diagram note value.
        /// </summary>
        /// <value>The diagram note value.</value>
        public string Value
        {
            get
            {
                return this.text;
            }

            // Sets the text without notification, and the next GenerateText overwrites it with the
            // generated header.
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the label for this item
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get
            {
                return this.label;
            }

            // Like Value, the next GenerateText overwrites this, and setting it raises no change.
            set
            {
                this.label = value;
            }
        }

        #region Implementation of IContainsSdId

        /// <summary>
        /// Gets or sets the unique identifier of this note.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string SdId { get; set; }

        #endregion

        #region Implementation of IGraphicalPropertyEditable

        /// <summary>
        /// Gets the graphical property descriptors.
        /// </summary>
        /// <value>The graphical property descriptors.</value>
        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors => this.graphicalPropertyDescriptors;

        /// <summary>
        /// Method to open the HelpDesk page where this viewmodel object is described
        /// </summary>
        public void OpenAssociatedHelpDeskPage()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.DiagramNote);
        }

        /// <summary>
        /// Gets the editor icon.
        /// </summary>
        /// <value>The editor icon.</value>
        public Image EditorIcon => DiagramManagerImages.DiagramNote;

        /// <summary>
        /// Gets the name of the editor.
        /// </summary>
        /// <value>The name of the editor.</value>
        public override string EditorName =>
            Resource.NameCaption + " " + this.name + Environment.NewLine + Resource.CreatedByCaption + " " + this.creationAutor + " (" + this.createdDate + ")" + Environment.NewLine + Resource.ModifiedByCaption +
            " " + this.modificationAutor + " (" + this.lastModifiedDate + ")";

        /// <summary>
        /// Gets or sets the is visible.
        /// </summary>
        /// <value>The is visible.</value>
        public override Visibility IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                // Setting the same visibility raises no change.
                if (this.isVisible != value)
                {
                    var oldValue = this.isVisible;
                    this.isVisible = value;
                    this.RaisePropertyChanged(nameof(this.IsVisible), oldValue, value);
                }
            }
        }

        #endregion

        /// <summary>
        /// States if a element can be hidden.
        /// </summary>
        /// <returns>
        /// True if the element can be hidden. If not, false.
        /// </returns>
        public bool CanHide()
        {
            return true;
        }

        /// <summary>
        /// The getter throws NullReferenceException when the brush is null; the setter always
        /// installs a new brush.
        /// </summary>
        public Color RemoteBackgroundColorAccessor
        {
            get
            {
                return this.Color.Color;
            }

            set
            {
                this.Color = new SolidColorBrush(value);
            }
        }

        public Color RemoteBorderColorAccessor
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

        public float RemoteFontSizeAccessor
        {
            get
            {
                return this.FontSize;
            }

            set
            {
                this.FontSize = value;
            }
        }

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

        public string RemoteFontFamilyAccessor
        {
            get
            {
                return this.FontFamily.Source;
            }

            set
            {
                this.FontFamily = new FontFamily(value);
            }
        }

        public Color RemoteForegroundColorAccessor
        {
            get
            {
                return this.ForegroundColor.Color;
            }

            set
            {
                this.ForegroundColor = new SolidColorBrush(value);
            }
        }

        public string RemoteIdentifierAccessor => this.SdId;

        /// <summary>
        /// false maps to Hidden; Collapsed, if set elsewhere, reads back as false.
        /// </summary>
        public bool RemoteVisibleAccessor
        {
            get
            {
                return this.IsVisible == Visibility.Visible;
            }

            set
            {
                this.IsVisible = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Removes this instance.
        /// </summary>
        public void Remove()
        {
            // Removal is delegated to the owning model, which must still be the one this note was
            // created with.
            this.model.RemoveDiagramNoteViewModel(this);
        }

        /// <summary>
        /// Method to apply the style of the given object to this element
        /// </summary>
        /// <param name="element">Source object from which the style should be taken</param>
        public void ApplyStyleFrom(IStyleApplieable element)
        {
            // Descriptors are matched by index, so the source must be a note with the same seven
            // descriptors in the same order; CanApplyStyleFrom checks the exact type. Entries
            // flagged IgnoreDuringStyleApply keep their current value.
            for (int i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
            {
                if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    this.graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
                }
            }
        }

        /// <summary>
        /// Method to apply the style defined by given object descriptors to this element
        /// </summary>
        /// <param name="graphicalPropertyDescriptorsValues">Values to apply on all descriptors</param>
        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            // The values list must hold at least seven entries, in the order
            // CreateGraphicalDescriptors adds them.
            for (int i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
            {
                if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    this.graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
                }
            }
        }

        /// <summary>
        /// Checks if given object is valid to be used for style apply operation
        /// </summary>
        /// <param name="element">Element style to be checked</param>
        /// <returns>True, if given element is valid to be used for Apply Style operation</returns>
        /// <seealso cref="IStyleApplieable" />
        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            // Exact runtime type match, so only another note qualifies.
            return element != null && element.IsObsolete == false && this.GetType() == element.GetType();
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        /// <param name="nameOnlyUpdate">if set to <c>true</c> [name only update].</param>
        public void Update(bool nameOnlyUpdate = false)
        {
            // A model transaction named "Update" is opened and committed inside the user
            // transaction, so the change lands as one undoable step.
            using (var ta = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetShortNameTransaction)))
            {
                this.model.StartTransaction("Update");

                // A name-only update picks up the current diagram name without stamping a new
                // modifier or date.
                if (nameOnlyUpdate)
                {
                    this.name = this.model.DiagramName;
                    this.GenerateText();
                }
                else
                {
                    // A full update stamps the current user and today's short date as the last
                    // modification before regenerating the text.
                    this.modificationAutor = Environment.UserName;
                    this.lastModifiedDate = DateTime.Now.ToShortDateString();
                    this.name = this.model.DiagramName;
                    this.GenerateText();
                }

                this.model.CommitTransaction("Update");
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A new instance of this current type with the same properties</returns>
        public override object Clone()
        {
            // The constructor gives the clone a fresh SdId, the current diagram name, and the
            // current user and date as modifier. The initializer then restores creator and
            // creation date through setters, and each of those regenerates the text. Brushes and
            // the font family are shared by reference.
            return new DiagramNoteViewModel(this.model)
            {
                Text = this.text,
                Color = this.color,
                Stroke = this.stroke,
                StrokeThickness = this.strokeThickness,
                FontFamily = this.fontFamily,
                FontSize = this.fontSize,
                FontStyle = this.fontStyle,
                ForegroundColor = this.foregroundColor,
                IsVisible = this.isVisible,
                CreationAutor = this.creationAutor,
                CreatedDate = this.createdDate
            };
        }

        /// <summary>
        /// Gets the primarily text.
        /// </summary>
        /// <returns>The primarily text.</returns>
        public override string GetPrimarilyText()
        {
            return this.text;
        }

        /// <summary>
        /// Used when serializing diagrams.
        /// </summary>
        /// <param name="n">The n.</param>
        /// <returns>A new instance of <see cref="XElement" /> with this current serialized as XML.</returns>
        public override XElement MakeXElement(XName n)
        {
            XElement result = new XElement(n);
            result.Add(XHelper.Attribute("Id", this.SdId, string.Empty));
            // ElementType is fixed text here, so renaming the class does not change the saved
            // value.
            result.Add(XHelper.Attribute("ElementType", "DiagramNote", string.Empty));
            result.Add(XHelper.Attribute("X", this.Location.X, 0d));
            result.Add(XHelper.Attribute("Y", this.Location.Y, 0d));
            result.Add(XHelper.Attribute("Width", this.Width, 0));
            result.Add(XHelper.Attribute("Height", this.Height, 0));
            result.Add(XHelper.Attribute("FontSize", (double)this.FontSize, 0d));
            result.Add(XHelper.Attribute("FontFamily", this.FontFamily.Source, string.Empty));
            result.Add(XHelper.Attribute("BorderThickness", this.StrokeThickness, 0));
            result.Add(XHelper.Attribute("FontColor", this.ForegroundColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("BackgroundColor", this.Color.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("BorderColor", this.Stroke.Color.ToString(), string.Empty));
            // Dates are written exactly as the stored strings, in the short date format of the
            // culture that produced them.
            result.Add(XHelper.Attribute("CreatedBy", this.creationAutor, string.Empty));
            result.Add(XHelper.Attribute("CreatedAt", this.CreatedDate, string.Empty));
            result.Add(XHelper.Attribute("ModifiedBy", this.modificationAutor, string.Empty));
            result.Add(XHelper.Attribute("ModifiedAt", this.LastModifiedDate, string.Empty));
            result.Add(XHelper.Attribute("Name", this.name, string.Empty));
            result.Add(XHelper.Attribute("ZIndex", this.ZIndex, 0));
            result.Add(XHelper.Attribute("Visible", this.IsVisible == Visibility.Visible, true));
            return result;
        }

        /// <summary>
        /// Creates the graphical descriptors.
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            // The order here defines descriptor indices for ApplyStyleFrom. Notes have no width or
            // height entries, so their lists are not interchangeable with boundary lists.
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            // BackgroundColor
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.Color = x, () => this.Color, Resource.BackgroundColorCaption));

            // BorderColor
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.Stroke = x, () => this.Stroke, Resource.BorderColorCaption));

            // Border size (Stroke thickness)
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.StrokeThickness = x, () => this.StrokeThickness, Resource.BorderThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue, false));

            // Foreground Color
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.ForegroundColor = x, () => this.ForegroundColor, Resource.FontColorCaption));

            // Font Family
            this.GraphicalPropertyDescriptors.Add(new FontDescriptor(x => this.FontFamily = x, () => this.FontFamily, Resource.FontFamilyCaption));

            // Font size
            this.GraphicalPropertyDescriptors.Add(new NumericFloatDescriptor(x => this.FontSize = x, () => this.FontSize, Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize));

            // This component is either visible or not.
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.IsVisible = x ? Visibility.Visible : Visibility.Hidden, () => this.IsVisible == Visibility.Visible, Resource.IsVisibleCaption));
        }

        /// <summary>
        /// Generates the text.
        /// </summary>
        private void GenerateText()
        {
            var oldTextValue = this.text;
            var oldLabelValue = this.label;

            // Three lines: name, then creator with creation date, then modifier with modification
            // date. For name N, creator A on date D and modifier B on date E this gives "N", "A
            // (D)", "B (E)".
            this.text = this.name + Environment.NewLine + this.creationAutor + " (" + this.createdDate + ")" + Environment.NewLine + this.modificationAutor + " (" + this.lastModifiedDate + ")";
            // Holds the three captions line for line with the text above, so both must keep the
            // same line count.
            this.label = Resource.NameCaption + Environment.NewLine + Resource.CreatedByCaption + Environment.NewLine + Resource.ModifiedByCaption;
            this.RaisePropertyChanged(nameof(this.Value), oldTextValue, this.Text);
            this.RaisePropertyChanged(nameof(this.Label), oldLabelValue, this.Label);
        }
    }
}
