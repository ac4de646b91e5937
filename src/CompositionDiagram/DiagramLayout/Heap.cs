/*
 * Provides two priority queues over Content<T> items keyed by int, with smaller keys served first.
 * FibonacciHeap keeps heap-ordered trees of FibonacciNode in a root list: Insert melds a one-node
 * heap, and DeleteMin moves the minimum's children to the root list before Consolidate links trees
 * of equal degree. DecreaseKey cuts a node and, through marks, some of its ancestors back to the
 * root list. ListPriorityQueue instead keeps entries sorted in a List, and PriorityQueueAdapter
 * exposes it through the same interface for DiagramNode entries.
 */
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
    internal class Node<T> : Content<T>
    {
        Node<T> next;
        Node<T> previous;

        internal Node(int key, T entry)
            : base(key, entry)
        {
            this.next = null;
            this.previous = null;
        }

        internal Node(int key)
            : base(key)
        {
            this.next = null;
            this.previous = null;
        }

        /// <summary>
        /// Copies the key and entry out of p into a new node, so the result is a different object
        /// from p.
        /// </summary>
        internal Node(Content<T> p)
        {
            this.key = p.Key;
            this.entry = p.Entry;
            this.next = null;
            this.previous = null;
        }

        internal Node<T> Next
        {
            get { return this.next; }
            set { this.next = value; }
        }

        internal Node<T> Prev
        {
            get { return this.previous; }
            set { this.previous = value; }
        }
    }

    internal class FibonacciNode<T> : Node<T>
    {
        protected bool mark;            //  Node is marked, if node lost a child, since the last time it was a child of another node
        protected int degree;           //  Number of children 
        protected FibonacciNode<T> parent;   //  Father of this node
        protected FibonacciList<T> childlist; //  List of Children

        /// <summary>
        /// Constructs a new node with the key value specified and the entry
        /// specified. 
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="entry">The entry</param>
        internal FibonacciNode(int key, T entry)
            : base(key, entry)
        {
            this.childlist = new FibonacciList<T>();
            this.parent = null;
            this.mark = false;
            this.degree = 0;
        }

        /// <summary>
        /// Constructs a new node with the key value specified and null entry.
        /// </summary>
        /// <param name="key">The key</param>
        internal FibonacciNode(int key)
            : base(key)
        {
            this.childlist = new FibonacciList<T>();
            this.parent = null;
            this.mark = false;
            this.degree = 0;
        }

        internal FibonacciNode(Content<T> p)
            : base(p)
        {
            this.childlist = new FibonacciList<T>();
            this.parent = null;
            this.mark = false;
            this.degree = 0;
        }

        internal FibonacciNode<T> Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        internal FibonacciList<T> ChildList
        {
            get { return this.childlist; }
        }

        internal int Degree
        {
            get { return this.degree; }
            set { this.degree = value; }
        }

        internal bool Mark
        {
            get { return this.mark; }
            set { this.mark = value; }
        }

    }

    internal class FibonacciList<T> : CircularList<T>
    {
        public FibonacciList()
        : base()
        {
        }
    }

    /// <summary>
    /// min points at a root with the smallest key, or is null when the heap is empty; size counts
    /// the stored items and sets the table length in Consolidate.
    /// </summary>
    internal class FibonacciHeap<T> : IPriorityQueue<T>
    {
        protected FibonacciList<T> rootlist;
        protected FibonacciNode<T> min;
        protected int size;

        internal FibonacciHeap()
        {
            size = 0;
            rootlist = new FibonacciList<T>();
            min = null;
        }

        #region IPriorityQueue<T> Members

        public bool Empty()
        {
            return rootlist.Empty;
        }

        /// <summary>
        /// Takes over Q's root list and size; Q must be a FibonacciHeap or the cast throws. When
        /// the two minimum keys are equal, the node from Q becomes min.
        /// </summary>
        public void Meld(IPriorityQueue<T> Q)
        {
            if (Q == null)
            {
                return;
            }

            FibonacciHeap<T> secondHeap = (FibonacciHeap<T>)Q;
            rootlist.Merge(secondHeap.rootlist);
            size += secondHeap.size;
            if (min == null)
            {
                min = secondHeap.min;
            }
            else
            {
                if (secondHeap.min != null && secondHeap.min.Key <= min.Key)
                {
                    min = secondHeap.min;
                }
            }
        }

        /// <summary>
        /// The caller must keep the returned node, not p: DecreaseKey and Delete cast their
        /// argument to FibonacciNode&lt;T&gt; and need the node actually stored in the heap.
        /// </summary>
        public Content<T> Insert(Content<T> p)
        {
            FibonacciNode<T> node = new FibonacciNode<T>(p);
            FibonacciHeap<T> tempHeap = new FibonacciHeap<T>();
            tempHeap.rootlist.Insert(node);
            tempHeap.min = node;
            tempHeap.size = 1;
            this.Meld(tempHeap);
            return node;
        }

        #endregion

        /// <summary>
        /// Makes the root with the larger key a child of the other, so heap order holds; on equal
        /// keys x stays parent. Returns the surviving root, whose degree has grown by one.
        /// </summary>
        private FibonacciNode<T> Link(FibonacciNode<T> x, FibonacciNode<T> y)
        {
            if (x.Key > y.Key)
            {
                return this.Link(y, x);
            }

            x.ChildList.Insert(y);
            y.Parent = x;
            x.Degree += 1;

            return x;
        }

        /// <summary>
        /// Stores a tree at the slot for its degree. When that slot is taken, the two trees are
        /// linked and the result, one degree higher, is retried at the next slot. Example:
        /// inserting a degree-1 tree while A[1] is filled clears A[1], links the two into a
        /// degree-2 tree and tries A[2].
        /// </summary>
        private void TableInsert(FibonacciNode<T>[] A, FibonacciNode<T> x)
        {
            if (A.Length > x.Degree)
            {
                if (A[x.Degree] == null)
                {
                    A[x.Degree] = x;
                }
                else
                {
                    FibonacciNode<T> z = A[x.Degree];
                    A[x.Degree] = null;
                    x = this.Link(x, z);
                    this.TableInsert(A, x);
                }
            }
        }

        /// <summary>
        /// Calculates the Logarithm of a given number. We need it for the
        /// consolidate procedure.
        /// </summary>
        /// <param name="n">The number</param>
        /// <returns></returns>
        private static int Log(int n)
        {
            // Returns the smallest exponent whose power of two reaches n: Log(5) doubles i through
            // 2, 4 and 8 and returns 3, Log(8) also gives 3, and any n up to 1 gives 0.
            int i = 1;
            int logn = 0;
            while (i < n) 
            {
                i *= 2;
                logn++;
            }

            return logn;
        }

        private void Consolidate()
        {
            // The table has 2 times ceil(log2 size) slots; with size 5 that is 6 slots, for
            // degrees 0 to 5. DeleteMin calls this before decrementing size, so the removed
            // minimum is still counted.
            int D = 2 * FibonacciHeap<T>.Log(size);
            FibonacciNode<T>[] A = new FibonacciNode<T>[D];
            for (int i = 0; i < D; i++)
            {
                A[i] = null;
            }

            // Drains every root into the table, merging equal degrees, so afterwards at most one
            // tree per degree remains.
            while (!rootlist.Empty)
            {
                FibonacciNode<T> x = (FibonacciNode<T>)rootlist.Head;
                rootlist.Remove(x);
                this.TableInsert(A, x);
            }
            min = null;

            // Rebuilds the root list from the table, clearing parent and mark on each root, which
            // also resets the children that DeleteMin promoted. The strict < keeps the
            // lowest-degree root among equal keys as min.
            for (int i = 0; i < D; i++)
            {
                if (A[i] != null)
                {
                    A[i].Mark = false;
                    A[i].Parent = null;
                    rootlist.Insert(A[i]);
                    if (min == null)
                    {
                        min = A[i];
                    }
                    else if (A[i].Key < min.Key)
                    {
                        min = A[i];
                    }
                }
            }
        }

        /// <summary>
        /// On an empty heap this returns a fresh node with key int.MinValue instead of null, so
        /// callers should test Empty first. Otherwise the minimum's children join the root list
        /// before it is removed, and Consolidate restores one tree per degree and a valid min.
        /// </summary>
        public Content<T> DeleteMin()
        {
            if (min == null)
            {
                return new FibonacciNode<T>(int.MinValue);
            }
            rootlist.Merge(min.ChildList);
            rootlist.Remove(min);

            FibonacciNode<T> z = min;

            if (rootlist.Empty)
            {
                min = null;
            }
            else
            {
                this.Consolidate();

            }

            size--;
            return z;
        }

        /// <summary>
        /// Requires a non-null Parent: detaches v from its parent's children, lowers the parent's
        /// degree and makes v an unmarked root.
        /// </summary>
        private void Cut2(FibonacciNode<T> v)
        {
            v.Parent.ChildList.Remove(v);
            v.Parent.Degree = v.Parent.Degree - 1;
            rootlist.Insert(v);
            v.Parent = null;
            v.Mark = false;
        }

        /// <summary>
        /// A marked node with a parent has already lost a child, so it is cut too and the walk
        /// moves up; an unmarked one is only marked. Roots are left as they are.
        /// </summary>
        private void CascadingCut(FibonacciNode<T> v)
        {
            if (v.Parent != null)
            {
                if (v.Mark)
                {
                    FibonacciNode<T> p = v.Parent;
                    this.Cut2(v);
                    this.CascadingCut(p);
                }
                else
                {
                    v.Mark = true;
                }
            }
        }

        /// <summary>
        /// Accepts only strictly smaller keys and reads min.Key without a null check, so the heap
        /// must not be empty.
        /// </summary>
        internal void DecreaseKey2(int k, Content<T> p)
        {
            FibonacciNode<T> v = (FibonacciNode<T>)p;
            if (k < v.Key)
            {
                v.Key = k;
                if ((v.Parent != null) && (v.Parent.Key > v.Key))
                {
                    FibonacciNode<T> z = v.Parent;
                    this.Cut2(v);
                    this.CascadingCut(z);
                }
                if (v.Key < min.Key)
                {
                    min = v;
                }
            }
        }

        private void Cut(FibonacciNode<T> v)
        {
            FibonacciNode<T> p = v.Parent;
            if (p != null)
            {
                v.Parent.ChildList.Remove(v);
                v.Parent.Degree = v.Parent.Degree - 1;
                v.Parent = null;
                v.Mark = false;
                rootlist.Insert(v);
            }
        }

        /// <summary>
        /// Accepts a key equal to the current one and updates min first, which also covers an empty
        /// min. When the parent's key is not smaller, v is marked, and the loop cuts v and each
        /// marked ancestor in turn; the first unmarked non-root ancestor is then marked. Example: v
        /// under a marked p under root r cuts v and p and leaves r unmarked. If p is unmarked, only
        /// v is cut and p becomes marked.
        /// </summary>
        public void DecreaseKey(int k, Content<T> p)
        {
            FibonacciNode<T> v = (FibonacciNode<T>)p;
            if (k <= v.Key)
            {
                v.Key = k;
                if (min == null || v.Key < min.Key)
                {
                    min = v;
                }

                if (v.Parent != null && v.Parent.Key >= v.Key)
                {
                    v.Mark = true;
                    FibonacciNode<T> z;
                    while (v.Parent != null && v.Mark)
                    {
                        z = v.Parent;
                        this.Cut(v);
                        v = z;
                    }

                    if (v.Parent != null)
                    {
                        v.Mark = true;
                    }

                }
            }
        }

        /// <summary>
        /// Lowering the key to int.MinValue cuts p to the root list and makes it min whenever no
        /// other key is already int.MinValue, so the following DeleteMin removes it.
        /// </summary>
        public void Delete(Content<T> p)
        {
            this.DecreaseKey(int.MinValue, p);
            this.DeleteMin();
        }

        public Content<T> Min()
        {
            return min;
        }
    }

    /// <summary>
    /// Equality looks only at the node, not the priority, so List.Remove with a probe such as new
    /// elemNode(0, v) removes the first entry for v whatever its value, and does nothing if v is
    /// absent.
    /// </summary>
    internal struct elemNode : IEquatable<elemNode>
    {
        internal int value;
        internal DiagramNode v;

        public bool Equals(elemNode other)
        {
            return other.v == this.v;
        }

        internal elemNode (int value, DiagramNode v)
        {
            this.value = value;
            this.v = v;
        }
    }

    /// <summary>
    /// Keeps entries in ascending priority order in a List, so the head is the lowest value;
    /// inserts and removals scan linearly.
    /// </summary>
    internal class ListPriorityQueue
    {
        private readonly List<elemNode> queue;

        internal ListPriorityQueue()
        {
            queue = new List<elemNode>();
        }

        internal DiagramNode GetNext()
        {
            if (this.queue.Count == 0)
            {
                return null;
            }

            DiagramNode node = this.queue[0].v;
            this.queue.RemoveAt(0);
            return node;
        }

        internal DiagramNode PeekNext()
        {
            return this.queue.Count == 0 ? null : this.queue[0].v;
        }

        internal void Remove(DiagramNode v)
        {
            this.queue.Remove(new elemNode(0, v));
        }

        /// <summary>
        /// Inserts before the first entry whose value is at least prio, so a new item goes ahead of
        /// equal priorities. Example: with values 2, 5, 5, 7, Add with prio 5 inserts at index 1.
        /// </summary>
        internal void Add(DiagramNode vNew, int prio)
        {
            IEnumerator<elemNode> enumerator = (IEnumerator<elemNode>)this.queue.GetEnumerator();
            int index = 0;
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.value >= prio)
                {
                    break;
                }
                index++;
            }
            this.queue.Insert(index, new elemNode(prio, vNew));
        }

        internal bool IsEmpty()
        {
            return this.queue.Count == 0;
        }

        /// <summary>
        /// Works for raising as well as lowering the priority; a node not yet queued is simply
        /// added.
        /// </summary>
        internal void ModifyValue(DiagramNode v, int newPrio)
        {
            this.Remove(v);
            this.Add(v, newPrio);
        }

        internal void Clear()
        {
            this.queue.Clear();
        }
    }

    /// <summary>
    /// Content keys go in as priorities, but every Content this adapter returns carries key 0.
    /// </summary>
    internal class PriorityQueueAdapter : IPriorityQueue<DiagramNode>
    {
        private ListPriorityQueue q = new ListPriorityQueue();

        public bool Empty()
        {
 	        return this.q.IsEmpty();
        }

        public Content<DiagramNode> Insert(Content<DiagramNode> p)
        {
            this.q.Add(p.Entry, p.Key);
            return p;
        }

        /// <summary>
        /// Drains Q through its DeleteMin and reinserts each result with the key that Q reports.
        /// </summary>
        public void Meld(IPriorityQueue<DiagramNode> Q)
        {
            while (!Q.Empty())
            {
                Content<DiagramNode> p = Q.DeleteMin();
                this.Insert(p);
            }
        }

        /// <summary>
        /// GetNext already removes the head entry; the extra Remove drops a further entry for the
        /// same node, if one exists. On an empty queue the returned Content holds a null entry.
        /// </summary>
        public Content<DiagramNode> DeleteMin()
        {
            DiagramNode min = this.q.GetNext(); 
            this.q.Remove(min);
            return new Content<DiagramNode>(0, min);
        }

        public void DecreaseKey(int k, Content<DiagramNode> p)
        {
            this.q.ModifyValue(p.Entry, k);
        }

        public Content<DiagramNode> Min()
        {
            return new Content<DiagramNode>(0, this.q.PeekNext());
        }

        public void Delete(Content<DiagramNode> p)
        {
            this.q.Remove(p.Entry);
        }
    }
}
