// Stand-in for the SystemDesk host framework: creating component types and their prototypes in a composition,
// not the real one.
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Implementation;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    /// <summary>
    /// In this stub, each CheckAddNew method only asks whether the composition is writeable. Each
    /// AddNew method creates a type under a fixed default name. When the composition's root is a
    /// Project, it adds that type to the project and gives it a unique name; otherwise the type
    /// stays outside any project. It then adds a prototype named after the type to the
    /// composition's components and makes that name unique too.
    /// </summary>
    public static class CompositionSwComponentTypeExtension
    {
        public static ElementCheckResult CheckAddNewApplicationSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewApplicationSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new ApplicationSwComponentType("ApplicationSwComponentType"));

        public static ElementCheckResult CheckAddNewAdaptiveApplicationSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewAdaptiveApplicationSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new AdaptiveApplicationSwComponentType("AdaptiveApplicationSwComponentType"));

        public static ElementCheckResult CheckAddNewComplexDeviceDriverSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewComplexDeviceDriverSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new ComplexDeviceDriverSwComponentType("ComplexDeviceDriverSwComponentType"));

        public static ElementCheckResult CheckAddNewCompositionSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewCompositionSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new CompositionSwComponentType("CompositionSwComponentType"));

        public static ElementCheckResult CheckAddNewEcuAbstractionSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewEcuAbstractionSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new EcuAbstractionSwComponentType("EcuAbstractionSwComponentType"));

        public static ElementCheckResult CheckAddNewNvBlockSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewNvBlockSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new NvBlockSwComponentType("NvBlockSwComponentType"));

        public static ElementCheckResult CheckAddNewParameterSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewParameterSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new ParameterSwComponentType("ParameterSwComponentType"));

        public static ElementCheckResult CheckAddNewSensorActuatorSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewSensorActuatorSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new SensorActuatorSwComponentType("SensorActuatorSwComponentType"));

        public static ElementCheckResult CheckAddNewServiceSwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewServiceSwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new ServiceSwComponentType("ServiceSwComponentType"));

        public static ElementCheckResult CheckAddNewServiceProxySwComponentType(this ICompositionSwComponentType composition) => composition.CheckIsWriteable();

        public static ISwComponentPrototype AddNewServiceProxySwComponentType(ICompositionSwComponentType composition) => AddNew(composition, new ServiceProxySwComponentType("ServiceProxySwComponentType"));

        /// <summary>Adds a prototype of an existing type to the composition.</summary>
        public static ISwComponentPrototype AddSwComponentType(ICompositionSwComponentType composition, ISwComponentType type)
        {
            var prototype = composition.Components.Add(new SwComponentPrototype(type.ShortName.Value, type));
            prototype.SetUniqueName(prototype.ShortName.Value);
            return prototype;
        }

        /// <summary>Puts a new type into the project (beside the composition) and adds a prototype of it.</summary>
        private static ISwComponentPrototype AddNew(ICompositionSwComponentType composition, SwComponentType type)
        {
            if (composition.RootAutosar is Project project)
            {
                project.Elements.Add(type);
                type.SetUniqueName(type.ShortName.Value);
            }

            return AddSwComponentType(composition, type);
        }
    }
}
