/*
 * Lets a diagram element expose a software component prototype that can be read and replaced.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;

namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	internal interface IPrototypeable
	{
		ISwComponentPrototype Prototype { get; set; }
	}
}
