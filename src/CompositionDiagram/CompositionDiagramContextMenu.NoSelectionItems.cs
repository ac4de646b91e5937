/*
 * Builds the context menu that opens when nothing on the composition diagram is selected, filling
 * the passed ContextMenu with freshly created MenuItems in a fixed order. A "New" submenu gathers
 * component-prototype, delegation-port and annotation entries. For each of these, the diagram
 * model's Supports... checks decide whether the entry appears and its Can... checks decide whether
 * it is enabled, and most entries are further gated by LicenceManager.AllowOperation for the
 * diagram's kind. After it come role-dependent "Add Existing", port connector, show/hide,
 * background format, import/export, copy, paste, validate, help and properties entries, separated
 * by TryAddSeparator calls. The method only builds items and wires their Click handlers, reading
 * the diagramModel, compositionDiagram and diagram fields shared with the rest of the partial
 * class.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.Properties;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Handles the context menu of the <see cref="CompositionDiagram"/>.
    /// </summary>
    internal partial class CompositionDiagramContextMenu
    {
        #region GenerateNoSelectedElementsContextMenuItems

        /// <summary>
        /// Generates context menu items for the case when no element on the <see cref="CompositionDiagram"/> is selected.
        /// </summary>
        private void GenerateNoSelectedElementsContextMenuItems(ContextMenu contextMenu)
        {
            // The "New" parent is created before the null check so that the Items.Count test
            // further down can decide whether to show it; with a null diagramModel it stays empty
            // and is never added.
            MenuItem itemNew = new MenuItem { Header = Resource.NewCaption };

            // All "New" content depends on the model's Can... and Supports... queries, so the
            // whole submenu is built only when a model is present.
            if (diagramModel != null)
            {
                #region New

                #region New PluginComponents

                // All ten component-type items are created, enabled and wired up front; only those
                // the model supports are later inserted, and the rest are simply dropped with the
                // local variables.
                MenuItem itemNewSwComponentTypeApplication = new MenuItem { Header = Resource.ApplicationSwComponentTypeCaption, Icon = DomainImages.ApplicationSwComponentType };
                MenuItem itemNewSwComponentTypeComposition = new MenuItem { Header = Resource.CompositionSwComponentTypeCaption, Icon = DomainImages.CompositionSwComponentType };
                MenuItem itemNewSwComponentTypeParameter = new MenuItem { Header = Resource.ParameterSwComponentTypeCaption, Icon = DomainImages.ParameterSwComponentType };
                MenuItem itemNewSwComponentTypeComplexDeviceDriver = new MenuItem { Header = Resource.ComplexDeviceDriverSwComponentTypeCaption, Icon = DomainImages.ComplexDeviceDriverSwComponentType };
                MenuItem itemNewSwComponentTypeEcuAbstraction = new MenuItem { Header = Resource.EcuAbstractionSwComponentTypeCaption, Icon = DomainImages.EcuAbstractionSwComponentType };
                MenuItem itemNewSwComponentTypeSensorActuator = new MenuItem { Header = Resource.SensorActuatorSwComponentTypeCaption, Icon = DomainImages.SensorActuatorSwComponentType };
                MenuItem itemNewSwComponentTypeNvBlock = new MenuItem { Header = Resource.NvBlockSwComponentTypeCaption, Icon = DomainImages.NvBlockSwComponentType };
                MenuItem itemNewSwComponentTypeServiceProxy = new MenuItem { Header = Resource.ServiceProxySwComponentTypeCaption, Icon = DomainImages.ServiceProxySwComponentType };
                MenuItem itemNewSwComponentTypeService = new MenuItem { Header = Resource.ServiceSwComponentTypeCaption, Icon = DomainImages.ServiceSwComponentType };
                MenuItem itemNewSwComponentTypeAdaptiveApplicationSwComponent = new MenuItem { Header = Resource.AdaptiveApplicationSwComponentTypeCaption, Icon = DomainImages.AdaptiveApplicationSwComponentType };

                // Enablement and visibility are decided separately: IsEnabled requires both the
                // model's can-add check and the licence check, while the Supports... checks below
                // decide insertion. For example, a supported type whose licence check fails is
                // shown but greyed out.
                itemNewSwComponentTypeApplication.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithApplicationSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeComposition.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithCompositionSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeParameter.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithParameterSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeComplexDeviceDriver.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeEcuAbstraction.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeSensorActuator.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeNvBlock.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithNvBlockSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeServiceProxy.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithServiceProxySwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeService.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithServiceSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewSwComponentTypeAdaptiveApplicationSwComponent.IsEnabled = diagramModel.CanAddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);

                // Each item gets its own handler, one per component type, so a click creates a
                // prototype referencing that specific type.
                itemNewSwComponentTypeApplication.Click += NewApplicationSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeComposition.Click += NewCompositionSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeParameter.Click += NewParameterSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeComplexDeviceDriver.Click += NewComplexDeviceDriverSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeEcuAbstraction.Click += NewEcuAbstractionSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeSensorActuator.Click += NewSensorActuatorSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeNvBlock.Click += NewNvBlockSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeServiceProxy.Click += NewServiceProxySwComponentTypeMenuItemClick;
                itemNewSwComponentTypeService.Click += NewServiceSwComponentTypeMenuItemClick;
                itemNewSwComponentTypeAdaptiveApplicationSwComponent.Click += NewAdaptiveApplicationSwComponentTypeMenuItemClick;

                // Insertion order differs from creation order: Application, Composition,
                // Parameter, SensorActuator, NvBlock, ServiceProxy, Service, ComplexDeviceDriver,
                // EcuAbstraction, then the adaptive application type in its own group.
                if (diagramModel.SupportsSwComponentPrototypeWithApplicationSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeApplication);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithCompositionSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeComposition);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithParameterSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeParameter);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithSensorActuatorSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeSensorActuator);
                }

                if (diagramModel.SupportsComponentPrototypeWithNvBlockSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeNvBlock);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithServiceProxySwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeServiceProxy);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithServiceSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeService);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeComplexDeviceDriver);
                }

                if (diagramModel.SupportsSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference())
                {
                    itemNew.Items.Add(itemNewSwComponentTypeEcuAbstraction);
                }

                // The adaptive application type is preceded by TryAddSeparator, which sets it
                // apart from the classic component types above it when it is shown.
                if (diagramModel.SupportsSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference())
                {
                    TryAddSeparator(itemNew.Items);
                    itemNew.Items.Add(itemNewSwComponentTypeAdaptiveApplicationSwComponent);
                }
                // This Separator is added directly and unconditionally, so it ends the component
                // group even when none of the component types above were inserted.
                itemNew.Items.Add(new Separator());

                #endregion // New PluginComponents

                #region New Port

                MenuItem itemNewPPortPrototype = new MenuItem
                {
                    Header = Resource.PPortPrototyeCaption,
                    Icon = DomainImages.PPortPrototype,
                };

                MenuItem itemNewRPortPrototype = new MenuItem
                {
                    Header = Resource.RPortPrototyeCaption,
                    Icon = DomainImages.RPortPrototype,
                };

                MenuItem itemNewPrPortPrototype = new MenuItem
                {
                    Header = Resource.PRPortPrototyeCaption,
                    Icon = DomainImages.PRPortPrototype,
                };

                // The multiple-port creation entry has no icon and stands for all three port kinds
                // together.
                MenuItem itemNewPortPrototype = new MenuItem
                {
                    Header = Resource.MultiplePortPrototypeCreationCaption
                };

                itemNewPPortPrototype.IsEnabled = diagramModel.CanAddPPortPrototype() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewRPortPrototype.IsEnabled = diagramModel.CanAddRPortPrototype() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                itemNewPrPortPrototype.IsEnabled = diagramModel.CanAddPrPortPrototype() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                // Enabled when at least one port kind can be added and the licence allows it. For
                // example, if only R ports can be added, this entry is enabled while the P and PR
                // entries are greyed out.
                itemNewPortPrototype.IsEnabled = (diagramModel.CanAddPPortPrototype() || diagramModel.CanAddRPortPrototype() || diagramModel.CanAddPrPortPrototype()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);

                // The port handlers create delegation ports, matching the SupportsDelegation...
                // checks that govern their visibility.
                itemNewPPortPrototype.Click += NewDelegationPPortPrototypeMenuItemClick;
                itemNewRPortPrototype.Click += NewDelegationRPortPrototypeMenuItemClick;
                itemNewPrPortPrototype.Click += NewDelegationPrPortPrototypeMenuItemClick;
                itemNewPortPrototype.Click += MultipleDelegationPortPrototypeCreationMenuItemClick;

                if (diagramModel.SupportsDelegationPPortPrototype())
                {
                    itemNew.Items.Add(itemNewPPortPrototype);
                }
                if (diagramModel.SupportsDelegationRPortPrototype())
                {
                    itemNew.Items.Add(itemNewRPortPrototype);
                }
                if (diagramModel.SupportsDelegationPrPortPrototype())
                {
                    itemNew.Items.Add(itemNewPrPortPrototype);
                }
                // The multiple-port entry and its trailing separator appear only if at least one
                // of the three delegation port kinds is supported, so a model with no port support
                // adds nothing between the component group and the annotations.
                if (diagramModel.SupportsDelegationPPortPrototype() || diagramModel.SupportsDelegationRPortPrototype() || diagramModel.SupportsDelegationPrPortPrototype())
                {
                    itemNew.Items.Add(itemNewPortPrototype);
                    itemNew.Items.Add(new Separator());
                }

                #endregion // New Port

                #region New Diagram Text and Notes/Notices

                // SW-13828: Please add context menu "New" --> "Diagram Note" to the CD 
                MenuItem itemNewDiagramText = new MenuItem { Header = Resource.TextCaption, Icon = DiagramManagerImages.DiagramText };
                // Unlike the component and port entries, the four annotation entries below are
                // enabled by the model's checks alone, with no licence condition, and are inserted
                // without any Supports... check.
                MenuItem itemNewFreeTextNotice = new MenuItem { Header = Resource.TextNoteCaption, Icon = DiagramManagerImages.FreeTextNote };
                MenuItem itemNewDiagramNote = new MenuItem { Header = Resource.DiagramNoteCaption, Icon = DiagramManagerImages.DiagramNote };
                MenuItem itemNewBoundary = new MenuItem { Header = Resource.BoundaryCaption, Icon = DiagramManagerImages.Boundary };

                itemNewDiagramText.IsEnabled = diagramModel.CanAddDiagramText();
                itemNewDiagramNote.IsEnabled = diagramModel.CanAddDiagramNote();
                itemNewFreeTextNotice.IsEnabled = diagramModel.CanAddFreeTextNotice();
                itemNewBoundary.IsEnabled = diagramModel.CanAddBoundary();

                itemNewDiagramText.Click += NewDiagramTextMenuItemClick;
                itemNewDiagramNote.Click += NewDiagramNoteMenuItemClick;
                itemNewFreeTextNotice.Click += NewFreeTextNoteMenuItemClick;
                itemNewBoundary.Click += NewBoundaryMenuItemClick;

                // Insertion order is Text, free text note, diagram note, boundary, which differs
                // from the order of creation above.
                itemNew.Items.Add(itemNewDiagramText);
                itemNew.Items.Add(itemNewFreeTextNotice);
                itemNew.Items.Add(itemNewDiagramNote);
                itemNew.Items.Add(itemNewBoundary);

                #endregion // New Diagram Text

                #endregion // New
            }

            // With a non-null model this always holds, because the separator and the four
            // annotation items are added unconditionally; only a null model leaves the parent
            // empty and keeps "New" out of the menu.
            if (itemNew.Items.Count != 0)
            {
                contextMenu.Items.Add(itemNew);
            }

            if (diagramModel != null)
            {
                // The "Add Existing" entry depends on the diagram's role. A plain composition
                // diagram gets a licence-gated entry, and a service connection diagram gets one
                // with a different handler and no IsEnabled setting, so it keeps the WPF default
                // of enabled. Any other role gets no such entry.
                if (compositionDiagram.CompositionDiagramRole == CompositionDiagramRole.CompositionDiagram)
                {
                    #region Add Existing

                    MenuItem itemAddExisting = new MenuItem
                    {
                        Header = Resource.AddExistingCaption,
                        IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind)
                    };

                    itemAddExisting.Click += AddExistingElementsToCompositionDiagramMenuItemClick;
                    contextMenu.Items.Add(itemAddExisting);

                    #endregion // Add Existing
                }
                else if (compositionDiagram.CompositionDiagramRole == CompositionDiagramRole.ServiceConnectionDiagram)
                {
                    #region Add Existing
                    MenuItem itemAddExistingSwComponentPrototypes = new MenuItem
                    {
                        Header = Resource.AddExistingCaption,
                    };

                    itemAddExistingSwComponentPrototypes.Click += AddExistingSwComponentPrototypesToServiceConnectionDiagramClick;
                    contextMenu.Items.Add(itemAddExistingSwComponentPrototypes);
                    #endregion
                }
            }

            #region Port Connector

            // From here on, entries are added regardless of diagramModel, each group preceded by a
            // TryAddSeparator call.
            TryAddSeparator(contextMenu);

            MenuItem itemOpenPortConnector = new MenuItem
            {
                Header = Resource.OpenPortConnectorWizard,
                Icon = DiagramManagerImages.PortConnector,
            };

            itemOpenPortConnector.Click += OpenPortConnectorMenuItemClick;
            contextMenu.Items.Add(itemOpenPortConnector);

            // Enablement is set after the item is already in the menu, which is fine because the
            // menu is not yet shown. It is decided by the system configurator for the composition
            // behind the graphical diagram.
            itemOpenPortConnector.IsEnabled = SystemConfiguratorComponentAccess.SystemConfigurator.MayOpenPortConnector(compositionDiagram.GraphicalCompositionDiagram.Composition);

            #endregion // Port Connector

            TryAddSeparator(contextMenu);

            #region Show/Hide

            // Show/Hide and background formatting are always present and always enabled.
            MenuItem showHideMenuItem = new MenuItem { Header = Resource.ShowHideCaption };
            showHideMenuItem.Click += ShowHideMenuItemClick;
            contextMenu.Items.Add(showHideMenuItem);

            #endregion // Show/Hide

            #region Format

            MenuItem formatBackgroundMenuItem = new MenuItem { Header = Resource.FormatBackgroundCaption };
            formatBackgroundMenuItem.Click += GraphicalPropertiesOfCompositionDiagramMenuItemClick;
            contextMenu.Items.Add(formatBackgroundMenuItem);

            #endregion // Format

            TryAddSeparator(contextMenu);

            #region Import/Export

            // Import is a top-level entry; importExportMenuItem carries the Export caption and
            // holds the PNG, XPS and XML export options as a submenu.
            MenuItem menuItemImport = new MenuItem { Header = Resource.ImportCaption };
            MenuItem importExportMenuItem = new MenuItem { Header = Resource.ExportCaption };
            MenuItem exportAsPngMenuItem = new MenuItem { Header = Resource.AsPngCaption };
            // XPS export follows the view's AllowPrint flag, while PNG and XML export have no
            // condition of their own.
            MenuItem exportAsXpsMenuItem = new MenuItem { Header = Resource.AsXpsCaption, IsEnabled = compositionDiagram.compositionDiagramView.AllowPrint };
            MenuItem exportAsXmlMenuItem = new MenuItem { Header = Resource.AsXmlCaption };

            menuItemImport.Click += ImportAsXmlMenuItemClick;
            exportAsPngMenuItem.Click += ExportAsPngMenuItemClick;
            exportAsXpsMenuItem.Click += ExportAsXpsMenuItemClick;
            exportAsXmlMenuItem.Click += ExportAsXmlMenuItemClick;

            // The export parent is disabled when the view holds no node whose data is a
            // DiagramBaseNodeViewModel, which also makes its three export options unreachable;
            // import keeps no such condition.
            importExportMenuItem.IsEnabled = compositionDiagram.compositionDiagramView.Nodes.Any(x => x.Data is DiagramBaseNodeViewModel);

            importExportMenuItem.Items.Add(exportAsPngMenuItem);
            importExportMenuItem.Items.Add(exportAsXpsMenuItem);
            importExportMenuItem.Items.Add(new Separator());
            importExportMenuItem.Items.Add(exportAsXmlMenuItem);

            contextMenu.Items.Add(menuItemImport);
            contextMenu.Items.Add(importExportMenuItem);

            #endregion // Import/Export

            TryAddSeparator(contextMenu);

            #region Copy As Image

            // Copy as image applies the same node test, but to the diagram field rather than
            // compositionDiagramView; it is added to the menu together with the paste entries
            // below.
            MenuItem copyAsImageMenuItem = new MenuItem
            {
                Header = Resource.CopyAsImageCaption,
                IsEnabled = diagram.Nodes.Any(x => x.Data is DiagramBaseNodeViewModel)
            };

            #endregion // Copy As Image

            #region Paste Menu Items

            MenuItem itemPaste = new MenuItem { Header = Resource.PasteCaption, Icon = DiagramManagerImages.Paste, InputGestureText = Resource.PasteGesture };

            MenuItem itemPasteAsLink = new MenuItem { Header = Resource.PasteAsLinkCaption, Icon = DiagramManagerImages.PasteAsLink, InputGestureText = Resource.PasteAsLinkGesture };

            copyAsImageMenuItem.Click += CopyAsImageMenuItemClick;
            // Plain paste uses the handler meant for the case without a selection, matching this
            // menu's purpose.
            itemPaste.Click += PasteWithoutSelectionMenuItemClick;
            itemPasteAsLink.Click += PasteAsLinkMenuItemClick;

            // Both paste entries need the model's paste check and the licence check to be enabled;
            // the model is queried here outside the earlier null checks.
            itemPaste.IsEnabled = diagramModel.CanPaste() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
            itemPasteAsLink.IsEnabled = diagramModel.CanPasteAsLink() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);

            // Copy as image, Paste and Paste as link are added in this order as one group.
            contextMenu.Items.Add(copyAsImageMenuItem);
            contextMenu.Items.Add(itemPaste);
            contextMenu.Items.Add(itemPasteAsLink);

            #endregion // Paste

            #region Validate

            TryAddSeparator(contextMenu);

            // Validation is enabled from the diagram's own CompositionDiagramModel, not from
            // diagramModel, and has no licence condition.
            MenuItem itemValidate = new MenuItem { Header = Resource.ValidateCaption, Icon = DiagramManagerImages.Validate, InputGestureText = Resource.ValidateGesture, IsEnabled = compositionDiagram.CompositionDiagramModel.CanValidate() };

            itemValidate.Click += ValidateMenuItemClick;

            contextMenu.Items.Add(itemValidate);

            #endregion // Validate

            #region Context Sensitive Help

            // Help is always added and always enabled, and opens help for the model via its
            // handler.
            MenuItem itemHelp = new MenuItem { Header = Resource.HelpCaption, InputGestureText = Resource.HelpInputGesture, Icon = DiagramManagerImages.Help };
            itemHelp.Click += ShowModelHelpMenuItemClick;
            contextMenu.Items.Add(itemHelp);

            // This separator sets the closing properties entry apart from the rest of the menu.
            TryAddSeparator(contextMenu);

            #endregion // Context Sensitive Help

            #region Properties

            // Properties is always the last entry and is shown in bold.
            MenuItem itemProperties = new MenuItem { Header = Resource.PropertiesCaption, InputGestureText = Resource.PropertyInputGesture, FontWeight = FontWeights.Bold };
            itemProperties.Click += ShowModelPropertiesDialogMenuItemClick;
            contextMenu.Items.Add(itemProperties);

            #endregion // Properties
        }

        #endregion // GenerateNoSelectedElementsContextMenuItems
    }
}
