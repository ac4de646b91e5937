using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
	/// <summary>
	/// Interaction logic for XpsExportView.xaml.
	/// </summary>
	internal partial class XpsExportView : BaseView
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="XpsExportView"/> class.
		/// </summary>
		public XpsExportView()
		{
			// Loads the XAML markup. Named controls stay null until this has run.
			InitializeComponent();
		}

		#endregion
	}
}
