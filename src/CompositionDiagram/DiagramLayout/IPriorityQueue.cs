namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
	/// <summary>
	/// This interface is used to implement heaps.
	/// </summary>
	/// <remarks>
	/// With ideas of Introduction to algorithms, Thomas H. Cormen and so on.
	/// </remarks>
	/// <typeparam name="T"></typeparam>
	internal interface IPriorityQueue<T>
	{
		/// <summary>
		/// Defines if the priority queue is empty.
		/// </summary>
		/// <returns></returns>
		bool Empty();
		/// <summary>
		/// Insert a new element in the queue with p.Key as its priority
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		Content<T> Insert(Content<T> p);
		/// <summary>
		/// Melds the two queues into one
		/// </summary>
		/// <param name="Q"></param>
		void Meld(IPriorityQueue<T> Q);
		/// <summary>
		/// Return the element with the lowest key.
		/// </summary>
		/// <returns></returns>
		Content<T> DeleteMin();
		/// <summary>
		/// Assigns new key k to element x in the queue.
		/// </summary>
		/// <param name="k"></param>
		/// <param name="p"></param>
		void DecreaseKey(int k, Content<T> p);
		/// <summary>
		/// Returns the element with minimum key.
		/// </summary>
		/// <returns></returns>
		Content<T> Min();
		/// <summary>
		/// Deletes element x.
		/// </summary>
		/// <param name="p"></param>
		void Delete(Content<T> p);
	}
}
