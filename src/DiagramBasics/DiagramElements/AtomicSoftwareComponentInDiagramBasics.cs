/*
 * Base node for atomic software components, adding two status icons to the node's figure.
 * InitAfterImport creates both icons, but only when the element is an atomic component. It sets
 * their visibility from IsInternalBehaviourDefined and IsImplementationDefined, places them along
 * the figure's top right edge and adds them as children. PropertyChangedEventHandler and
 * LayoutIcons keep their visibility and position current, and the category caption comes from the
 * entity's ElementType.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.Properties;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
	internal abstract class AtomicSoftwareComponentInDiagramBasics : DiagramBaseNode
	{
		/// <summary>
		/// Both icons stay null unless InitAfterImport ran for an atomic component; code that
		/// touches them without a null check expects that to have happened.
		/// </summary>
		private InternalBehaviorIcon internalBehaviorIcon;
		private ImplementationIcon implementationIcon;

		protected AtomicSoftwareComponentInDiagramBasics(ISwComponentType component, DiagramBaseDocument baseDocument, PointF position)
			: base(component, baseDocument, position)
		{ }

		protected AtomicSoftwareComponentInDiagramBasics()
		{ }

		public bool IsInternalBehaviourDefined
		{
			get
			{
				IAtomicSwComponentType swComponent = ComponentElement as IAtomicSwComponentType;
				// False when the component is not atomic or has no internal behaviors.
				return swComponent != null && swComponent.InternalBehaviors.Count > 0;
			}
		}

		public bool IsImplementationDefined
		{
			get
			{
				IAtomicSwComponentType swComponent = ComponentElement as IAtomicSwComponentType;
				if (swComponent != null)
				{
					// True as soon as any behavior has at least one implementation; for example,
					// behaviors with 0 and 1 implementations give true, and no behaviors give
					// false.
					foreach (ISwcInternalBehavior behavior in swComponent.InternalBehaviors)
					{
						if (behavior.Implementations.Count > 0)
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public override void InitAfterImport()
		{
			// icons only for AtomicSwComponentType, NOT for CompositionSwComponentType
			var atomicComponent = ComponentElement as IAtomicSwComponentType;
			if (atomicComponent != null)
			{
				// Both icons are created before either position is computed, because
				// GetInternalBehaviorIconPosition reads the widths of both.
				internalBehaviorIcon = InternalBehaviorIcon.CreateNew();
				internalBehaviorIcon.Visible = IsInternalBehaviourDefined;
				internalBehaviorIcon.Image = DomainIcons.SwcInternalBehaviour;

				this.implementationIcon = ImplementationIcon.CreateNew();
				this.implementationIcon.Visible = IsImplementationDefined;
				this.implementationIcon.Image = DomainIcons.Implementation;

				internalBehaviorIcon.Position = GetInternalBehaviorIconPosition();
				this.implementationIcon.Position = GetImplementationIconPosition();
				Add(internalBehaviorIcon);
				Add(implementationIcon);
			}

			// The base initialization runs only after the icons are in place.
			base.InitAfterImport();
		}

		protected void RefreshInternalBehaviorIcon()
		{
			// Requires the icon created in InitAfterImport.
			internalBehaviorIcon.Visible = IsInternalBehaviourDefined;
		}

		protected void SetImplementationIcon(bool value)
		{
			implementationIcon.Visible = value;
		}

		public override void RemoveReferenceIcons()
		{
			if (this.internalBehaviorIcon != null)
				this.internalBehaviorIcon.Remove();

			if (this.implementationIcon != null)
				this.implementationIcon.Remove();

			base.RemoveReferenceIcons();
		}

		protected override string GetCategoryText()
		{
			return GetAtomicSoftwareComponentKindString();
		}

		/// <summary>
		/// Sealed, so subclasses cannot override it and change how the node is initialized.
		/// </summary>
		protected override sealed void Init()
		{
			base.Init();
			using (new InitializeHelper(this))
			{
			}
		}

		protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
		{
			using (UserTransactionManager.CreateTransaction(UserTransactionType.NoCommand))
			{
				switch (e.PropertyName)
				{
					// The kind caption is recomputed from ElementType rather than read from the
					// event.
					case "BasicSoftwareComponentKind":
						Category.Text = GetAtomicSoftwareComponentKindString();
						break;
					case "IsInternalBehaviourDefined":
						// These two cases use the icons created in InitAfterImport, so they assume
						// an atomic component.
						internalBehaviorIcon.Visible = IsInternalBehaviourDefined;
						break;
					case "IsImplementationDefined":
						implementationIcon.Visible = IsImplementationDefined;
						break;
					default:
						base.PropertyChangedEventHandler(sender, e);
						break;
				}
			}
		}

		private PointF GetInternalBehaviorIconPosition()
		{
			// The implementation icon sits at the right edge and this one to its left with a
			// 2-unit gap; with Right 200 and both widths 16, the implementation icon is at x 181
			// and this icon at 181 - 18 = 163.
			float top = Figure.Top + 3f;
			float right = Figure.Right - (3f + implementationIcon.Width);
			float left = right - (2f + internalBehaviorIcon.Width);
			return new PointF(left, top);
		}

		private PointF GetImplementationIconPosition()
		{
			float top = Figure.Top + 3f;
			// Placed 3 units in from the figure's right edge and 3 below its top: Right 200 with
			// width 16 gives x 181.
			float right = Figure.Right - (3f + implementationIcon.Width);
			return new PointF(right, top);
		}

		protected override void LayoutIcons()
		{
			base.LayoutIcons();
			// Null checks are needed because non-atomic elements never get icons.
			if (internalBehaviorIcon != null)
				internalBehaviorIcon.Position = GetInternalBehaviorIconPosition();
			if (implementationIcon != null)
				implementationIcon.Position = GetImplementationIconPosition();
		}

		private string GetAtomicSoftwareComponentKindString()
		{
			ISwComponentType entity = ComponentElement;
			if (entity != null)
			{
				// Drops the last four characters of ElementType, so "AbcdType" becomes "Abcd";
				// ElementType must have at least four characters or Substring throws.
				return entity.ElementType.Substring(0, entity.ElementType.Length - 4);
			}
			// Used when the component reference is not resolved.
			return CompositionDiagramResources.UnresolvedReferenceComponentKind;
		}
	}
}
