using System;

namespace torneTec.SystemDesk.Entities.Diagrams
{
    /// <summary>
    /// Represents the view concepts that are allowed in the view.
    /// </summary>
    [Flags]
    public enum ViewConceptElements
    {
       /// <summary>
       /// None of the view concepts are allowed in the view.
       /// </summary>
       None = 0,

       /// <summary>
       /// The atomic component can be inserted into the view.
       /// </summary>
       AtomicSoftwareComponent = 1,

       /// <summary>
       /// The composition can be inserted into the view.
       /// </summary>
       Composition = 2,
      
       /// <summary>
       /// The adapter can be inserted into the view.
       /// </summary>
       Adapter = 4,
      
       /// <summary>
       /// This enum value is obsolete.
       /// Selectors are no longer supported by SystemDesk.
       /// <para />
       /// The selector can be inserted into the view.
       /// </summary>
       [Obsolete("Selectors are no longer supported!", true)]
       Selector = 8,
      
       /// <summary>
       /// The calibration component can be inserted into the view.
       /// </summary>
       CalibrationComponent = 16,
      
       /// <summary>
       /// The delegation port component can be inserted into the view.
       /// </summary>
       DelegationPort = 32
   };
}
