/*
 * Localizes the labels the property inspector shows for diagram elements. Properties are tagged
 * with a General or Bounds category attribute. The converter picks those properties and wraps each
 * in a descriptor that looks up its displayed name, category and description in the resource
 * classes, falling back to the raw values. Reading, writing, resetting and serializing values go
 * straight to the wrapped descriptor.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	internal sealed class PropertyInspectorCategoryAttribute : CategoryAttribute
	{
		internal const string GeneralCategoryName = "General";
		internal const string BoundsCategoryName = "Bounds";

		internal PropertyInspectorCategoryAttribute(string category)
			: base(category)
		{
		}
	}

	internal sealed class PropertyInspectorObjectConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Filled on the first GetProperties call from that call's value, then returned for every
		/// later call on this converter instance, whatever value or attributes are passed.
		/// </summary>
		private PropertyDescriptorCollection globalizedProps = null;

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			ResourceManager categoryRM = new ResourceManager(typeof(PropertyInspectorCategories));
			ResourceManager descriptionRM = new ResourceManager(typeof(PropertyInspectorDescriptions));

			if (this.globalizedProps == null)
			{
				this.globalizedProps = new PropertyDescriptorCollection(null);

				// Passing an attribute as a filter keeps only the properties whose category
				// attribute matches that category name.
				PropertyDescriptorCollection generalProperties = TypeDescriptor.GetProperties(value, new Attribute[] { new PropertyInspectorCategoryAttribute(PropertyInspectorCategoryAttribute.GeneralCategoryName) });
				PropertyDescriptorCollection boundsProperties = TypeDescriptor.GetProperties(value, new Attribute[] { new PropertyInspectorCategoryAttribute(PropertyInspectorCategoryAttribute.BoundsCategoryName) });

				// General descriptors are added before Bounds descriptors, which fixes their order
				// in the returned collection.
				foreach (PropertyDescriptor pd in generalProperties)
				{
					// Passing false means IsReadOnly simply follows the wrapped descriptor.
					this.globalizedProps.Add(new PropertyInspectorPropertyDescriptor(pd, categoryRM, descriptionRM, false));
				}

				foreach (PropertyDescriptor pd in boundsProperties)
				{
					this.globalizedProps.Add(new PropertyInspectorPropertyDescriptor(pd, categoryRM, descriptionRM, false));
				}
			}
			return this.globalizedProps;
		}
	}

	internal sealed class PropertyInspectorPropertyDescriptor : PropertyDescriptor
	{
		private const string propertyPrefix = "";
		/// <summary>
		/// Appended to the property name to form the description key, e.g. PropertyInspectorText
		/// gives PropertyInspectorTextDescription.
		/// </summary>
		private const string descriptionPostfix = "Description";
		private readonly string category;
		private readonly string name;
		private readonly string description;
		private readonly bool isReadOnly;
		private readonly PropertyDescriptor basePropertyDescriptor;

		private static string GetGlobalizedPropertyName(string propertyName, ResourceManager descriptionResources)
		{
			// A trailing "Gui" is cut before lookup, so PropertyInspectorTextGui and
			// PropertyInspectorText share one resource entry.
			if (propertyName.EndsWith("Gui"))
			{
				propertyName = propertyName.Substring(0, propertyName.Length - 3);
			}
			return descriptionResources.GetString(propertyName);
		}

		private static string GetGlobalizedDescription(string propertyName, ResourceManager entityFoundationRm)
		{
			if (propertyName.EndsWith("Gui"))
			{
				propertyName = propertyName.Substring(0, propertyName.Length - 3);
			}
			return entityFoundationRm.GetString(propertyName + descriptionPostfix);
		}

		internal PropertyInspectorPropertyDescriptor(PropertyDescriptor basePropertyDescriptor, ResourceManager categoryResources, ResourceManager descriptionResources, bool isReadOnly)
			: base(basePropertyDescriptor)
		{
			this.basePropertyDescriptor = basePropertyDescriptor;
			// The raw category string, e.g. General, is used as the key into the category
			// resources.
			this.category = categoryResources.GetString(basePropertyDescriptor.Category);
			this.name = GetGlobalizedPropertyName(basePropertyDescriptor.Name, descriptionResources);
			// Name and description both come from the description resources, under the keys X and
			// XDescription.
			this.description = GetGlobalizedDescription(basePropertyDescriptor.Name, descriptionResources);
			this.isReadOnly = isReadOnly;

			// GetString returns null for a missing key, so each label falls back to the raw
			// category, the raw name (including any Gui suffix) or a fixed English text.
			if (this.category == null)
			{
				this.category = basePropertyDescriptor.Category;
			}
			if (this.name == null)
			{
				this.name = basePropertyDescriptor.Name;
			}
			if (this.description == null)
			{
				this.description = "No description available";
			}
		}

		/// <summary>
		/// Value access, reset and serialization are delegated unchanged, so this class alters only
		/// how the property is labelled.
		/// </summary>
		public override bool CanResetValue(object component)
		{
			return this.basePropertyDescriptor.CanResetValue(component);
		}

		public override Type ComponentType
		{
			get
			{
				return this.basePropertyDescriptor.ComponentType;
			}
		}

		public override object GetValue(object component)
		{
			return basePropertyDescriptor.GetValue(component);
		}

		public override bool IsReadOnly
		{
			get
			{
				// The local flag can force read-only but cannot make a read-only base property
				// writable.
				if (this.isReadOnly)
				{
					return true;
				}
				else
				{
					return this.basePropertyDescriptor.IsReadOnly;
				}
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this.basePropertyDescriptor.PropertyType;
			}
		}

		public override void ResetValue(object component)
		{
			this.basePropertyDescriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			this.basePropertyDescriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return this.basePropertyDescriptor.ShouldSerializeValue(component);
		}

		/// <summary>
		/// Returns the localized text, the same as DisplayName, so Name can differ from the
		/// underlying property name.
		/// </summary>
		public override string Name
		{
			get
			{
				return this.name;
			}
		}

		public override string DisplayName
		{
			get
			{
				return this.name;
			}
		}

		public override string Category
		{
			get
			{
				return this.category;
			}
		}

		public override string Description
		{
			get
			{
				return this.description;
			}
		}
	}
}
