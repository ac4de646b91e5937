namespace torneTec.SystemDesk.Components.DiagramManager.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class PropertyInspectorCategories
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal PropertyInspectorCategories()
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
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.DiagramManager.Properties.PropertyInspectorCategories", typeof(PropertyInspectorCategories).Assembly);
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

		internal static string Advanced
		{
			get
			{
				return ResourceManager.GetString("Advanced", resourceCulture);
			}
		}

		internal static string Bounds
		{
			get
			{
				return ResourceManager.GetString("Bounds", resourceCulture);
			}
		}

		internal static string Content
		{
			get
			{
				return ResourceManager.GetString("Content", resourceCulture);
			}
		}

		internal static string Debug
		{
			get
			{
				return ResourceManager.GetString("Debug", resourceCulture);
			}
		}

		internal static string ElementTypeNotAvailableErrorProviderString
		{
			get
			{
				return ResourceManager.GetString("ElementTypeNotAvailableErrorProviderString", resourceCulture);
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

		internal static string General
		{
			get
			{
				return ResourceManager.GetString("General", resourceCulture);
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

		internal static string Misc
		{
			get
			{
				return ResourceManager.GetString("Misc", resourceCulture);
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
	}
}
