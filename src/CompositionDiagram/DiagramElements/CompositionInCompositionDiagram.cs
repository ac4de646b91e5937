using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using Northwoods.Go;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements {

  /// <summary>
  /// Represent a composition inside a swc diagram
  /// </summary>
  /// <seealso cref="torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements.CompositionInDiagramBasics" />
  /// <seealso cref="torneTec.SystemDesk.Components.DiagramManager.Interfaces.IUnresolvableReference" />
  /// <seealso cref="torneTec.SystemDesk.Components.DiagramManager.Interfaces.IPrototypeable" />
  internal class CompositionInCompositionDiagram : CompositionInDiagramBasics, IPrototypeable, IUnresolvableReference {
    #region Member
    /// <summary>
    /// Comp Member Attribute of the swc description.
    /// </summary>
    private ISwComponentPrototype prototype;
    #endregion
    #region Factory methods
    /// <summary>
    /// CreateNew a composition in swc diagram
    /// </summary>
    /// <param name="entity">The given component prototype.</param>
    /// <param name="diagramBaseDocument">The document instance in which this object will be inserted.</param>
    /// <param name="position">The Object position.</param>
    /// <returns>The new diagram swc design composition.</returns>
    internal static CompositionInCompositionDiagram CreateNew(ISwComponentPrototype entity,
      DiagramBaseDocument diagramBaseDocument, PointF position) {
      // Init runs before the object joins the document, and InitAfterImport only after Add, so
      // that second step sees the object as part of the document.
      CompositionInCompositionDiagram singleObject = new CompositionInCompositionDiagram(entity, diagramBaseDocument, position);
      singleObject.Init();
      diagramBaseDocument.Add(singleObject);
      singleObject.InitAfterImport();
      return singleObject;
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionInCompositionDiagram" /> class.
    /// </summary>
    /// <param name="compositionEntity">The prototype.</param>
    /// <param name="diagramBaseDocument">The diagram base document.</param>
    /// <param name="position">The position.</param>
    private CompositionInCompositionDiagram(ISwComponentPrototype compositionEntity,
      DiagramBaseDocument diagramBaseDocument,PointF position) :base((ICompositionSwComponentType)compositionEntity.TypeTref.Value,diagramBaseDocument,position) {
      prototype = compositionEntity;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionInCompositionDiagram"/> class.
    /// </summary>
    private CompositionInCompositionDiagram() {
    }


    #endregion

    #region Getter/Setter

    /// <summary>
    /// The element that is representing by this diagram component composition object.
    /// </summary>
    public ISwComponentPrototype Prototype {
      get {
        return prototype;
      }
      set {
        prototype = value;
      }
    }



    /// <summary>
    /// This function will be called if this element is right mouseclicked.
    /// </summary>
    /// <param name="evt">The right mouseclick event.</param>
    /// <param name="view">The current diagram view.</param>
    public override bool OnContextClick(GoInputEventArgs evt, GoView view) {
      DiagramBaseDocument.DiagramView.OpenContextMenu(evt,view);

      return false;
    }

    /// <summary>
    /// Gets the swc design component composition.
    /// </summary>
    /// <param name="element">The current element.</param>
    public override object GetEntity(object element) {
      
      // The argument itself is returned only when it is a component prototype; any other value,
      // including null, yields null.
      if(element is ISwComponentPrototype) {
        return element;
      }
      return null;
    }

    /// <summary>
    /// Gets the name of this element.
    /// </summary>
    /// <value>The name.</value>
    public override string GetName() {
      // Requires prototype to be set; unlike the event handlers, there is no null check here.
      return prototype.ShortName.Value;
    }


    /// <summary>
    /// Creates the event handler for the entity "DiagramElementChanged". Should be used by your derived diagramobjects, for the other  entities via delegates.
    /// </summary>
    public override void CreateDiagramElementChangedEventHandler() {
      
      
      
      if(prototype!=null) {
        DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(prototype,
          this.NotifyDeletedEventHandler, this.PropertyChangedEventHandler);
        // Entity and prototype share the same handlers, so NotifyDeletedEventHandler tells them
        // apart by the sender's type.
        DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(Entity, this.NotifyDeletedEventHandler, this.PropertyChangedEventHandler);
        ListChangedEventHelper.CreateSoftwareComponentListChangedEventHandler(prototype,this.AssemblyPorts_ListChanged);


   
      }
    }

    /// <summary>
    /// Deletes the event handler for the entity "DiagramElementChanged". Should be used by your derived diagramobjects
    /// </summary>
    public override void DeleteDiagramElementChangedEventHandler() {
      
      // Must detach exactly the delegates attached in CreateDiagramElementChangedEventHandler;
      // when prototype is null, nothing was attached.
      if(prototype!=null) {
        DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(prototype,
          this.NotifyDeletedEventHandler, this.PropertyChangedEventHandler);
        DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(Entity, this.NotifyDeletedEventHandler,this.PropertyChangedEventHandler);
        ListChangedEventHelper.DeleteSoftwareComponentListChangedEventHandler(prototype,this.AssemblyPorts_ListChanged);
   
      }
    }

    /// <summary>
    /// The event handler for the list assemblyPorts PropertyChanged event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The PropertyChangedEventArgs.</param>
    protected void AssemblyPorts_ListChanged(object sender, NotifyCollectionChangedEventArgs e) {
      // A Reset carries no changed items, so every port is removed and rebuilt by the update;
      // other actions rely on the update alone.
      if(e.Action == NotifyCollectionChangedAction.Reset) {
        RemoveAllPortsFromDiagram();
      }
      DiagramBaseDocument.UpdateDiagram();
    }


    /// <summary>
    /// The event handler if an ISwcDesignElement in this diagram will deleted.
    /// </summary>
    /// <param name="sender">The element.</param>
    /// <param name="e">The EventArgs.</param>
    private void NotifyDeletedEventHandler(object sender, EventArgs e) {

      
      // The prototype itself was deleted: the element always leaves the diagram, and no diagram
      // update follows on this path.
      if(sender is ISwComponentPrototype) {
        RemoveFromDiagram();
        InitPortLayoutUpdate();
      } else {
        // The type was deleted and the prototype no longer resolves it, so the element stays and
        // shows as unresolved. Otherwise it is removed, also when prototype is null.
        if(prototype!=null && prototype.TypeTref.Value == null) {
          SetResovedOrUnresolvedComponentDesign();
        } else {
          RemoveFromDiagram();
        }
        InitPortLayoutUpdate();
        DiagramBaseDocument.UpdateDiagram();
      }
    }

    /// <summary>
    /// The event handler for the PropertyChanged event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The PropertyChangedEventArgs.</param>
    protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e) {
      // Changes made while handling the event are grouped into one user transaction.
      using(UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Add)) {
        if(prototype!=null) {
          #region PropertyChanged implementation
          switch(e.PropertyName) {
          // Owner changes are ignored here and never reach the base handler.
          case "Owner":
            break;
          case "ShortName":
            // The label reads the name from the prototype, not from the composition type the base
            // class shows.
            Label.Text = prototype.ShortName.Value;
            break;
          default:
            base.PropertyChangedEventHandler(sender, e);
            break;
          }
          #endregion
        } else{
          base.PropertyChangedEventHandler(sender, e);
        }
      }
    }
    /// <summary>
    /// Checks this instance if it is unresolved.
    /// </summary>
    public bool IsUnresolved {
      get {
        // Depends on the resolved component element, not on prototype, which may still be set
        // while the type is missing.
        return (ComponentElement == null);
      }
    }
    #endregion

  }
}
