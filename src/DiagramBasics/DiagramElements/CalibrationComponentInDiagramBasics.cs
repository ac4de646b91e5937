/*
 * Base node for calibration (parameter) software components, setting only the caption and fill
 * color. GetCategoryText shows the parameter-component caption when the entity resolves to that
 * type, and the unresolved caption otherwise. Init fills the figure with the calibration color.
 */
using System.Drawing;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
	internal abstract class CalibrationComponentInDiagramBasics : DiagramBaseNode
	{
		protected CalibrationComponentInDiagramBasics(ISwComponentType calibrationComponent, DiagramBaseDocument baseDocument, PointF position)
			: base(calibrationComponent, baseDocument, position)
		{ }

		protected CalibrationComponentInDiagramBasics()
		{ }

		protected override string GetCategoryText()
		{
			// A null or unresolved component fails this cast and falls through to the unresolved
			// caption.
			IParameterSwComponentType parameterSwComponent = ComponentElement as IParameterSwComponentType;
			if (parameterSwComponent != null)
			{
				return CompositionDiagramResources.ParameterSwComponentKindCaption;
			}
			return CompositionDiagramResources.UnresolvedReferenceComponentKind;
		}

		/// <summary>
		/// Sealed, so no subclass can override it; the fill color is applied after the base Init
		/// has built the figure.
		/// </summary>
		protected override sealed void Init()
		{
			base.Init();
			using (new InitializeHelper(this))
			{
				Figure.Brush = new SolidBrush(CommonDiagramConstants.DefaultCalibrationComponentColor);
			}
		}
	}
}
