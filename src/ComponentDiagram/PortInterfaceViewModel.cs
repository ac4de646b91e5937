/*
 * Presents one port interface entity as a diagram node attached to an assembly port node in a
 * component diagram, and keeps a child collection of element view models in step with the entity's
 * data elements, operations, triggers, parameters, NvData, mode group or service members. The
 * constructor reads appearance defaults from the application settings, composes the node's id from
 * the parent's id, subscribes to the entity's name, deletion and member-collection events, builds
 * the graphical property descriptors and fills the child collection. Every one of those events
 * ends in UpdateInterfaceElements or in removing the node. Delete, Remove, Cleanup and the
 * deletion handler all unsubscribe. Visibility changes spread to matching links, linked free text
 * notices and, when shown, the parent port. Style transfer copies descriptor values by list index,
 * so the descriptor order built here is a contract between instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper.Descriptor;
using Northwoods.GoXam.Model;
using AdaptivePlatform = torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <inheritdoc cref="DiagramBaseNodeViewModel" />
    /// <summary>
    /// Specific <see cref="DiagramBaseNodeViewModel"/> infrastructure between GoXam and SystemDesk DomainModel.
    /// </summary>
    internal sealed class PortInterfaceViewModel : DiagramBaseNodeViewModel, IDeleteable, ILocateable, IContainsSdId, IValidateable, IStyleApplieable, ICleanup,
        IDomainModelEntitySupportable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IHideable, IPortInterfaceElementAddedable, IGraphicalPropertyEditable, IExpandable,
        IRemoteBackgroundColorConfiguratable, IRemoteBorderColorConfiguratable, IRemoteForegroundColorConfiguratable, IRemoteFontSizeConfiguratable,
        IRemoteBorderThicknessConfiguratable, IRemoteNameConfiguratable, IRemoteFontFamilyConfiguratable, IRemoteVisibleStateConfiguratable,
        IDependingFreeTextNoticeElement, IFreeTextNoticeAddable, IRenameable, ICopyable, IReferenceBrowsable
    {
        /// <summary>
        /// Parent port node, and the route to the diagram model for links, free text notices,
        /// removal and dialogs. Cleanup without onlyUnregister sets it to null, so most members
        /// cannot be used after that.
        /// </summary>
        private AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel;
        private SolidColorBrush borderColor;
        private int borderThickness;
        private SolidColorBrush fillColor;
        private FontFamily fontFamily;
        private float fontSize;
        private FontStyle fontStyle;
        private SolidColorBrush foregroundColor;
        /// <summary>
        /// Seven descriptors, built once by CreateGraphicalDescriptors. ApplyStyleFrom reads them
        /// by position, so their order must stay the same across instances.
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        /// <summary>
        /// Drives ExpandIcon; the IsExpanded setter also raises a change for ExpandIcon so the icon
        /// follows.
        /// </summary>
        private bool isExpanded;
        /// <summary>
        /// Starts as the default enum value, which for WPF Visibility is Visible, so a new node
        /// counts as visible before anything sets it.
        /// </summary>
        private Visibility isVisible;
        /// <summary>
        /// Set to null by a full Cleanup; EditorIcon and UpdateInterfaceElements check for that,
        /// but most other members dereference it directly.
        /// </summary>
        private IPortInterface portInterface;

        /// <summary>
        /// Initializes a new instance of the <see cref="PortInterfaceViewModel" /> class.
        /// </summary>
        /// <param name="portInterface">The <see cref="IPortInterface"/> entity.</param>
        /// <param name="assemblyPortPrototypeViewModel">The <see cref="AssemblyPortPrototypeViewModelInComponentDiagram"/> the
        /// <see cref="IPortInterface"/> is referencing.</param>
        public PortInterfaceViewModel(IPortInterface portInterface, AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel)
            : base(assemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.AbstractDiagramModel)
        {
            // Each appearance field starts from the user's settings, so every new port interface
            // node gets the current configured style rather than a copied one.
            this.fontSize = Settings.Default.AppearancePortInterfaceFontSize;
            this.Category = "PortInterface";
            // Fixed initial size of 75 by 75. Height goes through the override below and raises a
            // change notification.
            this.Width = 75;
            this.Height = 75;
            this.portInterface = portInterface;
            this.assemblyPortPrototypeViewModel = assemblyPortPrototypeViewModel;
            // The id depends on both fields assigned above, so it must come after them. For
            // example, parent id "P" and interface id "7" give "P/7". IsVisible matches link ends
            // against this value, and MakeXElement writes it out.
            this.SdId = this.AssemblyPortPrototypeViewModel.SdId + "/" +
                        this.PortInterface.SdId.ToString();
            this.fontFamily = new FontFamily(Settings.Default.AppearancePortInterfaceFontFamily);
            this.fillColor = new SolidColorBrush(Settings.Default.AppearancePortInterfaceBackgroundColor.FromHex());
            this.foregroundColor = new SolidColorBrush(Settings.Default.AppearancePortInterfaceFontColor.FromHex());
            this.borderColor = new SolidColorBrush(Settings.Default.AppearancePortInterfaceBorderColor.FromHex());
            this.borderThickness = Settings.Default.AppearancePortInterfaceBorderThickness;
            // Must exist before the next steps: the appearance setters and UpdateInterfaceElements
            // both iterate or add to this collection.
            this.portInterfaceElements = new ObservableCollection<PortInterfaceElementViewModel>();
            // Subscriptions come before the first fill, so that member changes made from here on
            // cause a resync.
            this.RegisterPortInterfaceEvents();
            this.CreateGraphicalDescriptors();
            // Initial fill of the child collection from the entity's current members.
            this.UpdateInterfaceElements();
        }

        /// <summary>
        /// Gets the parent <see cref="AssemblyPortPrototypeViewModelInComponentDiagram"/>.
        /// </summary>
        public AssemblyPortPrototypeViewModelInComponentDiagram AssemblyPortPrototypeViewModel
        {
            get
            {
                return this.assemblyPortPrototypeViewModel;
            }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>
        /// The color of the border.
        /// </value>
        public SolidColorBrush BorderColor
        {
            get
            {
                return this.borderColor;
            }

            set
            {
                var oldValue = this.borderColor;
                this.borderColor = value;
                this.RaisePropertyChanged("BorderColor", oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the border thickness.
        /// </summary>
        /// <value>
        /// The border thickness.
        /// </value>
        public int BorderThickness
        {
            get
            {
                return this.borderThickness;
            }

            set
            {
                int oldValue = this.borderThickness;
                this.borderThickness = value;
                this.RaisePropertyChanged("BorderThickness", oldValue, value);
            }
        }

        /// <summary>
        /// Gets the description of the <see cref="PortInterface"/>.
        /// </summary>
        /// <value>
        /// The description of the <see cref="PortInterface"/>.
        /// </value>
        public string Description
        {
            get
            {
                // The domain model is read inside a named read transaction. The result is two
                // lines: the path caption and AUTOSAR path, then the type caption and element
                // type.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(
                    "Description"), Resource.GetDescriptionTransaction))
                {
                    StringBuilder description = new StringBuilder();

                    description.Append(Resource.APathCaption + this.PortInterface.AUTOSARPathName);
                    description.Append(Environment.NewLine + Resource.InterfaceTypeCaption + this.PortInterface.ElementType);

                    return description.ToString();
                }
            }
        }

        /// <summary>
        /// Gets the expand icon depending on the mode of <see cref="isExpanded"/>.
        /// </summary>
        /// <value>
        /// The expand icon.
        /// </value>
        public Brush ExpandIcon
        {
            get
            {
                // A new ImageBrush is built on every read, choosing the expand image while
                // collapsed and the collapse image while expanded.
                if (this.isExpanded == false)
                {
                    return new ImageBrush(DiagramManagerImages.Expand.Source);
                }
                else
                {
                    return new ImageBrush(DiagramManagerImages.Collapse.Source);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fill color.
        /// </summary>
        /// <value>
        /// The fill color.
        /// </value>
        public SolidColorBrush FillColor
        {
            get
            {
                return this.fillColor;
            }

            set
            {
                // No equality check, so assigning the same brush still raises a notification. The
                // same holds for the other appearance setters.
                var oldValue = this.fillColor;
                this.fillColor = value;
                this.RaisePropertyChanged("FillColor", oldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>
        /// The font family.
        /// </value>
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
                this.RaisePropertyChanged("FontFamily", oldValue, value);
                // Unlike the color and thickness setters, font changes also tell every child
                // element view model to update its layout, after the notification has been raised.
                foreach (var element in this.portInterfaceElements)
                {
                    element.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>
        /// The size of the font.
        /// </value>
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
                // Same pattern as FontFamily: notify first, then let each child recompute its
                // layout with the new size.
                foreach (var element in this.portInterfaceElements)
                {
                    element.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the style of the font.
        /// </summary>
        /// <value>
        /// The style of the font.
        /// </value>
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
                this.RaisePropertyChanged("FontStyle", oldValue, value);
                foreach (var element in this.portInterfaceElements)
                {
                    element.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the font.
        /// </summary>
        /// <value>
        /// The color of the font.
        /// </value>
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
                this.RaisePropertyChanged("ForegroundColor", oldValue, value);
                // The foreground color is the only color whose change also triggers a child layout
                // update.
                foreach (var element in this.portInterfaceElements)
                {
                    element.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Gets the base <see cref="IPortInterface"/>.
        /// </summary>
        /// <value>
        /// The base <see cref="IPortInterface"/>.
        /// </value>
        public IPortInterface PortInterface
        {
            get
            {
                return this.portInterface;
            }
        }

        /// <summary>
        /// Children shown inside the node. Only UpdateInterfaceElements adds or removes entries,
        /// matching them to the entity's members by SdId.
        /// </summary>
        private ObservableCollection<PortInterfaceElementViewModel> portInterfaceElements;

        /// <summary>
        /// Gets the representing <see cref="PortInterfaceElementViewModel"/>, for relevant elements.
        /// </summary>
        /// <value>
        /// The representing <see cref="PortInterfaceElementViewModel"/>, for relevant elements.
        /// </value>
        public ObservableCollection<PortInterfaceElementViewModel> PortInterfaceElements
        {
            get
            {
                return this.portInterfaceElements;
            }
        }

        /// <summary>
        /// Cleanups the specified only unregister.
        /// </summary>
        /// <param name="onlyUnregister">if set to <c>true</c> [only unregister].</param>
        public void Cleanup(bool onlyUnregister = false)
        {
            // Children are cleaned up in both modes, before this instance detaches its own
            // handlers.
            foreach (var element in this.PortInterfaceElements)
            {
                element.Cleanup();
            }

            // With onlyUnregister true, only the event subscriptions are dropped and all
            // references and descriptors stay. Otherwise the instance is also stripped of its
            // entity, parent, children and descriptors.
            if (onlyUnregister)
            {
                this.UnregisterPortInterfaceEvents();
            }
            else
            {
                // Unsubscribing reads PortInterface, so it must run before portInterface is set to
                // null below.
                this.UnregisterPortInterfaceEvents();
                this.graphicalPropertyDescriptors.Clear();
                this.portInterface = null;
                this.graphicalPropertyDescriptors = null;
                this.assemblyPortPrototypeViewModel = null;
                this.portInterfaceElements = null;
            }
        }

        /// <inheritdoc cref="IContainsSdId.SdId" />
        public string SdId { get; }

        /// <inheritdoc cref="ICopyable.CanCopy" />
        public bool CanCopy()
        {
            return true;
        }

        /// <inheritdoc cref="ICopyable.GetDependingElementsCopyList" />
        public List<GraphicalCopyItem> GetDependingElementsCopyList()
        {
            // One copy item per free text notice linked to this node in either direction. Each
            // item records this node's SdId, so the copy can be tied back to this node.
            var copyList = new List<GraphicalCopyItem>();
            var references = this.GetReferencingFreeTextNoticeElements();
            foreach (var freeTextNoticeViewModel in references)
            {
                copyList.Add(new GraphicalCopyItem(this.SdId, null, freeTextNoticeViewModel));
            }

            return copyList;
        }

        /// <inheritdoc cref="ICopyable.GetEntityCopyList" />
        public List<IBaseElement> GetEntityCopyList()
        {
            // The copyable entity is only the port interface; its members are not listed
            // separately.
            return new List<IBaseElement>() { this.GetEntity() };
        }

        /// <inheritdoc cref="ICopyable.GetGraphicalCopyList" />
        public List<object> GetGraphicalCopyList()
        {
            return new List<object>();
        }

        /// <inheritdoc cref="IDeleteable.CanDelete" />
        public bool CanDelete()
        {
            // CheckDelete's result is used as a bool here; in Delete the same result also supplies
            // the message for a refusal.
            return this.PortInterface.CheckDelete();
        }

        /// <inheritdoc cref="IDeleteable.GetElementsForDeletion()" />
        public IEnumerable<IBaseElement> GetElementsForDeletion()
        {
            return new List<IBaseElement>() { this.portInterface };
        }

        /// <inheritdoc cref="IDeleteable.Delete" />
        public void Delete()
        {
            // The check is repeated here rather than relying on an earlier CanDelete call.
            var checkResult = this.PortInterface.CheckDelete();
            if (checkResult)
            {
                // The linked notices are collected before the entity is deleted, and removed only
                // if the deletion reports success.
                var references = this.GetReferencingFreeTextNoticeElements();
                if (this.PortInterface.DeleteForComfortableAccess())
                {
                    foreach (var reference in references)
                    {
                        reference.Remove();
                    }

                    // After a successful deletion the handlers are detached. Nodes are removed
                    // from the diagram through Remove or the NotifyDeleted handler, not here.
                    this.UnregisterPortInterfaceEvents();
                }
            }
            else
            {
                // On a refused check, nothing is deleted or removed; the check's message is
                // submitted and shown to the user.
                checkResult.Message.Submit().Display();
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                // The short name is read inside a named read transaction. Every Name read,
                // including the ones inside the setter, opens its own transaction.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(
                    "Name"), Resource.GetShortNameTransaction))
                {
                    return this.PortInterface.ShortName.Value;
                }
            }

            set
            {
                // A null current name or a null new value makes the setter do nothing, with no
                // message shown.
                if ((this.Name != null) && (value != null))
                {
                    // Write transaction for the rename, so the short name change and the
                    // uniqueness check run inside it.
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(
                        "Name"), Resource.RenameTransaction, UserTransactionType.Write, false, false))
                    {
                        // Culture-sensitive comparison of the current and new names. Setting "Foo"
                        // while the name is already "Foo" gives false, which later suppresses the
                        // uniqueness warning.
                        bool rename = !this.Name.Equals(value, StringComparison.CurrentCulture);
                        // TrySet's result acts as a bool for success and carries a message when
                        // the value is refused.
                        var nameChangeCheckResult = this.portInterface.ShortName.TrySet(value);
                        // Uniqueness is checked among the owner's elements after the set attempt.
                        // It is computed whether or not TrySet succeeded.
                        bool nameIsUnique = this.portInterface.Owner.CheckUniqueName(this.portInterface);

                        if (nameChangeCheckResult)
                        {
                            // The Name notification is raised only when the short name accepted
                            // the value.
                            this.RaisePropertyChanged("Name", this.Name, value);
                        }
                        else
                        {
                            // A refused value is reported to the user through the result's own
                            // message.
                            nameChangeCheckResult.Message.Submit().Display();
                        }

                        // The not-unique warning appears only for a real name change. It is
                        // independent of whether TrySet succeeded, so both messages can be shown
                        // for one assignment.
                        if (rename && (!nameIsUnique))
                        {
                            DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the <see cref="FreeTextNoticeViewModel"/> to the diagram model.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            // Creation is delegated to the diagram model, with this node passed as the element the
            // new notice belongs to.
            return this.assemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.Model.AddFreeTextNotice(this);
        }

        /// <inheritdoc cref="IFreeTextNoticeAddable.CanAddFreeTextNotice" />
        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        /// <summary>
        /// Gets the linked <see cref="FreeTextNoticeViewModel"/> elements.
        /// </summary>
        /// <returns>
        /// The linked <see cref="FreeTextNoticeViewModel"/> elements.
        /// </returns>
        public List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements()
        {
            // Collects notices linked from this node, then appends notices linked to it. There is
            // no duplicate removal, so a notice connected in both directions appears twice.
            var freeTextNoticeViewModels = this.assemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface
                                                   .AbstractDiagramModel.GetToNodesForNode(this).OfType<FreeTextNoticeViewModel>().ToList();
            freeTextNoticeViewModels.AddRange(this.assemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.AbstractDiagramModel.GetFromNodesForNode(this).OfType<FreeTextNoticeViewModel>());
            return freeTextNoticeViewModels;
        }

        /// <inheritdoc cref="IDependingFreeTextNoticeElement.GetEntity()"/>
        public IBaseElement GetEntity()
        {
            return this.PortInterface;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                bool oldValue = this.isExpanded;
                this.isExpanded = value;
                // The ExpandIcon notification passes no values; it only makes bindings read the
                // icon again.
                this.RaisePropertyChanged("IsExpanded", oldValue, value);
                this.RaisePropertyChanged("ExpandIcon", null, null);
            }
        }

        /// <summary>
        /// Collapses this instance.
        /// </summary>
        public void Collapse()
        {
            // Goes through the IsExpanded setter so both notifications fire.
            this.IsExpanded = false;
        }

        /// <summary>
        /// Expands this instance.
        /// </summary>
        public void Expand()
        {
            this.IsExpanded = true;
        }

        /// <inheritdoc cref="IHelpdeskEntryPoint.OpenAssociatedHelpDeskPage" />
        public void OpenAssociatedHelpDeskPage()
        {
            var helpContext = this.PortInterface.GetHelpContext();
            // An entity without a help context does nothing.
            helpContext?.Show();
        }

        /// <summary>
        /// Gets the editor icon.
        /// </summary>
        /// <value>
        /// The editor icon.
        /// </value>
        public Image EditorIcon
        {
            get
            {
                // After a full Cleanup the entity is null, and a generic element image is returned
                // instead of the entity's own image.
                if (this.portInterface == null)
                {
                    return DomainModel.Properties.DomainImages.GenericArElement;
                }

                return this.PortInterface.ActualWpfImage;
            }
        }

        /// <summary>
        /// Gets the name of the editor.
        /// </summary>
        /// <value>
        /// The name of the editor.
        /// </value>
        public override string EditorName
        {
            get
            {
                // The editor name reads the short name through Name, so each call opens a read
                // transaction.
                return this.Name;
            }
        }

        /// <summary>
        /// Gets the visibility state of the item.
        /// </summary>
        /// <value>
        /// The visibility state of the item.
        /// </value>
        public override Visibility IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                // Only a real change does any work, so setting the current visibility again does
                // not touch links, notices or the parent.
                if (this.isVisible != value)
                {
                    var oldvalue = this.isVisible;
                    this.isVisible = value;
                    // A link follows this node's visibility only when both its node end and its
                    // port end equal this node's SdId. This is checked separately for the From and
                    // To sides.
                    foreach (var link in this.assemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.AbstractDiagramModel.GetLinksForNode(this))
                    {
                        if ((link.From == this.SdId) && (link.FromPort == this.SdId))
                        {
                            link.IsVisible = value;
                        }

                        if ((link.To == this.SdId) && (link.ToPort == this.SdId))
                        {
                            link.IsVisible = value;
                        }
                    }

                    // Every linked free text notice takes the same visibility as this node.
                    foreach (var freeTextNoticeViewModel in this.GetReferencingFreeTextNoticeElements())
                    {
                        freeTextNoticeViewModel.IsVisible = value;
                    }

                    // Showing this node also shows its parent port, while hiding it leaves the
                    // parent as it is. CanHide depends on that parent state.
                    if (value == Visibility.Visible)
                    {
                        this.assemblyPortPrototypeViewModel.IsVisible = Visibility.Visible;
                    }
                    
                    // The notification is raised last, after links, notices and the parent have
                    // already been updated.
                    this.RaisePropertyChanged("IsVisible", oldvalue, value);
                }
            }
        }

        /// <inheritdoc cref="IHideable.CanHide" />
        public bool CanHide()
        {
            // Hiding is offered only while the parent port is visible.
            return this.assemblyPortPrototypeViewModel.IsVisible == Visibility.Visible;
        }

        /// <inheritdoc cref="ILocateable.CanLocateInProjectManager" />
        public bool CanLocateInProjectManager()
        {
            // Only the type can be located; the instance-locate members report false here and
            // throw NotSupportedException below.
            return false;
        }

        /// <inheritdoc cref="ILocateable.CanLocateInProjectManager" />
        public bool CanLocateTypeInProjectManager()
        {
            return true;
        }

        /// <inheritdoc cref="ILocateable.CanLocateInAutosarProjectFiles" />
        public bool CanLocateInAutosarProjectFiles()
        {
            return false;
        }

        /// <inheritdoc cref="ILocateable.CanLocateInAutosarProjectFiles" />
        public bool CanLocateTypeInAutosarProjectFiles()
        {
            // Locating in the AUTOSAR project files is offered only when the interface reports
            // itself as splittable.
            return (this.PortInterface as ISplittable).IsSplitable;
        }

        /// <inheritdoc cref="ILocateable.LocateInProjectManager" />
        public void LocateInProjectManager()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc cref="ILocateable.LocateInProjectManager" />
        public void LocateTypeInProjectManager()
        {
            // Locates the interface entity itself in the AR view.
            ARViewComponentAccess.ARView.Locate(this.PortInterface, true);
        }

        /// <inheritdoc cref="ILocateable.LocateInAutosarProjectFiles" />
        public void LocateInAutosarProjectFiles()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc cref="ILocateable.LocateInAutosarProjectFiles" />
        public void LocateTypeInAutosarProjectFiles()
        {
            AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(this.PortInterface, true);
        }

        /// <summary>
        /// Adds the data element.
        /// </summary>
        public void AddDataElement()
        {
            // For any other interface kind this is a no-op; CanAddDataElement gives false in the
            // same cases.
            if (this.PortInterface is ISenderReceiverInterface senderReceiverInterface)
            {
                senderReceiverInterface.DataElements.AddNew();
            }
        }

        /// <summary>
        /// Adds the mode declaration group.
        /// </summary>
        public void AddModeDeclarationGroup()
        {
            if (this.PortInterface is IModeSwitchInterface modeSwitchInterface)
            {
                // The new mode group declaration is created first, because its owning package is
                // where the new ModeDeclarationGroup is added. The declaration's type reference is
                // then pointed at that group.
                var declaration = modeSwitchInterface.ModeGroup.SetNew();
                var modeGroup = declaration.OwningPackage.Elements.AddNewModeDeclarationGroup();
                declaration.TypeTref.Set(modeGroup);
            }
        }

        /// <summary>
        /// Adds the NvData.
        /// </summary>
        public void AddNvData()
        {
            if (this.PortInterface is INvDataInterface nvDataInterface)
            {
                nvDataInterface.NvDatas.AddNew();
            }
        }

        /// <summary>
        /// Adds the operation.
        /// </summary>
        public void AddOperation()
        {
            if (this.PortInterface is IClientServerInterface clientServerInterface)
            {
                clientServerInterface.Operations.AddNew();
            }
        }

        /// <summary>
        /// Adds the parameter.
        /// </summary>
        public void AddParameter()
        {
            if (this.PortInterface is IParameterInterface parameterInterface)
            {
                parameterInterface.Parameters.AddNew();
            }
        }

        /// <summary>
        /// Adds the trigger.
        /// </summary>
        public void AddTrigger()
        {
            // Triggers exist on two kinds: classic trigger interfaces and adaptive service
            // interfaces. Any other kind is a no-op.
            if (this.PortInterface is ITriggerInterface triggerInterface)
            {
                triggerInterface.Triggers.AddNew();
            }
            else if (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Triggers.AddNew();
            }
        }

        /// <summary>
        /// Determines whether a data element can be added.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if a data element can be added; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddDataElement()
        {
            // True only for sender-receiver interfaces whose data element collection allows a new
            // entry.
            return (this.PortInterface is ISenderReceiverInterface senderReceiverInterface) && (senderReceiverInterface.DataElements.CheckAddNew());
        }

        /// <summary>
        /// Determines whether a mode declaration group can be added.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if a mode declaration group can be added; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddModeDeclarationGroup()
        {
            // Only checks that a new mode group can be set; AddModeDeclarationGroupIsAllowed adds
            // the condition that none is set yet.
            return (this.PortInterface is IModeSwitchInterface modeSwitchInterface) && (modeSwitchInterface.ModeGroup.CheckSetNew());
        }

        /// <summary>
        /// Determines whether adding mode declaration group is allowed.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if adding mode declaration group is allowed; otherwise, <c>false</c>.
        /// </returns>
        public bool AddModeDeclarationGroupIsAllowed()
        {
            // Same as CanAddModeDeclarationGroup, but false once a mode group value already
            // exists.
            return (this.PortInterface is IModeSwitchInterface modeSwitchInterface) && modeSwitchInterface.ModeGroup.CheckSetNew() && (modeSwitchInterface.ModeGroup.Value == null);
        }

        /// <summary>
        /// Determines whether NvData can be added.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if NvData can be added; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddNvData()
        {
            return (this.PortInterface is INvDataInterface nvDataInterface) && (nvDataInterface.NvDatas.CheckAddNew());
        }

        /// <summary>
        /// Determines whether an operation can be added.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if an operation can be added; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddOperation()
        {
            return (this.PortInterface is IClientServerInterface clientServerInterface) && (clientServerInterface.Operations.CheckAddNew());
        }

        /// <summary>
        /// Determines whether a parameter can be added.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if a parameter can be added; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddParameter()
        {
            return (this.PortInterface is IParameterInterface parameterInterface) && (parameterInterface.Parameters.CheckAddNew());
        }

        /// <summary>
        /// Determines whether a trigger can be added.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if a trigger can be added; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddTrigger()
        {
            // The branches mirror AddTrigger, so the check and the action agree on which interface
            // kinds take triggers.
            if (this.PortInterface is ITriggerInterface triggerInterface)
            {
                return (triggerInterface.Triggers.CheckAddNew());
            }
            else if (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                return (serviceInterface.Triggers.CheckAddNew());
            }

            return false;
        }

        /// <summary>
        /// Determines whether a method can be added.
        /// </summary>
        public bool CanAddMethod()
        {
            // Methods, fields and events are only offered for adaptive service interfaces; the
            // three Add methods below follow the same rule.
            return (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface) && (serviceInterface.Methods.CheckAddNew());
        }

        /// <summary>
        /// Adds a method.
        /// </summary>
        public void AddMethod()
        {
            if (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Methods.AddNew();
            }
        }

        /// <summary>
        /// Adds a field.
        /// </summary>
        public void AddField()
        {
            if (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Fields.AddNew();
            }
        }

        /// <summary>
        /// Adds an event.
        /// </summary>
        public void AddEvent()
        {
            if (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Events.AddNew();
            }
        }

        /// <summary>
        /// Determines whether a field can be added.
        /// </summary>
        public bool CanAddField()
        {
            return (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface) && (serviceInterface.Fields.CheckAddNew());
        }

        /// <summary>
        /// Determines whether an event can be added.
        /// </summary>
        /// <returns>true, if an event can be added, otherwise false.</returns>
        public bool CanAddEvent()
        {
            return (this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface) && (serviceInterface.Events.CheckAddNew());
        }

        /// <inheritdoc cref="IPropertyDialogEntryPoint.OpenAssociatedPropertyDialog" />
        public void OpenAssociatedPropertyDialog()
        {
            // The dialog gets the diagram model's context object. Once ShowDialog returns, the
            // diagram model refreshes its service interface information.
            DialogManagerComponentAccess.DialogManager.ShowDialog(this.PortInterface, this.AssemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.AbstractDiagramModel.ContextObject);
            this.AssemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.Model.UpdateServiceInterfaceInformation();
        }

        /// <inheritdoc cref="IPropertyDialogEntryPoint.OpenPropertyDialogAsDefault" />
        public bool OpenPropertyDialogAsDefault()
        {
            return true;
        }

        /// <inheritdoc cref="IRemoteBackgroundColorConfiguratable.RemoteBackgroundColorAccessor" />
        public Color RemoteBackgroundColorAccessor
        {
            get
            {
                // The remote accessors expose plain colors. Their setters wrap the value in a new
                // brush and go through the public properties, so notifications and child layout
                // updates still happen.
                return this.FillColor.Color;
            }

            set
            {
                this.FillColor = new SolidColorBrush(value);
            }
        }

        /// <inheritdoc cref="IRemoteBorderColorConfiguratable.RemoteBorderColorAccessor" />
        public Color RemoteBorderColorAccessor
        {
            get
            {
                return this.BorderColor.Color;
            }

            set
            {
                this.BorderColor = new SolidColorBrush(value);
            }
        }

        /// <inheritdoc cref="IRemoteBorderThicknessConfiguratable.RemoteBorderThicknessAccessor" />
        public int RemoteBorderThicknessAccessor
        {
            get
            {
                return this.BorderThickness;
            }

            set
            {
                this.BorderThickness = value;
            }
        }

        /// <inheritdoc cref="IRemoteFontFamilyConfiguratable.RemoteFontFamilyAccessor" />
        public string RemoteFontFamilyAccessor
        {
            get
            {
                return this.FontFamily.Source;
            }

            set
            {
                // A font family is built from the given name string, and the getter returns the
                // family's Source.
                this.FontFamily = new FontFamily(value);
            }
        }

        /// <inheritdoc cref="IRemoteFontSizeConfiguratable.RemoteFontSizeAccessor" />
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

        /// <inheritdoc cref="IRemoteForegroundColorConfiguratable.RemoteForegroundColorAccessor" />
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

        /// <inheritdoc cref="IRemoteNameConfiguratable.RemoteNameAccessor" />
        public string RemoteNameAccessor
        {
            get
            {
                return this.Name;
            }

            set
            {
                // Remote renames use the full Name setter, including its transaction and messages.
                this.Name = value;
            }
        }

        /// <inheritdoc cref="IRemoteVisibleStateConfiguratable.RemoteVisibleAccessor" />
        public bool RemoteVisibleAccessor
        {
            get
            {
                return this.IsVisible == Visibility.Visible;
            }

            set
            {
                // False maps to Hidden, not Collapsed. The getter treats any state other than
                // Visible as false.
                this.IsVisible = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <inheritdoc cref="IRenameable.Rename" />
        public void Rename()
        {
            // Renaming through this entry point always throws NotSupportedException; Name and
            // RemoteNameAccessor are the ways to rename.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the graphical property descriptors.
        /// </summary>
        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get
            {
                return this.graphicalPropertyDescriptors;
            }
        }

        /// <summary>
        /// Gets the height of the item.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public override int Height
        {
            get
            {
                // Backed by the base class's height field. This override adds the change
                // notification with old and new values.
                return this.height;
            }

            set
            {
                int oldvalue = this.height;
                this.height = value;
                this.RaisePropertyChanged("Height", oldvalue, value);
            }
        }

        /// <inheritdoc cref="IStyleApplieable.ApplyStyleFrom" />
        public void ApplyStyleFrom(IStyleApplieable element)
        {
            // Values are paired by position, so index 2 of the source (border thickness) is
            // written to index 2 here. CanApplyStyleFrom's same-type rule is what makes both lists
            // line up. Descriptors marked IgnoreDuringStyleApply are skipped.
            for (int i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
            {
                if (this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply == false)
                {
                    this.graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
                }
            }
        }

        /// <inheritdoc cref="IStyleApplieable.ApplyStyleFrom" />
        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            // The given values are read by the same index as the descriptors, so the list must
            // have at least seven entries in the order CreateGraphicalDescriptors uses.
            for (int i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
            {
                if (this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply == false)
                {
                    this.graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
                }
            }
        }

        /// <inheritdoc cref="IStyleApplieable.CanApplyStyleFrom" />
        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            // The source must be non-null, not obsolete and of exactly this runtime type, which
            // guarantees the same descriptor layout.
            return (element != null) && (element.IsObsolete == false) && (this.GetType() == element.GetType());
        }

        /// <summary>
        /// Gets a list of <see cref="IBaseElement" />s that will be included
        /// in the validation process.
        /// <para>
        /// Validation is done with the <see cref="DomainModelValidationAccess" />.
        /// </para>
        /// </summary>
        /// <returns>
        /// A list of <see cref="IBaseElement" />s that will be included in the
        /// validation process.
        /// </returns>
        public List<IBaseElement> GetBaseElementListForValidation()
        {
            // The interface itself comes first, followed by all of its members as reported by the
            // entity.
            List<IBaseElement> listToValidate = new List<IBaseElement>() { this.PortInterface };
            listToValidate.AddRange(this.PortInterface.GetInterfaceElements());
            return listToValidate;
        }

        /// <inheritdoc cref="GraphicalElementViewModel.GetPrimarilyText" />
        public override string GetPrimarilyText()
        {
            return this.PortInterface.ShortName.Value;
        }

        /// <inheritdoc cref="GraphicalElementViewModel.MakeXElement" />
        public override System.Xml.Linq.XElement MakeXElement(System.Xml.Linq.XName n)
        {
            // Writes the node's identity (the composite SdId and the parent port's id and name),
            // its position and size, its appearance and its visible and expanded states as
            // attributes. Each attribute is given with a default value.
            var name = new System.Xml.Linq.XElement(n);
            name.Add(XHelper.Attribute("Id", this.SdId, string.Empty));
            name.Add(XHelper.Attribute("Name", this.Name, string.Empty));
            name.Add(XHelper.Attribute("ElementType", "PortInterface", string.Empty));
            name.Add(XHelper.Attribute("ReferencingPortElementId", this.AssemblyPortPrototypeViewModel.SdId, string.Empty));
            name.Add(XHelper.Attribute("ReferencingPortElementName", this.AssemblyPortPrototypeViewModel.Name, string.Empty));
            name.Add(XHelper.Attribute("X", this.Location.X, 0.0d));
            name.Add(XHelper.Attribute("Y", this.Location.Y, 0.0d));
            name.Add(XHelper.Attribute("Width", this.Width, 0));
            name.Add(XHelper.Attribute("Height", this.Height, 0));
            name.Add(XHelper.Attribute("BorderThickness", this.BorderThickness, 0));
            // Font size is widened from float to double for the attribute.
            name.Add(XHelper.Attribute("FontSize", (double)this.FontSize, 0.0d));
            name.Add(XHelper.Attribute("FontFamily", this.FontFamily.Source, string.Empty));
            // Colors are written with WPF Color.ToString, which gives a #AARRGGBB hex string.
            name.Add(XHelper.Attribute("BackgroundColor", this.FillColor.Color.ToString(), string.Empty));
            name.Add(XHelper.Attribute("FontColor", this.ForegroundColor.Color.ToString(), string.Empty));
            name.Add(XHelper.Attribute("BorderColor", this.BorderColor.Color.ToString(), string.Empty));
            name.Add(XHelper.Attribute("Visible", this.IsVisible == Visibility.Visible, true));
            name.Add(XHelper.Attribute("ZIndex", this.ZIndex, 0));
            name.Add(XHelper.Attribute("IsExpanded", this.IsExpanded, false));
            return name;
        }

        /// <summary>
        /// Removes this instance.
        /// </summary>
        public void Remove()
        {
            // Linked notices are removed first, then the node is taken out of the diagram model
            // and unsubscribed. Unlike Delete, the entity itself is left untouched.
            foreach (var freeTextNoticeViewModel in this.GetReferencingFreeTextNoticeElements())
            {
                freeTextNoticeViewModel.Remove();
            }

            this.assemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.Model.RemovePortInterface(this);
            this.UnregisterPortInterfaceEvents();
        }

        /// <summary>
        /// Updates the interface elements.
        /// </summary>
        public void UpdateInterfaceElements()
        {
            // Does nothing after a full Cleanup, or while the parent has no port prototype.
            if (this.PortInterface != null)
            {
                if (this.AssemblyPortPrototypeViewModel?.PortPrototype != null)
                {
                    var interfaceElements = this.PortInterface.GetInterfaceElements().ToList();
                    foreach (var element in interfaceElements)
                    {
                        // A new child view model is built for every member, but it is only added
                        // when no existing child has the same SdId. Children already present
                        // therefore keep their identity.
                        var uiModel = new PortInterfaceElementViewModel(element, this);
                        if (this.PortInterfaceElements.All(x => x.SdId != uiModel.SdId))
                        {
                            this.PortInterfaceElements.Add(uiModel);
                        }
                    }
                    // A snapshot is iterated so that children can be removed during the loop.
                    // Example: children A and B, entity members A and C. The first loop adds C,
                    // and this loop removes B because its entity is no longer listed.
                    foreach (var element in this.PortInterfaceElements.ToList())
                    {
                        if (!interfaceElements.Contains(element.GetEntity()))
                        {
                            this.PortInterfaceElements.Remove(element);
                        }
                    }
                }
            }
        }

        private void CreateGraphicalDescriptors()
        {
            // The order below is the by-index contract for style transfer: fill, border color,
            // border thickness, font color, font family, font size, visibility.
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.FillColor = x, () => this.FillColor, Resource.BackgroundColorCaption));
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.BorderColor = x, () => this.BorderColor, Resource.BorderColorCaption));
            // Border thickness is limited to the layout factory's minimum and maximum thickness.
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.BorderThickness = x, () => this.BorderThickness, Resource.BorderThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue, false));
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.ForegroundColor = x, () => this.ForegroundColor, Resource.FontColorCaption));
            this.GraphicalPropertyDescriptors.Add(new FontDescriptor(x => this.FontFamily = x, () => this.FontFamily, Resource.FontFamilyCaption));
            // Font size is limited to the layout factory's minimum and maximum font size.
            this.GraphicalPropertyDescriptors.Add(new NumericFloatDescriptor(x => this.FontSize = x, () => this.FontSize, Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize));
            // Visibility is edited as a bool: true maps to Visible, false to Hidden.
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.IsVisible = x ? Visibility.Visible : Visibility.Hidden, () => this.IsVisible == Visibility.Visible, Resource.IsVisibleCaption));
        }

        private void PortInterfaceElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The mode group is single-valued, so a property change on it triggers a full resync.
            this.UpdateInterfaceElements();
        }

        private void PortInterfaceElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event details are ignored; any change to a member collection triggers a full
            // resync.
            this.UpdateInterfaceElements();
        }

        private void PortInterfaceNotifyDeleted(object sender, EventArgs e)
        {
            // Runs when the entity reports its deletion. The node is removed inside both a user
            // write transaction and a graphical undo/redo transaction for this diagram.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PortInterfaceNotifyDeleted"),
                                                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DeleteTransaction, this.Diagram),
                                                            UserTransactionType.Write, true, false))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.Diagram, nameof(PortInterfaceNotifyDeleted)))
            {
                this.AssemblyPortPrototypeViewModel.SwComponentTypeViewModelInterface.Model.RemovePortInterface(this);
                this.UnregisterPortInterfaceEvents();
            }
        }

        private void RegisterPortInterfaceEvents()
        {
            // Existing handlers are dropped first, so calling this again cannot subscribe the same
            // handlers twice.
            this.UnregisterPortInterfaceEvents();
            this.PortInterface.ShortName.PropertyChanged += this.ShortNamePropertyChanged;
            this.PortInterface.NotifyDeleted += this.PortInterfaceNotifyDeleted;
            // The else-if chain subscribes only the first matching interface kind.
            // UnregisterPortInterfaceEvents uses the same chain, so the two always agree.
            if (this.PortInterface is ISenderReceiverInterface senderReceiverInterface)
            {
                senderReceiverInterface.DataElements.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is IClientServerInterface clientServerInterface)
            {
                clientServerInterface.Operations.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is ITriggerInterface triggerInterface)
            {
                triggerInterface.Triggers.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is INvDataInterface nvDataInterface)
            {
                nvDataInterface.NvDatas.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is IParameterInterface parameterInterface)
            {
                parameterInterface.Parameters.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is IModeSwitchInterface modeSwitchInterface)
            {
                modeSwitchInterface.ModeGroup.PropertyChanged += this.PortInterfaceElementPropertyChanged;
            }
            else if ((this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface))
            {
                // A service interface has four member collections, and all four feed the same
                // resync handler.
                serviceInterface.Fields.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
                serviceInterface.Methods.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
                serviceInterface.Events.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
                serviceInterface.Triggers.CollectionChanged += this.PortInterfaceElementsCollectionChanged;
            }
        }

        private void ShortNamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The entity's new short name is routed through the Name setter so the view raises its
            // Name notification. Because the value equals the current name, rename is false and no
            // uniqueness warning appears.
            this.Name = this.PortInterface.ShortName.Value;
        }

        private void UnregisterPortInterfaceEvents()
        {
            // Mirrors RegisterPortInterfaceEvents branch for branch. It dereferences
            // PortInterface, so it must run while the entity is still set.
            this.PortInterface.ShortName.PropertyChanged -= this.ShortNamePropertyChanged;
            this.PortInterface.NotifyDeleted -= this.PortInterfaceNotifyDeleted;
            if (this.PortInterface is ISenderReceiverInterface senderReceiverInterface)
            {
                senderReceiverInterface.DataElements.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is IClientServerInterface clientServerInterface)
            {
                clientServerInterface.Operations.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is ITriggerInterface triggerInterface)
            {
                triggerInterface.Triggers.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is INvDataInterface nvDataInterface)
            {
                nvDataInterface.NvDatas.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is IParameterInterface parameterInterface)
            {
                parameterInterface.Parameters.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
            }
            else if (this.PortInterface is IModeSwitchInterface modeSwitchInterface)
            {
                modeSwitchInterface.ModeGroup.PropertyChanged -= this.PortInterfaceElementPropertyChanged;
            }
            else if ((this.PortInterface is AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface))
            {
                serviceInterface.Fields.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
                serviceInterface.Methods.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
                serviceInterface.Events.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
                serviceInterface.Triggers.CollectionChanged -= this.PortInterfaceElementsCollectionChanged;
            }
        }

        /// <inheritdoc cref="IReferenceBrowsable.GetEntityForReferenceBrowser" />
        public global::torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable GetEntityForReferenceBrowser()
        {
            // The reference browser gets the port interface entity itself.
            return this.PortInterface;
        }
    }
}
