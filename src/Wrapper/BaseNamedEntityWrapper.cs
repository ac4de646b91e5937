using System;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.ElementCheckResults;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	/// <summary>
	/// Base class for all named entity wrapper.
	/// </summary>
	/// <typeparam name="T">Type of the wrapped entity.</typeparam>
	public abstract class BaseNamedEntityWrapper<T> : BaseEntityWrapper<T>
		where T : INamedEntity
	{
		/// <summary>
		/// Checks if the wrapped underlying entity can be deleted.
		/// </summary>
		/// <returns>A <see cref="DiagramCheckResult"/> which contains information if the wrapped underlying entity can be deleted or not.</returns>
		public DiagramCheckResult CheckDelete()
		{
			// Goes through Entity, so it throws when the wrapped entity is not a BaseElement. The
			// cast to ElementCheckResultWrapper yields the returned DiagramCheckResult.
			return (ElementCheckResultWrapper)this.Entity.CheckDelete();
		}

		/// <summary>
		/// Removes the wrapped underlying entity from the pool.
		/// </summary>
		public void Delete()
		{
			this.Entity.Delete();
		}

		/// <summary>
		/// Gets the id of the owner of the wrapped underlying entity.
		/// </summary>
		public Guid OwnerId
		{
      // Throws NullReferenceException when the wrapped entity has no owner.
      get { return WrappedEntity.Owner.Id; }
		}

		/// <summary>
		/// Gets the author of the wrapped underlying entity.
		/// </summary>
		public string Author
		{
      get { return WrappedEntity.Author; }
		}

		/// <summary>
		/// Gets or sets the name of the wrapped underlying entity.
		/// </summary>
		public string Name
		{
			get
			{
        return WrappedEntity.Name;
			}
			set
			{
        // The name is written without any check. CheckSetName on derived wrappers is a separate
        // call.
        WrappedEntity.Name = value;
			}
		}
	}
}
