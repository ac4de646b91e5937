namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    using System;
    using System.Collections.Generic;
    using GraphicalPropertyDescriptors;
    using Northwoods.GoXam.Model;
    using ViewModels;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

    /// <summary>
    /// Defines methods which have to be supported by an <see cref="ISwComponentTypeViewModel"/>.
    /// </summary>
    internal interface ISwComponentTypeViewModel
        : IDiagramBaseNodeViewModel,
        IPrimarilyTextOwner,
        IZOrderable,

        IRemotePositionConfiguratable,
        IRemoteSizeConfiguratable,
        IRemoteZOrderConfiguratable,

        IObsolete,
        IPortPrototypeAddable,
        IGraphicalPropertyEditable,
        IContainsSdId,
        IHelpdeskEntryPoint,
        IPropertyDialogEntryPoint,
        ILocateable,
        IValidateable,
        IRenameable,
        IDomainModelEntitySupportable,
        ICleanup,
        IDependingFreeTextNoticeElement,
        IFreeTextNoticeAddable,

        IRemoteBackgroundColorConfiguratable,
        IRemoteBorderColorConfiguratable,
        IRemoteForegroundColorConfiguratable,
        IRemoteCategoryVisibleStateConfiguratable,
        IRemoteNameVisibleStateConfiguratable,
        IRemoteFontSizeConfiguratable,
        IRemoteBorderThicknessConfiguratable,
        IRemoteLabelAlignmentConfiguratable,
        IRemoteNameConfiguratable,
        IRemoteFontFamilyConfiguratable,
               
        ICompositionDiagramEntryPoint,       
        IGraphicalAssemlyPortPrototypeFindable,

        ICopyable,
        IPastable,                               
               
        IReferenceBrowsable,
        IStyleApplieable
    {
        /// <summary>
        /// Gets the model.
        /// </summary>
        ComponentDiagramModel Model { get; }

        /// <summary>
        /// Gets the sw-component type.
        /// </summary>
        ISwComponentType SwComponentType { get; }

        /// <summary>
        /// Returns a list of <see cref="FreeTextNoticeViewModel"/> that references to a <see cref="PortPrototypeViewModel"/>.
        /// </summary>
        /// <param name="predicateForPortId">Delegate that represents the conditions to search for. </param>
        /// <returns>A list of <see cref="FreeTextNoticeViewModel"/> that matches the conditions defined by the specified predicate; 
        /// otherwise, an empty list.</returns>
        List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements(Predicate<string> predicateForPortId);

        /// <summary>
        /// Handles a property change.
        /// </summary>
        /// <param name="e"><see cref="ModelChangedEventArgs"/>.</param>
        void OnPropertyChanged(ModelChangedEventArgs e);
    }
}
