// Stand-in for the SystemDesk host framework: the other host components the plug-in calls (AR view, AUTOSAR
// serializer, system configurator, validation manager, project manager) and the project clipboard, not the real
// ones. They have no user interface here.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Navigation;

namespace torneTec.SystemDesk.Components
{
    public interface IARView
    {
        void Locate(IBaseElement element, bool activate);

        void ShowReferenceInformation(object element);
    }

    public interface IAutosarSerializer
    {
        void LocateInAutosarProjectFiles(IBaseElement element, bool activate);
    }

    public interface ISystemConfigurator
    {
        bool MayOpenPortConnector(IBaseElement composition);

        bool? OpenPortConnectorWizard(object elements);
    }

    public interface IValidationManager
    {
        void ValidateUserDriven(IEnumerable<IBaseElement> elements, IBaseElement contextObject);
    }

    /// <summary>The host's components as the plug-in reaches them; their windows and results are not here.</summary>
    public class HostComponent : IARView, IAutosarSerializer, ISystemConfigurator, IValidationManager
    {
        public void Locate(IBaseElement element, bool activate) { }

        public void ShowReferenceInformation(object element) { }

        public void LocateInAutosarProjectFiles(IBaseElement element, bool activate) { }

        public bool MayOpenPortConnector(IBaseElement composition) => composition?.CheckIsWriteable() == true;

        /// <summary>The wizard needs a user; none is here, so it ends without connecting anything.</summary>
        public bool? OpenPortConnectorWizard(object elements) => false;

        public void ValidateUserDriven(IEnumerable<IBaseElement> elements, IBaseElement contextObject) { }
    }

    public static class ARViewComponentAccess { public static IARView ARView { get; set; } = new HostComponent(); }

    public static class AutosarSerializerComponentAccess { public static IAutosarSerializer AutosarSerializer { get; set; } = new HostComponent(); }

    public static class SystemConfiguratorComponentAccess { public static ISystemConfigurator SystemConfigurator { get; set; } = new HostComponent(); }

    public static class ValidationManagerComponentAccess { public static IValidationManager ValidationManager { get; set; } = new HostComponent(); }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public interface IProjectManager
    {
        IProject ActiveProject { get; }

        object[] GloballySelectedObjects { get; set; }
    }

    public interface INavigationManager
    {
        void AddToNavigationHistory(INavigationElement element, Func<object, bool> navigate = null);

        void ActivateUndoRedoNavigationTracking(object view);

        void DeactivateUndoRedoNavigationTracking(object view);
    }

    /// <summary>The host's project manager: the open project and the global selection.</summary>
    public class ProjectManager : IProjectManager, INavigationManager
    {
        private readonly HashSet<object> untrackedViews = new HashSet<object>();

        public IProject ActiveProject { get; set; }

        public object[] GloballySelectedObjects { get; set; }

        /// <summary>Adds a place to the host's back and forward navigation, which the stand-in does not have.</summary>
        public void AddToNavigationHistory(INavigationElement element, Func<object, bool> navigate = null)
        {
        }

        public void ActivateUndoRedoNavigationTracking(object view) => untrackedViews.Remove(view);

        public void DeactivateUndoRedoNavigationTracking(object view) => untrackedViews.Add(view);
    }

    public static class ProjectManagerComponentAccess
    {
        private static readonly ProjectManager Manager = new ProjectManager();

        public static IProjectManager ProjectManager => Manager;

        public static INavigationManager NavigationManager => Manager;
    }
}

namespace torneTec.SystemDesk.DomainModel.Services
{
    using torneTec.SystemDesk.Core.Exceptions;

    /// <summary>The model elements copied to the clipboard, by the identity of each copy.</summary>
    public interface IProjectClipboardService
    {
        void SetData(IEnumerable<IBaseElement> elements);

        IDictionary<Guid, IBaseElement> GetData();

        void ClearData();
    }

    public class ProjectClipboardService : IProjectClipboardService
    {
        private Dictionary<Guid, IBaseElement> data;

        public void SetData(IEnumerable<IBaseElement> elements) => data = elements.ToDictionary(e => e.SdId);

        public IDictionary<Guid, IBaseElement> GetData() => data;

        public void ClearData() => data = null;
    }

    public class InvalidPositionException : BaseException { }
}

namespace torneTec.SystemDesk.DomainModel.Diagram
{
    /// <summary>A remote caller asked for an operation the element does not support.</summary>
    public class RemoteOperationNotSupportedForTheSpecifiedElementException : torneTec.SystemDesk.Core.Exceptions.BaseException { }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.ImplementationTemplate.DataDictionary
{
    /// <summary>An export could not write its result.</summary>
    public class ExportNotSuccessfullException : torneTec.SystemDesk.Core.Exceptions.BaseException { }
}
