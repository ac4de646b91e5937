/*
 * Rebuilds a composition diagram's view models and styling from a saved XML element, and offers
 * three layout commands over a selection of nodes. LoadFromXElement reads the root in three
 * passes: "Element" children sorted by ZIndex create component prototypes and delegation ports
 * from the domain composition, then "Element" children in document order create texts, free text
 * notices, notes and boundaries, then "Connection" children restyle connector view models already
 * present in LinksSource. Free text notices are resolved against nodes added in the first pass, so
 * that pass has to run first. The diagram is laid out once at the end. Each Make*Layout method
 * builds one layouter over the selected view models and runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Northwoods.GoXam;
using torneTec.SystemDesk.ComponentFoundation;
using Northwoods.GoXam.Layout;
using System.Collections.Concurrent;
using Northwoods.GoXam.Model;
using System.Xml.Linq;
using Northwoods.GoXam.Tool;
using System.Windows;
using System.Windows.Media;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.GuiFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable, IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors.IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        /// <summary>
        /// Precondition: graphicalCompositionDiagram.Composition must be set, because saved
        /// component prototypes and delegation ports are looked up there; elements whose domain
        /// object cannot be found are skipped without error. The root's Version attribute (read,
        /// never written) picks between the two text formats and controls whether connector points
        /// are restored.
        /// </summary>
        public void LoadFromXElement(XElement e)
        {
            // LINQ orderby is a stable sort and a missing ZIndex counts as 0. For elements with
            // ZIndex 3, none and 1 in that order, the one with no ZIndex comes first, then 1, then
            // 3. Elements with equal ZIndex keep their document order.
            foreach (XElement item in from x in e.Elements("Element")
                                      orderby XHelper.Read("ZIndex", x, 0)
                                      select x)
            {
                // Type names are compared case-insensitively. Types other than the two handled
                // here fall through this pass untouched and are handled, or ignored, by the second
                // pass.
                string elementType = XHelper.Read("ElementType", item, string.Empty);
                if (elementType.Equals("SwComponentPrototype", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The prototype is searched in the composition by the saved Id, then UUID,
                    // then short Name. A null result means the saved element is dropped along with
                    // its ports.
                    ISwComponentPrototype swComponentPrototype = DomainModelSearch.SearchSwComponentPrototypeBySdIdOrUuidOrShortName(this.graphicalCompositionDiagram.Composition, XHelper.Read("Id", item, string.Empty), XHelper.Read("UUID", item, string.Empty), XHelper.Read("Name", item, string.Empty));
                    if (swComponentPrototype != null)
                    {
                        // The view model is created at the saved X/Y, which default to 0,0. Every
                        // property below is then applied to the returned instance.
                        SwComponentPrototypeViewModel swComponentPrototypeViewModel = AddSwComponentPrototype(swComponentPrototype, new Point(XHelper.Read("X", item, 0.0), XHelper.Read("Y", item, 0.0)));
                        swComponentPrototypeViewModel.BorderThickness = XHelper.Read("BorderThickness", item, 0);
                        swComponentPrototypeViewModel.FontSize = (float)XHelper.Read("FontSize", item, 0.0);
                        swComponentPrototypeViewModel.FontFamily = new FontFamily(XHelper.Read("FontFamily", item, "Microsoft Sans Serif"));
                        // Both alignments default to an empty string, and Enum.Parse rejects an
                        // empty string. A saved component element must carry VerticalAlignment and
                        // HorizontalAlignment with valid enum names.
                        swComponentPrototypeViewModel.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), XHelper.Read("VerticalAlignment", item, string.Empty));
                        swComponentPrototypeViewModel.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), XHelper.Read("HorizontalAlignment", item, string.Empty));
                        // ShowName, ShowCategory and Visible all default to true, so an element
                        // without these attributes is shown in full.
                        swComponentPrototypeViewModel.SwComponentPrototypeNameVisibility = (XHelper.Read("ShowName", item, true) ? Visibility.Visible : Visibility.Collapsed);
                        swComponentPrototypeViewModel.SwComponentCategoryVisibility = (XHelper.Read("ShowCategory", item, true) ? Visibility.Visible : Visibility.Collapsed);
                        swComponentPrototypeViewModel.IsVisible = (XHelper.Read("Visible", item, true) ? Visibility.Visible : Visibility.Collapsed);
                        swComponentPrototypeViewModel.FillColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BackgroundColor", item, string.Empty)));
                        swComponentPrototypeViewModel.ForegroundColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("FontColor", item, string.Empty)));
                        swComponentPrototypeViewModel.BorderColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BorderColor", item, string.Empty)));
                        swComponentPrototypeViewModel.ZIndex = XHelper.Read("ZIndex", item, 0);
                        // Gathers the ports of all four sides into one array. Union drops repeated
                        // instances, so a port listed on two sides appears once.
                        AssemblyPortPrototypeViewModel[] portPrototypes = swComponentPrototypeViewModel.PortPrototypesLeft.Union(swComponentPrototypeViewModel.PortPrototypesRight).Union(swComponentPrototypeViewModel.PortPrototypesTop).Union(swComponentPrototypeViewModel.PortPrototypesBottom)
                            .ToArray();
                        // The two dictionaries are per-component lookups passed to each port
                        // element's loader. TryAdd keeps the first entry for a key. If two ports
                        // share a short name, the one met first in left, right, top, bottom order
                        // is found by name.
                        ConcurrentDictionary<string, AssemblyPortPrototypeViewModel> portsBySdId = new ConcurrentDictionary<string, AssemblyPortPrototypeViewModel>();
                        ConcurrentDictionary<string, AssemblyPortPrototypeViewModel> portsByShortName = new ConcurrentDictionary<string, AssemblyPortPrototypeViewModel>();
                        foreach (AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel in portPrototypes)
                        {
                            portsBySdId.TryAdd(assemblyPortPrototypeViewModel.SdId, assemblyPortPrototypeViewModel);
                            // Keys by the domain port's ShortName value, so saved port elements
                            // can still be matched by name when their SdId no longer exists.
                            portsByShortName.TryAdd(((IReferrable)assemblyPortPrototypeViewModel.PortPrototype).ShortName.Value, assemblyPortPrototypeViewModel);
                        }
                        foreach (XElement portPrototypeElement in item.Elements("PortPrototype"))
                        {
                            // Each saved PortPrototype child is resolved against the component's
                            // own ports through the two lookups.
                            swComponentPrototypeViewModel.LoadFromXElement(portPrototypeElement, portsBySdId, portsByShortName);
                        }
                        // Runs once after all port elements have been applied. The saved Height
                        // and Width are assigned after it, so they are the size this method leaves
                        // set.
                        swComponentPrototypeViewModel.DoUpdatePortLayout();
                        swComponentPrototypeViewModel.Height = XHelper.Read("Height", item, 0);
                        swComponentPrototypeViewModel.Width = XHelper.Read("Width", item, 0);
                    }
                }
                else if (elementType.Equals("DelegationPortPrototype", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Delegation ports use the same Id, UUID, then Name search order as
                    // components. Unresolved ones are skipped.
                    IPortPrototype portPrototype = DomainModelSearch.SearchDelegationPortPrototypeBySdIdOrUuidOrShortName(this.graphicalCompositionDiagram.Composition, XHelper.Read("Id", item, string.Empty), XHelper.Read("UUID", item, string.Empty), XHelper.Read("Name", item, string.Empty));
                    if (portPrototype != null)
                    {
                        DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = AddPortPrototype(portPrototype, new Point(XHelper.Read("X", item, 0.0), XHelper.Read("Y", item, 0.0)));
                        delegationPortPrototypeViewModel.FontSize = (float)XHelper.Read("FontSize", item, 0.0);
                        delegationPortPrototypeViewModel.FontFamily = new FontFamily(XHelper.Read("FontFamily", item, "Microsoft Sans Serif"));
                        delegationPortPrototypeViewModel.IsVisible = (XHelper.Read("Visible", item, true) ? Visibility.Visible : Visibility.Collapsed);
                        delegationPortPrototypeViewModel.ForegroundColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("FontColor", item, string.Empty)));
                        // TextSide falls back to the name of TextSide.Right, so unlike the
                        // component alignments a missing attribute still parses.
                        delegationPortPrototypeViewModel.TextSide = (TextSide)Enum.Parse(typeof(TextSide), XHelper.Read("TextSide", item, Enum.GetName(typeof(TextSide), TextSide.Right)));
                        delegationPortPrototypeViewModel.NameVisibility = (XHelper.Read("ShowName", item, true) ? Visibility.Visible : Visibility.Collapsed);
                        delegationPortPrototypeViewModel.ZIndex = XHelper.Read("ZIndex", item, 0);
                        // Collapse is called last, after font, colour, text side and ZIndex have
                        // been applied to the expanded port.
                        if (XHelper.Read("IsCollapsed", item, false))
                        {
                            delegationPortPrototypeViewModel.Collapse();
                        }
                    }
                }
            }
            // The second pass walks "Element" children in document order without ZIndex sorting.
            // Component and port nodes from the first pass already exist, so notices can attach to
            // them.
            foreach (XElement otherElement in e.Elements("Element"))
            {
                string otherElementType = XHelper.Read("ElementType", otherElement, string.Empty);
                if (otherElementType.Equals("DiagramText", StringComparison.InvariantCultureIgnoreCase))
                {
                    DiagramTextViewModel diagramTextViewModel = AddDiagramText(new Point(XHelper.Read("X", otherElement, 0.0), XHelper.Read("Y", otherElement, 0.0)));
                    if (diagramTextViewModel != null)
                    {
                        // A missing Id gets a fresh GUID string, so each loaded text has a
                        // distinct SdId. The same default is used for notices, notes and
                        // boundaries below.
                        diagramTextViewModel.SdId = XHelper.Read("Id", otherElement, Guid.NewGuid().ToString());
                        diagramTextViewModel.Height = XHelper.Read("Height", otherElement, 0);
                        diagramTextViewModel.Width = XHelper.Read("Width", otherElement, 0);
                        diagramTextViewModel.StrokeThickness = XHelper.Read("BorderThickness", otherElement, 0);
                        diagramTextViewModel.Color = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BackgroundColor", otherElement, string.Empty)));
                        diagramTextViewModel.Stroke = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BorderColor", otherElement, string.Empty)));
                        // Version is read from the root, not the element. When it is missing or
                        // empty, the stored Text is passed through ConvertToRtf using the
                        // element's FontSize (default 12) and FontFamily. With any Version value
                        // the Text is stored unchanged.
                        if (string.IsNullOrEmpty(XHelper.Read("Version", e, string.Empty)))
                        {
                            diagramTextViewModel.Value = XHelper.Read("Text", otherElement, string.Empty).ConvertToRtf(XHelper.Read("FontSize", otherElement, 12.0), XHelper.Read("FontFamily", otherElement, "Microsoft Sans Serif"));
                        }
                        else
                        {
                            diagramTextViewModel.Value = XHelper.Read("Text", otherElement, string.Empty);
                        }
                        diagramTextViewModel.ZIndex = XHelper.Read("ZIndex", otherElement, 0);
                        diagramTextViewModel.IsVisible = (XHelper.Read("Visible", otherElement, true) ? Visibility.Visible : Visibility.Collapsed);
                    }
                }
                else if (otherElementType.Equals("FreeTextNotice", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Resolves the owner of the notice. It first looks up the node keyed by
                    // ReferencingElementId. If that is missing or not an
                    // IDependingFreeTextNoticeElement, it takes the first node in NodesSource
                    // whose Name matches ReferencingElementName case-insensitively. A null result
                    // means the notice stands free on the diagram.
                    IDependingFreeTextNoticeElement dependingFreeTextNoticeElement = base.FindNodeByKey(XHelper.Read("ReferencingElementId", otherElement, string.Empty)) as IDependingFreeTextNoticeElement ?? base.NodesSource.OfType<IDependingFreeTextNoticeElement>().FirstOrDefault(delegate (IDependingFreeTextNoticeElement x)
                    {
                        return x.Name.Equals(XHelper.Read("ReferencingElementName", otherElement, string.Empty), StringComparison.InvariantCultureIgnoreCase);
                    });
                    AssemblyPortPrototypeViewModel referencedPort = null;
                    // A port owner is sought only when a ReferencingPortElementId is present and
                    // the owning element was found. Only SwComponentPrototypeViewModel owners are
                    // searched for ports.
                    if (!string.IsNullOrEmpty(XHelper.Read("ReferencingPortElementId", otherElement, string.Empty)) && dependingFreeTextNoticeElement != null)
                    {
                        if (dependingFreeTextNoticeElement is SwComponentPrototypeViewModel componentOfPortById)
                        {
                            // Matches the component's ports by SdId case-insensitively and stops
                            // at the first hit.
                            AssemblyPortPrototypeViewModel[] portsById = componentOfPortById.IterateAllPortPrototypes().ToArray();
                            foreach (AssemblyPortPrototypeViewModel portById in portsById)
                            {
                                if (portById.SdId.Equals(XHelper.Read("ReferencingPortElementId", otherElement, string.Empty), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    referencedPort = portById;
                                    break;
                                }
                            }
                        }

                        // The name match is a fallback used only when no port had the saved SdId.
                        // It still depends on ReferencingPortElementId being non-empty, because of
                        // the enclosing condition.
                        if (referencedPort == null && dependingFreeTextNoticeElement is SwComponentPrototypeViewModel componentOfPortByName)
                        {
                            AssemblyPortPrototypeViewModel[] portsByName = componentOfPortByName.IterateAllPortPrototypes().ToArray();
                            foreach (AssemblyPortPrototypeViewModel portByName in portsByName)
                            {
                                if (portByName.Name.Equals(XHelper.Read("ReferencingPortElementName", otherElement, string.Empty), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    referencedPort = portByName;
                                    break;
                                }
                            }
                        }
                    }

                    // Three cases: no owner creates a free notice at the saved position, an owner
                    // without a port attaches to the owner, and a resolved port attaches to that
                    // port.
                    FreeTextNoticeViewModel freeTextNoticeViewModel;
                    if (dependingFreeTextNoticeElement == null)
                    {
                        freeTextNoticeViewModel = AddFreeTextNotice(new Point(XHelper.Read("X", otherElement, 0.0), XHelper.Read("Y", otherElement, 0.0)));
                    }
                    else if (referencedPort == null)
                    {
                        freeTextNoticeViewModel = dependingFreeTextNoticeElement.AddFreeTextNotice();
                    }
                    else
                    {
                        freeTextNoticeViewModel = referencedPort.AddFreeTextNotice();
                    }

                    if (freeTextNoticeViewModel != null)
                    {
                        // Only attached notices need their Location set here, because the
                        // free-standing case already received the saved X/Y through
                        // AddFreeTextNotice.
                        if (dependingFreeTextNoticeElement != null)
                        {
                            freeTextNoticeViewModel.Location = new Point(XHelper.Read("X", otherElement, 0.0), XHelper.Read("Y", otherElement, 0.0));
                        }
                        // The saved Id is kept as OriginalSdId rather than SdId. A notice without
                        // an Id gets a new GUID here as well.
                        freeTextNoticeViewModel.OriginalSdId = XHelper.Read("Id", otherElement, Guid.NewGuid().ToString());
                        freeTextNoticeViewModel.Height = XHelper.Read("Height", otherElement, 0);
                        freeTextNoticeViewModel.Width = XHelper.Read("Width", otherElement, 0);
                        freeTextNoticeViewModel.StrokeThickness = XHelper.Read("BorderThickness", otherElement, 0);
                        freeTextNoticeViewModel.Color = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BackgroundColor", otherElement, string.Empty)));
                        freeTextNoticeViewModel.Stroke = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BorderColor", otherElement, string.Empty)));
                        // Same text format rule as diagram texts: with no Version on the root, the
                        // text is converted to RTF with FontSize default 12, otherwise it is used
                        // as stored.
                        if (string.IsNullOrEmpty(XHelper.Read("Version", e, string.Empty)))
                        {
                            freeTextNoticeViewModel.Value = XHelper.Read("Text", otherElement, string.Empty).ConvertToRtf(XHelper.Read("FontSize", otherElement, 12.0), XHelper.Read("FontFamily", otherElement, "Microsoft Sans Serif"));
                        }
                        else
                        {
                            freeTextNoticeViewModel.Value = XHelper.Read("Text", otherElement, string.Empty);
                        }
                        freeTextNoticeViewModel.ZIndex = XHelper.Read("ZIndex", otherElement, 0);
                        freeTextNoticeViewModel.IsVisible = (XHelper.Read("Visible", otherElement, true) ? Visibility.Visible : Visibility.Collapsed);
                    }
                }
                else if (otherElementType.Equals("DiagramNote", StringComparison.InvariantCultureIgnoreCase))
                {
                    DiagramNoteViewModel diagramNoteViewModel = AddDiagramNote(new Point(XHelper.Read("X", otherElement, 0.0), XHelper.Read("Y", otherElement, 0.0)));
                    if (diagramNoteViewModel != null)
                    {
                        diagramNoteViewModel.SdId = XHelper.Read("Id", otherElement, Guid.NewGuid().ToString());
                        diagramNoteViewModel.Height = XHelper.Read("Height", otherElement, 0);
                        diagramNoteViewModel.Width = XHelper.Read("Width", otherElement, 0);
                        // CreatedBy and ModifiedBy each fall back to the Autor attribute, then to
                        // an empty string. A note saved with only Autor gets that value for both
                        // creator and modifier.
                        diagramNoteViewModel.CreationAutor = XHelper.Read("CreatedBy", otherElement, XHelper.Read("Autor", otherElement, string.Empty));
                        diagramNoteViewModel.ModificationAutor = XHelper.Read("ModifiedBy", otherElement, XHelper.Read("Autor", otherElement, string.Empty));
                        // Missing dates become today's date as a short date string in the current
                        // culture, so a note loaded without dates shows the day it was loaded.
                        diagramNoteViewModel.CreatedDate = XHelper.Read("CreatedAt", otherElement, DateTime.Now.ToShortDateString());
                        diagramNoteViewModel.LastModifiedDate = XHelper.Read("ModifiedAt", otherElement, DateTime.Now.ToShortDateString());
                        diagramNoteViewModel.Name = XHelper.Read("Name", otherElement, string.Empty);
                        diagramNoteViewModel.StrokeThickness = XHelper.Read("BorderThickness", otherElement, 0);
                        diagramNoteViewModel.FontSize = (float)XHelper.Read("FontSize", otherElement, 0.0);
                        diagramNoteViewModel.FontFamily = new FontFamily(XHelper.Read("FontFamily", otherElement, "Microsoft Sans Serif"));
                        diagramNoteViewModel.Color = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BackgroundColor", otherElement, string.Empty)));
                        diagramNoteViewModel.ForegroundColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("FontColor", otherElement, string.Empty)));
                        diagramNoteViewModel.Stroke = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BorderColor", otherElement, string.Empty)));
                        diagramNoteViewModel.ZIndex = XHelper.Read("ZIndex", otherElement, 0);
                        diagramNoteViewModel.IsVisible = (XHelper.Read("Visible", otherElement, true) ? Visibility.Visible : Visibility.Collapsed);
                    }
                }
                else
                {
                    // Every other type is skipped here, including SwComponentPrototype and
                    // DelegationPortPrototype, which the first pass already handled.
                    if (!otherElementType.Equals("Boundary", StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }
                    // The Id is resolved before creation because AddBoundary takes the SdId as an
                    // argument rather than having it assigned afterwards.
                    string sdId = XHelper.Read("Id", otherElement, Guid.NewGuid().ToString());
                    BoundaryViewModel boundaryViewModel = AddBoundary(new Point(XHelper.Read("X", otherElement, 0.0), XHelper.Read("Y", otherElement, 0.0)), sdId);
                    if (boundaryViewModel != null)
                    {
                        boundaryViewModel.Height = XHelper.Read("Height", otherElement, 0);
                        boundaryViewModel.Width = XHelper.Read("Width", otherElement, 0);
                        boundaryViewModel.StrokeThickness = XHelper.Read("BorderThickness", otherElement, 0);
                        boundaryViewModel.FontSize = (float)XHelper.Read("FontSize", otherElement, 0.0);
                        boundaryViewModel.FontFamily = new FontFamily(XHelper.Read("FontFamily", otherElement, "Microsoft Sans Serif"));
                        boundaryViewModel.Color = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BackgroundColor", otherElement, string.Empty)));
                        boundaryViewModel.ForegroundColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("FontColor", otherElement, string.Empty)));
                        boundaryViewModel.Stroke = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BorderColor", otherElement, string.Empty)));
                        // The boundary's Name attribute becomes its displayed Value.
                        boundaryViewModel.Value = XHelper.Read("Name", otherElement, string.Empty);
                        // BorderStyle defaults to an empty string, which Enum.Parse does not
                        // accept. Saved boundaries must carry a valid BorderStyle name.
                        boundaryViewModel.BorderStyle = (BorderStyle)Enum.Parse(typeof(BorderStyle), XHelper.Read("BorderStyle", otherElement, string.Empty));
                        boundaryViewModel.ZIndex = XHelper.Read("ZIndex", otherElement, 0);
                        boundaryViewModel.IsVisible = (XHelper.Read("Visible", otherElement, true) ? Visibility.Visible : Visibility.Collapsed);
                    }
                }
            }
            // The lookups are built once from the connector view models in LinksSource at this
            // point. TryAdd keeps the first connector for a repeated SdId, UUID or Name.
            ConcurrentDictionary<string, SwConnectorViewModel> connectorsBySdId = new ConcurrentDictionary<string, SwConnectorViewModel>();
            ConcurrentDictionary<string, SwConnectorViewModel> connectorsByUuid = new ConcurrentDictionary<string, SwConnectorViewModel>();
            ConcurrentDictionary<string, SwConnectorViewModel> connectorsByName = new ConcurrentDictionary<string, SwConnectorViewModel>();
            foreach (SwConnectorViewModel swConnectorViewModel in base.LinksSource.OfType<SwConnectorViewModel>())
            {
                connectorsBySdId.TryAdd(swConnectorViewModel.SdId, swConnectorViewModel);
                // Connectors without a UUID are left out, since ConcurrentDictionary does not
                // accept a null key.
                if (swConnectorViewModel.Uuid != null)
                {
                    connectorsByUuid.TryAdd(swConnectorViewModel.Uuid, swConnectorViewModel);
                }

                connectorsByName.TryAdd(swConnectorViewModel.Name, swConnectorViewModel);
            }

            // "Connection" children never create connectors. They only restyle existing ones, and
            // any connection without a match is ignored.
            foreach (XElement connectionElement in e.Elements("Connection"))
            {
                string connectionType = XHelper.Read("ElementType", connectionElement, string.Empty);
                if (connectionType.Equals("SwConnector", StringComparison.InvariantCultureIgnoreCase))
                {
                    string connectorSdId = XHelper.Read("Id", connectionElement, string.Empty);
                    string connectorUuid = XHelper.Read("UUID", connectionElement, string.Empty);
                    string connectorName = XHelper.Read("Name", connectionElement, string.Empty);
                    // The lookup order is SdId, then UUID, then Name. For a saved connection whose
                    // Id is stale but whose UUID matches, the UUID hit is used and the name lookup
                    // is never made. If all three miss, value stays null.
                    if (!connectorsBySdId.TryGetValue(connectorSdId, out var value) && !connectorsByUuid.TryGetValue(connectorUuid, out value))
                    {
                        connectorsByName.TryGetValue(connectorName, out value);
                    }

                    if (value != null)
                    {
                        value.Thickness = XHelper.Read("Thickness", connectionElement, 0);
                        value.FillColor = new SolidColorBrush(torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General.ColorExtensionMethods.FromHex(XHelper.Read("BackgroundColor", connectionElement, string.Empty)));
                        value.IsVisible = (XHelper.Read("Visible", connectionElement, true) ? Visibility.Visible : Visibility.Collapsed);
                        // The saved spelling "AvoidsNodes" is rewritten to "AvoidNodes" before
                        // parsing. The attribute has no usable default, so it must be present with
                        // a valid name.
                        string text = XHelper.Read("SwConnectorRoutingKind", connectionElement, string.Empty);
                        if (text.Equals("AvoidsNodes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            text = "AvoidNodes";
                        }

                        value.SwConnectorRoutingKind = (SwConnectorRoutingKind)Enum.Parse(typeof(SwConnectorRoutingKind), text);
                        // Adjusting defaults to "None" when absent.
                        value.Adjusting = (LinkAdjusting)Enum.Parse(typeof(LinkAdjusting), XHelper.Read("Adjusting", connectionElement, "None"));
                        // Saved route points are restored only when the root has a Version.
                        // Without one, the connector keeps whatever route it already had.
                        if (!string.IsNullOrEmpty(XHelper.Read("Version", e, string.Empty)))
                            value.Points = XHelper.ToIEnumerableOfPoint(XHelper.Read("Points", connectionElement, string.Empty)).ToList();
                    }
                }
            }

            // The whole diagram is laid out once, after all nodes, notices and connector styles
            // have been applied.
            diagram.LayoutDiagram();
        }

        /// <summary>
        /// Aligns the selection to its first element, which serves as the reference. The list must
        /// not be empty, because First throws on an empty sequence.
        /// </summary>
        public void MakeAlignmentLayout(AlignmentLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            AbstractLayouter abstractLayouter = new AlignmentLayouter(selectedViewModels, selectedViewModels.First(), layoutMode);
            abstractLayouter.Layout();
        }

        /// <summary>
        /// Resizes the selected nodes according to the autosize mode. No reference element is
        /// passed, so an empty list does not reach First here.
        /// </summary>
        public void MakeAutosizeLayout(List<DiagramBaseNodeViewModel> selectedViewModels, AutosizeLayoutMode autosizeLayoutMode)
        {
            AbstractLayouter abstractLayouter = new SwComponentAutosizeLayouter(selectedViewModels, autosizeLayoutMode);
            abstractLayouter.Layout();
        }

        /// <summary>
        /// Makes the selection match the first selected element in the dimension given by
        /// layoutMode. Like alignment, this needs at least one selected element.
        /// </summary>
        public void MakeSameLayout(DimensionLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            AbstractLayouter abstractLayouter = new DimensionLayouter(selectedViewModels, selectedViewModels.First(), layoutMode);
            abstractLayouter.Layout();
        }
    }
}
