namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System.Collections.Generic;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    /// <summary>
    /// Defines an interface, which must be supported by diagram elements, which should be validated.
    /// </summary>
    internal interface IValidateable
    {
        /// <summary>
        /// Returns all base elements (AUTOSAR base entities and default entities) which should be validated.
        /// </summary>
        /// <returns>A <see cref="List{T}"/>.</returns>
        List<IBaseElement> GetBaseElementListForValidation();
    }
}
