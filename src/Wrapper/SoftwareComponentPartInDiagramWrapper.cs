using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.Diagrams.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.ElementCheckResults;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Implementation;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	/// <summary>
	/// Base class for all software component part wrapper.
	/// </summary>
	/// <typeparam name="T">Type of the wrapped entity.</typeparam>
	public abstract class SoftwareComponentPartInDiagramWrapper<T> : BaseNamedEntityWrapper<T>, IToSoftwareComponentPartInDiagram
		where T : NamedEntity, ISoftwareComponentInDiagram
	{
		/// <summary>
		/// Gets the underlying entity.
		/// </summary>
		public ISoftwareComponentInDiagram ToEntity()
		{
			// Returns the wrapped instance itself, so changes made through it affect the entity.
			return this.WrappedEntity;
		}

		/// <summary>
		/// Gets a value indicating whether references visible and state of references are active.
		/// </summary>
		/// <param name="visibleReference">A value indicating whether the reference is visible.</param>
		/// <param name="activeReference">A value indicating whether the reference is active.</param>
		public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
		{
			// Delegates to the static helper on SoftwareComponentType and passes the part itself.
			SoftwareComponentType.GetDiagramLibraryLinkStatus(this.WrappedEntity, out visibleReference, out activeReference);
		}

		/// <summary>
		/// Checks if the name of the wrapped underlying entity can be changed.
		/// </summary>
		/// <param name="text">The new name for the wrapped underlying entity.</param>
		/// <returns>A <see cref="DiagramCheckResult"/> which contains information if the wrapped underlying entity can be renamed or not.</returns>
		public DiagramCheckResult CheckSetName(string text)
		{
			return (ElementCheckResultWrapper)this.WrappedEntity.CheckSetName(text);
		}

		/// <summary>
		/// Checks if the name of the wrapped underlying entity is writable.
		/// </summary>
		/// <returns>A <see cref="DiagramCheckResult"/> which contains information if the wrapped underlying entity is writable.</returns>
		public DiagramCheckResult CheckIsNameWriteable()
		{
			return (ElementCheckResultWrapper)this.WrappedEntity.CheckIsNameWriteable();
		}

		/// <summary>
		/// Checks whether a meta assembly port can be created at the software component type underlying the software component part.
		/// </summary>
		/// <returns>A <see cref="DiagramCheckResult"/> which contains information if a meta assembly port can be created or not.</returns>
		public abstract DiagramCheckResult CheckAddNewAssemblyPort();

		/// <summary>
		/// Creates a new meta assembly port at the software component type underlying the software component part.
		/// </summary>
		/// <returns>An <see cref="IPortInDiagramBasics"/> which was created.</returns>
		public abstract IPortInDiagramBasics AddNewAssemblyPort();
	}
}

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	/// <summary>
	/// Represents a wrapper for an Adapter SW-C.
	/// </summary>
	public class AdapterSoftwareComponentPartInDiagramWrapper : SoftwareComponentPartInDiagramWrapper<AdapterSoftwareComponentPart>, IAdapterSoftwareComponentInDiagramBasics
	{
		/// <summary>
		/// Implicit conversion from entity to wrapper.
		/// </summary>
		/// <param name="entity">Which entity to wrap.</param>
		/// <returns>Associated wrapper.</returns>
		public static implicit operator AdapterSoftwareComponentPartInDiagramWrapper(AdapterSoftwareComponentPart entity)
		{
			// Every conversion creates a new wrapper, so two conversions of the same entity are
			// different objects. A null entity gives a wrapper around null, not a null wrapper.
			return ToWrapper<AdapterSoftwareComponentPartInDiagramWrapper>(entity);
		}

		/// <summary>
		/// Implicit conversion from wrapper to entity.
		/// </summary>
		/// <param name="wrapper">Which wrapper to get the entity for.</param>
		/// <returns>The underlying entity.</returns>
		public static implicit operator AdapterSoftwareComponentPart(AdapterSoftwareComponentPartInDiagramWrapper wrapper)
		{
			// Throws NullReferenceException when the wrapper is null.
			return wrapper.WrappedEntity;
		}

		/// <summary>
		/// Checks whether a meta assembly port can be created at the software component type underlying the software component part.
		/// </summary>
		/// <returns>A <see cref="DiagramCheckResult"/> which contains information if a meta assembly port can be created or not.</returns>
		public override DiagramCheckResult CheckAddNewAssemblyPort()
		{
			// The check runs on the part's TypeElement, not on the part itself.
			return (ElementCheckResultWrapper)this.WrappedEntity.TypeElement.CheckAddNewPort();
		}

		/// <summary>
		/// Creates a new meta assembly port at the software component type underlying the software component part.
		/// </summary>
		/// <returns>An <see cref="IPortInDiagramBasics"/> which was created.</returns>
		public override IPortInDiagramBasics AddNewAssemblyPort()
		{
			// The port is created on the part's TypeElement. The result is cast to
			// PortElementInDiagramWrapper to be returned as IPortInDiagramBasics.
			return (PortElementInDiagramWrapper)this.WrappedEntity.TypeElement.AddNewPort();
		}

		/// <summary>
		/// Gets a value indicating whether the implementation of the associated atomic extension is defined or not.
		/// </summary>
		public bool IsImplementationDefined
		{
			get { return this.WrappedEntity.IsImplementationDefined; }
		}

		/// <summary>
		/// Gets a value indicating whether the internal behaviour of the associated atomic extension is defined or not.
		/// </summary>
		public bool IsInternalBehaviourDefined
		{
			get { return this.WrappedEntity.IsInternalBehaviourDefined; }
		}

		/// <summary>
		/// Gets the name of the kind of the atomic software component part in diagram.
		/// </summary>
		public string DiagramBasicSoftwareComponentKind
		{
			// The kind value is turned into its display string by the AtomicSoftwareComponentType
			// helper.
			get { return AtomicSoftwareComponentType.GetBasicSoftwareComponentKindAsString(this.WrappedEntity.BasicSoftwareComponentKind); }
		}

		/// <summary>
		/// Gets the entity image of the internal behaviour entity.
		/// </summary>
		public Image InternalBehaviorIcon
		{
			// Both icons are the default images of the entity types and do not depend on the
			// wrapped part.
			get { return BaseElement.DefaultImageOfElement<InternalBehaviourEntity>(); }
		}

		/// <summary>
		/// Gets the entity image of the implementation entity.
		/// </summary>
		public Image ImplementationIcon
		{
			get { return BaseElement.DefaultImageOfElement<ImplementationEntity>(); }
		}
	}
}
