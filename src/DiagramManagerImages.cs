/*
 * Serves the diagram manager's WPF images and one cursor by looking them up in a XAML resource
 * dictionary stored inside the component's assembly. The static constructor loads that dictionary
 * once into the private Resources property. Each getter then indexes it with a fixed string key
 * and casts the entry to Image, or to Cursor for the one cursor. The runtime runs the type
 * initializer before the first member access, so every getter relies on the load having already
 * succeeded. This class keeps no other state, and each key has to match an entry in the XAML file
 * character for character.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.DiagramManager;

/// <summary>
/// Being static, the class has no instances. The single dictionary held in Resources is shared by
/// every caller in the application domain, so anything that changes that dictionary is seen by all
/// getters.
/// </summary>
internal static class DiagramManagerImages
{
    /// <summary>
    /// The runtime runs this once, before any member is first used, so no getter can find Resources
    /// unset. If the XAML cannot be found or parsed, the first access throws a
    /// TypeInitializationException wrapping the cause. Every later access to any member of the
    /// class fails the same way, with no retry.
    /// </summary>
    static DiagramManagerImages()
    {
        // Assigning Source inside the object initializer loads and parses the XAML before the new
        // dictionary is stored. Resources is therefore assigned only when loading succeeds. The
        // "/assembly;component/path" form names the assembly that holds the resource and the path
        // inside it. WPF resolves this relative URI against the application's pack base, so the
        // load does not depend on which assembly started the process.
        Resources = new ResourceDictionary
        {
            Source = new Uri("/torneTec.SystemDesk.Components.DiagramManager;component/Resources/DiagramManagerImages.xaml", UriKind.RelativeOrAbsolute)
        };
    }

    /// <summary>
    /// Every getter below works the same way. It indexes the dictionary with a literal key and
    /// casts the result, and nothing is cached in this class. If the key is not in the XAML, the
    /// indexer returns null and the cast passes it through, so the caller gets null rather than an
    /// exception. If the entry has a different type, the cast throws InvalidCastException.
    /// </summary>
    internal static Image ApplicationSwComponentType
    {
        get
        {
            return (Image)Resources["ApplicationSwComponentType"];
        }
    }

    /// <summary>
    /// The key string and the property name are separate literals. Renaming this property does not
    /// change the key it looks up, and changing the key in the XAML needs a matching change to the
    /// string here.
    /// </summary>
    internal static Image ApplyStyle
    {
        get
        {
            return (Image)Resources["ApplyStyle"];
        }
    }

    internal static Image Boundary
    {
        get
        {
            return (Image)Resources["Boundary"];
        }
    }

    internal static Image BringForward
    {
        get
        {
            return (Image)Resources["BringForward"];
        }
    }

    internal static Image BringToTop
    {
        get
        {
            return (Image)Resources["BringToTop"];
        }
    }

    /// <summary>
    /// Collapse and Expand are two separate entries under two keys. This class derives neither
    /// image from the other, so each must exist in the XAML.
    /// </summary>
    internal static Image Collapse
    {
        get
        {
            return (Image)Resources["Collapse"];
        }
    }

    internal static Image ComplexDeviceDriverSwComponentType
    {
        get
        {
            return (Image)Resources["ComplexDeviceDriverSwComponentType"];
        }
    }

    internal static Image ComponentDiagram
    {
        get
        {
            return (Image)Resources["ComponentDiagram"];
        }
    }

    internal static Image CompositionDiagram
    {
        get
        {
            return (Image)Resources["CompositionDiagram"];
        }
    }

    internal static Image CompositionSwComponentType
    {
        get
        {
            return (Image)Resources["CompositionSwComponentType"];
        }
    }

    internal static Image ConnectPortPrototypes
    {
        get
        {
            return (Image)Resources["ConnectPortPrototypes"];
        }
    }

    /// <summary>
    /// Because the class caches nothing, any reuse or sharing of the returned objects depends
    /// entirely on how the dictionary hands back its entries. Repeated calls here do no work beyond
    /// the lookup.
    /// </summary>
    internal static Image Copy
    {
        get
        {
            return (Image)Resources["Copy"];
        }
    }

    internal static Image CopyStyle
    {
        get
        {
            return (Image)Resources["CopyStyle"];
        }
    }

    internal static Image Cut
    {
        get
        {
            return (Image)Resources["Cut"];
        }
    }

    internal static Image Delete
    {
        get
        {
            return (Image)Resources["Delete"];
        }
    }

    internal static Image DiagramNote
    {
        get
        {
            return (Image)Resources["DiagramNote"];
        }
    }

    internal static Image DiagramText
    {
        get
        {
            return (Image)Resources["DiagramText"];
        }
    }

    internal static Image EcuAbstractionSwComponentType
    {
        get
        {
            return (Image)Resources["EcuAbstractionSwComponentType"];
        }
    }

    internal static Image Expand
    {
        get
        {
            return (Image)Resources["Expand"];
        }
    }

    internal static Image FreeTextNote
    {
        get
        {
            return (Image)Resources["FreeTextNote"];
        }
    }

    internal static Image Help
    {
        get
        {
            return (Image)Resources["Help"];
        }
    }

    internal static Image Information
    {
        get
        {
            return (Image)Resources["Information"];
        }
    }

    internal static Image InvisiblePortPrototypeSymbol
    {
        get
        {
            return (Image)Resources["InvisiblePortPrototypeSymbol"];
        }
    }

    /// <summary>
    /// This getter behaves like the others. The key "IsServiceOverlay" is distinct from the
    /// "...IsService" suffixes used by the port keys further down, and no lookup here combines the
    /// two.
    /// </summary>
    internal static Image IsServiceOverlay
    {
        get
        {
            return (Image)Resources["IsServiceOverlay"];
        }
    }
    /// <summary>
    /// This is the only member typed as Cursor. Its cast expects the XAML entry under "LinkCursor"
    /// to be a Cursor, and an Image stored under this key would throw here. The fully qualified
    /// return type and the short name in the cast refer to the same type through the using
    /// directive.
    /// </summary>
    internal static System.Windows.Input.Cursor LinkCursor
    {
        get
        {
            return (Cursor)Resources["LinkCursor"];
        }
    }

    internal static Image MultiplePortPrototypeCreation
    {
        get
        {
            return (Image)Resources["MultiplePortPrototypeCreation"];
        }
    }

    internal static Image NvBlockSwComponentType
    {
        get
        {
            return (Image)Resources["NvBlockSwComponentType"];
        }
    }

    internal static Image Overview
    {
        get
        {
            return (Image)Resources["Overview"];
        }
    }

    internal static Image ParameterSwComponentType
    {
        get
        {
            return (Image)Resources["ParameterSwComponentType"];
        }
    }

    internal static Image Paste
    {
        get
        {
            return (Image)Resources["Paste"];
        }
    }

    internal static Image PasteAsLink
    {
        get
        {
            return (Image)Resources["PasteAsLink"];
        }
    }

    internal static Image PathSeparator
    {
        get
        {
            return (Image)Resources["PathSeparator"];
        }
    }

    /// <summary>
    /// The rotated variants exist only for the keys that start with "PPortPrototype". The keys
    /// starting with "RPortPrototype" and "PrPortPrototype" have no Rotated entries, and this class
    /// performs no rotation of its own.
    /// </summary>
    internal static Image PPortPrototypeConnectedRotated
    {
        get
        {
            return (Image)Resources["PPortPrototypeConnectedRotated"];
        }
    }

    internal static Image PPortPrototypeRotated
    {
        get
        {
            return (Image)Resources["PPortPrototypeRotated"];
        }
    }

    /// <summary>
    /// From here on, the port keys follow one pattern: a prefix, then an optional interface kind,
    /// then an optional "Connected" or "IsService" suffix. For example, the prefix "PPortPrototype"
    /// plus "NvDataInterface" plus "Connected" gives the key
    /// "PPortPrototypeNvDataInterfaceConnected". The cases are spelled out one by one rather than
    /// built from parts, so each combination must have its own property and its own XAML entry.
    /// </summary>
    internal static Image PPortPrototype
    {
        get
        {
            return (Image)Resources["PPortPrototype"];
        }
    }

    /// <summary>
    /// For the client-server kind there are three properties: the plain key, the same key with
    /// "Connected" appended, and the same key with "IsService" appended. The same three appear for
    /// each interface kind under this prefix.
    /// </summary>
    internal static Image PPortPrototypeClientServerInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeClientServerInterface"];
        }
    }

    internal static Image PPortPrototypeClientServerInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeClientServerInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeClientServerInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeClientServerInterfaceIsService"];
        }
    }

    /// <summary>
    /// The bare "Connected" form has no interface kind in its key. It is a separate entry from
    /// every kind-specific "...Connected" key.
    /// </summary>
    internal static Image PPortPrototypeConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeConnected"];
        }
    }

    internal static Image PPortPrototypeModeSwitchInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeModeSwitchInterface"];
        }
    }

    internal static Image PPortPrototypeModeSwitchInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeModeSwitchInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeModeSwitchInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeModeSwitchInterfaceIsService"];
        }
    }

    internal static Image PPortPrototypeNvDataInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeNvDataInterface"];
        }
    }

    internal static Image PPortPrototypeNvDataInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeNvDataInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeNvDataInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeNvDataInterfaceIsService"];
        }
    }

    internal static Image PPortPrototypeParameterInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeParameterInterface"];
        }
    }

    internal static Image PPortPrototypeParameterInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeParameterInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeParameterInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeParameterInterfaceIsService"];
        }
    }

    internal static Image PPortPrototypeSenderReceiverInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeSenderReceiverInterface"];
        }
    }

    internal static Image PPortPrototypeSenderReceiverInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeSenderReceiverInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeSenderReceiverInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeSenderReceiverInterfaceIsService"];
        }
    }

    internal static Image PPortPrototypeTriggerInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeTriggerInterface"];
        }
    }

    internal static Image PPortPrototypeTriggerInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeTriggerInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeTriggerInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeTriggerInterfaceIsService"];
        }
    }

    /// <summary>
    /// Up to the service-interface group, the keys behind the "PrPortPrototype..." properties use
    /// the same "Pr" spelling as the property names.
    /// </summary>
    internal static Image PrPortPrototype
    {
        get
        {
            return (Image)Resources["PrPortPrototype"];
        }
    }

    internal static Image PrPortPrototypeClientServerInterface
    {
        get
        {
            return (Image)Resources["PrPortPrototypeClientServerInterface"];
        }
    }

    internal static Image PrPortPrototypeClientServerInterfaceConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeClientServerInterfaceConnected"];
        }
    }

    internal static Image PrPortPrototypeClientServerInterfaceIsService
    {
        get
        {
            return (Image)Resources["PrPortPrototypeClientServerInterfaceIsService"];
        }
    }

    /// <summary>
    /// This is the bare connected form for this prefix, again looked up independently of the
    /// kind-specific connected keys.
    /// </summary>
    internal static Image PrPortPrototypeConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeConnected"];
        }
    }

    internal static Image PrPortPrototypeModeSwitchInterface
    {
        get
        {
            return (Image)Resources["PrPortPrototypeModeSwitchInterface"];
        }
    }

    internal static Image PrPortPrototypeModeSwitchInterfaceConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeModeSwitchInterfaceConnected"];
        }
    }

    internal static Image PrPortPrototypeModeSwitchInterfaceIsService
    {
        get
        {
            return (Image)Resources["PrPortPrototypeModeSwitchInterfaceIsService"];
        }
    }

    internal static Image PrPortPrototypeNvDataInterface
    {
        get
        {
            return (Image)Resources["PrPortPrototypeNvDataInterface"];
        }
    }

    internal static Image PrPortPrototypeNvDataInterfaceConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeNvDataInterfaceConnected"];
        }
    }

    internal static Image PrPortPrototypeNvDataInterfaceIsService
    {
        get
        {
            return (Image)Resources["PrPortPrototypeNvDataInterfaceIsService"];
        }
    }

    internal static Image PrPortPrototypeParameterInterface
    {
        get
        {
            return (Image)Resources["PrPortPrototypeParameterInterface"];
        }
    }

    internal static Image PrPortPrototypeParameterInterfaceConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeParameterInterfaceConnected"];
        }
    }

    internal static Image PrPortPrototypeParameterInterfaceIsService
    {
        get
        {
            return (Image)Resources["PrPortPrototypeParameterInterfaceIsService"];
        }
    }

    internal static Image PrPortPrototypeSenderReceiverInterface
    {
        get
        {
            return (Image)Resources["PrPortPrototypeSenderReceiverInterface"];
        }
    }

    internal static Image PrPortPrototypeSenderReceiverInterfaceConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeSenderReceiverInterfaceConnected"];
        }
    }

    internal static Image PrPortPrototypeSenderReceiverInterfaceIsService
    {
        get
        {
            return (Image)Resources["PrPortPrototypeSenderReceiverInterfaceIsService"];
        }
    }

    internal static Image PrPortPrototypeTriggerInterface
    {
        get
        {
            return (Image)Resources["PrPortPrototypeTriggerInterface"];
        }
    }

    internal static Image PrPortPrototypeTriggerInterfaceConnected
    {
        get
        {
            return (Image)Resources["PrPortPrototypeTriggerInterfaceConnected"];
        }
    }

    internal static Image PrPortPrototypeTriggerInterfaceIsService
    {
        get
        {
            return (Image)Resources["PrPortPrototypeTriggerInterfaceIsService"];
        }
    }

    internal static Image ReferenceBrowser
    {
        get
        {
            return (Image)Resources["ReferenceBrowser"];
        }
    }

    internal static Image Refresh
    {
        get
        {
            return (Image)Resources["Refresh"];
        }
    }

    /// <summary>
    /// This is the start of the "RPortPrototype" family. It has the same set of interface kinds and
    /// suffixes as the two other prefixes, but no rotated variants.
    /// </summary>
    internal static Image RPortPrototype
    {
        get
        {
            return (Image)Resources["RPortPrototype"];
        }
    }

    internal static Image RPortPrototypeClientServerInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeClientServerInterface"];
        }
    }

    internal static Image RPortPrototypeClientServerInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeClientServerInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeClientServerInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeClientServerInterfaceIsService"];
        }
    }

    internal static Image RPortPrototypeConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeConnected"];
        }
    }

    internal static Image RPortPrototypeModeSwitchInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeModeSwitchInterface"];
        }
    }

    internal static Image RPortPrototypeModeSwitchInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeModeSwitchInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeModeSwitchInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeModeSwitchInterfaceIsService"];
        }
    }

    internal static Image RPortPrototypeNvDataInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeNvDataInterface"];
        }
    }

    internal static Image RPortPrototypeNvDataInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeNvDataInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeNvDataInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeNvDataInterfaceIsService"];
        }
    }

    internal static Image RPortPrototypeParameterInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeParameterInterface"];
        }
    }

    internal static Image RPortPrototypeParameterInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeParameterInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeParameterInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeParameterInterfaceIsService"];
        }
    }

    internal static Image RPortPrototypeSenderReceiverInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeSenderReceiverInterface"];
        }
    }

    internal static Image RPortPrototypeSenderReceiverInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeSenderReceiverInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeSenderReceiverInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeSenderReceiverInterfaceIsService"];
        }
    }

    internal static Image RPortPrototypeTriggerInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeTriggerInterface"];
        }
    }

    internal static Image RPortPrototypeTriggerInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeTriggerInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeTriggerInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeTriggerInterfaceIsService"];
        }
    }

    /// <summary>
    /// The service and generic-adaptive groups are listed by suffix rather than by prefix. Each
    /// suffix takes three properties in R, Pr, P order, with nine properties per group.
    /// </summary>
    internal static Image RPortPrototypeServiceInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeServiceInterface"];
        }
    }

    /// <summary>
    /// The key here is spelled "PRPortPrototype..." with an upper-case R, unlike the property name.
    /// Lookup compares the key string exactly, so the XAML must define this spelling. Changing the
    /// string to match the property name would give null.
    /// </summary>
    internal static Image PrPortPrototypeServiceInterface
    {
        get
        {
            return (Image)Resources["PRPortPrototypeServiceInterface"];
        }
    }

    internal static Image PPortPrototypeServiceInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeServiceInterface"];
        }
    }

    internal static Image RPortPrototypeServiceInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeServiceInterfaceConnected"];
        }
    }

    /// <summary>
    /// This key uses the same upper-case "PR" spelling as the service-interface key above.
    /// </summary>
    internal static Image PrPortPrototypeServiceInterfaceConnected
    {
        get
        {
            return (Image)Resources["PRPortPrototypeServiceInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeServiceInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeServiceInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeServiceInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeServiceInterfaceIsService"];
        }
    }

    /// <summary>
    /// The upper-case "PR" key spelling continues for the IsService variant.
    /// </summary>
    internal static Image PrPortPrototypeServiceInterfaceIsService
    {
        get
        {
            return (Image)Resources["PRPortPrototypeServiceInterfaceIsService"];
        }
    }

    internal static Image PPortPrototypeServiceInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeServiceInterfaceIsService"];
        }
    }

    internal static Image RPortPrototypeGenericAdaptiveInterface
    {
        get
        {
            return (Image)Resources["RPortPrototypeGenericAdaptiveInterface"];
        }
    }

    /// <summary>
    /// The generic-adaptive group repeats the service group's layout, and its Pr properties also
    /// use "PR" keys.
    /// </summary>
    internal static Image PrPortPrototypeGenericAdaptiveInterface
    {
        get
        {
            return (Image)Resources["PRPortPrototypeGenericAdaptiveInterface"];
        }
    }

    internal static Image PPortPrototypeGenericAdaptiveInterface
    {
        get
        {
            return (Image)Resources["PPortPrototypeGenericAdaptiveInterface"];
        }
    }

    internal static Image RPortPrototypeGenericAdaptiveInterfaceConnected
    {
        get
        {
            return (Image)Resources["RPortPrototypeGenericAdaptiveInterfaceConnected"];
        }
    }

    /// <summary>
    /// The upper-case "PR" key spelling applies to the connected variant as well.
    /// </summary>
    internal static Image PrPortPrototypeGenericAdaptiveInterfaceConnected
    {
        get
        {
            return (Image)Resources["PRPortPrototypeGenericAdaptiveInterfaceConnected"];
        }
    }

    internal static Image PPortPrototypeGenericAdaptiveInterfaceConnected
    {
        get
        {
            return (Image)Resources["PPortPrototypeGenericAdaptiveInterfaceConnected"];
        }
    }

    internal static Image RPortPrototypeGenericAdaptiveInterfaceIsService
    {
        get
        {
            return (Image)Resources["RPortPrototypeGenericAdaptiveInterfaceIsService"];
        }
    }

    /// <summary>
    /// This is the last of the six properties whose key spells "PR" where the property name spells
    /// "Pr".
    /// </summary>
    internal static Image PrPortPrototypeGenericAdaptiveInterfaceIsService
    {
        get
        {
            return (Image)Resources["PRPortPrototypeGenericAdaptiveInterfaceIsService"];
        }
    }

    internal static Image PPortPrototypeGenericAdaptiveInterfaceIsService
    {
        get
        {
            return (Image)Resources["PPortPrototypeGenericAdaptiveInterfaceIsService"];
        }
    }

    internal static Image SendBack
    {
        get
        {
            return (Image)Resources["SendBack"];
        }
    }

    internal static Image SendToBottom
    {
        get
        {
            return (Image)Resources["SendToBottom"];
        }
    }

    /// <summary>
    /// The getters for the software-component-type images follow the same uncached lookup. Each one
    /// fails or returns null independently of the others.
    /// </summary>
    internal static Image SensorActuatorSwComponentType
    {
        get
        {
            return (Image)Resources["SensorActuatorSwComponentType"];
        }
    }

    internal static Image ServiceProxySwComponentType
    {
        get
        {
            return (Image)Resources["ServiceProxySwComponentType"];
        }
    }

    internal static Image ServiceSwComponentType
    {
        get
        {
            return (Image)Resources["ServiceSwComponentType"];
        }
    }

    /// <summary>
    /// The four warning-symbol rotations, at 0, 90, 180 and 270, are separate resources. This class
    /// applies no transform, so any other angle has no image here, and a caller must pick one of
    /// the four keys.
    /// </summary>
    internal static Image SmallWarningSymbolRotation0
    {
        get
        {
            return (Image)Resources["SmallWarningSymbolRotation0"];
        }
    }

    internal static Image SmallWarningSymbolRotation180
    {
        get
        {
            return (Image)Resources["SmallWarningSymbolRotation180"];
        }
    }

    internal static Image SmallWarningSymbolRotation270
    {
        get
        {
            return (Image)Resources["SmallWarningSymbolRotation270"];
        }
    }

    internal static Image SmallWarningSymbolRotation90
    {
        get
        {
            return (Image)Resources["SmallWarningSymbolRotation90"];
        }
    }

    internal static Image Toolbox
    {
        get
        {
            return (Image)Resources["Toolbox"];
        }
    }

    internal static Image Validate
    {
        get
        {
            return (Image)Resources["Validate"];
        }
    }
    /// <summary>
    /// This property sits out of alphabetical order. Order has no effect, because each getter is
    /// independent and the type initializer has already loaded the dictionary before any of them
    /// runs.
    /// </summary>
    internal static Image PortConnector
    {
        get
        {
            return (Image)Resources["PortConnector"];
        }
    }

    /// <summary>
    /// Within this class, the property is assigned only in the static constructor and is read by
    /// every getter. Assigning it anywhere else would change what all of them return, and a null
    /// value would make each getter throw a NullReferenceException.
    /// </summary>
    private static ResourceDictionary Resources { get; set; }
}
