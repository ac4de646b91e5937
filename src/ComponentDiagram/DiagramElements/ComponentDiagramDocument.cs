using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
    /// <summary>
    ///     Implements support for component diagrams (graphical representation of software compositions)
    /// </summary>
    internal class ComponentDiagramDocument : DiagramDocument
    {
        /// <summary>
        ///     The xml reader instance (static)
        /// </summary>
        private static GoXmlReader diagramXmlReader;

        /// <summary>
        ///     The xml writer instance (static)
        /// </summary>
        private static GoXmlWriter diagramXmlWriter;

        #region Instance creation

        /// <summary>
        ///     Creates a new instance of type <see cref="ComponentDiagramDocument" />.
        /// </summary>
        /// <param name="diagram">The diagram belonging to this document</param>
        /// <param name="diagramView">The diagram view the document belongs to</param>
        /// <returns>the new instance</returns>
        internal static ComponentDiagramDocument CreateNew(IGraphicalComponentDiagram diagram, ComponentDiagramView diagramView)
        {
            // Init must run before the document is used. The private constructors force callers
            // through this method.
            ComponentDiagramDocument newDocument = new ComponentDiagramDocument(diagram, diagramView);
            newDocument.Init();
            return newDocument;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ComponentDiagramDocument" /> class.
        /// </summary>
        /// <param name="graphicalDiagram">The graphical diagram.</param>
        /// <param name="diagramView">The diagram view the document belongs to</param>
        private ComponentDiagramDocument(IGraphicalComponentDiagram graphicalDiagram, ComponentDiagramView diagramView)
            : base(graphicalDiagram, diagramView)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="ComponentDiagramDocument" /> class from being created.
        /// </summary>
        private ComponentDiagramDocument()
        {
        }

        #endregion

        #region Implements EntityReferenceOwner

        /// <summary>
        ///     Checks the entity owner.
        /// </summary>
        /// <param name="element">The diagram element containing the entity.</param>
        internal override void CheckEntityOwner(IDiagramElementWithEntity element)
        {
        }

        #endregion

        #region Implements UpdateDiagram

        /// <summary>
        ///     Updates the whole diagram.
        /// </summary>
        internal override void UpdateDiagram()
        {
            // Skipped while updates are suspended or the document is initializing. This lets batch
            // creation defer a single full update to its end.
            if (!SuspendUpdateDiagram && !Initializing)
            {
                using (InitializeHelper initHelper = new InitializeHelper(this))
                {
                    // Updates run only when the document belongs to a component diagram view.
                    ComponentDiagramView view = DiagramView as ComponentDiagramView;
                    if (view != null)
                    {
                        UpdateDiagramComponents();
                        UpdateDiagramElements();
                    }
                }
            }
        }

        /// <summary>
        ///     Updates  diagram components and ports.
        /// </summary>
        private void UpdateDiagramComponents()
        {
            // get all current nodes that represent a component (SwCompositionType.Components)
            Dictionary<IIdentifiable, DiagramBaseNode> currentNodes =
                GetEntityToDiagramElementDictionary<IIdentifiable, DiagramBaseNode>(
                    GetDiagramElements<DiagramBaseNode>(this, true));

            // Ports are only added here. Surplus diagram ports are removed afterwards by
            // CheckRedundantPorts.
            foreach (KeyValuePair<IIdentifiable, DiagramBaseNode> entity2NodePair in currentNodes)
            {
                IIdentifiable componentEntity = entity2NodePair.Key;
                DiagramBaseNode componentNode = entity2NodePair.Value;

                // get the current ports of this component
                Dictionary<IPortPrototype, DiagramBasePort> currentPorts =
                    GetEntityToDiagramElementDictionary<IPortPrototype, DiagramBasePort>(
                        GetDiagramElements<DiagramBasePort>(componentNode, true));

                // Nodes whose entity is not a software component type get no port synchronization.
                ISwComponentType swComponent = componentEntity as ISwComponentType;
                if (swComponent != null)
                {
                    // A diagram port is missing when the model port is not a key in currentPorts.
                    // New ports start at PointF.Empty.
                    foreach (IPortPrototype p in swComponent.Ports)
                    {
                        if (!currentPorts.ContainsKey(p))
                        {
                            // create missing diagram ports
                            AssemblyPortInComponentDiagram.CreateNew(p, this, PointF.Empty, componentNode);
                        }
                    }
                }
            }

            // Runs after missing ports are created, so the count comparison sees the completed
            // set.
            CheckRedundantPorts();
        }

        /// <summary>
        ///     Check redundant ports, i.e. check if number of ports in diagram matches ports of type.
        /// </summary>
        private void CheckRedundantPorts()
        {
            // All ports of the whole document are compared against the ports of the diagram's
            // owner type.
            List<DiagramBasePort> allPorts = this.GetDiagramElements<DiagramBasePort>(this, true).ToList();
            ISwComponentType componentType = DiagramView.GraphicalDiagram.Owner as ISwComponentType;
            if (componentType != null)
            {
                // Cleanup runs only when the counts differ. For example, 3 ports in the diagram
                // against 2 on the type removes the one port whose entity the type does not list.
                if (allPorts.Count() != componentType.Ports.Count)
                {
                    HashSet<DiagramBasePort> validPorts = new HashSet<DiagramBasePort>(
                        GetEntityToDiagramElementDictionary<IPortPrototype, DiagramBasePort>(allPorts)
                            .Where(pair => componentType.Ports.Cast<IPortPrototype>().Contains(pair.Key))
                            .Select(pair => pair.Value));
                    foreach (DiagramBasePort port in allPorts)
                    {
                        if (validPorts.Contains(port))
                        {
                            continue;
                        }

                        // Children are removed before the port itself, so no child element is left
                        // without its port.
                        port.RemoveChildsFromDiagram();
                        port.RemoveFromDiagram();
                    }
                }
            }
        }

        #endregion

        #region Overrides DiagramDocument

        /// <summary>
        ///     Called by DiagramDocument if an EntityReference is being created. This method allows implementors to create an
        ///     EntityReference instance that stores the required owner and/or ordering information
        ///     as required by the diagram implementation.
        /// </summary>
        /// <value>The init entity reference owner.</value>
        protected override object InitEntityReferenceOwner
        {
            // Null means no owner or ordering information is stored with entity references.
            get { return null; }
        }

        /// <summary>
        ///     Inits the binding transformers.
        /// </summary>
        /// <param name="rw">The rw.</param>
        protected override void InitReaderWriter(GoXmlReaderWriterBase rw)
        {
            // Every element type that can appear in saved diagram XML must be registered here. An
            // unregistered type cannot be written or read back.
            DiagramBaseDocument.InitBindingTransformer<ComponentDiagramDocument>(rw);

            // add components
            DiagramBaseNode.InitBindingTransformer<AtomicSoftwareComponentInComponentDiagram>(rw);
            DiagramBaseNode.InitBindingTransformer<CalibrationComponentInComponentDiagram>(rw);
            DiagramBaseNode.InitBindingTransformer<CompositionInComponentDiagram>(rw);

            // add ports
            DiagramBasePort.InitBindingTransformer<AssemblyPortInComponentDiagram>(rw);

            // add interfaces
            InterfaceInDiagramBasics.InitBindingTransformer<InterfaceInComponentDiagram>(rw);

            // add connections
            Boundary.InitBindingTransformer(rw);

            // add notices
            TextNodeText.InitBindingTransformer(rw);
            NoticeTextNodeFigure.InitBindingTransformer(rw);
            NoticeTextNode.InitBindingTransformer(rw);
            FreeTextFigure.InitBindingTransformer(rw);
            FreeTextNode.InitBindingTransformer(rw);

            // add diagram information notice
            DiagramInfoNotice.InitBindingTransformer(rw);
        }

        /// <summary>
        ///     Returns a GoXmlWriter that is capable of writing Component Diagrams.
        /// </summary>
        protected override GoXmlWriter DiagramXmlWriter
        {
            get
            {
                // The writer is static and built once, then shared by all component diagram
                // documents. Changes to InitReaderWriter take effect only for a newly started
                // process.
                if (diagramXmlWriter == null)
                {
                    diagramXmlWriter = new GoXmlWriter();
                    // Transformers must be registered before the writer is first used.
                    InitReaderWriter(diagramXmlWriter);

                    // nodes are written first so that ports exist before
                    // connections between them are restored on loading
                    diagramXmlWriter.NodesGeneratedFirst = true;
                }

                return diagramXmlWriter;
            }
        }

        /// <summary>
        ///     Returns a GoXmlReader that is capable of reading Component Diagrams.
        /// </summary>
        protected override GoXmlReader DiagramXmlReader
        {
            get
            {
                // Built once and shared, like the writer. UseDOM false makes the reader process
                // the XML without building a full document tree.
                if (diagramXmlReader == null)
                {
                    diagramXmlReader = new GoXmlReader();
                    InitReaderWriter(diagramXmlReader);
                    diagramXmlReader.UseDOM = false;
                }

                return diagramXmlReader;
            }
        }

        #endregion

        #region Implements IGetComponentInDiagram

        /// <summary>
        ///     Gets the (single) Component instance in the Component diagram
        /// </summary>
        /// <returns>The Component instance</returns>
        internal object GetComponent()
        {
            // Returns the first top-level node, or null for an empty diagram.
            return this.GetDiagramElements<DiagramBaseNode>(this).FirstOrDefault();
        }

        #endregion
    }
}
