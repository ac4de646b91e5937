namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Defines an interface which must be implemented by DiagramManager elements which support an Update method.
    /// </summary>
    internal interface IUpdatable
    {
        /// <summary>
        /// Update the inherited instance(s) using the given data.
        /// </summary>
        void Update(bool nameOnlyUpdate);
    }
}
