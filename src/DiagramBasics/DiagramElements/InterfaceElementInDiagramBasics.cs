using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using System.ComponentModel;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using System.Drawing;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
	internal abstract class InterfaceElementInDiagramBasics : GoTextNode, IDiagramElementWithEntity, IDiagramElement
	{
		#region Members

		/// <summary>
		/// The entity is fixed at construction, while the document can still be set later through
		/// InitDocumentReference.
		/// </summary>
		private readonly IIdentifiable interfaceElementInDiagram = null;
		private DiagramBaseDocument diagramBaseDocument;
		private string entityId = string.Empty;
		private string entityName = string.Empty;


		#endregion

		#region Properties

		protected DiagramBaseDocument DiagramBaseDocument
		{
			get
			{
				return diagramBaseDocument;
			}

		}

		#endregion

		#region Constructor

		/// <summary>
		/// The default constructor.
		/// </summary>
		/// <param name="interfaceElementInDiagram">The interface element in diagram.</param>
		/// <param name="baseDocument">The base document.</param>
		protected InterfaceElementInDiagramBasics(IIdentifiable interfaceElementInDiagram, DiagramBaseDocument baseDocument)
		{
			this.interfaceElementInDiagram = interfaceElementInDiagram;
			diagramBaseDocument = baseDocument;
		}

		protected InterfaceElementInDiagramBasics()
		{
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Inits this object. Should always be called at first in implementing objects. 
		/// </summary>
		protected void Init()
		{
			using (new InitializeHelper(this))
			{
				this.Pen = null;
				this.Brush = new SolidBrush(CommonDiagramConstants.DefaultInterfaceColor);

				this.Label = InterfaceElementText.CreateNew(this);

				// All four ports are taken out, so links cannot attach to this element.
				this.Remove(this.TopPort);
				this.Remove(this.BottomPort);
				this.Remove(this.LeftPort);
				this.Remove(this.RightPort);
			}

			// The label text is set only after the helper block, and it needs a non-null entity:
			// an object built with the parameterless constructor throws here.
			this.Label.Text = interfaceElementInDiagram.ShortName.Value;
		}

		#endregion

		#region Public Methods

		public abstract object GetEntity(object element);

		public abstract void CreateDiagramElementChangedEventHandler();

		public abstract void DeleteDiagramElementChangedEventHandler();

		/// <summary>
		/// Updates the diagram element.
		/// </summary>
		public void UpdateDiagramElement()
		{
		}

		/// <summary>
		/// Inits the reference to the document the element is placed in.
		/// </summary>
		/// <param name="baseDocument">The base document.</param>
		public void InitDocumentReference(DiagramBaseDocument baseDocument)
		{
			diagramBaseDocument = baseDocument;
		}

		/// <summary>
		/// Gets the leagcy enitity id.
		/// </summary>
		public string GetLegacyEnitityId()
		{
			return this.entityId;
		}

		/// <summary>
		/// Removes this instance from Diagram.
		/// </summary>
		public void RemoveFromDiagram()
		{
			// The change handler is detached before the node leaves the diagram, so a removed
			// element stays unsubscribed from its entity.
			DeleteDiagramElementChangedEventHandler();
			RemoveChildsFromDiagram();
			base.Remove();
		}

		/// <summary>
		/// Inits the entity reference.
		/// </summary>
		public bool InitEntityReference(object owner)
		{
			return true;
		}

		/// <summary>
		/// Inits the type of the instance after import.
		/// </summary>
		public virtual void InitAfterImport()
		{
			CreateDiagramElementChangedEventHandler();
		}

		/// <summary>
		/// Checks whether the entity may be deleted from the project.
		/// </summary>
		public bool CheckDeleteEntitiesFromProject()
		{
			return (bool)Entity.CheckDelete();
		}

		/// <summary>
		/// Deletes its own Entities from the project.
		/// </summary>
		public void DeleteEntitiesFromProject()
		{
			if (CheckDeleteEntitiesFromProject())
			{
				// The handler is detached before the entity is deleted, so this element is no
				// longer subscribed while the deletion runs.
				DeleteDiagramElementChangedEventHandler();
				Entity.Delete();
			}
		}

		public override bool Remove(GoObject obj)
		{
			IDiagramElementWithEntity entityObj = obj as IDiagramElementWithEntity;
			if (entityObj != null)
			{
				// Any child that carries an entity has its change handler detached before removal,
				// even when removed directly rather than through RemoveFromDiagram.
				entityObj.DeleteDiagramElementChangedEventHandler();
			}
			return base.Remove(obj);
		}

		/// <summary>
		/// Remove the child objects from Diagram. In this case it does nothing.
		/// </summary>
		public void RemoveChildsFromDiagram()
		{ }
		#endregion

		#region IDiagramElementWithEntity Members
		/// <summary>
		/// Gets the entity of the Diagram.
		/// </summary>
		public IIdentifiable Entity
		{
			get { return this.interfaceElementInDiagram; }
		}

		/// <summary>
		/// Gets or sets the id of the entity.
		/// </summary>
		public string EntityId
		{
			get
			{
				if (Entity != null)
				{
					// While an entity is present, the cached id is refreshed from it and any value
					// set earlier is overwritten; without an entity, the last set value is
					// returned.
					this.entityId = ((IBaseElement)Entity).SdId.ToString();
				}
				return this.entityId;
			}
			set
			{
				this.entityId = value;
			}
		}

		internal string EntityName
		{
			get
			{
				if (Entity != null)
				{
					this.entityName = Entity.ShortName.Value;
				}
				return entityName;
			}
			set
			{
				entityName = value;
			}
		}

		/// <summary>
		/// Gets the parent InterfaceInDiagramBasics for this interface element in the diagram.
		/// </summary>
		/// <value>The parent InterfaceInDiagramBasics.</value>
		internal InterfaceInDiagramBasics ParentInterface
		{
			// This looks two levels up and gives null when the grandparent is not an
			// InterfaceInDiagramBasics; it throws when Parent is null.
			get { return Parent.Parent as InterfaceInDiagramBasics; }
		}

		public override GoObject SelectionObject
		{
			get { return this; }
		}

		#endregion

		#region OnEvents

		public override bool OnEnterLeave(GoObject from, GoObject to, GoView view)
		{
			// Without a view, enter/leave is never handled.
			return (view != null) && base.OnEnterLeave(from, to, view);
		}

		public override bool OnDoubleClick(Northwoods.Go.GoInputEventArgs evt, GoView view)
		{
			if (view != null && view is DiagramBaseView && !evt.Shift && !evt.Control)
			{
				DiagramBaseView document = (DiagramBaseView)view;
				document.MakeDefaultAction();
			}
			// The double click always counts as handled, even when no default action runs; holding
			// Shift or Control suppresses that action.
			return true;
		}
		#endregion

		#region PropertyChanged, Add, Remove, Changed, Paint

		protected virtual void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
		{ }

		#endregion
	}
}
