namespace Priority_Queue {
	/// <summary>
	/// Items placed in the priority queue derive from this. Because QueueIndex is a single slot, a
	/// node can track its position in only one queue.
	/// </summary>
	public class FastPriorityQueueNode {

		/// <summary>
		/// The Priority to insert this node at.  Must be set BEFORE adding a node to the queue.  Should not be manually edited once the node has been enqueued - use queue.UpdatePriority() instead.
		/// </summary>
		public double Priority {get; set;}

		/// <summary>
		/// Represents the queue's insertion index (used to break priority ties in a FIFO manner).  
		/// Must be set BEFORE adding a node to the queue.  
		/// Should not be manually edited once the node has been enqueued - use queue.UpdatePriority() instead.
		/// </summary>
		public long InsertionIndex {get; set;}

		/// <summary>
		/// Represents the current position in the queue array.  This is used internally by the heap,
		/// and you should not modify this value.  (But feel free to read it.)
		/// </summary>
		public int QueueIndex {get; set;}
	}
}
