using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.Enums;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Exceptions;
using SWC = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate;
using SWCD = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using EntityEnums = torneTec.SystemDesk.Entities.Enums;
using EntityFoundation = torneTec.SystemDesk.Entities.EntityFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
	internal partial class CompositionDiagramView : DiagramView
	{
		#region atomic

		/// <summary>
		/// Checks whether a new AtomicSoftwareComponent as ComponentPrototype for compConnectorType can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="componentType">modell element component</param>
		/// <param name="position">Position at which to add new atomic software component</param>
		/// <return>ElementCheckResult</return>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewAtomicSoftwareComponent(SWC.Components.IAtomicSwComponentType componentType, System.Drawing.PointF position)
		{
			// All overloads start from the position check, so an invalid position fails every add.
			ElementCheckResult res = CheckAddElement(position);
			// Without a composition type, only the position is checked.
			if (CompositionSwComponentType != null)
			{
				// Branches are tried in this order, and the first interface the type implements
				// wins. A type matching none of them gets only the position check.
				if (componentType is SWC.Components.IApplicationSwComponentType)
				{
					ElementCheckResult newAppSwCompCheck = res;
					// Every branch ANDs two checks onto the position result: the kind-specific
					// type check and the component prototype check.
					newAppSwCompCheck = newAppSwCompCheck && CompositionSwComponentType.CheckAddApplicationSwComponentType(componentType as SWC.Components.IApplicationSwComponentType);
					//app sw comp needs to be added to component types as well to be able to show the component prototype itself
					newAppSwCompCheck = newAppSwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = newAppSwCompCheck;
				}
				else if (componentType is SWC.Components.IComplexDeviceDriverSwComponentType)
				{
					ElementCheckResult newIoHwabSwCompCheck = res;
					newIoHwabSwCompCheck = newIoHwabSwCompCheck && CompositionSwComponentType.CheckAddComplexDeviceDriverSwComponentType(componentType as SWC.Components.IComplexDeviceDriverSwComponentType);
					//complex driver sw comp needs to be added to component types as well to be able to show the component prototype itself
					newIoHwabSwCompCheck = newIoHwabSwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = newIoHwabSwCompCheck;
				}
				else if (componentType is SWC.Components.IEcuAbstractionSwComponentType)
				{
					ElementCheckResult newAbsSwCompCheck = res;
					newAbsSwCompCheck = newAbsSwCompCheck && CompositionSwComponentType.CheckAddEcuAbstractionSwComponentType(componentType as SWC.Components.IEcuAbstractionSwComponentType);
					//abs sw comp needs to be added to component types as well to be able to show the component prototype itself
					newAbsSwCompCheck = newAbsSwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = newAbsSwCompCheck;
				}
				else if (componentType is SWC.Components.ISensorActuatorSwComponentType)
				{
					ElementCheckResult newIoHwabSwCompCheck = res;
					newIoHwabSwCompCheck = newIoHwabSwCompCheck && CompositionSwComponentType.CheckAddSensorActuatorSwComponentType(componentType as SWC.Components.ISensorActuatorSwComponentType);
					//SensorActuator sw comp needs to be added to component types as well to be able to show the component prototype itself
					newIoHwabSwCompCheck = newIoHwabSwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = newIoHwabSwCompCheck;
				}
				else if (componentType is SWC.Components.IServiceSwComponentType)
				{
					ElementCheckResult srvSwCompCheck = res;
					srvSwCompCheck = srvSwCompCheck && CompositionSwComponentType.CheckAddServiceSwComponentType(componentType as SWC.Components.IServiceSwComponentType);
					//service sw comp needs to be added to component types as well to be able to show the component prototype itself
					srvSwCompCheck = srvSwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = srvSwCompCheck;
				}
				else if (componentType is SWC.Components.IServiceProxySwComponentType)
				{
					ElementCheckResult srvPrxySwCompCheck = res;
					srvPrxySwCompCheck = srvPrxySwCompCheck && CompositionSwComponentType.CheckAddServiceProxySwComponentType(componentType as SWC.Components.IServiceProxySwComponentType);
					//serviceproxy sw comp needs to be added to component types as well to be able to show the component prototype itself
					srvPrxySwCompCheck = srvPrxySwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = srvPrxySwCompCheck;
				}
				else if (componentType is SWC.Components.INvBlockSwComponentType)
				{
					ElementCheckResult nvrblckSwCompCheck = res;
					nvrblckSwCompCheck = nvrblckSwCompCheck && CompositionSwComponentType.CheckAddNvBlockSwComponentType(componentType as SWC.Components.INvBlockSwComponentType);
					//nvBlock sw comp needs to be added to component types as well to be able to show the component prototype itself
					nvrblckSwCompCheck = nvrblckSwCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(componentType);
					res = nvrblckSwCompCheck;
				}
				
			}
			return res;
		}

		/// <summary>
		/// Adds and returns a new AtomicSoftwareComponent as ComponentPrototype for the given atomicCompType in the source CompositionSwComponentType
		/// and instantiates this component as new component in the software composition diagram shown in the given view
		/// </summary>
		/// <param name="component">Software component prototype to be added to the diagram</param>
		/// <param name="position">position at which to place the new component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		private KeyValuePair<IIdentifiable, object> AddNewAtomicSoftwareComponent(SWCD.ISwComponentPrototype component, System.Drawing.PointF position)
		{
			// component is a prototype, so this binds to the prototype overload. That overload
			// checks only the position; the per-type checks of the type overload do not run here.
			ElementCheckResult newAtomicSoftwareCompCheck = CheckAddNewAtomicSoftwareComponent(component, position);
			EvaluateResultForException(newAtomicSoftwareCompCheck);
			// With no composition type, all add methods return a default pair with null key and
			// null value. SetElementName skips such a pair, so callers must handle it too.
			if (CompositionSwComponentType != null)
			{
				// Wraps the given prototype in a diagram node; nothing is added to the model here.
				AtomicSoftwareComponentInCompositionDiagram atomicSoftwareCompInDiag = AtomicSoftwareComponentInCompositionDiagram.CreateNew(component, this.Doc, position);
				return new KeyValuePair<IIdentifiable, object>(component, atomicSoftwareCompInDiag);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks whether the software component technology prototype in the AtomicSoftwareComponent as ComponentPrototype can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="component">Software component prototype to be added to the diagram</param>
		/// <param name="position">position at which to place the new component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewAtomicSoftwareComponent(SWCD.ISwComponentPrototype component, System.Drawing.PointF position)
		{
			return CheckAddElement(position);
		}
		#endregion

		#region Calibration component

		/// <summary>
		/// Adds a new calibration component, that might contain calibration parameters instances or calibration parameter connectors
		/// </summary>
		/// <param name="name">Name of the new calibration component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtype.ParameterSwComponentType and the NodeOrLinkViewType</returns>
		internal KeyValuePair<IIdentifiable, object> AddNewCalibrationComponent(string name)
		{
			// Name-based creation always places the element at the default component position.
			var element = AddNewCalibrationComponent(EntityEnums.GraphicalConstants.DefaultSoftwareComponentPosition);
			SetElementName(name, element);
			return element;
		}

		/// <summary>
		/// Sets the name of the element, if the ShortName can be set.
		/// </summary>
		/// <param name="name">intended name</param>
		/// <param name="element">element to set the name on</param>
		private void SetElementName(string name, KeyValuePair<IIdentifiable, object> element)
		{
			// A name rejected by CheckSet, or a null key, leaves the element with its default name
			// and raises no error.
			if (element.Key != null && element.Key.ShortName.CheckSet(name))
			{
				element.Key.ShortName.Set(name);
			}
		}

		/// <summary>
		/// Adds a new calibration component, that might contain calibration parameters instances or calibration parameter connectors
		/// </summary>
		/// <param name="position">Position at which to add new calibration component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtype.ParameterSwComponentType and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewCalibrationComponent(System.Drawing.PointF position)
		{
			ElementCheckResult newCalibrationComponentCheck = CheckAddNewCalibrationComponent(position);
			EvaluateResultForException(newCalibrationComponentCheck);
			if (CompositionSwComponentType != null)
			{
				// Creates both a new parameter component type and its prototype. The prototype,
				// not the type, becomes the key.
				SWC.Composition.ISwComponentPrototype parameterSwCompType = this.CompositionSwComponentType.AddNewParameterSwComponentType();
				CalibrationComponentInCompositionDiagram paraSwCompInDiag = CalibrationComponentInCompositionDiagram.CreateNew(parameterSwCompType, Doc, position);
				return new KeyValuePair<IIdentifiable, object>(parameterSwCompType, paraSwCompInDiag);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks whether a new calibration component (parameter component) as ComponentPrototype can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="position">Position at which to add new calibration component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewCalibrationComponent(System.Drawing.PointF position)
		{
			ElementCheckResult res = CheckAddElement(position);
			if (CompositionSwComponentType != null)
			{
				ElementCheckResult newCalibrationCompCheck = res;
				newCalibrationCompCheck = newCalibrationCompCheck && CompositionSwComponentType.CheckAddNewParameterSwComponentType();
				res = newCalibrationCompCheck;
			}

			return res;
		}

		/// <summary>
		/// Adds a new calibration component to the composition diagram, the new sw prototype wraps a new sw type that wraps the given component.
		/// </summary>
		/// <param name="component">The calibration (parameter) component wrapped in the new prototype</param>
		/// <param name="position">Position at which to add new calibration component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtype.ParameterSwComponentType and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewCalibrationComponent(SWCD.ISwComponentPrototype component, System.Drawing.PointF position)
		{
			// Binds to the prototype overload, which checks only the position.
			ElementCheckResult newCalibrationComponentCheck = CheckAddNewCalibrationComponent(component, position);
			EvaluateResultForException(newCalibrationComponentCheck);
			if (CompositionSwComponentType != null)
			{
				CalibrationComponentInCompositionDiagram paraSwCompInDiag = CalibrationComponentInCompositionDiagram.CreateNew(component, Doc, position);
				return new KeyValuePair<IIdentifiable, object>(component, paraSwCompInDiag);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks whether a given component as component prototype can be added in the sourceTypeOwner(existing calibration component)
		/// </summary>
		/// <param name="softwareComponent">The entity of the component</param>
		/// <param name="position">Position at which to add new calibration component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewCalibrationComponent(SWCD.ISwComponentPrototype softwareComponent, System.Drawing.PointF position)
		{
			return CheckAddElement(position);
		}

		/// <summary>
		/// Checks whether a new calibration component (parameter component) as ComponentPrototype can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="softwareComponentType">The component which could be an parameter sw component</param>
		/// <param name="position">Position at which to add new calibration component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewCalibrationComponent(SWC.Components.IParameterSwComponentType softwareComponentType, System.Drawing.PointF position)
		{
			ElementCheckResult res = CheckAddElement(position);
			if (CompositionSwComponentType != null)
			{
				ElementCheckResult newCalibrationCompCheck = res;
				// An existing parameter type needs both its own add check and the prototype check,
				// as with atomic types.
				newCalibrationCompCheck = newCalibrationCompCheck && CompositionSwComponentType.CheckAddParameterSwComponentType(softwareComponentType);
				newCalibrationCompCheck = newCalibrationCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(softwareComponentType);
				res = newCalibrationCompCheck;
			}

			return res;

		}

		/// <summary>
		/// Adds a new calibration component to the composition diagram, the new sw prototype wraps the given paramter component type.
		/// </summary>
		/// <param name="component">The calibration (parameter) component wrapped in the new prototype</param>
		/// <param name="position">Position at which to add new calibration component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtype.ParameterSwComponentType and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewCalibrationComponent(SWC.Components.IParameterSwComponentType component, System.Drawing.PointF position)
		{
			// component is a parameter component type, so this binds to the overload that runs the
			// type checks.
			ElementCheckResult newCalibrationComponentCheck = CheckAddNewCalibrationComponent(component, position);
			EvaluateResultForException(newCalibrationComponentCheck);
			if (CompositionSwComponentType != null)
			{
				// The returned key is the given component type, not the new prototype that
				// AddParameterSwComponentType returns; the diagram node wraps that prototype.
				CalibrationComponentInCompositionDiagram paraSwCompInDiag = CalibrationComponentInCompositionDiagram.CreateNew(this.CompositionSwComponentType.AddParameterSwComponentType(component), Doc, position);
				return new KeyValuePair<IIdentifiable, object>(component, paraSwCompInDiag);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		#endregion

		#region Composition Component

		/// <summary>
		/// Adds a new composition component, that might contain composition connectors
		/// </summary>
		/// <param name="name">Name of the new composition component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtypes.CompositionSwComponentType and the NodeOrLinkViewType</returns>
		internal KeyValuePair<IIdentifiable, object> AddNewComposition(string name)
		{
			KeyValuePair<IIdentifiable, object> compDiagComposition = AddNewComposition(EntityEnums.GraphicalConstants.DefaultSoftwareComponentPosition);
			SetElementName(name, compDiagComposition);
			return compDiagComposition;
		}

		/// <summary>
		/// Adds a new composition component, that might contain composition connectors
		/// </summary>
		/// <param name="position">Position at which to add new composition component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtypes.CompositionSwComponentType and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewComposition(System.Drawing.PointF position)
		{
			ElementCheckResult newCompositionCheck = CheckAddNewComposition(position);
			EvaluateResultForException(newCompositionCheck);
			if (CompositionSwComponentType != null)
			{
				SWC.Composition.ISwComponentPrototype compositionType = this.CompositionSwComponentType.AddNewCompositionSwComponentType();
				CompositionInCompositionDiagram compDiagComposition = CompositionInCompositionDiagram.CreateNew(compositionType, Doc, position);
				return new KeyValuePair<IIdentifiable, object>(compositionType, compDiagComposition);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks whether a new composition component as ComponentPrototype can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="position">Position at which to add new composition component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewComposition(System.Drawing.PointF position)
		{
			ElementCheckResult res = CheckAddElement(position);
			if (CompositionSwComponentType != null)
			{
				ElementCheckResult newCompCheck = res;
				// A brand-new composition needs only the Components collection check. No existing
				// type is referenced, so there is no prototype check.
				newCompCheck = newCompCheck && CompositionSwComponentType.Components.CheckAddNew();
				res = newCompCheck;
			}
			return res;
		}

		/// <summary>
		/// Adds a new composition component, that might contain composition connectors
		/// </summary>
		/// <param name="compositionType">Composition Type which will be wrapped by the new prototype</param>
		/// <param name="position">Position at which to add new composition component</param>
		/// <returns>KeyValue pair of the new SWC.Composition.SwComponentPrototypeSubtype.CompositionSwComponentType and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewComposition(SWCD.ISwComponentPrototype compositionType, System.Drawing.PointF position)
		{
			// Binds to the prototype overload, which checks the type the prototype references.
			ElementCheckResult newCompositionCheck = CheckAddNewComposition(compositionType, position);
			EvaluateResultForException(newCompositionCheck);
			if (CompositionSwComponentType != null)
			{
				CompositionInCompositionDiagram compDiagComposition = CompositionInCompositionDiagram.CreateNew(compositionType, Doc, position);
				return new KeyValuePair<IIdentifiable, object>(compositionType, compDiagComposition);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks whether a new composition component as ComponentPrototype can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="compositionType">Composition Type to be wrapped</param>
		/// <param name="position">Position at which to add new composition component</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewComposition(SWC.Composition.ICompositionSwComponentType compositionType, System.Drawing.PointF position)
		{
			ElementCheckResult res = CheckAddElement(position);
			if (CompositionSwComponentType != null)
			{
				ElementCheckResult newCompCheck = res && CompositionSwComponentType.Components.CheckAddNew();
				newCompCheck = newCompCheck && CompositionSwComponentType.CheckAddNewComponentPrototype(compositionType);
				res = newCompCheck;
			}
			return res;
		}

		/// <summary>
		/// Checks whether an existing composition component can be added in the sourceTypeOwner
		/// </summary>
		/// <param name="compositionType">Composition Type wrapped by the component prototype to check</param>
		/// <param name="position">Position</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewComposition(SWCD.ISwComponentPrototype compositionType, System.Drawing.PointF position)
		{
			// If the referenced type is not a composition type, the 'as' cast yields null and that
			// null is passed to the type check. compositionType itself must not be null.
			return CheckAddNewComposition(compositionType.TypeTref.Value as SWC.Composition.ICompositionSwComponentType, position);
		}

		/// <summary>
		/// Adds an existing composition as new Composition to the composition diagram, the new sw prototype wraps the given composition type.
		/// </summary>
		/// <param name="composition">The Composition wrapped in the new prototype</param>
		/// <param name="position">Position at which to add new composition component</param>
		/// <returns>KeyValue pair of the given SWC.Composition.CompositionSwComponentType and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewComposition(SWC.Composition.ICompositionSwComponentType composition, System.Drawing.PointF position)
		{
			// Binds to the overload that checks both the Components collection and the prototype
			// for this type.
			ElementCheckResult newCompCheck = CheckAddNewComposition(composition, position);
			EvaluateResultForException(newCompCheck);
			if (CompositionSwComponentType != null)
			{
				SWC.Composition.ISwComponentPrototype compPrototype = this.CompositionSwComponentType.AddCompositionSwComponentType(composition);
				CompositionInCompositionDiagram compDiagComposition = CompositionInCompositionDiagram.CreateNew(compPrototype, Doc, position);
				// The key is the given composition type, while the diagram node wraps the
				// prototype created in the line above. The no-argument overload instead returns
				// the new prototype as key.
				return new KeyValuePair<IIdentifiable, object>(composition, compDiagComposition);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		#endregion

		#region DelegationPort

		/// <summary>
		/// Checks in software component diagram whether a delegationPort can be added in the sourceSoftwareComponentType
		/// Adds and returns a new delegationPort as portInterface owned element for the given portinterface in the source SoftwareComponentType
		/// and instantiates the new delegationPort as new object in the require/provide port diagram shown in the active view
		/// </summary>
		/// <param name="name">Name of the new delegation port</param>
		/// <param name="direction">Direction of the new delegation port</param>
		/// <returns>KeyValue pair of the new SWCDSub.CompositionSubtypes.RPortPrototype or PPortPrototype and the NodeOrLinkViewType</returns>
		internal KeyValuePair<IIdentifiable, object> AddNewDelegationPort(string name, PortDirection direction)
		{
			// Placed at the default component position, whatever the direction.
			KeyValuePair<IIdentifiable, object> delegationPort = AddNewDelegationPort(EntityEnums.GraphicalConstants.DefaultSoftwareComponentPosition, direction);
			SetElementName(name, delegationPort);
			return delegationPort;
		}

		/// <summary>
		/// Checks in software component diagram whether a delegationPort can be added in the sourceSoftwareComponentType
		/// Adds and returns a new delegationPort as portInterface owned element for the given portinterface in the source SoftwareComponentType
		/// and instantiates the new delegationPort as new object in the require/provide port diagram shown in the active view
		/// </summary>
		/// <param name="position">Position at which to add new delegation port</param>
		/// <param name="direction">Direction of the new delegation port</param>
		/// <returns>KeyValue pair of the new SWCDSub.CompositionSubtypes.RPortPrototype or PPortPrototype and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewDelegationPort(System.Drawing.PointF position, PortDirection direction)
		{
			// The direction is passed to the check so it tests the same port kind that is created
			// below.
			ElementCheckResult delegPortCheck = CheckAddNewDelegationPort(position, direction);
			EvaluateResultForException(delegPortCheck);
			if (CompositionSwComponentType != null)
			{
				SWC.Components.IPortPrototype newElement;
				// Any direction other than Provided creates an R-port; the check uses the same
				// mapping.
				if (direction == PortDirection.Provided)
					newElement = ((SWC.Components.ISwComponentType)CompositionSwComponentType).Ports.AddNewPPortPrototype();
				else
					newElement = ((SWC.Components.ISwComponentType)CompositionSwComponentType).Ports.AddNewRPortPrototype();
				DelegationPortInCompositionDiagram sDelegationPort = DelegationPortInCompositionDiagram.CreateNew(newElement, Doc, position);
				return new KeyValuePair<IIdentifiable, object>(newElement, sDelegationPort);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks in software component diagram whether a delegationPort can be added in the sourceSoftwareComponentType
		/// </summary>
		/// <param name="position">Position at which to add new delegation port</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewDelegationPort(System.Drawing.PointF position, PortDirection direction = PortDirection.Provided)
		{
			ElementCheckResult res = CheckAddElement(position);
			if (CompositionSwComponentType != null)
			{
				// Defaults to Provided, so a caller that omits the direction checks a P-port.
				if (direction == PortDirection.Provided)
					res = res && ((SWC.Components.ISwComponentType)CompositionSwComponentType).Ports.CheckAddNewPPortPrototype();
				else
					res = res && ((SWC.Components.ISwComponentType)CompositionSwComponentType).Ports.CheckAddNewRPortPrototype();
			}
			return res;
		}

		/// <summary>
		/// Adds delegationPort for the given port
		/// </summary>
		/// <param name="port">Port, which should become a "real" port in the diagram</param>
		/// <param name="position">Position at which to add new delegation port</param>
		/// <returns>KeyValue pair of the new SWCDSub.CompositionSubtypes.RPortPrototype or PPortPrototype and the NodeOrLinkViewType</returns>
		private KeyValuePair<IIdentifiable, object> AddNewDelegationPort(SWC.Components.IPortPrototype port, System.Drawing.PointF position)
		{
			// An already shown port or an invalid position is rejected before any node is created.
			ElementCheckResult delegPortCheck = CheckAddNewDelegationPort(port, position);
			EvaluateResultForException(delegPortCheck);
			if (CompositionSwComponentType != null)
			{
				// The existing port is reused; no new port is added to the composition type.
				DelegationPortInCompositionDiagram sDelegationPort = DelegationPortInCompositionDiagram.CreateNew(port, Doc, position);
				return new KeyValuePair<IIdentifiable, object>(port, sDelegationPort);
			}
			return new KeyValuePair<IIdentifiable, object>();
		}

		/// <summary>
		/// Checks in software component diagram whether a delegationPort can be added in the sourceSoftwareComponentType
		/// </summary>
		/// <param name="position">Position at which to add new delegation port</param>
		/// <param name="port">Port, which should become a "real" port in the diagram</param>
		/// <exception cref="EntityAlreadyContainedInEntityUsageListException">thrown if the software component is already contained into any other</exception>
		internal ElementCheckResult CheckAddNewDelegationPort(SWC.Components.IPortPrototype port, System.Drawing.PointF position)
		{
			// Each port may be shown at most once as a delegation port in this document. Ports are
			// interface-typed, so == compares references, not names. The duplicate result is
			// returned without checking the position.
			foreach (KeyValuePair<IIdentifiable, object> item in doc.GetDelegationPorts())
			{
				if (item.Key == port)
				{
					return new ElementCheckResult(
						delegate { return new DelegationPortAlreadyShownInDiagramMessage(); },
						delegate { return new DelegationPortAlreadyShownInDiagramException(new DelegationPortAlreadyShownInDiagramMessage()); });
				}
			}
			return CheckAddElement(position);
		}
		#endregion
	}
}
