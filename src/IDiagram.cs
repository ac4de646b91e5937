#nullable enable

using System.Threading;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.DomainModel.Diagrams;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which corresponding to the dsdesign graphical diagram elements.
	/// </summary>
	internal interface IDiagram
	{
		/// <summary>
		/// Method for obtaining the diagram name.
		/// </summary>
		string DiagramName { get; }

		/// <summary>
		/// Method for obtaining the underlying dsdesign graphical diagram.
		/// </summary>
		IGraphicalDiagram GraphicalDiagram { get; }

		/// <summary>
		/// Idicates whether the diagram is completley loaded.
		/// </summary>
		public bool IsCompletelyLoaded { get; }

		/// <summary>
		/// Indicates whether the diagram is in an internal transaction.
		/// </summary>
		bool IsInInternalTransaction { get; }

		/// <summary>
		/// Method for obtaining the port prototype supporting diagram view.
		/// </summary>
		PortSupportingDiagram PortSupportingDiagramView { get; }

		/// <summary>
		/// Method for obtaining the diagram model.
		/// </summary>
		IAbstractDiagramModel Model { get; }

		/// <summary>
		/// Method for obtaining the associated window.
		/// </summary>
		IWindow? Window { get; }

		/// <summary>
		/// Method for obtaining the diagram xml representation.
		/// </summary>
		XElement GetDiagramXmlDocument();

		/// <summary>
		/// Method for preparing a diagram for undo / redo.
		/// </summary>
		void PrepareForUndoRedo();

		/// <summary>
		/// Method for reloading the diagram after an undo / redo operation.
		/// </summary>
		/// <param name="undoRedoStep">UndoRedoStep</param>
		/// <param name="name">The name of the diagram.</param>
		/// <returns>Returns a waitHandle for the loading process to complete.</returns>
		WaitHandle? ReloadDiagram(UndoRedoStep undoRedoStep, string name);

		/// <summary>
		/// Method for saving the associated dsdiagram.
		/// </summary>
		void SaveDiagram();

		/// <summary>
		/// Closes windows that have been opened as additional editor instances.
		/// </summary>
		void CloseEditorInstances();

		/// <summary>
		/// Method for triggering a refersh.
		/// </summary>
		void TriggerRefresh();
	}
}
