/*
 * Fills a DevExpress navigation bar with toolbox entries and turns a drag on an entry into a
 * drag-and-drop that carries its ToolboxItemType. CreateToolBoxItems is the entry point and needs
 * the navigationBar built by InitializeComponent, so it is called after the constructor. It adds
 * the five group fields, fills four of them with fixed entries, and then copies those entries into
 * the All group. The two preview mouse handlers share startPoint: button down stores it, and mouse
 * move measures from it to decide when a drag starts. F1 on the bar opens context help, and
 * SetFocus moves keyboard focus into the active group.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.NavBar;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Entities.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.Toolbox
{
	/// <summary>
	/// Interaktionslogik für Toolbox.xaml
	/// </summary>
	public partial class Toolbox
	{
		/// <summary>
		/// The group fields are built when the object is constructed, before any XAML is loaded.
		/// AddGroups attaches them to the bar, and the Create methods fill their Items collections.
		/// </summary>
		NavBarGroup components = new NavBarGroup()
		{ 
			Name = "Components", 
			Header = DiagramManagerResources.Components 
		};
		NavBarGroup portAndInterfaces = new NavBarGroup()
		{ 
			Name = "PortAndInterfaces",
			Header = DiagramManagerResources.PortAndInterfaces
		};
		NavBarGroup interfaceElements = new NavBarGroup()
		{
			Name = "InterfaceElements",
			Header = DiagramManagerResources.InterfaceElements
		};
		NavBarGroup auxiliary = new NavBarGroup()
		{
			Name = "Auxiliary",
			Header = DiagramManagerResources.Auxiliary
		};
		/// <summary>
		/// All holds copies of every entry from the other four groups. CreateAllItems fills it, and
		/// it is also the one group that method skips.
		/// </summary>
		NavBarGroup all = new NavBarGroup()
		{
			Name = "All",
			Header = DiagramManagerResources.All
		};
		/// <summary>
		/// Position of the last left button press, relative to the root of the window
		/// (GetPosition(null)). Until the first press it is (0,0).
		/// </summary>
		private Point startPoint;

		public Toolbox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The order matters. The groups must be on navigationBar before CreateAllItems walks
		/// navigationBar.Groups, and CreateAllItems must run last because it copies only the items
		/// that exist at that moment. Entries added to a group later are not mirrored into All.
		/// </summary>
		public void CreateToolBoxItems()
		{
			AddGroups();
			
			CreateComponentItems();

			CreatePortsAndInterfaceItems();

			CreateInterFaceElementItems();

			CreateAuxiliaryItems();

			CreateAllItems();
		}

		private void CreateAllItems()
		{
			// Walks the groups in the order AddGroups added them, so All lists components first,
			// then ports and interfaces, interface elements and auxiliary items.
			foreach (NavBarGroup group in navigationBar.Groups)
			{
				// All is skipped: copying it would add to the collection being enumerated, and it
				// would duplicate its own entries.
				if (group != all)
				{
					// The foreach casts each item to NavBarToolboxItem, so an item of any other
					// type in a group would throw an InvalidCastException here.
					foreach (NavBarToolboxItem item in group.Items)
					{
						// A new item is built for each entry instead of reusing the original, and
						// only ItemType, Content and ImageSource are carried over. The drag
						// handler reads ItemType, so a copy in All starts the same drop as its
						// original.
						all.Items.Add(new NavBarToolboxItem
						              	{
						              		ItemType = item.ItemType,
						              		Content = item.Content,
						              		ImageSource = item.ImageSource
						              	});
					}
				}
			}
			
		}

		/// <summary>
		/// Unlike the other groups, these four entries take their icons from resource bitmaps,
		/// which FromDrawingImage must convert to a WPF image source.
		/// </summary>
		private void CreateAuxiliaryItems()
		{
			NavBarToolboxItem textElementItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.Text,
					Content = DiagramManagerResources.Text,
					ImageSource = FromDrawingImage(DiagramManagerResources._031202_16)
				};
			auxiliary.Items.Add(textElementItem);

			NavBarToolboxItem textNoticeItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.TextNote,
					Content = DiagramManagerResources.TextNote,
					ImageSource = FromDrawingImage(DiagramManagerResources._031203_16)
				};
			auxiliary.Items.Add(textNoticeItem);

			var diagramNoticeItem =
				new NavBarToolboxItem(){
					ItemType = ToolboxItemType.DiagramNote,
					Content = DiagramManagerResources.DiagramNote,
					ImageSource = FromDrawingImage(DiagramManagerResources._031201_16)
				};
			auxiliary.Items.Add(diagramNoticeItem);

			var boundaryItem = new NavBarToolboxItem(){ 
							ItemType = ToolboxItemType.Boundary,
							Content = DiagramManagerResources.Boundary,
							ImageSource = FromDrawingImage(DiagramManagerResources._031200_16) 
						   };
			auxiliary.Items.Add(boundaryItem);
			
		}

		/// <summary>
		/// Data element and NvData both use the VariableDataPrototype image. The Trigger and NvData
		/// captions come from ComponentDiagramResources, not DiagramManagerResources.
		/// </summary>
		private void CreateInterFaceElementItems()
		{
			NavBarToolboxItem item =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.DataElement,
					Content = DiagramManagerResources.DataElement,
					ImageSource = DomainImages.VariableDataPrototype.Source
				};

			interfaceElements.Items.Add(item);

			var clientServerOperationItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.Operation,
					Content = DiagramManagerResources.Operation,
					ImageSource = DomainImages.ClientServerOperation.Source
				};
			interfaceElements.Items.Add(clientServerOperationItem);

			var modeDeclarationGroupItem =
				new NavBarToolboxItem
					{
						ItemType = ToolboxItemType.ModeDeclarationGroup,
						Content = DiagramManagerResources.ModeDeclarationGroup,
						ImageSource = DomainImages.ModeDeclarationGroupPrototype.Source
					};
			interfaceElements.Items.Add(modeDeclarationGroupItem);

			var calibrationElementItem =
				new NavBarToolboxItem
					{
						ItemType = ToolboxItemType.CalibrationElement,
						Content = DiagramManagerResources.CalibrationElement,
						ImageSource = DomainImages.ParameterDataPrototype.Source
					};
			interfaceElements.Items.Add(calibrationElementItem);

			var triggerItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.Trigger,
					Content = Properties.ComponentDiagramResources.AddTriggerCaption,
					ImageSource = DomainImages.GenericArElement.Source
				};
			interfaceElements.Items.Add(triggerItem);

			var nvDataItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.NvData,
					Content = Properties.ComponentDiagramResources.AddNvDataCaption,
					ImageSource = DomainImages.VariableDataPrototype.Source
				};
			interfaceElements.Items.Add(nvDataItem);
		}

		/// <summary>
		/// Port entries come first, then one entry per interface kind. The trigger and NvData
		/// interface captions come from CompositionDiagramResources.
		/// </summary>
		private void CreatePortsAndInterfaceItems()
		{
			NavBarToolboxItem pPortItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.PPort,
					Content = DiagramManagerResources.PPort,
					ImageSource = DomainImages.PPortPrototype.Source
				};
			portAndInterfaces.Items.Add(pPortItem);

			NavBarToolboxItem rPortItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.RPort,
					Content = DiagramManagerResources.RPort,
					ImageSource = DomainImages.RPortPrototype.Source
				};

			portAndInterfaces.Items.Add(rPortItem);

            var senderReceiverInterfaceItem =
                new NavBarToolboxItem
                {
                    ItemType = ToolboxItemType.SenderReceiverInterface,
                    Content = DiagramManagerResources.SenderReceiverInterface,
                    ImageSource = DomainImages.SenderReceiverInterface.Source
                };
            portAndInterfaces.Items.Add(senderReceiverInterfaceItem);

            var clientServerInterfaceItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.ClientServerInterface,
					Content = DiagramManagerResources.ClientServerInterface,
					ImageSource = DomainImages.ClientServerInterface.Source
				};
			portAndInterfaces.Items.Add(clientServerInterfaceItem);

			var modeSwitchSenderReceiverInterfaceItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.ModeSwitchSenderReceiverInterface,
					Content = DiagramManagerResources.ModeSwitchSenderReceiverInterface,
					ImageSource = DomainImages.ModeSwitchInterface.Source
				};
			portAndInterfaces.Items.Add(modeSwitchSenderReceiverInterfaceItem);

            var calibrationSenderReceiverInterfaceItem =
                new NavBarToolboxItem
                {
                    ItemType = ToolboxItemType.CalibrationSenderReceiverInterface,
                    Content = DiagramManagerResources.CalibrationSenderReceiverInterface,
                    ImageSource = DomainImages.ParameterInterface.Source
                };
            portAndInterfaces.Items.Add(calibrationSenderReceiverInterfaceItem);

            var triggerInterfaceElement =
                new NavBarToolboxItem
                {
                    ItemType = ToolboxItemType.TriggerInterface,
                    Content = Properties.CompositionDiagramResources.AddTriggerInterfaceCaption,
                    ImageSource = DomainImages.TriggerInterface.Source
                };
            portAndInterfaces.Items.Add(triggerInterfaceElement);

            var nvDataInterfaceElement =
                new NavBarToolboxItem
                {
                    ItemType = ToolboxItemType.NvDataInterface,
                    Content = Properties.CompositionDiagramResources.AddNvDataInterfaceCaption,
                    ImageSource = DomainImages.NvDataInterface.Source
                };
            portAndInterfaces.Items.Add(nvDataInterfaceElement);
		}

		/// <summary>
		/// The group order here (application, composition, calibration, then the remaining atomic
		/// types) differs from the order of ToolboxItemType. The calibration entry uses the
		/// ParameterSwComponentType caption and image.
		/// </summary>
		private void CreateComponentItems()
		{
			NavBarToolboxItem applicationSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.ApplicationSwComponentType,
					Content = DiagramManagerResources.ApplicationSwComponentTypeCaption,
					ImageSource = DomainImages.ApplicationSwComponentType.Source
				};
			components.Items.Add(applicationSwComponentItem);

			NavBarToolboxItem compositionSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.Composition,
					Content = DiagramManagerResources.CompositionSwComponentTypeCaption,
					ImageSource = DomainImages.CompositionSwComponentType.Source
				};
			components.Items.Add(compositionSwComponentItem);

			NavBarToolboxItem calibrationComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.CalibrationComponent,
					Content = DiagramManagerResources.ParameterSwComponentTypeCaption,
					ImageSource = DomainImages.ParameterSwComponentType.Source
				};
			components.Items.Add(calibrationComponentItem);

			NavBarToolboxItem complexDeviceDriverSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.ComplexDeviceDriverSwComponentType,
					Content = DiagramManagerResources.ComplexDeviceDriverSwComponentTypeCaption,
					ImageSource = DomainImages.ComplexDeviceDriverSwComponentType.Source
				};
			components.Items.Add(complexDeviceDriverSwComponentItem);

			NavBarToolboxItem ecuAbstractionSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.EcuAbstractionSwComponentType,
					Content = DiagramManagerResources.EcuAbstractionSwComponentTypeCaption,
					ImageSource = DomainImages.EcuAbstractionSwComponentType.Source
				};
			components.Items.Add(ecuAbstractionSwComponentItem);

			NavBarToolboxItem sensorActuatorSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.SensorActuatorSwComponentType,
					Content = DiagramManagerResources.SensorActuatorSwComponentTypeCaption,
					ImageSource = DomainImages.SensorActuatorSwComponentType.Source
				};
			components.Items.Add(sensorActuatorSwComponentItem);

			NavBarToolboxItem serviceSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.ServiceSwComponentType,
					Content = DiagramManagerResources.ServiceSwComponentTypeCaption,
					ImageSource = DomainImages.ServiceSwComponentType.Source
				};
			components.Items.Add(serviceSwComponentItem);

			NavBarToolboxItem serviceProxySwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.ServiceProxySwComponentType,
					Content = DiagramManagerResources.ServiceProxySwComponentTypeCaption,
					ImageSource = DomainImages.ServiceProxySwComponentType.Source
				};
			components.Items.Add(serviceProxySwComponentItem);

			NavBarToolboxItem nvBlockSwComponentItem =
				new NavBarToolboxItem
				{
					ItemType = ToolboxItemType.NvBlockSwComponentType,
					Content = DiagramManagerResources.NvBlockSwComponentTypeCaption,
					ImageSource = DomainImages.NvBlockSwComponentType.Source
				};
			components.Items.Add(nvBlockSwComponentItem);
		}

		/// <summary>
		/// Fixes focus issue in toolbox.
		/// </summary>
	    internal void SetFocus()
		{
			// Hack concerning focus issue - focus is removed from ActiveElement and transported to a derived element
            Focusable = true;
			// Focusable is set first because WPF does not move focus to an element that is not
			// focusable.
			Focus();
			
			// If the active group has a selected entry, focus goes to that entry. Otherwise the
			// first entry is selected instead of being focused directly.
			if (navigationBar.ActiveGroup.SelectedItem != null)
			{
				navigationBar.ActiveGroup.SelectedItem.Focusable = true;
				navigationBar.ActiveGroup.SelectedItem.Focus();
			}
			else
				navigationBar.ActiveGroup.SelectedItemIndex = 0;
		}

		#region Helper
		/// <summary>
		/// The order of adding sets the order of the groups on the bar, and CreateAllItems follows
		/// that order.
		/// </summary>
		private void AddGroups()
		{
			navigationBar.Groups.Add(components);
			navigationBar.Groups.Add(portAndInterfaces);
			navigationBar.Groups.Add(interfaceElements);
			navigationBar.Groups.Add(auxiliary);
			navigationBar.Groups.Add(all);
		}

		/// <summary>
		/// Converts a System.Drawing image into a WPF BitmapImage by encoding it as PNG in memory.
		/// </summary>
		private BitmapImage FromDrawingImage(System.Drawing.Image img)
		{
            // A null image falls back to the _031200_16 resource, the same bitmap the Boundary
            // entry uses, so an entry always gets an icon.
            if (img == null)
            {
                img = Properties.DiagramManagerResources._031200_16;
            }
			using (var memory = new MemoryStream())
			{
				img.Save(memory, ImageFormat.Png);
				BitmapImage bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				// The bitmap gets its own stream built from the encoded bytes, not the
				// using-scoped stream, which is disposed when the block ends.
				bitmapImage.StreamSource = new MemoryStream(memory.ToArray());
				bitmapImage.EndInit();
				return bitmapImage;
			}
		}
		#endregion

		#region DragDrop

		/// <summary>
		/// The usual NavigationBar_PreviewMouseLeftButtonDown/ PreviewTouchMMove/ NavigationBar_PreviewMouseMove handling.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NavigationBar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Preview events tunnel down from the bar, so the press is recorded before the clicked
			// entry handles it.
			startPoint = e.GetPosition(null);
		}

		private void NavigationBar_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			Point mousePos = e.GetPosition(null);
			// Example: if the horizontal minimum were 4, a press at x=10 followed by a move to
			// x=15 gives |−5| = 5 > 4 and starts a drag, while a move to x=13 gives 3 and does
			// not.
			Vector diff = startPoint - mousePos;

			// Only a move with the left button still held can start a drag. Plain hovering
			// computes diff but never uses it.
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
					Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
				{
					var listBox = sender as NavBarControl;
					if (listBox != null)
					{
						// Hit-tests the entry under the mouse. If there is no entry there, or the
						// item is not a NavBarToolboxItem, the result is null and no drag starts.
						var listBoxItem = listBox.View.GetNavBarItem(e) as NavBarToolboxItem;
						if (listBoxItem != null)
						{
							// The payload is only the ToolboxItemType value, stored under the
							// custom format "CF_Toolbox". A drop target must ask for this same
							// format string to read it.
							var dragData = new DataObject("CF_Toolbox", listBoxItem.ItemType);
							// DoDragDrop does not return until the drop ends or is cancelled. The
							// effect is Move.
							DragDrop.DoDragDrop(listBoxItem, dragData, DragDropEffects.Move);
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Catching the F1 key and setting the context help id to 6.
		/// </summary>
		/// <param name="aSender"></param>
		/// <param name="aArgs"></param>
		private void NavigationBar_KeyDown(object aSender, KeyEventArgs aArgs)
		{
			if (aArgs.Key == Key.F1)
			{
				DiagramManagerPart.ShowHelp(6); // 6 is the help id "Toolbox".
			}
			else
			{
				// Keys other than F1 are passed on to the key handling this Toolbox inherits from
				// its base class.
				base.OnKeyDown(aArgs);
			}
		}
	}
}
