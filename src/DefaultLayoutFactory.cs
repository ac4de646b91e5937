/*
 * Supplies default visual settings for diagram elements: fixed sizes and limits, fill and stroke
 * brushes, corner rounding, icons and image brushes for port prototypes. Component brushes and the
 * rounding values are chosen by pattern-matching the component type, and parameter component types
 * are set apart with rounded corners and layout rounding turned off. Port brushes have two public
 * entry points, one for ordinary ports and one for delegation ports. Each first checks whether the
 * port's interface reference resolves, then asks a private selector that walks the interface kinds
 * under a service, connected or plain state and returns null when no kind matches. On a null
 * result, or a reference that failed with a resolve loop, the entry point falls back to a generic
 * image for the port direction; any other reference failure yields a warning symbol.
 */
using System;
using System.Windows;
using System.Windows.Media;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
  /// <summary>
  /// Provides methods to set default values for new elements added to default layout of <see cref="T:torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ISwComponentType" />. For example, default brushes,
  /// default thickness, and so on.
  /// </summary>
  internal static class DefaultLayoutFactory
  {
    /// <summary>
    /// The highlight (stroke) brush.
    /// </summary>
    public static readonly Brush HighlightStroke = (Brush) Brushes.Magenta;
    /// <summary>
    /// The default boundary node height.
    /// </summary>
    public const int DefaultBoundaryHeight = 500;
    /// <summary>
    /// The default boundary node width.
    /// </summary>
    public const int DefaultBoundaryWidth = 400;
    /// <summary>
    /// The default font size.
    /// </summary>
    public const float DefaultFontSize = 12f;
    /// <summary>
    /// The default height of a free text node.
    /// </summary>
    public const int DefaultFreeTextNodeHeight = 125;
    /// <summary>
    /// The default width of a free text node.
    /// </summary>
    public const int DefaultFreeTextNodeWidth = 200;
    /// <summary>
    /// The default distance of a port prototype from a node corner.
    /// </summary>
    public const int DefaultPortPrototypeCornerDistance = 40;
    /// <summary>
    /// The maximum height of a boundary node.
    /// </summary>
    public const int MaximumBoundaryHeight = 5000;
    /// <summary>
    /// The maximum width of a boundary node.
    /// </summary>
    public const int MaximumBoundaryWidth = 5000;
    /// <summary>
    /// The maximum height of a diagram base node.
    /// </summary>
    public const int MaximumDiagramBaseNodeHeight = 2000;
    /// <summary>
    /// The maximum width of a diagram base node.
    /// </summary>
    public const int MaximumDiagramBaseNodeWidth = 2000;
    /// <summary>
    /// The maximum font size.
    /// </summary>
    public const int MaximumFontSize = 72;
    /// <summary>
    /// The maximum grid size.
    /// </summary>
    public const int MaximumGridSize = 500;
    /// <summary>
    /// The maximum height of a SW component type node.
    /// </summary>
    public const int MaximumSwComponentTypeNodeHeight = 1000000;
    /// <summary>
    /// The maximum width of a SW component type node.
    /// </summary>
    public const int MaximumSwComponentTypeNodeWidth = 1000000;
    /// <summary>
    /// The maximum thickness value.
    /// </summary>
    public const int MaximumThicknessValue = 50;
    /// <summary>
    /// The maximum zoom factor.
    /// </summary>
    public const float MaximumZoomFactor = 5.01f;
    /// <summary>
    /// The minimum height of a diagram base node.
    /// </summary>
    public const int MinimumDiagramBaseNodeHeight = 75;
    /// <summary>
    /// The minimum width of a diagram base node.
    /// </summary>
    public const int MinimumDiagramBaseNodeWidth = 75;
    /// <summary>
    /// The minimum height of a diagram text.
    /// </summary>
    public const int MinimumDiagramTextHeight = 12;
    /// <summary>
    /// The minimum width of a diagram text.
    /// </summary>
    public const int MinimumDiagramTextWidth = 30;
    /// <summary>
    /// The minimum font size.
    /// </summary>
    public const int MinimumFontSize = 6;
    /// <summary>
    /// The minimum grid size.
    /// </summary>
    public const int MinimumGridSize = 1;
    /// <summary>
    /// The minimum height of a SW component prototype.
    /// </summary>
    public const int MinimumSwComponentPrototypeHeight = 100;
    /// <summary>
    /// The minimum width of a SW component prototype.
    /// </summary>
    public const int MinimumSwComponentPrototypeWidth = 100;
    /// <summary>
    /// The minimum thickness value.
    /// </summary>
    public const int MinimumThicknessValue = 1;
    /// <summary>
    /// The minimum zoom factor.
    /// </summary>
    public const float MinimumZoomFactor = 0.09f;
    /// <summary>
    /// The standard port prototype size.
    /// </summary>
    public const int StandardPortPrototypeSize = 14;
    /// <summary>
    /// The selection (stroke) brush.
    /// </summary>
    public static readonly Brush SelectionStroke = (Brush) SystemColors.HighlightBrush;

    /// <summary>
    /// Gets the default boundary brush.
    /// </summary>
    /// <returns>The default boundary brush.</returns>
    public static SolidColorBrush GetDefaultBoundaryBrush() => Brushes.Transparent;

    /// <summary>
    /// Gets the default boundary stroke.
    /// </summary>
    /// <returns>The default boundary stroke.</returns>
    public static SolidColorBrush GetDefaultBoundaryStroke() => Brushes.Black;

    /// <summary>
    /// Gets the default brush of a SW component prototype.
    /// </summary>
    /// <returns>The default brush of a SW component prototype.</returns>
    public static Brush GetDefaultBrush(ISwComponentPrototype prototype) => prototype == null ? (Brush) Brushes.WhiteSmoke : DefaultLayoutFactory.GetDefaultBrush(prototype.TypeTref.Value);

    /// <summary>
    /// Gets the default brush of a SW component type.
    /// </summary>
    /// <returns>The default brush of a SW component type.</returns>
    public static Brush GetDefaultBrush(ISwComponentType componentType)
    {
      // Cases are tested top to bottom and the first matching interface wins, so a type
      // implementing more than one of these interfaces gets the brush of the earliest listed case,
      // and reordering the cases can change colours. A null componentType matches no type pattern
      // and falls to the default case. Most cases build a new SolidColorBrush on each call, so
      // each caller gets its own instance rather than a shared one.
      switch (componentType)
      {
        // Every colour in this switch is fully opaque because the alpha byte is always
        // byte.MaxValue; only the red, green and blue bytes differ from case to case.
        case IApplicationSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 217, (byte) 223, byte.MaxValue));
        case IComplexDeviceDriverSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 207, (byte) 203, byte.MaxValue));
        // From here down to the composition case only the red and green bytes change between
        // entries, while blue stays at 255, so neighbouring component kinds differ only in those
        // two channels.
        case IEcuAbstractionSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 247, (byte) 223, byte.MaxValue));
        case ISensorActuatorSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 227, (byte) 223, byte.MaxValue));
        case IServiceSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 197, (byte) 223, byte.MaxValue));
        case IServiceProxySwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 187, (byte) 223, byte.MaxValue));
        case INvBlockSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 167, (byte) 223, byte.MaxValue));
        // Composition types are matched after the atomic kinds above, so a type that also
        // implemented one of those interfaces would get that earlier colour instead.
        case ICompositionSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, (byte) 166, (byte) 186, byte.MaxValue));
        // Parameter types are the only case that returns a predefined member of Brushes instead of
        // a new brush. Predefined WPF brushes are frozen and shared, so a caller that tries to
        // modify this result gets an exception where the other cases would not.
        case IParameterSwComponentType _:
          return (Brush) Brushes.Orange;
        // The adaptive application case keeps red at 255 and varies green and blue instead, the
        // reverse of the classic cases above where blue is fixed.
        case IAdaptiveApplicationSwComponentType _:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, (byte) 215, (byte) 121));
        // Reached for a null type, for a prototype whose type reference has no value when called
        // through the prototype overload, and for any component type not matched above.
        default:
          return (Brush) new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, (byte) 117, (byte) 114));
      }
    }

    /// <summary>
    /// Gets the default brush of a port prototype.
    /// </summary>
    /// <returns>The default brush of a port prototype.</returns>
    public static Brush GetDefaultBrush(IPortPrototype prototype) => (Brush) Brushes.Black;

    /// <summary>
    /// Gets the default delegation port prototype brush.
    /// </summary>
    /// <param name="prototype">The port prototype.</param>
    /// <param name="portPrototypeSidePosition">The corresponding side position of the port prototype.</param>
    /// <param name="connected">A value indicating whether the port prototype is connected or not.</param>
    /// <returns>The default delegation port prototype brush</returns>
    public static Brush GetDefaultDelegationPortPrototypeBrush(
      IPortPrototype prototype,
      TextSide portPrototypeSidePosition,
      bool connected)
    {
      // The transaction scope stays open for the whole choice and is disposed on each return and
      // also when the NotSupportedException at the end is thrown. Its name combines this method's
      // name with a resource text.
      using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof (GetDefaultDelegationPortPrototypeBrush)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDefaultPortPrototypeBrushTransaction, null), UserTransactionType.None, false, false))
      {
        // Delegation ports use the same three-step check as GetDefaultPortPrototypeBrush. The
        // differences are that a TextSide is passed to the selector so the image can mirror with
        // the label side, and that provided ports fall back to rotated images.
        if (prototype is IPPortPrototype providedPortPrototype)
        {
          // The interface counts as usable only when the reference has a value and reports no
          // access error; both must hold before the selector is asked.
          if (providedPortPrototype.ProvidedInterfaceTref.Value != null && providedPortPrototype.ProvidedInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.None)
          {
            // IsServiceInterface decides whether the selector uses its service image set, which
            // takes priority over the connected flag inside the selector.
            Brush interfaceBrush = DefaultLayoutFactory.DetermineDefaultDelegationPortInterfaceBrush((IPortPrototype) providedPortPrototype, portPrototypeSidePosition, connected, providedPortPrototype.IsServiceInterface());
            // A null result means the interface is a classic kind that the selector does not list,
            // so control falls through to the generic provided-port image below.
            if (interfaceBrush != null)
              return interfaceBrush;
          }
          else if (providedPortPrototype.ProvidedInterfaceTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.RefResolveLoop)
            return DefaultLayoutFactory.DefaultPortPrototypeWarningSymbol(PortPrototypeSidePosition.Left);
          // Reached when the selector returned null or when the reference failed with
          // RefResolveLoop, so a resolve loop shows the ordinary port image, not a warning. Any
          // other failure, including a null value with no access error, has already returned the
          // warning symbol, which in this method is always the Left variant whatever the label
          // side.
          return !connected ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeRotated.Source) : (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeConnectedRotated.Source);
        }
        // Required ports go through the same check order as provided ports. Their fallback images
        // are the same unrotated required-port images used by GetDefaultPortPrototypeBrush.
        if (prototype is IRPortPrototype requiredPortPrototype)
        {
          // As above, the selector is only asked when the required interface reference has a value
          // and no access error.
          if (requiredPortPrototype.RequiredInterfaceTref.Value != null && requiredPortPrototype.RequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.None)
          {
            Brush interfaceBrush = DefaultLayoutFactory.DetermineDefaultDelegationPortInterfaceBrush((IPortPrototype) requiredPortPrototype, portPrototypeSidePosition, connected, requiredPortPrototype.IsServiceInterface());
            // A null selector result falls through to the generic required-port image instead of
            // returning null to the caller.
            if (interfaceBrush != null)
              return interfaceBrush;
          }
          else if (requiredPortPrototype.RequiredInterfaceTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.RefResolveLoop)
            return DefaultLayoutFactory.DefaultPortPrototypeWarningSymbol(PortPrototypeSidePosition.Left);
          // Example: a required port whose interface reference failed with RefResolveLoop, with
          // connected true, skips the warning branch and ends here with the
          // RPortPrototypeConnected image.
          return !connected ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototype.Source) : (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeConnected.Source);
        }
        // Provided-required ports are tested last, so a prototype that matched IPPortPrototype or
        // IRPortPrototype has already returned before this test.
        if (prototype is IPRPortPrototype providedRequiredPortPrototype)
        {
          // Same usability test as the other two port kinds, here on the provided-required
          // interface reference.
          if (providedRequiredPortPrototype.ProvidedRequiredInterfaceTref.Value != null && providedRequiredPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.None)
          {
            Brush interfaceBrush = DefaultLayoutFactory.DetermineDefaultDelegationPortInterfaceBrush((IPortPrototype) providedRequiredPortPrototype, portPrototypeSidePosition, connected, providedRequiredPortPrototype.IsServiceInterface());
            if (interfaceBrush != null)
              return interfaceBrush;
          }
          else if (providedRequiredPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.RefResolveLoop)
            return DefaultLayoutFactory.DefaultPortPrototypeWarningSymbol(PortPrototypeSidePosition.Left);
          // The fallback for provided-required ports has no rotated variant, unlike the
          // provided-port fallback in this method.
          return !connected ? (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototype.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeConnected.Source);
        }
        // Any prototype that is none of the three port kinds, including null, ends here; the using
        // block still disposes the transaction as the exception leaves it.
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Gets the default diagram note brush.
    /// </summary>
    /// <returns>The default diagram note brush.</returns>
    public static SolidColorBrush GetDefaultDiagramNoteBrush() => Brushes.Transparent;

    /// <summary>
    /// Gets the default diagram note stroke.
    /// </summary>
    /// <returns>The default diagram note stroke.</returns>
    public static SolidColorBrush GetDefaultDiagramNoteStroke() => Brushes.Transparent;

    /// <summary>
    /// Gets the default diagram text brush.
    /// </summary>
    /// <returns>The default diagram text brush.</returns>
    public static SolidColorBrush GetDefaultDiagramTextBrush() => Brushes.White;

    /// <summary>
    /// Gets the default diagram text stroke.
    /// </summary>
    /// <returns>The default diagram text stroke</returns>
    public static SolidColorBrush GetDefaultDiagramTextStroke() => Brushes.Transparent;

    /// <summary>
    /// Gets the default foreground brush.
    /// </summary>
    /// <returns>The default foreground brush.</returns>
    public static SolidColorBrush GetDefaultForegroundBrush() => Brushes.Black;

    /// <summary>
    /// Gets the default free text notice brush.
    /// </summary>
    /// <returns>The default free text notice brush.</returns>
    public static SolidColorBrush GetDefaultFreeTextNoticeBrush() => new SolidColorBrush(Color.FromRgb(byte.MaxValue, (byte) 250, (byte) 205));

    /// <summary>
    /// Gets the default free text notice stroke.
    /// </summary>
    /// <returns>The default free text notice stroke.</returns>
    public static SolidColorBrush GetDefaultFreeTextNoticeStroke() => Brushes.Black;

    /// <summary>
    /// Gets the default layout rounding radius.
    /// </summary>
    /// <param name="prototype">The SW component prototype.</param>
    /// <returns>
    /// The default layout rounding radius.
    /// </returns>
    public static int GetDefaultLayoutRoundingRadius(ISwComponentPrototype prototype)
    {
      // Precondition: prototype must be non-null, since TypeTref is read without a check, unlike
      // GetDefaultBrush for prototypes. Parameter component types get a radius of 10; every other
      // type, including a reference without a value, gets 0.
      using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof (GetDefaultLayoutRoundingRadius)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDefaultLayoutRoundingRadiusTransaction, null), UserTransactionType.None, false, false))
        return prototype.TypeTref.Value is IParameterSwComponentType ? 10 : 0;
    }

    /// <summary>
    /// Gets the default layout rounding radius.
    /// </summary>
    /// <param name="componentType">The SW component type.</param>
    /// <returns>The default layout rounding radius.</returns>
    public static int GetDefaultLayoutRoundingRadius(ISwComponentType componentType)
    {
      // Applies the same rule directly to the type. A null componentType fails the is test and
      // returns 0. The result pairs with GetDefaultUseLayoutRoundingOption, which returns false
      // for exactly the types that get 10 here.
      using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof (GetDefaultLayoutRoundingRadius)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDefaultLayoutRoundingRadiusTransaction, null), UserTransactionType.None, false, false))
        return componentType is IParameterSwComponentType ? 10 : 0;
    }

    /// <summary>
    /// Gets the default port prototype brush.
    /// </summary>
    /// <param name="prototype">The port prototype.</param>
    /// <param name="portPrototypeSidePosition">The corresponding side position of the port prototype.</param>
    /// <param name="connected">A value indicating whether the port prototype is connected or not.</param>
    /// <returns>The default port prototype brush.</returns>
    public static Brush GetDefaultPortPrototypeBrush(
      IPortPrototype prototype,
      PortPrototypeSidePosition portPrototypeSidePosition,
      bool connected = false)
    {
      // The transaction scope covers the whole choice and is released on every exit, including the
      // NotSupportedException at the end. connected defaults to false, so callers that leave it
      // out get the unconnected images.
      using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof (GetDefaultPortPrototypeBrush)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDefaultPortPrototypeBrushTransaction, null), UserTransactionType.None, false, false))
      {
        // Each port kind first checks whether its interface reference resolves: the reference must
        // have a value and report no access error.
        if (prototype is IPPortPrototype providedPortPrototype)
        {
          if (providedPortPrototype.ProvidedInterfaceTref.Value != null && providedPortPrototype.ProvidedInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.None)
          {
            // This selector takes no side argument, so the image depends only on the port kind,
            // the interface kind and the service or connected state.
            Brush interfaceBrush = DefaultLayoutFactory.DetermineDefaultPortInterfaceBrush((IPortPrototype) providedPortPrototype, connected, providedPortPrototype.IsServiceInterface());
            // Null from the selector means a classic interface of a kind it does not list; the
            // generic provided-port image below is used instead.
            if (interfaceBrush != null)
              return interfaceBrush;
          }
          else if (providedPortPrototype.ProvidedInterfaceTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.RefResolveLoop)
            return DefaultLayoutFactory.DefaultPortPrototypeWarningSymbol(portPrototypeSidePosition);
          // Reached on a null selector result or a RefResolveLoop failure. Only the warning path
          // honours portPrototypeSidePosition; these fallback images are the same on every side.
          return !connected ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototype.Source) : (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeConnected.Source);
        }
        // Required ports follow the same three outcomes: an interface image, a warning symbol for
        // the side, or the generic image.
        if (prototype is IRPortPrototype requiredPortPrototype)
        {
          if (requiredPortPrototype.RequiredInterfaceTref.Value != null && requiredPortPrototype.RequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.None)
          {
            // IsServiceInterface on the required port chooses the service image set, which the
            // selector checks before the connected flag.
            Brush interfaceBrush = DefaultLayoutFactory.DetermineDefaultPortInterfaceBrush((IPortPrototype) requiredPortPrototype, connected, requiredPortPrototype.IsServiceInterface());
            if (interfaceBrush != null)
              return interfaceBrush;
          }
          else if (requiredPortPrototype.RequiredInterfaceTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.RefResolveLoop)
            return DefaultLayoutFactory.DefaultPortPrototypeWarningSymbol(portPrototypeSidePosition);
          // Example: a required port whose reference has no value but reports no access error
          // takes the warning branch above and never gets here.
          return !connected ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototype.Source) : (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeConnected.Source);
        }
        // Provided-required ports are checked last; a prototype that is also a provided or
        // required port has already returned from an earlier branch.
        if (prototype is IPRPortPrototype providedRequiredPortPrototype)
        {
          if (providedRequiredPortPrototype.ProvidedRequiredInterfaceTref.Value != null && providedRequiredPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.None)
          {
            // As in the other branches, a non-null selector result is returned at once and the
            // generic image below is skipped.
            Brush interfaceBrush = DefaultLayoutFactory.DetermineDefaultPortInterfaceBrush((IPortPrototype) providedRequiredPortPrototype, connected, providedRequiredPortPrototype.IsServiceInterface());
            if (interfaceBrush != null)
              return interfaceBrush;
          }
          else if (providedRequiredPortPrototype.ProvidedRequiredInterfaceTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.RefResolveLoop)
            return DefaultLayoutFactory.DefaultPortPrototypeWarningSymbol(portPrototypeSidePosition);
          // The generic provided-required images act as the fallback for both a null selector
          // result and a resolve loop.
          return !connected ? (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototype.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeConnected.Source);
        }
        // Null or any other port kind is rejected here; callers must pass one of the three known
        // port prototype kinds.
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Gets the default width of a port prototype.
    /// </summary>
    /// <returns>The default width of a port prototype.</returns>
    public static int GetDefaultPortPrototypeWidth() => 14;

    /// <summary>
    /// Gets the default height of a SW component prototype.
    /// </summary>
    /// <returns>The default height of a SW component prototype.</returns>
    public static int GetDefaultSwComponentPrototypeHeight() => 150;

    /// <summary>
    /// Gets the default width of a SW component prototype.
    /// </summary>
    /// <returns>The default width of a SW component prototype.</returns>
    public static int GetDefaultSwComponentPrototypeWidth() => (int) ((double) DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight() * 2.0);

    /// <summary>
    /// Gets the default use layout rounding setting.
    /// </summary>
    /// <param name="prototype">The SW component prototype.</param>
    /// <returns>
    /// The default use layout rounding setting.
    /// </returns>
    public static bool GetDefaultUseLayoutRoundingOption(ISwComponentPrototype prototype)
    {
      // Returns false only for parameter component types, the same types that get a rounding
      // radius of 10. prototype must be non-null because TypeTref is read directly, and a
      // prototype whose type reference has no value returns true.
      using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof (GetDefaultUseLayoutRoundingOption)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDefaultUseLayoutRoundingOptionTransaction, null), UserTransactionType.None, false, false))
        return !(prototype.TypeTref.Value is IParameterSwComponentType);
    }

    /// <summary>
    /// Gets the default use layout rounding setting.
    /// </summary>
    /// <param name="componentType">The SW component type.</param>
    /// <returns>The default use layout rounding setting.</returns>
    public static bool GetDefaultUseLayoutRoundingOption(ISwComponentType componentType)
    {
      // A null componentType fails the is test, so the result is true, matching the radius of 0
      // that the rounding-radius overload returns for null.
      using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof (GetDefaultUseLayoutRoundingOption)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDefaultUseLayoutRoundingOptionTransaction, null), UserTransactionType.None, false, false))
        return !(componentType is IParameterSwComponentType);
    }

    /// <summary>
    /// Gets the SW component type icon.
    /// </summary>
    /// <param name="swComponentType">The SW component type.</param>
    /// <returns>The SW component type icon.</returns>
    public static ImageSource GetSwComponentTypeIcon(ISwComponentType swComponentType) => swComponentType == null ? (ImageSource) null : ((IContainsIcons) swComponentType).ActualWpfImage.Source;

    /// <summary>Sets the default extra page margin.</summary>
    /// <param name="db">The rectangle.</param>
    /// <returns>The modified rectangle.</returns>
    public static Rect SetDefaultExtraPageMargin(Rect db)
    {
      // In WPF an empty Rect cannot have its location or size set and throws if you try, so an
      // empty rectangle is returned unchanged.
      if (db.IsEmpty)
        return db;
      // Moves the origin 20 units left and 20 up. Together with the 40 added to width and height
      // below, this grows the rectangle by 20 on every side. Example: (10, 10, 100, 50) becomes
      // (-10, -10, 140, 90).
      db.Location = new Point(db.Location.X - 20.0, db.Location.Y - 20.0);
      db.Width += 40.0;
      db.Height += 40.0;
      // Rect is a value type, so the caller's rectangle is left as it was; only the returned copy
      // carries the margin.
      return db;
    }

    /// <summary>
    /// Builds the warning image used when a port's interface reference fails for a reason other
    /// than a resolve loop, choosing a rotation from the side the port sits on.
    /// </summary>
    private static Brush DefaultPortPrototypeWarningSymbol(
      PortPrototypeSidePosition portPrototypeSidePosition)
    {
      // Left and Right share the unrotated image, Top uses the 270 variant, and every other value
      // falls to the 90 variant. Each call creates a new ImageBrush over the shared image source.
      switch (portPrototypeSidePosition)
      {
        case PortPrototypeSidePosition.Left:
          return (Brush) new ImageBrush(DiagramManagerImages.SmallWarningSymbolRotation0.Source);
        // Right deliberately maps to the same unrotated source as Left, so a left and a right port
        // show identical warning symbols.
        case PortPrototypeSidePosition.Right:
          return (Brush) new ImageBrush(DiagramManagerImages.SmallWarningSymbolRotation0.Source);
        case PortPrototypeSidePosition.Top:
          return (Brush) new ImageBrush(DiagramManagerImages.SmallWarningSymbolRotation270.Source);
        // Any side value other than Left, Right or Top gets the 90 variant.
        default:
          return (Brush) new ImageBrush(DiagramManagerImages.SmallWarningSymbolRotation90.Source);
      }
    }

    /// <summary>
    /// Chooses the interface-specific image for a delegation port, or returns null when the
    /// interface is classic and of no listed kind. Unlike DetermineDefaultPortInterfaceBrush, the
    /// label side decides whether a provided-style or required-style image is shown for most
    /// interface kinds, so the symbol mirrors with its label.
    /// </summary>
    private static Brush DetermineDefaultDelegationPortInterfaceBrush(
      IPortPrototype portPrototype,
      TextSide textSide,
      bool connected,
      bool isService)
    {
      // Callers reach this only after the port's interface reference had a value and no access
      // error.
      IPortInterface portInterface = portPrototype.GetInterface();
      // The service state is checked before connected, so a connected service port still gets an
      // IsService image. The three blocks then test the same interface kinds in the same order, so
      // the first matching kind decides.
      if (isService)
      {
        // Side rule shared by the six classic kinds. A provided port with its label on the right,
        // or a required port with its label on the left, gets the required-style image. A provided
        // port with its label on the left, or a required port with its label on the right, gets
        // the provided-style image. Anything else gets the Pr image.
        if (portInterface is ISenderReceiverInterface)
        {
          // Example: a provided port with TextSide.Right and a sender-receiver interface returns
          // the required-style service image here, not the provided-style one.
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeSenderReceiverInterfaceIsService.Source);
          // A provided-required port matches neither side test and always takes the Pr image, and
          // so does any TextSide value other than Left or Right.
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeSenderReceiverInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeSenderReceiverInterfaceIsService.Source);
        }
        // Client-server interfaces follow the same side rule with their own service images.
        if (portInterface is IClientServerInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeClientServerInterfaceIsService.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeClientServerInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeClientServerInterfaceIsService.Source);
        }
        // The NvData, mode switch, parameter and trigger blocks that follow repeat the side rule
        // unchanged, each with the image set for its kind.
        if (portInterface is INvDataInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeNvDataInterfaceIsService.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeNvDataInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeNvDataInterfaceIsService.Source);
        }
        if (portInterface is IModeSwitchInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeModeSwitchInterfaceIsService.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeModeSwitchInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeModeSwitchInterfaceIsService.Source);
        }
        if (portInterface is IParameterInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeParameterInterfaceIsService.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeParameterInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeParameterInterfaceIsService.Source);
        }
        // Trigger interfaces are the last kind that uses the side rule; the service and generic
        // cases below ignore textSide.
        if (portInterface is ITriggerInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeTriggerInterfaceIsService.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeTriggerInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeTriggerInterfaceIsService.Source);
        }
        // Service interfaces ignore the label side, so the image follows the port kind alone:
        // provided, then required, then Pr for everything else.
        if (portInterface is IServiceInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeServiceInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeServiceInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeServiceInterfaceIsService.Source);
        }
        // Reached only when none of the named kinds matched. Non-classic interfaces get a generic
        // image by port kind, while classic ones leave this block and the method returns null.
        if (!portInterface.IsClassic())
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeGenericAdaptiveInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeGenericAdaptiveInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeGenericAdaptiveInterfaceIsService.Source);
        }
      }
      else if (connected)
      {
        // Connected, non-service ports: the same interface kinds, order and side rule as the
        // service block, using the Connected image set.
        if (portInterface is ISenderReceiverInterface)
        {
          // Example: a required port with TextSide.Left, connected and not a service, with a
          // sender-receiver interface returns RPortPrototypeSenderReceiverInterfaceConnected.
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeSenderReceiverInterfaceConnected.Source);
          // A provided port labelled on the left takes the provided-style connected image; a
          // provided-required port always takes the Pr connected image.
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeSenderReceiverInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeSenderReceiverInterfaceConnected.Source);
        }
        if (portInterface is IClientServerInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeClientServerInterfaceConnected.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeClientServerInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeClientServerInterfaceConnected.Source);
        }
        if (portInterface is INvDataInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeNvDataInterfaceConnected.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeNvDataInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeNvDataInterfaceConnected.Source);
        }
        if (portInterface is IModeSwitchInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeModeSwitchInterfaceConnected.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeModeSwitchInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeModeSwitchInterfaceConnected.Source);
        }
        if (portInterface is IParameterInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeParameterInterfaceConnected.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeParameterInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeParameterInterfaceConnected.Source);
        }
        if (portInterface is ITriggerInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeTriggerInterfaceConnected.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeTriggerInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeTriggerInterfaceConnected.Source);
        }
        // As in the service block, connected service interfaces take no notice of textSide.
        if (portInterface is IServiceInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeServiceInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeServiceInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeServiceInterfaceConnected.Source);
        }
        // A connected classic interface of an unlisted kind skips this test and drops through to
        // the null result at the end.
        if (!portInterface.IsClassic())
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeGenericAdaptiveInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeGenericAdaptiveInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeGenericAdaptiveInterfaceConnected.Source);
        }
      }
      else
      {
        // Neither service nor connected: the plain image set with the same kind order and side
        // rule as the two blocks above.
        if (portInterface is ISenderReceiverInterface)
        {
          // Example: a provided port with TextSide.Left and a sender-receiver interface fails this
          // test and gets the plain provided-style image on the next line.
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeSenderReceiverInterface.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeSenderReceiverInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeSenderReceiverInterface.Source);
        }
        if (portInterface is IClientServerInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeClientServerInterface.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeClientServerInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeClientServerInterface.Source);
        }
        if (portInterface is INvDataInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeNvDataInterface.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeNvDataInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeNvDataInterface.Source);
        }
        if (portInterface is IModeSwitchInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeModeSwitchInterface.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeModeSwitchInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeModeSwitchInterface.Source);
        }
        if (portInterface is IParameterInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeParameterInterface.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeParameterInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeParameterInterface.Source);
        }
        if (portInterface is ITriggerInterface)
        {
          if (portPrototype is IPPortPrototype && textSide == TextSide.Right || portPrototype is IRPortPrototype && textSide == TextSide.Left)
            return (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeTriggerInterface.Source);
          return portPrototype is IPPortPrototype && textSide == TextSide.Left || portPrototype is IRPortPrototype && textSide == TextSide.Right ? (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeTriggerInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeTriggerInterface.Source);
        }
        // Plain service interfaces again choose only by port kind.
        if (portInterface is IServiceInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeServiceInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeServiceInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeServiceInterface.Source);
        }
        // Non-classic interfaces that matched no named kind get the plain generic image; classic
        // ones fall out of the block.
        if (!portInterface.IsClassic())
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeGenericAdaptiveInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeGenericAdaptiveInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeGenericAdaptiveInterface.Source);
        }
      }
      // Null tells the caller to use its own generic port image; no exception is raised for an
      // unlisted interface kind.
      return (Brush) null;
    }

    /// <summary>
    /// Chooses the interface-specific image for an ordinary port from the port kind, the interface
    /// kind and the state, returning null for classic interfaces of unlisted kinds. There is no
    /// side input, so each port kind maps to exactly one image per interface kind and state.
    /// </summary>
    private static Brush DetermineDefaultPortInterfaceBrush(
      IPortPrototype portPrototype,
      bool connected,
      bool isService)
    {
      // Callers reach this only after the port's interface reference had a value and no access
      // error.
      IPortInterface portInterface = portPrototype.GetInterface();
      // Service is checked before connected, so a service port gets an IsService image whether or
      // not it is connected.
      if (isService)
      {
        // In every block the port kind test runs in the same order: provided first, then required,
        // and anything else, in practice a provided-required port, gets the Pr image.
        if (portInterface is ISenderReceiverInterface)
        {
          // Example: a provided port with a sender-receiver service interface returns this image
          // even when connected is true.
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeSenderReceiverInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeSenderReceiverInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeSenderReceiverInterfaceIsService.Source);
        }
        // Client-server, NvData, mode switch, parameter and trigger interfaces below follow the
        // same three-way port kind choice with their own image sets.
        if (portInterface is IClientServerInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeClientServerInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeClientServerInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeClientServerInterfaceIsService.Source);
        }
        if (portInterface is INvDataInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeNvDataInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeNvDataInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeNvDataInterfaceIsService.Source);
        }
        if (portInterface is IModeSwitchInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeModeSwitchInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeModeSwitchInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeModeSwitchInterfaceIsService.Source);
        }
        if (portInterface is IParameterInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeParameterInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeParameterInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeParameterInterfaceIsService.Source);
        }
        if (portInterface is ITriggerInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeTriggerInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeTriggerInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeTriggerInterfaceIsService.Source);
        }
        // Service interfaces are tested after the six classic kinds, so an interface that also
        // matched one of those kinds gets that kind's image first.
        if (portInterface is IServiceInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeServiceInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeServiceInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeServiceInterfaceIsService.Source);
        }
        // The generic adaptive image is used only when no named kind matched and the interface is
        // not classic.
        if (!portInterface.IsClassic())
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeGenericAdaptiveInterfaceIsService.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeGenericAdaptiveInterfaceIsService.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeGenericAdaptiveInterfaceIsService.Source);
        }
      }
      else if (connected)
      {
        // Connected, non-service ports: the same interface order and port kind choice, using the
        // Connected image set.
        if (portInterface is ISenderReceiverInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeSenderReceiverInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeSenderReceiverInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeSenderReceiverInterfaceConnected.Source);
        }
        if (portInterface is IClientServerInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeClientServerInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeClientServerInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeClientServerInterfaceConnected.Source);
        }
        if (portInterface is INvDataInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeNvDataInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeNvDataInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeNvDataInterfaceConnected.Source);
        }
        if (portInterface is IModeSwitchInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeModeSwitchInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeModeSwitchInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeModeSwitchInterfaceConnected.Source);
        }
        if (portInterface is IParameterInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeParameterInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeParameterInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeParameterInterfaceConnected.Source);
        }
        if (portInterface is ITriggerInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeTriggerInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeTriggerInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeTriggerInterfaceConnected.Source);
        }
        // Connected service interfaces use their own connected images, distinct from the IsService
        // ones chosen above.
        if (portInterface is IServiceInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeServiceInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeServiceInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeServiceInterfaceConnected.Source);
        }
        // A connected classic interface of an unlisted kind fails this test and the method returns
        // null.
        if (!portInterface.IsClassic())
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeGenericAdaptiveInterfaceConnected.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeGenericAdaptiveInterfaceConnected.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeGenericAdaptiveInterfaceConnected.Source);
        }
      }
      else
      {
        // Neither service nor connected: the plain image set, still in the same interface order.
        if (portInterface is ISenderReceiverInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeSenderReceiverInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeSenderReceiverInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeSenderReceiverInterface.Source);
        }
        if (portInterface is IClientServerInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeClientServerInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeClientServerInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeClientServerInterface.Source);
        }
        if (portInterface is INvDataInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeNvDataInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeNvDataInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeNvDataInterface.Source);
        }
        if (portInterface is IModeSwitchInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeModeSwitchInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeModeSwitchInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeModeSwitchInterface.Source);
        }
        if (portInterface is IParameterInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeParameterInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeParameterInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeParameterInterface.Source);
        }
        if (portInterface is ITriggerInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeTriggerInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeTriggerInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeTriggerInterface.Source);
        }
        // Plain service interfaces come after the classic kinds here too.
        if (portInterface is IServiceInterface)
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeServiceInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeServiceInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeServiceInterface.Source);
        }
        // Only non-classic interfaces reach the generic adaptive image; classic ones of unlisted
        // kinds leave the block.
        if (!portInterface.IsClassic())
        {
          if (portPrototype is IPPortPrototype)
            return (Brush) new ImageBrush(DiagramManagerImages.PPortPrototypeGenericAdaptiveInterface.Source);
          return portPrototype is IRPortPrototype ? (Brush) new ImageBrush(DiagramManagerImages.RPortPrototypeGenericAdaptiveInterface.Source) : (Brush) new ImageBrush(DiagramManagerImages.PrPortPrototypeGenericAdaptiveInterface.Source);
        }
      }
      // Null sends the caller to its generic port image for the port kind, the same outcome as a
      // reference that failed with a resolve loop.
      return (Brush) null;
    }
  }
}
