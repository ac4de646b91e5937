#region Using Directives


#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// Represents a contents structure, which stores the key and a entry instance.
   /// </summary>
   internal class Content<T>
   {
      #region Internal Members

      /// <summary>
      /// Represents the key of content.
      /// </summary>
      protected int key;

      /// <summary>
      /// Represents the entry instance of content.
      /// </summary>
      protected T entry;

      #endregion

      #region Internal Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="Content"/> class.
      /// </summary>
      /// <param name="key">Key as an integer.</param>
      /// <param name="entry">Content entry.</param>
      internal Content(int key, T entry)
      {
         this.key = key;
         this.entry = entry;
      }


      /// <summary>
      /// Initializes a new instance of the <see cref="Content"/> class.
      /// </summary>
      /// <param name="key">Key as an integer.</param>
      internal Content(int key)
      {
         this.key = key;
      }


      /// <summary>
      /// Initializes a new instance of the <see cref="Content"/> class.
      /// </summary>
      internal Content()
      { }


      #endregion

      #region Internal Properties

      /// <summary>
      /// Gets and sets the key value.
      /// </summary>
      internal int Key
      {
         get
         {
            return key;
         }

         set
         {
            key = value;
         }
      }


      /// <summary>
      /// Gets and sets the entry instance.
      /// </summary>
      internal T Entry
      {
         get
         {
            return entry;
         }

         set
         {
            entry = value;
         }
      }

      #endregion
   }

}
