using System;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
	/// <summary>
	/// Base class for all entity wrapper.
	/// </summary>
	/// <typeparam name="T">Type of the wrapped entity.</typeparam>
	public class BaseEntityWrapper<T> : IBaseEntityWrapper
	{
		/// <summary>
		/// To create a new entity wrapper for an existing entity call the ToWrapper method of the related entity wrapper type.
		/// </summary>
		protected BaseEntityWrapper()
		{
		}

		/// <summary>
		/// Creates a wrapper for the given entity.
		/// </summary>
		/// <typeparam name="TWrapper">The type of the entity wrapper to create.</typeparam>
		/// <param name="entity">The entity the wrapper shell wrap.</param>
		/// <returns>The entity wrapper.</returns>
		public static TWrapper ToWrapper<TWrapper>(T entity)
			where TWrapper : BaseEntityWrapper<T>, new()
		{
			var wrapper = new TWrapper { WrappedEntity = entity };
			return wrapper;
		}

		/// <summary>
		/// Gets the wrapped entitiy.
		/// </summary>
		protected internal T WrappedEntity { get; private set; }


		/// <summary>
		/// Gets the wrapped entity as <see cref="BaseElement"/> or null if <see cref="WrappedEntity"/> is not a <see cref="BaseElement"/>.
		/// </summary>
		public BaseElement Entity
		{
			// WrappedEntity is assigned only in ToWrapper. A wrapper created directly with new()
			// therefore wraps default(T), and this returns null, as it does when T is not a
			// BaseElement.
			get { return this.WrappedEntity as BaseElement; }
		}
	}
}
