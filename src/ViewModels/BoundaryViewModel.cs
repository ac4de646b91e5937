/*
 * Holds the editable state of one boundary node on a diagram: a GoXam group node with a caption,
 * fill, border and font settings, size and visibility, where each setter stores the value and
 * raises a property-change notification. The same fields are reached three ways: through typed
 * properties used by bindings, through the Remote*Accessor properties that convert to and from
 * plain colors, strings, ints and enums, and through a list of graphical property descriptors
 * built once in the constructor, whose delegates call back into the typed properties. Style
 * copying, cloning and XML export all read and write through those typed properties. A full
 * Cleanup drops the model and the descriptor list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using System.Xml.Linq;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    internal sealed class BoundaryViewModel : DiagramBaseNodeViewModel, IHideable, IContainsSdId, IRemoteVisibleStateConfiguratable, IRenameable, IRemoveable, IHelpdeskEntryPoint, IRemoteFontFamilyConfiguratable, IRemoteIdentifierRetrievable, IRemoteBorderStyleConfiguratable, ICleanup, IGraphicalPropertyEditable, IStyleApplieable, IRemoteBackgroundColorConfiguratable, IRemoteBorderColorConfiguratable, IRemoteForegroundColorConfiguratable, IRemoteCaptionConfiguratable, IRemoteFontSizeConfiguratable, IRemoteBorderThicknessConfiguratable, ICopyable
    {
        #region private members
        private BorderStyle borderStyle;
        private SolidColorBrush color;
        private FontFamily fontFamily;
        private float fontSize;
        private FontStyle fontStyle;
        private SolidColorBrush foregroundColor;
        /// <summary>
        /// Entries are created in a fixed order by CreateGraphicalDescriptors, and both
        /// ApplyStyleFrom overloads match entries by index alone, so that order is part of the
        /// contract with other boundaries.
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        /// <summary>
        /// Not assigned in the constructor, so a new boundary starts at default(Visibility), which
        /// is Visible.
        /// </summary>
        private Visibility isVisible;
        private IAbstractDiagramModel model;
        private SolidColorBrush stroke;
        /// <summary>
        /// Derived from borderStyle by the BorderStyle setter and has no setter of its own; null
        /// draws a solid line.
        /// </summary>
        private DoubleCollection strokeDashArray;
        private int strokeThickness;
        private string text;
        #endregion
        #region public members
        public BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                BorderStyle oldValue = borderStyle;
                borderStyle = value;
                // Solid clears the dash array, Dotted uses { 1.5 } and Dashed uses { 10, 10, 10 };
                // any other enum value matches no case and leaves the previous dash array in
                // place.
                switch (value)
                {
                    case BorderStyle.Solid:
                        this.strokeDashArray = null;
                        break;
                    case BorderStyle.Dotted:
                        strokeDashArray = new DoubleCollection { 1.5 };
                        break;
                    case BorderStyle.Dashed:
                        strokeDashArray = new DoubleCollection { 10, 10, 10 };
                        break;
                }
                this.RaisePropertyChanged("BorderStyle", oldValue, value);
                // StrokeDashArray has no setter, so its change is announced here, after the array
                // was rebuilt, so that bindings re-read the new pattern.
                this.RaisePropertyChanged("StrokeDashArray", oldValue, value);
            }
        }

        public SolidColorBrush Color
        {
            get
            {
                return this.color;
            }
            set
            {
                SolidColorBrush oldValue = this.color;
                this.color = value;
                this.RaisePropertyChanged("Color", oldValue, value);
            }
        }

        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }
            set
            {
                FontFamily oldValue = this.fontFamily;
                this.fontFamily = value;
                this.RaisePropertyChanged("FontFamily", oldValue, value);
            }
        }

        public float FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                float oldValue = this.fontSize;
                this.fontSize = value;
                this.RaisePropertyChanged("FontSize", oldValue, value);
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }
            set
            {
                FontStyle oldValue = this.fontStyle;
                this.fontStyle = value;
                this.RaisePropertyChanged("FontStyle", oldValue, value);
            }
        }

        public SolidColorBrush ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }
            set
            {
                SolidColorBrush oldValue = this.foregroundColor;
                this.foregroundColor = value;
                this.RaisePropertyChanged("ForegroundColor", oldValue, value);
            }
        }

        public SolidColorBrush Stroke
        {
            get
            {
                return this.stroke;
            }
            set
            {
                SolidColorBrush oldValue = this.stroke;
                this.stroke = value;
                this.RaisePropertyChanged("Stroke", oldValue, value);
            }
        }

        public DoubleCollection StrokeDashArray
        {
            get
            {
                return this.strokeDashArray;
            }
        }

        public int StrokeThickness
        {
            get
            {
                return this.strokeThickness;
            }
            set
            {
                int oldValue = this.strokeThickness;
                this.strokeThickness = value;
                this.RaisePropertyChanged("StrokeThickness", oldValue, value);
            }
        }



        public string Value
        {
            get
            {
                return this.text;
            }
            set
            {
                // Accepts 1 to 499 characters. An empty string shows the empty-input message and
                // 500 or more characters show the too-long message; in both cases the old caption
                // stays and no change is raised.
                if (0 >= value.Length || value.Length >= 500)
                {
                    if (value.Length <= 0)
                    {
                        DiagramManagerMessages.InputStringMayNotBeEmptyErrorMessage().Submit().Display();
                    }
                    else
                    {
                        DiagramManagerMessages.InputStringTooLongErrorMessage().Submit().Display();
                    }

                    return;
                }
                string oldValue = this.text;
                this.text = value;
                this.RaisePropertyChanged("Value", oldValue, value);
            }
        }

        /// <summary>
        /// With onlyUnregister true nothing is done. Otherwise the descriptor list is emptied and,
        /// like the model reference, set to null, so Remove and both ApplyStyleFrom overloads
        /// cannot be used afterwards.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            if (!onlyUnregister)
            {
                graphicalPropertyDescriptors.Clear();
                this.model = null;
                this.graphicalPropertyDescriptors = null;
            }

        }
        #endregion
        #region IContainsSdId
        /// <summary>
        /// Set once in the constructor, either from the given id or from a new GUID; it is written
        /// as the Id attribute in MakeXElement and returned by RemoteIdentifierAccessor.
        /// </summary>
        public string SdId { get; }

        #endregion

        #region ICopyable
        public bool CanCopy()
        {
            return true;
        }

        /// <summary>
        /// A boundary copies as itself only: no dependent graphical items and no domain entities
        /// travel with it.
        /// </summary>
        public List<GraphicalCopyItem> GetDependingElementsCopyList()
        {
            return [];
        }

        public List<torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement> GetEntityCopyList()
        {
            return [];
        }

        public List<object> GetGraphicalCopyList()
        {
            return [this];
        }

        #endregion

        #region IGraphicalPropertyEditable

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get
            {
                return this.graphicalPropertyDescriptors;
            }
        }
        #endregion
        #region IHelpdeskEntryPoint
        public void OpenAssociatedHelpDeskPage()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.Boundary);
        }
        #endregion

        #region IRemoteBackgroundColorConfiguratable
        /// <summary>
        /// Reads the color out of the fill brush; setting wraps the color in a new brush and
        /// assigns it through Color, so the Color notification fires.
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
        #endregion

        #region IRemoteBorderColorConfiguratable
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
        #endregion

        #region IRemoteBorderStyleConfiguratable
        /// <summary>
        /// Maps the local enum to the remote one; any value other than Dotted or Dashed reads as
        /// Solid.
        /// </summary>
        public RemoteBorderStyle RemoteBorderStyleAccessor
        {
            get
            {
                switch (this.BorderStyle)
                {
                    case BorderStyle.Dotted:
                        return RemoteBorderStyle.Dotted;
                    case BorderStyle.Dashed:
                        return RemoteBorderStyle.Dashed;
                    default:
                        return RemoteBorderStyle.Solid;
                }
            }
            // Goes through the BorderStyle setter so the dash array is rebuilt too; any
            // unrecognised remote value becomes Solid.
            set
            {
                switch (value)
                {
                    case RemoteBorderStyle.Dashed:
                        this.BorderStyle = BorderStyle.Dashed;
                        break;
                    case RemoteBorderStyle.Dotted:
                        this.BorderStyle = BorderStyle.Dotted;
                        break;
                    default:
                        this.BorderStyle = BorderStyle.Solid;
                        break;
                }
            }
        }
        #endregion

        #region IRemoteBorderThicknessConfiguratable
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
        #endregion

        #region IRemoteCaptionConfiguratable

        /// <summary>
        /// Routes through Value, so remote caption edits get the same 1 to 499 character check and
        /// error messages as edits made in the editor.
        /// </summary>
        public string RemoteCaptionAccessor
        {
            get
            {
                return this.Value;

            }
            set
            {
                this.Value = value;
            }
        }
        #endregion

        #region IRemoteFontFamilyConfiguratable

        /// <summary>
        /// Exchanges the family by name: the getter returns FontFamily.Source and the setter builds
        /// a new FontFamily from the given string.
        /// </summary>
        public string RemoteFontFamilyAccessor
        {
            get
            {
                return this.FontFamily.Source;
            }
            set
            {
                FontFamily = new FontFamily(value);
            }
        }
        #endregion

        #region IRemoteFontSizeConfiguratable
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
        #endregion

        #region IRemoteForegroundColorConfiguratable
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
        #endregion

        #region IRemoteIdentifierRetrievable

        public string RemoteIdentifierAccessor
        {
            get
            {
                return this.SdId;
            }
        }
        #endregion

        #region IRemoteVisibleStateConfiguratable
        /// <summary>
        /// Only Visible reads as true, so Collapsed also reads as false; setting false hides with
        /// Hidden, not Collapsed.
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
        #endregion

        #region IRemoveable
        /// <summary>
        /// Removal is done by the owning model, which must still be set.
        /// </summary>
        public void Remove()
        {
            this.model.RemoveBoundaryViewModel(this);
        }
        #endregion

        #region IRenameable
        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public void Rename()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IStyleApplieable

        /// <summary>
        /// Copies values position by position: for example, entry 3 (border style) here takes the
        /// value of entry 3 of the source. This relies on both lists having the same order and
        /// length, which holds when CanApplyStyleFrom has confirmed the same runtime type. Entries
        /// flagged IgnoreDuringStyleApply keep their own value.
        /// </summary>
        public void ApplyStyleFrom(IStyleApplieable element)
        {
            for (int i = 0; i < graphicalPropertyDescriptors.Count; i++)
            {
                if (!graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
                }
            }

        }

        /// <summary>
        /// The values must follow descriptor order: 0 background brush, 1 border brush, 2 border
        /// thickness, 3 border style as int, 4 font brush, 5 font family, 6 font size, 7 width, 8
        /// height, 9 visibility as bool. The list needs at least as many entries as there are
        /// descriptors.
        /// </summary>
        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            for (int i = 0; i < graphicalPropertyDescriptors.Count; i++)
            {
                if (!graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
                }

            }
        }

        /// <summary>
        /// Requires a non-null source that is not obsolete and has exactly this runtime type, so a
        /// derived or unrelated type is refused even if it has similar descriptors.
        /// </summary>
        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            return element != null && !element.IsObsolete && this.GetType() == element.GetType();
        }
        #endregion
        #region ICloneable
        /// <summary>
        /// The clone shares the model but gets a null id, so its constructor gives it a new GUID
        /// and it has its own identity and descriptor list. In the initializer, Text fills the base
        /// node text, Value goes through the length check, BorderStyle rebuilds the dash array and
        /// Width and Height are clamped to their minimums. Brushes and the font family are assigned
        /// as the same instances.
        /// </summary>
        public override object Clone()
        {
            BoundaryViewModel returnValue = new BoundaryViewModel(this.model, null) { Text = text, Value = text, Color = color, Stroke = stroke, StrokeThickness = strokeThickness, BorderStyle = borderStyle, ForegroundColor = foregroundColor, FontFamily = fontFamily, FontSize = fontSize, FontStyle = fontStyle, Width = Width, Height = Height, IsVisible = isVisible };
            return returnValue;
        }


        #endregion

        /// <summary>
        /// The caption is the primary text.
        /// </summary>
        public override string GetPrimarilyText()
        {
            return text;
        }

        /// <summary>
        /// Writes one element per boundary. ElementType drops the "ViewModel" part of the class
        /// name, giving "Boundary"; colors use Color.ToString(), which gives "#AARRGGBB" text;
        /// Visible is a bool. The third argument of each XHelper.Attribute call is passed as that
        /// attribute's default.
        /// </summary>
        public override XElement MakeXElement(XName n)
        {
            XElement node = new XElement(n);
            node.Add(XHelper.Attribute("Id", SdId, string.Empty));
            node.Add(XHelper.Attribute("ElementType", GetType().Name.Replace("ViewModel", string.Empty), string.Empty));
            node.Add(XHelper.Attribute("X", Location.X, 0d));
            node.Add(XHelper.Attribute("Y", Location.Y, 0d));
            node.Add(XHelper.Attribute("Width", Width, 0));
            node.Add(XHelper.Attribute("Height", Height, 0));
            node.Add(XHelper.Attribute("FontSize", (double)FontSize, 0d));
            node.Add(XHelper.Attribute("FontFamily", FontFamily.Source, string.Empty));
            node.Add(XHelper.Attribute("Name", Value, string.Empty));
            node.Add(XHelper.Attribute("BorderThickness", StrokeThickness, 0));
            node.Add(XHelper.Attribute("FontColor", ForegroundColor.Color.ToString(), string.Empty));
            node.Add(XHelper.Attribute("BackgroundColor", Color.Color.ToString(), string.Empty));
            node.Add(XHelper.Attribute("BorderColor", Stroke.Color.ToString(), string.Empty));
            node.Add(XHelper.Attribute("BorderStyle", BorderStyle.ToString(), string.Empty));
            node.Add(XHelper.Attribute("ZIndex", ZIndex, 0));
            node.Add(XHelper.Attribute("Visible", IsVisible == Visibility.Visible, true));
            return node;
        }

        #region private helper

        /// <summary>
        /// Each descriptor pairs a setter and a getter delegate with a caption and, for numbers, a
        /// minimum and maximum. The order of the Add calls fixes the index order that
        /// ApplyStyleFrom relies on.
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => { this.Color = x; }, () => { return this.Color; }, Resource.BackgroundColorCaption));

            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => { this.Stroke = x; }, () => { return this.Stroke; }, Resource.BorderColorCaption));

            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => { this.StrokeThickness = x; }, () => { return this.StrokeThickness; }, Resource.BorderThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue, false));

            // The border style is passed to and from the choice descriptor as its int value and
            // cast back to the enum; the current style is also handed over as the starting choice.
            this.GraphicalPropertyDescriptors.Add(new ChoiseDescriptor(x => { this.BorderStyle = (BorderStyle)x; }, () => { return (int)this.BorderStyle; }, this.BorderStyle, Resource.BorderStyleCaption));

            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => { this.ForegroundColor = x; }, () => { return this.ForegroundColor; }, Resource.FontColorCaption));

            this.GraphicalPropertyDescriptors.Add(new FontDescriptor(x => { this.FontFamily = x; }, () => { return this.FontFamily; }, Resource.FontFamilyCaption));

            this.GraphicalPropertyDescriptors.Add(new NumericFloatDescriptor(x => { this.FontSize = x; }, () => { return this.FontSize; }, Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize));

            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => { this.Width = x; }, () => { return this.Width; }, Resource.WidthCaption, DefaultLayoutFactory.MinimumDiagramBaseNodeWidth, DefaultLayoutFactory.MaximumBoundaryWidth, true));

            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => { this.Height = x; }, () => { return this.Height; }, Resource.HeightCaption, DefaultLayoutFactory.MinimumDiagramBaseNodeHeight, DefaultLayoutFactory.MaximumBoundaryHeight, true));

            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => { this.IsVisible = x ? Visibility.Visible : Visibility.Hidden; }, () => { return this.IsVisible == Visibility.Visible; }, Resource.IsVisibleCaption));
        }
        #endregion

        #region IDiagramBaseNodeViewModel

        /// <summary>
        /// Notifies only on a real change, so setting the same visibility again raises nothing.
        /// </summary>
        public override Visibility IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                if (isVisible != value)
                {
                    Visibility oldValue = isVisible;
                    isVisible = value;
                    this.RaisePropertyChanged("IsVisible", oldValue, value);
                }
            }
        }

        public bool CanHide()
        {
            return true;
        }
        #endregion

        #region Konstruktoren
        public BoundaryViewModel(IAbstractDiagramModel model, string id) : base(model)
        {
            this.model = model;
            // Marks the node as a GoXam subgraph, so the boundary acts as a group.
            this.IsSubGraph = true;
            this.strokeThickness = 1;
            // The category names the template the diagram uses for this node.
            this.Category = "Boundary";
            this.strokeDashArray = null;
            borderStyle = BorderStyle.Solid;
            this.text = Resource.DefaultBoundaryName;
            // A null id means a new boundary, which gets a fresh GUID string.
            this.SdId = id ?? Guid.NewGuid().ToString();
            //defaults
            this.fontSize = DefaultLayoutFactory.DefaultFontSize;
            // Width and Height go through the base setters, which clamp to the minimums and raise
            // notifications; the other defaults are written straight into the fields.
            this.Width = DefaultLayoutFactory.DefaultBoundaryWidth;
            this.Height = DefaultLayoutFactory.DefaultBoundaryHeight;
            this.foregroundColor = DefaultLayoutFactory.GetDefaultForegroundBrush();
            this.fontFamily = new FontFamily("Microsoft Sans Serif");
            this.color = DefaultLayoutFactory.GetDefaultBoundaryBrush();
            this.stroke = DefaultLayoutFactory.GetDefaultBoundaryStroke();
            // Must run after the defaults are set, because the border style descriptor takes the
            // current BorderStyle as its starting choice.
            CreateGraphicalDescriptors();
        }
        #endregion

        #region  IGraphicalObjectViewModel Members

        public System.Windows.Controls.Image EditorIcon
        {
            get { return DiagramManagerImages.Boundary; }
        }
        /// <summary>
        /// The editor shows the caption as the element's name.
        /// </summary>
        public override string EditorName
        {
            get { return this.Value; }
        }

        #endregion
    }
}
