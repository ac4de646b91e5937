/*
 * Supplies small helper objects whose methods serve as delegates when diagram elements are
 * filtered, keyed, grouped, listed and copied. ElementSelectors holds no state, so its single
 * shared Instance can serve every caller. CopyItemMatcher and DeepCopySelector each carry one
 * field that must be set before their method is used. The matcher finds the copy item that wraps a
 * given element. The deep-copy selector clones each element through one clone protocol passed by
 * reference, so a series of copies shares whatever that protocol records.
 */
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.ComponentFoundation.Diagrams;
using torneTec.SystemDesk.ComponentFoundation.Preference;
using torneTec.SystemDesk.Components.AutosarSerializer.Services.IO;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.BarKeeper.BarContent;
using torneTec.SystemDesk.Components.BarKeeper.MenuDescriptors;
using torneTec.SystemDesk.Components.BarKeeper.ToolItemDescriptors;
using torneTec.SystemDesk.Components.BarKeeper.ToolItems;
using torneTec.SystemDesk.Components.DiagramManager.CatalogSupport;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalElements;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Helpers;
using torneTec.SystemDesk.Components.DiagramManager.WorkbookSupport;
using torneTec.SystemDesk.Components.DialogManager;
using torneTec.SystemDesk.Components.ProjectManager;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentInternalBehavior.Entities;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Ports;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Ports.PortInterfaces;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.FactoryEngine;
using torneTec.SystemDesk.Entities.EntityFoundation.Utilities;
using torneTec.SystemDesk.GuiFoundation;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
	internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable, IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
	{
		private sealed partial class ElementSelectors
		{
			public static readonly CompositionDiagramModel.ElementSelectors Instance = new CompositionDiagramModel.ElementSelectors();
			public ElementSelectors()
			{
			}
			internal bool IsComponentOrPort(IBaseElement x)
			{
				// True for component prototypes, component types and port prototypes; every other
				// element is filtered out.
				return x is ISwComponentPrototype || x is ISwComponentType || x is IPortPrototype;
			}
			/// <summary>
			/// This and GetSdIdKey both return the element's SdId, so grouping or lookup by either
			/// gives the same keys.
			/// </summary>
			internal Guid GetSdId(IBaseElement item)
			{
				return item.SdId;
			}
			internal Guid GetSdIdKey(IBaseElement item)
			{
				return item.SdId;
			}
			/// <summary>
			/// Returns the runtime type rather than the declared interface, so elements are grouped
			/// by their concrete class.
			/// </summary>
			internal Type GetElementType(IBaseElement item)
			{
				return item.GetType();
			}
			internal Type GetGroupKey(IGrouping<Type, IBaseElement> temp)
			{
				return temp.Key;
			}
			internal string GetShortNameLine(IIdentifiable item)
			{
				// The trailing line break lets the results be concatenated into one short name per
				// line.
				return item.ShortName.Value + Environment.NewLine;
			}
		}
		private sealed class CopyItemMatcher
		{
			/// <summary>
			/// Must be assigned before IsMatchingItem runs; a null value matches items whose
			/// Element is null.
			/// </summary>
			public object graphicalCopyListResultItem;
			public CopyItemMatcher()
			{
			}
			internal bool IsMatchingItem(GraphicalCopyItem x)
			{
				// The stored field is typed object, so this compares references: only the same
				// instance matches, not an equal copy.
				return x.Element == this.graphicalCopyListResultItem;
			}
		}
		private sealed class DeepCopySelector
		{
			/// <summary>
			/// Passed by ref to every DeepCopy call, so a protocol that one copy creates or
			/// replaces is reused by the next.
			/// </summary>
			public ICloneProtocol protocol;
			public DeepCopySelector()
			{
			}
			internal IBaseElement DeepCopy(IBaseElement item)
			{
				// The cast throws InvalidCastException for an element that is not an
				// ICloneableEntity.
				return ((ICloneableEntity)item).DeepCopy<IBaseElement>(ref this.protocol);
			}
		}
	}
}
