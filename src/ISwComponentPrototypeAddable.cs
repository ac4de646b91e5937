namespace torneTec.SystemDesk.Components.DiagramManager
{
    using CompositionDiagram;

    /// <summary>
    /// Defines a interface for adding a <see cref="SwComponentPrototype"/>.
    /// </summary>
    internal interface ISwComponentPrototypeAddable
    {
        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to an <see cref="ApplicationSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithApplicationSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="ComplexDeviceDriverSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="CompositionSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithCompositionSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="EcuAbstractionSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="NvBlockSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithNvBlockSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="ParameterSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithParameterSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="SensorActuatorSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="ServiceProxySwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithServiceProxySwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to a <see cref="ServiceSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithServiceSwComponentTypeReference();

        /// <summary>
        /// Adds a <see cref="SwComponentPrototypeViewModel"/> with a reference to an <see cref="AdaptiveApplicationSwComponentType"/>.
        /// </summary>
        /// <returns></returns>
        SwComponentPrototypeViewModel AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with application sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithApplicationSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with complex device driver sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with composition sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithCompositionSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with ecu abstraction sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with nv block sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithNvBlockSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with parameter sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithParameterSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with sensor actuator sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with service proxy sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithServiceProxySwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with service sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithServiceSwComponentTypeReference();

        /// <summary>
        /// Determines whether a <see cref="SwComponentPrototypeViewModel"/> with adaptive application sw-component type reference can be created.
        /// </summary>
        /// <returns></returns>
        bool CanAddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference();
    }
}
