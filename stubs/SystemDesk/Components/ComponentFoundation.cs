// Stand-in for the SystemDesk host framework (the component framework: components, their parts and provided
// ports, the project and undo/redo notifications, and the DiagramManager's provided port), not the real one.
using System;
using System.Collections.Generic;
using System.Threading;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components
{
    /// <summary>The service the DiagramManager component provides to the host and the other components.</summary>
    public interface IDiagramManager
    {
        List<IBaseElement> GetAllUsedDiagramEntities(ICompositionSwComponentType compositionSwComponentType);

        ManualResetEventSlim OpenGraphicalComponentDiagram(ISwComponentType swComponentType, IBaseElement contextObject = null);

        ManualResetEventSlim OpenGraphicalCompositionDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram, IBaseElement contextObject = null, bool isVisible = true);

        ManualResetEventSlim OpenGraphicalServiceConnectionDiagram(IGraphicalServiceConnectionDiagram graphicalServiceConnectionDiagram, IEcuConfiguration ecuConfiguration, IBaseElement contextObject = null, bool isVisible = true);

        ManualResetEventSlim OpenCompositionDiagram(ICompositionSwComponentType compositionSwComponentType, IBaseElement contextObject = null);

        void CloseDiagram(IGraphicalDiagram diagram, bool forceSave = false);

        bool ImportDiagram(IGraphicalCompositionDiagram element, bool showExportingRootMessage = true);

        bool ExportDiagram(IGraphicalCompositionDiagram diagram, string filename, bool showExportingRootMessage = true);

        KeyValuePair<IIdentifiable, object> AddGraphicalElement<T>(IGraphicalDiagram diagram, IBaseElement parentEntity, string name);
    }
}

namespace torneTec.SystemDesk.ComponentFoundation
{
    using torneTec.SystemDesk.Components;
    using torneTec.SystemDesk.Core.Exceptions;

    /// <summary>A component of the host. The host creates it, lets it create and publish its parts, then starts it.</summary>
    public abstract partial class ComponentBase
    {
        private static readonly Dictionary<Type, object> ProvidedPorts = new Dictionary<Type, object>();

        /// <summary>The host's first call: the component creates its parts and publishes their ports.</summary>
        public void Create() => CreateAndPublishParts();

        protected virtual void CreateAndPublishParts()
        {
        }

        /// <summary>The host's second call, once every component is created.</summary>
        public virtual void PrepareToStart()
        {
        }

        /// <summary>Creates a part and publishes it as the provided port <typeparamref name="TPort"/>.</summary>
        protected TPart CreateIncludedComponentPart<TPart, TPort>() where TPart : TPort, new()
        {
            var part = new TPart();
            ProvidedPorts[typeof(TPort)] = part;
            OnPartCreated(part);
            return part;
        }

        partial void OnPartCreated(object part);

        internal static T GetProvidedPort<T>() where T : class => ProvidedPorts.TryGetValue(typeof(T), out var port) ? (T)port : null;
    }

    public static class DiagramManagerComponentAccess
    {
        public static IDiagramManager DiagramManager => ComponentBase.GetProvidedPort<IDiagramManager>();
    }

    public interface IProjectCloseAdmin
    {
        RawMessage ProjectAllowClosing(string path);

        void ProjectClosing(string path);

        void ProjectClosed(string path);
    }

    public interface IProjectSaveAdmin
    {
        RawMessage ProjectAllowSaving(string path);

        void ProjectSaving(string path);

        void ProjectSaved(string path, bool success);
    }

    public interface IProjectCreationAdmin
    {
        RawMessage ProjectAllowCreating(string path);

        void ProjectCreating(string path);

        void ProjectCreated(string path);
    }

    public interface IProjectOpenAdmin
    {
        RawMessage ProjectAllowOpening(string path);

        void ProjectOpening(string path);

        void ProjectOpened(string path);
    }

    /// <summary>Told when the host undoes or redoes a step; the returned handles are set when the component is done.</summary>
    public interface IWaitableUndoRedo
    {
        void UndoStarted();

        IEnumerable<WaitHandle> UndoFinished(string undoStepName);

        void RedoStarted();

        IEnumerable<WaitHandle> RedoFinished(string redoStepName);
    }

    public class DiagramNotOpenedException : BaseException { }
}

namespace torneTec.SystemDesk.DomainModel.Diagram
{
    /// <summary>A part of a host component.</summary>
    public abstract class ComponentPartBase<TComponent> where TComponent : ComponentFoundation.ComponentBase
    {
    }
}
