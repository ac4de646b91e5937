/*
 * Exposes the diagram preferences as one named tab and maps each preference name to a property of
 * Settings.Default. The names are built once from resource captions passed through
 * PreferenceHelper.ConvertToPreferenceName. GetPreference and SetPreference compare an incoming
 * name against these fields with case-sensitive ordinal Equals in a chain of ifs, and the first
 * match decides. SetPreference casts the value to the setting's type and runs color strings
 * through ValidateColorString. It then saves the settings after every accepted write. The reset
 * entry can be set but not read, and the tab offers no methods or collections.
 */
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.Components.PreferenceManager.Exceptions;
using torneTec.SystemDesk.Core;
using System;
using System.Globalization;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
  internal class PreferencesTab : IPreferenceTab
  {
    /// <summary>
    /// Each static name is computed once, when the class is first used. Callers must pass these
    /// exact strings, as returned by Preferences, because matching is case-sensitive and exact.
    /// </summary>
    internal static readonly string PreferenceCheckConnectionCompatibility =
            PreferenceHelper.ConvertToPreferenceName(Resource.CheckConnectionCompatibilityCaption);

    internal static readonly string PreferenceShowConnectedPortPrototypes =
            PreferenceHelper.ConvertToPreferenceName(Resource.ShowConnectedPortPrototypesCaption);

    internal static readonly string PreferenceShowSymbolForIncompatibleConnections =
            PreferenceHelper.ConvertToPreferenceName(Resource.ShowIncompatibleConnectionSymbolCaption);

    internal static readonly string PreferenceShowIcons =
            PreferenceHelper.ConvertToPreferenceName(Resource.ShowIconsCaption);

    internal static readonly string PreferenceShowWatermarks =
            PreferenceHelper.ConvertToPreferenceName(Resource.ShowWatermarkCaption);

    /// <summary>
    /// The element caption and the property caption are joined before conversion. This way the
    /// component, port prototype and port interface font colors get distinct names, although they
    /// share FontColorCaption.
    /// </summary>
    internal static readonly string PreferenceComponentFontColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.FontColorCaption);

    internal static readonly string PreferenceComponentBorderColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.BorderColorCaption);

    internal static readonly string PreferenceComponentFontFamily =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.FontFamilyCaption);

    internal static readonly string PreferenceComponentBorderThickness =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.BorderThicknessCaption);

    internal static readonly string PreferenceComponentFontSize =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.FontSizeCaption);

    internal static readonly string PreferenceComponentShowName =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.ShowNameCaption);

    internal static readonly string PreferenceComponentShowType =
        PreferenceHelper.ConvertToPreferenceName(Resource.ComponentCaption + Resource.ShowCategoryCaption);

    internal static readonly string PreferenceConnectionBackgroundColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.ConnectionCaption + Resource.BackgroundColorCaption);

    internal static readonly string PreferenceConnectionThickness =
        PreferenceHelper.ConvertToPreferenceName(Resource.ConnectionCaption + Resource.ThicknessCaption);

    internal static readonly string PreferencePortPrototypeFontColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortPrototypeCaption + Resource.FontColorCaption);

    internal static readonly string PreferencePortPrototypeFontFamily =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortPrototypeCaption + Resource.FontFamilyCaption);

    internal static readonly string PreferencePortPrototypeFontSize =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortPrototypeCaption + Resource.FontSizeCaption);

    internal static readonly string PreferencePortPrototypeShowName =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortPrototypeCaption + Resource.ShowNameCaption);

    internal static readonly string PreferencePortInterfaceFontColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortInterfaceCaption + Resource.FontColorCaption);

    internal static readonly string PreferencePortInterfaceBorderColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortInterfaceCaption + Resource.BorderColorCaption);

    internal static readonly string PreferencePortInterfaceFontFamily =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortInterfaceCaption + Resource.FontFamilyCaption);

    internal static readonly string PreferencePortInterfaceFontSize =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortInterfaceCaption + Resource.FontSizeCaption);

    internal static readonly string PreferencePortInterfaceBorderThickness =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortInterfaceCaption +
                                                 Resource.BorderThicknessCaption);

    internal static readonly string PreferencePortInterfaceBackgroundColor =
        PreferenceHelper.ConvertToPreferenceName(Resource.PortInterfaceCaption + Resource.BackgroundColorCaption);

    /// <summary>
    /// Listed in Preferences and handled only by SetPreference; GetPreference throws
    /// PropertyNotFoundException for it.
    /// </summary>
    internal static readonly string PreferenceResetToDefault =
        PreferenceHelper.ConvertToPreferenceName(Resource.ResetToDefaultCaption);


    #region IPreferenceTab Members

    /// <summary>
    /// Recomputed on each get from the diagrams caption, through the same conversion used for the
    /// preference names.
    /// </summary>
    public string Name
    {
      get { return PreferenceHelper.ConvertToPreferenceName(Resource.DiagramsCaption); }
    }

    /// <summary>
    /// Builds a new array on each call, so a caller that changes it does not affect the tab. It
    /// holds 25 names: 24 readable settings followed by the reset entry.
    /// </summary>
    public string[] Preferences
    {
      get
      {
        return new[]
        {
          PreferenceCheckConnectionCompatibility,
          PreferenceShowConnectedPortPrototypes,
          PreferenceShowSymbolForIncompatibleConnections,
          PreferenceShowIcons,
          PreferenceShowWatermarks,
          PreferenceComponentFontColor,
          PreferenceComponentBorderColor,
          PreferenceComponentFontFamily,
          PreferenceComponentBorderThickness,
          PreferenceComponentFontSize,
          PreferenceComponentShowName,
          PreferenceComponentShowType,
          PreferenceConnectionBackgroundColor,
          PreferenceConnectionThickness,
          PreferencePortPrototypeFontColor,
          PreferencePortPrototypeFontFamily,
          PreferencePortPrototypeFontSize,
          PreferencePortPrototypeShowName,
          PreferencePortInterfaceFontColor,
          PreferencePortInterfaceBorderColor,
          PreferencePortInterfaceFontFamily,
          PreferencePortInterfaceFontSize,
          PreferencePortInterfaceBorderThickness,
          PreferencePortInterfaceBackgroundColor,
          PreferenceResetToDefault
        };
      }
    }

    /// <summary>
    /// The tab exposes no callable methods, so every name fails and the parameters are ignored.
    /// </summary>
    public void CallMethod(string name, object[] parameters)
    {
      throw new MethodNotFoundException(name);
    }

    /// <summary>
    /// The tab has no collections, so every name throws.
    /// </summary>
    public IPreferenceCollection GetCollection(string name)
    {
      throw new CollectionNotFoundException(name);
    }

    /// <summary>
    /// Returns the current value from Settings.Default, boxed as object. A null name throws
    /// NullReferenceException from name.Equals before any lookup.
    /// </summary>
    public object GetPreference(string name)
    {
      Settings settings = Settings.Default;

      // This name reads ShowIncompatibleConnections, and SetPreference writes the same property,
      // so the two stay consistent.
      if (name.Equals(PreferenceCheckConnectionCompatibility))
      {
        return settings.ShowIncompatibleConnections;
      }

      if (name.Equals(PreferenceShowConnectedPortPrototypes))
      {
        return settings.ShowConnectedPortPrototypes;
      }

      if (name.Equals(PreferenceShowSymbolForIncompatibleConnections))
      {
        return settings.ShowIncompatibleConnectionSymbol;
      }

      if (name.Equals(PreferenceShowIcons))
      {
        return settings.ShowComponentIcons;
      }

      if (name.Equals(PreferenceShowWatermarks))
      {
        return settings.ShowWatermarks;
      }

      if (name.Equals(PreferenceComponentFontColor))
      {
        return settings.AppearanceSwComponentFontColor;
      }

      if (name.Equals(PreferenceComponentBorderColor))
      {
        return settings.AppearanceSwComponentBorderColor;
      }

      if (name.Equals(PreferenceComponentFontFamily))
      {
        return settings.AppearanceSwComponentFontFamily;
      }

      if (name.Equals(PreferenceComponentBorderThickness))
      {
        return settings.AppearanceSwComponentBorderThickness;
      }

      if (name.Equals(PreferenceComponentFontSize))
      {
        return settings.AppearanceSwComponentFontSize;
      }

      if (name.Equals(PreferenceComponentShowName))
      {
        return settings.AppearanceSwComponentShowName;
      }

      // The show-type name reads the category setting, matching the ShowCategoryCaption it was
      // built from.
      if (name.Equals(PreferenceComponentShowType))
      {
        return settings.AppearanceSwComponentShowCategory;
      }

      if (name.Equals(PreferenceConnectionBackgroundColor))
      {
        return settings.AppearanceSwConnectorBackgroundColor;
      }

      if (name.Equals(PreferenceConnectionThickness))
      {
        return settings.AppearanceSwConnectorThickness;
      }

      if (name.Equals(PreferencePortPrototypeFontColor))
      {
        return settings.AppearancePortPrototypeFontColor;
      }

      if (name.Equals(PreferencePortPrototypeFontFamily))
      {
        return settings.AppearancePortPrototypeFontFamily;
      }

      if (name.Equals(PreferencePortPrototypeFontSize))
      {
        return settings.AppearancePortPrototypeFontSize;
      }

      if (name.Equals(PreferencePortPrototypeShowName))
      {
        return settings.AppearancePortPrototypeShowName;
      }

      if (name.Equals(PreferencePortInterfaceFontColor))
      {
        return settings.AppearancePortInterfaceFontColor;
      }

      if (name.Equals(PreferencePortInterfaceBorderColor))
      {
        return settings.AppearancePortInterfaceBorderColor;
      }

      if (name.Equals(PreferencePortInterfaceFontFamily))
      {
        return settings.AppearancePortInterfaceFontFamily;
      }

      if (name.Equals(PreferencePortInterfaceFontSize))
      {
        return settings.AppearancePortInterfaceFontSize;
      }

      if (name.Equals(PreferencePortInterfaceBorderThickness))
      {
        return settings.AppearancePortInterfaceBorderThickness;
      }

      if (name.Equals(PreferencePortInterfaceBackgroundColor))
      {
        return settings.AppearancePortInterfaceBackgroundColor;
      }

      // Reached for unknown names and for PreferenceResetToDefault.
      throw new PropertyNotFoundException(name);
    }

    /// <summary>
    /// Each branch unboxes or casts the value to the setting's exact type. A wrong type, such as a
    /// boxed long for an int setting, throws InvalidCastException before the assignment, and a null
    /// value for a bool or int setting throws NullReferenceException. In both cases the setting is
    /// left unchanged and nothing is saved.
    /// </summary>
    public void SetPreference(string name, object value)
    {
      Settings settings = Settings.Default;

      // The branches are mutually exclusive, so exactly one setting changes per call, or none if
      // the call throws.
      if (name.Equals(PreferenceCheckConnectionCompatibility))
      {
        settings.ShowIncompatibleConnections = (bool)value;
      }
      else if (name.Equals(PreferenceShowConnectedPortPrototypes))
      {
        settings.ShowConnectedPortPrototypes = (bool)value;
      }
      else if (name.Equals(PreferenceShowSymbolForIncompatibleConnections))
      {
        settings.ShowIncompatibleConnectionSymbol = (bool)value;
      }
      else if (name.Equals(PreferenceShowIcons))
      {
        settings.ShowComponentIcons = (bool)value;
      }
      else if (name.Equals(PreferenceShowWatermarks))
      {
        settings.ShowWatermarks = (bool)value;
      }
      else if (name.Equals(PreferenceComponentFontColor))
      {
        // Validation runs before the assignment. A malformed color such as "#FFF" throws
        // PreferenceValueCannotBeSetException, keeps the old value and skips the save. A null
        // color also ends up there, because the string cast lets null through.
        settings.AppearanceSwComponentFontColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferenceComponentBorderColor))
      {
        settings.AppearanceSwComponentBorderColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferenceComponentFontFamily))
      {
        // Font family strings are not checked, so null, an empty string or any other text is
        // stored as given.
        settings.AppearanceSwComponentFontFamily = (string)value;
      }
      else if (name.Equals(PreferenceComponentBorderThickness))
      {
        // No range check is made: zero or a negative thickness is stored as given.
        settings.AppearanceSwComponentBorderThickness = (int)value;
      }
      else if (name.Equals(PreferenceComponentFontSize))
      {
        settings.AppearanceSwComponentFontSize = (int)value;
      }
      else if (name.Equals(PreferenceComponentShowName))
      {
        settings.AppearanceSwComponentShowName = (bool)value;
      }
      else if (name.Equals(PreferenceComponentShowType))
      {
        settings.AppearanceSwComponentShowCategory = (bool)value;
      }
      else if (name.Equals(PreferenceConnectionBackgroundColor))
      {
        settings.AppearanceSwConnectorBackgroundColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferenceConnectionThickness))
      {
        settings.AppearanceSwConnectorThickness = (int)value;
      }
      else if (name.Equals(PreferencePortPrototypeFontColor))
      {
        settings.AppearancePortPrototypeFontColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferencePortPrototypeFontFamily))
      {
        settings.AppearancePortPrototypeFontFamily = (string)value;
      }
      else if (name.Equals(PreferencePortPrototypeFontSize))
      {
        settings.AppearancePortPrototypeFontSize = (int)value;
      }
      else if (name.Equals(PreferencePortPrototypeShowName))
      {
        settings.AppearancePortPrototypeShowName = (bool)value;
      }
      else if (name.Equals(PreferencePortInterfaceFontColor))
      {
        settings.AppearancePortInterfaceFontColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferencePortInterfaceBorderColor))
      {
        settings.AppearancePortInterfaceBorderColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferencePortInterfaceFontFamily))
      {
        settings.AppearancePortInterfaceFontFamily = (string)value;
      }
      else if (name.Equals(PreferencePortInterfaceFontSize))
      {
        settings.AppearancePortInterfaceFontSize = (int)value;
      }
      else if (name.Equals(PreferencePortInterfaceBorderThickness))
      {
        settings.AppearancePortInterfaceBorderThickness = (int)value;
      }
      else if (name.Equals(PreferencePortInterfaceBackgroundColor))
      {
        settings.AppearancePortInterfaceBackgroundColor = ValidateColorString((string)value);
      }
      else if (name.Equals(PreferenceResetToDefault))
      {
        // The value argument is ignored for reset; only the name triggers it. The reset is then
        // saved like any other change.
        settings.Reset();
      }
      else
      {
        // Unknown names throw here, before the save, so the settings are not persisted.
        throw new PropertyNotFoundException(name);
      }

      // Runs once per accepted change, including reset. Any result of TrySave is not used here.
      SettingsManager.TrySave(settings);
    }

    #endregion


    /// <summary>
    /// Accepts only "#" followed by exactly eight hex digits, in either case, and returns the same
    /// string unchanged, without normalizing case. For example, "#FF00a0C0" passes, while "#FF00A0"
    /// fails the length check and "#GG000000" fails at the first G. Every failure throws the same
    /// exception with the same message.
    /// </summary>
    private static string ValidateColorString(string color)
    {
      // Checked first because StartsWith on a null string would throw NullReferenceException
      // instead of the preference exception.
      if (color == null)
      {
        throw new PreferenceValueCannotBeSetException(Resource.WrongColorFormatMessage);
      }

      if (!color.StartsWith("#"))
      {
        throw new PreferenceValueCannotBeSetException(Resource.WrongColorFormatMessage);
      }

      // Nine characters are the "#" plus eight digits. Shorter forms such as "#RRGGBB"-style
      // six-digit strings are rejected.
      if (color.Length != 9)
      {
        throw new PreferenceValueCannotBeSetException(Resource.WrongColorFormatMessage);
      }

      // The loop starts at 1 to skip the leading "#" that was already checked.
      for (int i = 1; i < color.Length; i++)
      {
        // Each character is parsed on its own with the invariant culture, so only 0-9, a-f and A-F
        // succeed. A single whitespace character has no digit and fails. The parsed number itself
        // is discarded.
        if (!int.TryParse(color[i].ToString(), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out _))
        {
          throw new PreferenceValueCannotBeSetException(Resource.WrongColorFormatMessage);
        }
      }

      return color;
    }
  }
}
