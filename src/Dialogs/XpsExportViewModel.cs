/*
 * Backs the XPS export dialog. It holds the target path, the chosen paper size and its height and
 * width, and lets the user browse for a file. On OK it records the path at the front of a
 * most-recently-used list in the application settings and saves them. Choosing a paper size copies
 * its dimensions into Height and Width, which can then also be set on their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Windows.Input;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.ComponentGui;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
	internal class XpsExportViewModel : BaseViewModel<XpsExportView>
	{
		#region Fields

		private ICommand browseCommand;
		private string exportTargetFile;
		private double height;
		private PaperSizeDefinition selectedPaperSizeDefinitionItem;
		private double width;

		#endregion

		#region Constructors

		public XpsExportViewModel()
		{
			MainModuleNumber = 94;
			SubModuleNumber = 200;
			ContextId = 19;

			// Setting the property rather than the field runs its setter, so Height and Width
			// start out with FullSize's dimensions.
			SelectedPaperSizeDefinitionItem = PaperSizeDefinitions.FullSize;
		}

		#endregion

		#region Properties

		public string ExportTargetFile
		{
			get { return exportTargetFile; }

			set
			{
				exportTargetFile = value;

				// The tooltip simply mirrors the path, so both notifications are raised together.
				this.OnPropertyChanged(() => ExportTargetFile);
				this.OnPropertyChanged(() => ExportTargetFileToolTip);

				ValidateFilePath(exportTargetFile);
			}
		}

		public string ExportTargetFileToolTip => ExportTargetFile;

		public StringCollection ExportTargetFileItems => Settings.Default.LastUsedFilePaths;

		public PaperSizeDefinition SelectedPaperSizeDefinitionItem
		{
			get { return selectedPaperSizeDefinitionItem; }
			set
			{
				selectedPaperSizeDefinitionItem = value;

				this.OnPropertyChanged(() => SelectedPaperSizeDefinitionItem);

				// Height is assigned before Width, and each assignment also raises its own change
				// notification through its property setter.
				Height = value.Height;
				Width = value.Width;

				this.OnPropertyChanged(() => Height);
				this.OnPropertyChanged(() => Width);
			}
		}

		public double Height
		{
			get { return height; }
			set
			{
				height = value;

				this.OnPropertyChanged(() => Height);

				ValidatepaperSize(height, width);
			}
		}

		public double Width
		{
			get { return width; }
			set
			{
				width = value;

				this.OnPropertyChanged(() => Width);

				ValidatepaperSize(height, width);
			}
		}

		/// <summary>
		/// The query runs again and is sorted by name again on each read.
		/// </summary>
		public IEnumerable<PaperSizeDefinition> PaperSizeDefinitionItems =>
			from x in PaperSizeDefinitions.CompletePaperSizeDefinitionList
			orderby x.Name
			select x;

		public System.Windows.Window DialogOwner { get; set; }

		public ICommand BrowseCommand
		{
			// The command is created on first access and can always execute.
			get { return browseCommand ?? (browseCommand = new RelayCommand(BrowseButtonClick, _ => true)); }
		}

		public override string DialogTitle
		{
			get
			{
				var title = Resource.XpsExportDialogTitel;

				return title;
			}
		}

		#endregion

		#region Methods

		public override void BeforeOpeningDialog()
		{
			// Fixes the dialog at 615 by 165: resizing is off, MaxHeight equals the height, and
			// SizeToContent is Manual so the content does not resize the window. The owner is set
			// only when one was supplied.
			Dialog.ResizeMode = System.Windows.ResizeMode.NoResize;

			Dialog.MinWidth = 615;
			Dialog.MinHeight = 165;

			Dialog.Width = Dialog.MinWidth;
			Dialog.Height = Dialog.MinHeight;

			Dialog.MaxHeight = Dialog.Height;

			Dialog.SizeToContent = System.Windows.SizeToContent.Manual;

			if (null != DialogOwner)
			{
				Dialog.Owner = DialogOwner;
			}

			base.BeforeOpeningDialog();
		}

		protected override bool CanHitOkButton()
		{
			// The OK check passes only for a non-null, non-empty path.
			return ValidateFilePath(ExportTargetFile);
		}

		protected override void OnOkButtonClicked()
		{
			// The list is updated before the settings are saved so that the new entry is
			// persisted, and the base handling runs last.
			UpdateLastUsedFilePaths();

			SettingsManager.TrySave(Settings.Default);

			base.OnOkButtonClicked();
		}

		private void UpdateLastUsedFilePaths()
		{
			if (null == Settings.Default.LastUsedFilePaths)
			{
				Settings.Default.LastUsedFilePaths = new StringCollection();
			}

			var collection = Settings.Default.LastUsedFilePaths;
			// Moves an existing path to the front instead of adding it twice: [a, b, c] with b
			// chosen becomes [b, a, c]. A new path goes in at the front, and anything past ten
			// entries is dropped from the end.
			if (collection.Contains(ExportTargetFile))
			{
				collection.Remove(ExportTargetFile);
			}

			collection.Insert(0, ExportTargetFile);

			while (collection.Count > 10)
			{
				collection.RemoveAt(collection.Count - 1);
			}
		}

		private bool ValidateFilePath(string filePath)
		{
			if (!string.IsNullOrEmpty(filePath))
			{
				return true;
			}

			return false;
		}

		private bool ValidatepaperSize(double paperHeight, double paperWidth)
		{
			if (paperHeight > 0 && paperWidth > 0)
			{
				return true;
			}

			return false;
		}

		private void BrowseButtonClick(object obj)
		{
			var saveFileDialogConfig = new SaveFileDialogConfiguration
				{
					ValidateNames = true, CheckPathExists = true, CreatePrompt = false,
					Filter = Resource.ExportAsXpsImageSaveFileDialogFilterText, DefaultExt = ".xps"
				};

			var result = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(
				PersistentFileDialogCategories.ImportExport, saveFileDialogConfig);

			// A cancelled dialog leaves the current path unchanged. A chosen file goes through the
			// ExportTargetFile setter, which raises its notifications.
			if (result)
			{
				ExportTargetFile = result.FileName;
			}
		}

		#endregion
	}
}
