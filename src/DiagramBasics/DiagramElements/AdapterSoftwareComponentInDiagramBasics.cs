using System.ComponentModel;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// Diagram node for an adapter component. It shows an internal behavior icon and an
    /// implementation icon in its top right corner, and each icon's visibility follows a flag on
    /// the component.
    /// </summary>
    internal abstract class AdapterSoftwareComponentInDiagramBasics : DiagramBaseNode
    {
        private InternalBehaviorIcon internalBehaviorIcon;
        private ImplementationIcon implementationIcon; 

        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="AdapterSoftwareComponentInDiagramBasics"/> class.
        /// Creates a new AdapterSoftwareComponentInDiagramBasics instance.
        /// </summary>
        /// <param name="component">The graphical component to give in.</param>
        /// <param name="baseDocument">The base document to initialize with.</param>
        /// <param name="position">The relative position of position decoration.</param>
        protected AdapterSoftwareComponentInDiagramBasics(IAdapterSoftwareComponentInDiagramBasics component, DiagramBaseDocument baseDocument, System.Drawing.PointF position)
            : base(component, baseDocument, position)
        {
            // nothing to do
        }

        protected AdapterSoftwareComponentInDiagramBasics()
        {
            // for serialization only
        }

        /// <summary>
        /// Both icons are created together here, so they stay null until this method runs.
        /// </summary>
        public override void InitAfterImport()
        {
            internalBehaviorIcon = InternalBehaviorIcon.CreateNew();
            internalBehaviorIcon.Visible = ((IAdapterSoftwareComponentInDiagramBasics)ComponentElement).IsInternalBehaviourDefined;
            internalBehaviorIcon.Image = ((IAdapterSoftwareComponentInDiagramBasics)ComponentElement).InternalBehaviorIcon;

            // This must exist before either position is computed, because both position methods
            // read its width.
            implementationIcon = ImplementationIcon.CreateNew();
            implementationIcon.Visible = ((IAdapterSoftwareComponentInDiagramBasics)ComponentElement).IsImplementationDefined;
            implementationIcon.Image = ((IAdapterSoftwareComponentInDiagramBasics)ComponentElement).ImplementationIcon;

            // create and layout base decorations
            internalBehaviorIcon.Position = GetInternalBehaviorIconPosition();
            implementationIcon.Position = GetImplementationIconPosition();

            // The icons are added to the node before the base import step runs.
            Add(internalBehaviorIcon);
            Add(implementationIcon);

            base.InitAfterImport();
        }
        /// <summary>
        /// Gets the category text.
        /// </summary>
        protected override string GetCategoryText()
        {
            return DiagramBasicsResources.AdapterName;
        }


        /// <summary>
        /// Initializes the base node.
        /// </summary>		
        protected sealed override void Init()
        {
            base.Init();

            using (new InitializeHelper(this))
            {
                // set over
                Figure.Brush = new System.Drawing.SolidBrush(CommonDiagramConstants.DefaultAdapterColor);
            }
        }
        /// <summary>
        /// Is used from derived implementations to handle	''property changed'' evens.
        /// </summary>
        /// <param name="sender">the sender object.</param>
        /// <param name="e">property changed event args.</param>
        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // These names must match the property names raised by the component. Only
                // visibility is refreshed on a change; the icon images are set once at import.
                case "IsInternalBehaviourDefined":
                    {
                        internalBehaviorIcon.Visible = ((IAdapterSoftwareComponentInDiagramBasics)ComponentElement).IsInternalBehaviourDefined;
                        break;
                    }

                case "IsImplementationDefined":
                    {
                        implementationIcon.Visible = ((IAdapterSoftwareComponentInDiagramBasics)ComponentElement).IsImplementationDefined;
                        break;
                    }

                // Other properties fall through to the base handling.
                default:
                    {
                        base.PropertyChangedEventHandler(sender, e);
                        break;
                    }
            }
        }

        /// <summary>
        /// Gets the internal behavior icon position.
        /// </summary>
        private System.Drawing.PointF GetInternalBehaviorIconPosition()
        {
            // The icons sit 3 units below the figure's top edge.
            float iconTop = Figure.Top + 3f;
            float internalBehaviorIconX = Figure.Right - (3f + implementationIcon.Width);
            // This icon sits left of the implementation icon with a 2 unit gap. For example, with
            // Right = 100 and both widths 16: 100 - 19 = 81, then 81 - 18 = 63.
            var internalBehaviorIconPoint = new System.Drawing.PointF(internalBehaviorIconX - (2f + internalBehaviorIcon.Width), iconTop);
            return internalBehaviorIconPoint;
        }

        /// <summary>
        /// Gets the implementation icon position.
        /// </summary>
        private System.Drawing.PointF GetImplementationIconPosition()
        {
            float iconTop = Figure.Top + 3f;
            // The right edge of this icon is 3 units inside the figure's right edge.
            float implementationIconX = Figure.Right - (3f + implementationIcon.Width);
            var implementationIconPoint = new System.Drawing.PointF(implementationIconX, iconTop);
            return implementationIconPoint;
        }

        #endregion

        #region Icons Layout

        /// <summary>
        /// Is used to layout position icon.
        /// </summary>
        protected override void LayoutIcons()
        {
            base.LayoutIcons();

            // The null checks cover layout passes that run before InitAfterImport has created the
            // icons.
            if (internalBehaviorIcon != null)
            {
                internalBehaviorIcon.Position = GetInternalBehaviorIconPosition();
            }

            if (implementationIcon != null)
            {
                implementationIcon.Position = GetImplementationIconPosition();
            }
        }

        #endregion
    }
}
