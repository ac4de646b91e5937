/*
 * Forms the common base of diagram node view models on top of GoXam node data: it keeps the owning
 * diagram model, a width and height clamped to minimums, and a z-index. Remote accessors forward
 * position, size and z-order requests to the same properties and methods that bindings and menus
 * use. Every z-order move asks the model to reorganize z-indexes both before and after changing
 * this node's value.
 */
using System.Windows;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    internal abstract class DiagramBaseNodeViewModel : GraphLinksModelNodeData<string>, IDiagramBaseNodeViewModel, IPrimarilyTextOwner, IZOrderable, IRemotePositionConfiguratable, IRemoteSizeConfiguratable, IRemoteZOrderConfiguratable, IObsolete
    {
        #region Private Members

        private readonly IAbstractDiagramModel abstractDiagramModel;
        protected int height;
        protected int width;
        /// <summary>
        /// Starts at int.MaxValue, the highest possible value, so a new node sorts above all others
        /// until the model reorganizes z-indexes.
        /// </summary>
        int zindex = int.MaxValue;

        #endregion

        public abstract System.Windows.Visibility IsVisible { get; set; }
        public abstract string GetPrimarilyText();

        #region  Konstruktoren
        /// <summary>
        /// Without explicit dimensions a node starts at 75 by 75.
        /// </summary>
        protected DiagramBaseNodeViewModel(IAbstractDiagramModel abstractDiagramModel)
        {
            this.abstractDiagramModel = abstractDiagramModel;
            height = 75;
            width = 75;
        }

        protected DiagramBaseNodeViewModel(IAbstractDiagramModel abstractDiagramModel, int height, int width)
        {
            this.abstractDiagramModel = abstractDiagramModel;
            this.height = height;
            this.width = width;
        }
        #endregion
        #region Public Members

        public IAbstractDiagramModel AbstractDiagramModel
        {
            get
            {
                return abstractDiagramModel;
            }
        }

        /// <summary>
        /// A value below MinHeight is stored as MinHeight; the notification carries the value that
        /// was passed in.
        /// </summary>
        public virtual int Height
        {
            get
            {
                return height;
            }
            set
            {
                int oldValue = height;
                height = value < MinHeight ? MinHeight : value;
                RaisePropertyChanged("Height", oldValue, value);
            }
        }

        public virtual int MinHeight
        {
            get { return DefaultLayoutFactory.MinimumDiagramBaseNodeHeight; }
        }

        public virtual int MinWidth
        {
            get { return DefaultLayoutFactory.MinimumDiagramBaseNodeWidth; }
        }

        /// <summary>
        /// A value below MinWidth is stored as MinWidth, the same way Height treats MinHeight.
        /// </summary>
        public virtual int Width
        {
            get
            {
                return width;
            }
            set
            {
                int oldValue = width;
                width = value < MinWidth ? MinWidth : value;
                RaisePropertyChanged("Width", oldValue, value);
            }
        }


        #endregion
        #region IDiagramBaseNodeViewModel
        public bool IsObsolete { get; set; }

        /// <summary>
        /// Explicit interface member that forwards straight to the GoXam node location.
        /// </summary>
        System.Windows.Point IDiagramBaseNodeViewModel.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }
        public IDiagram Diagram
        {
            get
            {
                return abstractDiagramModel.GetDiagram();
            }
        }
        #endregion
        #region IRemotePositionConfiguratable
        public Point RemotePositionAccessor
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        #endregion
        #region RemoteSizeConfiguratable
        /// <summary>
        /// Sizes are truncated to int before the Width and Height setters clamp them; for example,
        /// 120.9 by 80.2 becomes 120 by 80.
        /// </summary>
        public Size RemoteSizeAccessor
        {
            get
            {
                return new System.Windows.Size(Width, Height);
            }
            set
            {
                Width = (int)value.Width;
                Height = (int)value.Height;
            }
        }
        #endregion
        #region IRemoteZOrderConfiguratable

        public void RemoteBringForwardExecution()
        {
            this.BringForward();

        }

        public void RemoteBringToTopExecution()
        {
            this.BringToTop();
        }

        public void RemoteSendBackExecution()
        {
            this.SendBack();
        }

        public void RemoteSendToBottomExecution()
        {
            this.SendToBottom();
        }

        #endregion

        public virtual string EditorName
        {
            get { return string.Empty; }
        }

        #region IZOrderable

        /// <summary>
        /// Assigning the current value returns early and raises nothing.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return this.zindex;
            }
            set
            {

                if (this.zindex == value)
                {
                    return;
                }

                int oldValue = zindex;
                this.zindex = value;
                this.RaisePropertyChanged("ZIndex", oldValue, value);
            }
        }

        /// <summary>
        /// Swaps this node's z-index with the next higher one; reorganizing before and after keeps
        /// the indexes the swap works on and leaves behind consistent.
        /// </summary>
        public void BringForward()
        {
            this.abstractDiagramModel.ReorganizeZIndex();
            this.abstractDiagramModel.SwapZIndex(ZIndex, ZIndex + 1);
            this.abstractDiagramModel.ReorganizeZIndex();
        }

        /// <summary>
        /// Setting int.MaxValue puts the node above every other value before the model reorganizes;
        /// SendToBottom does the same with int.MinValue.
        /// </summary>
        public void BringToTop()
        {
            this.abstractDiagramModel.ReorganizeZIndex();
            this.ZIndex = int.MaxValue;
            this.abstractDiagramModel.ReorganizeZIndex();
        }

        public void SendBack()
        {
            this.abstractDiagramModel.ReorganizeZIndex();
            this.abstractDiagramModel.SwapZIndex(ZIndex, ZIndex - 1);
            this.abstractDiagramModel.ReorganizeZIndex();
        }

        public void SendToBottom()
        {
            this.abstractDiagramModel.ReorganizeZIndex();
            this.ZIndex = int.MinValue;
            this.abstractDiagramModel.ReorganizeZIndex();
        }

        #endregion
    }
}
