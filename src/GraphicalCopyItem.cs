namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Represents a graphical copy item, containing an element, Id and SubElementId.
    /// </summary>
    public struct GraphicalCopyItem
    {
        /// <summary>
        /// The DomainModel element referenced by this GraphicalCopyItem
        /// </summary>
        private readonly object element;

        /// <summary>
        /// The Id of the DomainModel element (Element)
        /// </summary>
        private readonly string id;

        /// <summary>
        /// The SubElementId of the DomainModel element (Element)
        /// </summary>
        private readonly string subElementId;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicalCopyItem"/> struct.
        /// </summary>
        /// <param name="id">The Id.</param>
        /// <param name="subElementId">The subElementId.</param>
        /// <param name="element">The element.</param>
        public GraphicalCopyItem(string id, string subElementId, object element)
        {
            // No argument is checked, so Id, SubElementId and Element may all be null.
            // default(GraphicalCopyItem) also has all three null. The fields are readonly, so an
            // item never changes after construction.
            this.id = id;
            this.element = element;
            this.subElementId = subElementId;
        }

        /// <summary>
        /// Gets the Element.
        /// </summary>
        /// <value>The element.</value>
        public object Element => this.element;

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id => this.id;

        /// <summary>
        /// Gets the sub element id.
        /// </summary>
        /// <value>The sub element id.</value>
        public string SubElementId => this.subElementId;
    }
}
