#region Using Directives

using System;
using System.Linq;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// Represents a circular linked list consisting of node.
   /// </summary>
   internal class CircularList<T>
   {
      #region Internal Members

      /// <summary>
      /// Represents a head node.
      /// </summary>
      protected Node<T> head;

      /// <summary>
      /// Indicates whether the circular list is empty or not.
      /// </summary>
      protected bool empty;

      #endregion

      #region Interal Constructors


      /// <summary>
      /// Initializes a new instance of the <see cref="CircularList"/> class.
      /// </summary>
      internal CircularList()
      {
         head = null;
         empty = true;
      }


      #endregion

      #region Internal Methods


      /// <summary>
      /// Inserts a new node into the circular list.
      /// </summary>
      /// <param name="newNode">Instance of class Node.</param>
      internal void Insert(Node<T> newNode)
      {
         if (empty)
         { 
            newNode.Next = newNode;
            newNode.Prev = newNode;
            head = newNode;
            empty = false;
         }
         else
         {
            newNode.Next = head;
            newNode.Prev = head.Prev;
            head.Prev.Next = newNode;
            head.Prev = newNode;

            head = newNode;
         }
      }


      /// <summary>
      /// Removes the node from circular list.
      /// </summary>
      /// <param name="element">Instance of Node class.</param>
      internal void Remove(Node<T> element)
      {
         if (element != null)
         {
            element.Prev.Next = element.Next;
            element.Next.Prev = element.Prev;
            if (element.Equals(head))
            {
               head = head.Next;
            }
            if (element.Equals(head))
            {
               head = null;
               empty = true;
            }
         }
      }

      /// <summary>
      /// Merges other circular list parameter to this circular list.
      /// </summary>
      /// <param name="L">Instance of CircularList class.</param>
      internal void Merge(CircularList<T> L)
      {
         if (L != null && L.head != null)
         {
            if (head != null)
            {
               Node<T> tmp = head.Prev;

               L.head.Prev.Next = head;
               head.Prev = L.head.Prev;

               tmp.Next = L.head;
               L.head.Prev = tmp;
            }
            else
            {
               head = L.head;
               empty = false;
            }
         }
      }


      #endregion

      #region Internal Properties


      /// <summary>
      /// Indicates whether the circular list is empty or not.
      /// </summary>
      internal bool Empty
      {
         get
         {
            return empty;
         }
      }


      /// <summary>
      /// Returns the head node.
      /// </summary>
      internal Node<T> Head
      {
         get
         {
            return head;
         }
      }

      #endregion
   }
}
