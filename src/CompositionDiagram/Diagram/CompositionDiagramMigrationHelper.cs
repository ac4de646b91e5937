/*
 * Moves the composition diagram XML kept in a custom string attribute named
 * SDMig_CompositionDiagram into each diagram's DiagramXmlDocument, but only when the active
 * project is flagged for migration. OpenSystemDesk30 walks the pool's GraphicalCompositionDiagram
 * objects and hands each non-null one to the per-diagram step. That step reads and then removes
 * the attribute, and the parser turns its text into an XmlDocument or null.
 */
using System.Linq;
using System.Xml;
using torneTec.SystemDesk.Components.Pool;
using torneTec.SystemDesk.Components.ProjectManager;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.CustomAttributes;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram
{
	/// <summary>
	/// Helper class to migrate the SDMig_CompositionDiagram stringAttributes to member DiagramXmlDocument.
	/// </summary>
	internal static class CompositionDiagramMigrationHelper
	{
		internal static void OpenSystemDesk30(IPoolGetObject rpPool, IProjectManager rpProjectManager)
		{
			// When the active project's MigrateProject flag is false, no diagram is touched and
			// any SDMig_CompositionDiagram attributes stay in place.
			if (rpProjectManager.Projects.Active.MigrateProject)
			{
				foreach (GraphicalCompositionDiagram diagram in rpPool.GetObjects<GraphicalCompositionDiagram>(true))
				{
					if (diagram != null)
					{
						GetDiagramXmlDocumentFromStringAttribute(diagram);
					}
				}
			}
		}

		private static void GetDiagramXmlDocumentFromStringAttribute(GraphicalCompositionDiagram diagram)
		{
			if (diagram.CustomStringAttributes != null)
			{
				// Only the first attribute with this name is handled; FirstOrDefault yields null
				// when there is none, so that diagram is left unchanged.
				StringAttribute stringAttributeForSystemDesk30 = diagram.CustomStringAttributes.Where(item => item.Name == "SDMig_CompositionDiagram").FirstOrDefault();
				if (stringAttributeForSystemDesk30 != null)
				{
					string lGraphicalDiagramXmlDocument = stringAttributeForSystemDesk30.StringAttributeValue;
					if (!string.IsNullOrEmpty(lGraphicalDiagramXmlDocument))
					{
						// Text that fails to parse comes back as null, so in that case
						// DiagramXmlDocument is set to null.
						diagram.DiagramXmlDocument = GetXmlDocumentFromString(lGraphicalDiagramXmlDocument);
					}
					// The attribute is removed even when its value was empty, so it is consumed
					// once and a later run finds nothing to migrate.
					diagram.RemoveCustomStringAttribute(stringAttributeForSystemDesk30);
				}
			}
		}

		private static XmlDocument GetXmlDocumentFromString(string xml)
		{
			XmlDocument lGraphicalDiagramXmlDocument = null;
			if (!string.IsNullOrEmpty(xml))
			{
				try
				{
					lGraphicalDiagramXmlDocument = new XmlDocument();
					// With no resolver, LoadXml does not fetch external DTDs or entities that the
					// stored text refers to.
					lGraphicalDiagramXmlDocument.XmlResolver = null;
					lGraphicalDiagramXmlDocument.LoadXml(xml);
				}
				catch (System.Exception)
				{
					// Any parse exception is swallowed and reported only as a null result.
					lGraphicalDiagramXmlDocument = null;
				}
			}
			return lGraphicalDiagramXmlDocument;
		}
	}
}
