/*
 * Base node for composition software components, setting only the caption and fill color.
 * GetCategoryText shows the composition caption when the entity is a composition, and the
 * unresolved caption otherwise. Init colors the figure with the composition color after the base
 * setup.
 */
using System.Drawing;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
	internal abstract class CompositionInDiagramBasics : DiagramBaseNode
	{    
		protected CompositionInDiagramBasics(ICompositionSwComponentType composition, DiagramBaseDocument baseDocument, PointF position)
			: base(composition, baseDocument, position)
		{ }

		protected CompositionInDiagramBasics()
		{ }

		protected override string GetCategoryText()
		{
			// When ComponentElement is not a composition, including when it is null, the cast
			// yields null and the unresolved caption is used.
			ICompositionSwComponentType compositionSwComponent = ComponentElement as ICompositionSwComponentType;
			if (compositionSwComponent != null)
			{
				return CompositionDiagramResources.CompositionSwComponentKindCaption;
			}
			return CompositionDiagramResources.UnresolvedReferenceComponentKind;
		}

		/// <summary>
		/// Sealed; the composition color is applied within InitializeHelper after base.Init has set
		/// up the figure.
		/// </summary>
		protected override sealed void Init()
		{
			base.Init();
			using (new InitializeHelper(this))
			{
				Figure.Brush = new SolidBrush(CommonDiagramConstants.DefaultCompositionColor);
			}
		}
	}
}
