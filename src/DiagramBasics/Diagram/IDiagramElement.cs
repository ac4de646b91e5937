using System.Linq;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	/// <summary>
	/// Represents basic functionality of a diagram element. 
	/// </summary>
	/// <remarks>
	/// This is the baseclass for IDiagramElementWithEntity!
	/// </remarks>
	internal interface IDiagramElement
	{
		/// <summary>
		/// Get/Set the entity id.
		/// </summary>
		string EntityId { get; set; }

		/// <summary>
		/// Gets the legacy entity id.
		/// </summary>
		string GetLegacyEnitityId();

		/// <summary>
		/// Used if elements are inserted after import of a diagram.
		/// For example to speed up component deletion from a diagram.
		/// </summary>
		void InitAfterImport();

		/// <summary>
		/// After a diagram is created new or deleted the model needs to be updated.
		/// </summary>
		void UpdateDiagramElement();

		/// <summary>
		/// Initializes the document reference of a diagram element.
		/// </summary>
		/// <param name="baseDocument"></param>
		void InitDocumentReference(DiagramBaseDocument baseDocument);

		/// <summary>
		/// Removes all childs from diagram.
		/// </summary>
		void RemoveChildsFromDiagram();

		/// <summary>
		/// Removes the element view from the diagram.
		/// </summary>
		void RemoveFromDiagram();
	}
}
