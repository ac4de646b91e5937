namespace torneTec.SystemDesk.Components.DiagramManager.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class PropertyInspectorDescriptions
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal PropertyInspectorDescriptions()
		{
		}
		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.DiagramManager.Properties.PropertyInspectorDescriptions", typeof(PropertyInspectorDescriptions).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static System.Drawing.Bitmap _031228_16
		{
			get
			{
				object obj = ResourceManager.GetObject("_031228_16", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap ActiveReference
		{
			get
			{
				object obj = ResourceManager.GetObject("ActiveReference", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap FaultyReference
		{
			get
			{
				object obj = ResourceManager.GetObject("FaultyReference", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap IsExternalDefinedBitmap
		{
			get
			{
				object obj = ResourceManager.GetObject("IsExternalDefinedBitmap", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap IsServiceBitmap
		{
			get
			{
				object obj = ResourceManager.GetObject("IsServiceBitmap", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap Lock
		{
			get
			{
				object obj = ResourceManager.GetObject("Lock", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap PassiveReference
		{
			get
			{
				object obj = ResourceManager.GetObject("PassiveReference", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		internal static string PropertyInspectorFillColor
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorFillColor", resourceCulture);
			}
		}

		internal static string PropertyInspectorFillColorDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorFillColorDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorLabelAlignment
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorLabelAlignment", resourceCulture);
			}
		}

		internal static string PropertyInspectorLabelAlignmentDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorLabelAlignmentDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorLineColor
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorLineColor", resourceCulture);
			}
		}

		internal static string PropertyInspectorLineColorDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorLineColorDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorName
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorName", resourceCulture);
			}
		}

		internal static string PropertyInspectorNameDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorNameDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorPosition
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorPosition", resourceCulture);
			}
		}

		internal static string PropertyInspectorPositionDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorPositionDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorShowCategory
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorShowCategory", resourceCulture);
			}
		}

		internal static string PropertyInspectorShowCategoryDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorShowCategoryDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorShowLabel
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorShowLabel", resourceCulture);
			}
		}

		internal static string PropertyInspectorShowLabelDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorShowLabelDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorSize
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorSize", resourceCulture);
			}
		}

		internal static string PropertyInspectorSizeDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorSizeDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorText
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorText", resourceCulture);
			}
		}

		internal static string PropertyInspectorTextColor
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorTextColor", resourceCulture);
			}
		}

		internal static string PropertyInspectorTextColorDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorTextColorDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorTextDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorTextDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectorTextFont
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorTextFont", resourceCulture);
			}
		}

		internal static string PropertyInspectorTextFontDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectorTextFontDescription", resourceCulture);
			}
		}

		internal static string PropertyInspectoryBorderStyle
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectoryBorderStyle", resourceCulture);
			}
		}

		internal static string PropertyInspectoryBorderStyleDescription
		{
			get
			{
				return ResourceManager.GetString("PropertyInspectoryBorderStyleDescription", resourceCulture);
			}
		}
	}
}
