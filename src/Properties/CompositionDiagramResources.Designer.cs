namespace torneTec.SystemDesk.Components.DiagramManager.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class CompositionDiagramResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal CompositionDiagramResources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.DiagramManager.Properties.CompositionDiagramResources", typeof(CompositionDiagramResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static global::System.Drawing.Bitmap _030000_16 {
			get {
				object obj = ResourceManager.GetObject("_030000_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _030001_16 {
			get {
				object obj = ResourceManager.GetObject("_030001_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _030002_16 {
			get {
				object obj = ResourceManager.GetObject("_030002_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _030003_16 {
			get {
				object obj = ResourceManager.GetObject("_030003_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031025_16 {
			get {
				object obj = ResourceManager.GetObject("_031025_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031200_16 {
			get {
				object obj = ResourceManager.GetObject("_031200_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031201_16 {
			get {
				object obj = ResourceManager.GetObject("_031201_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031202_16 {
			get {
				object obj = ResourceManager.GetObject("_031202_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031203_16 {
			get {
				object obj = ResourceManager.GetObject("_031203_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031205_16 {
			get {
				object obj = ResourceManager.GetObject("_031205_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031206_16 {
			get {
				object obj = ResourceManager.GetObject("_031206_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031207_16 {
			get {
				object obj = ResourceManager.GetObject("_031207_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031208_16 {
			get {
				object obj = ResourceManager.GetObject("_031208_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031210_16 {
			get {
				object obj = ResourceManager.GetObject("_031210_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031211_16 {
			get {
				object obj = ResourceManager.GetObject("_031211_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031212_16 {
			get {
				object obj = ResourceManager.GetObject("_031212_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031213_16 {
			get {
				object obj = ResourceManager.GetObject("_031213_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031214_16 {
			get {
				object obj = ResourceManager.GetObject("_031214_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031215_16 {
			get {
				object obj = ResourceManager.GetObject("_031215_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031216_16 {
			get {
				object obj = ResourceManager.GetObject("_031216_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031217_16 {
			get {
				object obj = ResourceManager.GetObject("_031217_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031218_16 {
			get {
				object obj = ResourceManager.GetObject("_031218_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031220_16 {
			get {
				object obj = ResourceManager.GetObject("_031220_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031221_16 {
			get {
				object obj = ResourceManager.GetObject("_031221_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031222_16 {
			get {
				object obj = ResourceManager.GetObject("_031222_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031232_16 {
			get {
				object obj = ResourceManager.GetObject("_031232_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap _031233_16 {
			get {
				object obj = ResourceManager.GetObject("_031233_16", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static string AddAdapterCaption {
			get {
				return ResourceManager.GetString("AddAdapterCaption", resourceCulture);
			}
		}
		
		internal static string AddAdapterDescription {
			get {
				return ResourceManager.GetString("AddAdapterDescription", resourceCulture);
			}
		}
		
		internal static string AddAdapterTooltip {
			get {
				return ResourceManager.GetString("AddAdapterTooltip", resourceCulture);
			}
		}
		
		internal static string AddAdapterUndoCommand {
			get {
				return ResourceManager.GetString("AddAdapterUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddAtomicComponentUndoCommand {
			get {
				return ResourceManager.GetString("AddAtomicComponentUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddAtomicSoftwareComponentCaption {
			get {
				return ResourceManager.GetString("AddAtomicSoftwareComponentCaption", resourceCulture);
			}
		}
		
		internal static string AddAtomicSoftwareComponentDescription {
			get {
				return ResourceManager.GetString("AddAtomicSoftwareComponentDescription", resourceCulture);
			}
		}
		
		internal static string AddAtomicSoftwareComponentTooltip {
			get {
				return ResourceManager.GetString("AddAtomicSoftwareComponentTooltip", resourceCulture);
			}
		}
		
		internal static string AddBoundaryCaption {
			get {
				return ResourceManager.GetString("AddBoundaryCaption", resourceCulture);
			}
		}
		
		internal static string AddBoundaryDescription {
			get {
				return ResourceManager.GetString("AddBoundaryDescription", resourceCulture);
			}
		}
		
		internal static string AddBoundaryTooltip {
			get {
				return ResourceManager.GetString("AddBoundaryTooltip", resourceCulture);
			}
		}
		
		internal static string AddBoundaryUndoCommand {
			get {
				return ResourceManager.GetString("AddBoundaryUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddCalibrationComponentCaption {
			get {
				return ResourceManager.GetString("AddCalibrationComponentCaption", resourceCulture);
			}
		}
		
		internal static string AddCalibrationComponentDescription {
			get {
				return ResourceManager.GetString("AddCalibrationComponentDescription", resourceCulture);
			}
		}
		
		internal static string AddCalibrationComponentTooltip {
			get {
				return ResourceManager.GetString("AddCalibrationComponentTooltip", resourceCulture);
			}
		}
		
		internal static string AddCalibrationComponentUndoCommand {
			get {
				return ResourceManager.GetString("AddCalibrationComponentUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddCalibrationReceiverInterfaceCaption {
			get {
				return ResourceManager.GetString("AddCalibrationReceiverInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddCalibrationReceiverInterfaceDescription {
			get {
				return ResourceManager.GetString("AddCalibrationReceiverInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddCalibrationReceiverInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddCalibrationReceiverInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddCalibrationReceiverInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddCalibrationReceiverInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddCalibrationSenderInterfaceCaption {
			get {
				return ResourceManager.GetString("AddCalibrationSenderInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddCalibrationSenderInterfaceDescription {
			get {
				return ResourceManager.GetString("AddCalibrationSenderInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddCalibrationSenderInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddCalibrationSenderInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddCalibrationSenderInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddCalibrationSenderInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddCaption {
			get {
				return ResourceManager.GetString("AddCaption", resourceCulture);
			}
		}
		
		internal static string AddClientInterfaceCaption {
			get {
				return ResourceManager.GetString("AddClientInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddClientInterfaceDescription {
			get {
				return ResourceManager.GetString("AddClientInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddClientInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddClientInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddClientInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddClientInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddClientServerInterfaceCaption {
			get {
				return ResourceManager.GetString("AddClientServerInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddCompositionCaption {
			get {
				return ResourceManager.GetString("AddCompositionCaption", resourceCulture);
			}
		}
		
		internal static string AddCompositionDescription {
			get {
				return ResourceManager.GetString("AddCompositionDescription", resourceCulture);
			}
		}
		
		internal static string AddCompositionDiagramCaption {
			get {
				return ResourceManager.GetString("AddCompositionDiagramCaption", resourceCulture);
			}
		}
		
		internal static string AddCompositionDiagramDescription {
			get {
				return ResourceManager.GetString("AddCompositionDiagramDescription", resourceCulture);
			}
		}
		
		internal static string AddCompositionDiagramTooltip {
			get {
				return ResourceManager.GetString("AddCompositionDiagramTooltip", resourceCulture);
			}
		}
		
		internal static string AddCompositionTooltip {
			get {
				return ResourceManager.GetString("AddCompositionTooltip", resourceCulture);
			}
		}
		
		internal static string AddCompositionUndoCommand {
			get {
				return ResourceManager.GetString("AddCompositionUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddConnectedElementsCaption {
			get {
				return ResourceManager.GetString("AddConnectedElementsCaption", resourceCulture);
			}
		}
		
		internal static string AddConnectedElementsDescription {
			get {
				return ResourceManager.GetString("AddConnectedElementsDescription", resourceCulture);
			}
		}
		
		internal static string AddConnectedElementsTooltip {
			get {
				return ResourceManager.GetString("AddConnectedElementsTooltip", resourceCulture);
			}
		}
		
		internal static string AddDiagramNoteCaption {
			get {
				return ResourceManager.GetString("AddDiagramNoteCaption", resourceCulture);
			}
		}
		
		internal static string AddDiagramNoteDescription {
			get {
				return ResourceManager.GetString("AddDiagramNoteDescription", resourceCulture);
			}
		}
		
		internal static string AddDiagramNoteTooltip {
			get {
				return ResourceManager.GetString("AddDiagramNoteTooltip", resourceCulture);
			}
		}
		
		internal static string AddElementFromLibraryCaption {
			get {
				return ResourceManager.GetString("AddElementFromLibraryCaption", resourceCulture);
			}
		}
		
		internal static string AddElementFromLibraryDescription {
			get {
				return ResourceManager.GetString("AddElementFromLibraryDescription", resourceCulture);
			}
		}
		
		internal static string AddElementFromLibraryTooltip {
			get {
				return ResourceManager.GetString("AddElementFromLibraryTooltip", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchReceiverInterfaceCaption {
			get {
				return ResourceManager.GetString("AddModeSwitchReceiverInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchReceiverInterfaceDescription {
			get {
				return ResourceManager.GetString("AddModeSwitchReceiverInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchReceiverInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddModeSwitchReceiverInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchReceiverInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddModeSwitchReceiverInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchSenderInterfaceCaption {
			get {
				return ResourceManager.GetString("AddModeSwitchSenderInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchSenderInterfaceDescription {
			get {
				return ResourceManager.GetString("AddModeSwitchSenderInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchSenderInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddModeSwitchSenderInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchSenderInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddModeSwitchSenderInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddModeSwitchSenderReceiverInterfaceCaption {
			get {
				return ResourceManager.GetString("AddModeSwitchSenderReceiverInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddNewElementCaption {
			get {
				return ResourceManager.GetString("AddNewElementCaption", resourceCulture);
			}
		}
		
		internal static string AddNewElementDescription {
			get {
				return ResourceManager.GetString("AddNewElementDescription", resourceCulture);
			}
		}
		
		internal static string AddNewElementTooltip {
			get {
				return ResourceManager.GetString("AddNewElementTooltip", resourceCulture);
			}
		}
		
		internal static string AddNvDataInterfaceCaption {
			get {
				return ResourceManager.GetString("AddNvDataInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddParameterInterfaceCaption {
			get {
				return ResourceManager.GetString("AddParameterInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddPortCaption {
			get {
				return ResourceManager.GetString("AddPortCaption", resourceCulture);
			}
		}
		
		internal static string AddPortDescription {
			get {
				return ResourceManager.GetString("AddPortDescription", resourceCulture);
			}
		}
		
		internal static string AddPortTooltip {
			get {
				return ResourceManager.GetString("AddPortTooltip", resourceCulture);
			}
		}
		
		internal static string AddPortUndoCommand {
			get {
				return ResourceManager.GetString("AddPortUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddProvidedPortCaption {
			get {
				return ResourceManager.GetString("AddProvidedPortCaption", resourceCulture);
			}
		}
		
		internal static string AddReceiverInterfaceCaption {
			get {
				return ResourceManager.GetString("AddReceiverInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddReceiverInterfaceDescription {
			get {
				return ResourceManager.GetString("AddReceiverInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddReceiverInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddReceiverInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddReceiverInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddReceiverInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddRequiredPortCaption {
			get {
				return ResourceManager.GetString("AddRequiredPortCaption", resourceCulture);
			}
		}
		
		internal static string AddSenderInterfaceCaption {
			get {
				return ResourceManager.GetString("AddSenderInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddSenderInterfaceDescription {
			get {
				return ResourceManager.GetString("AddSenderInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddSenderInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddSenderInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddSenderInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddSenderInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddSenderReceiverInterfaceCaption {
			get {
				return ResourceManager.GetString("AddSenderReceiverInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddServerInterfaceCaption {
			get {
				return ResourceManager.GetString("AddServerInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddServerInterfaceDescription {
			get {
				return ResourceManager.GetString("AddServerInterfaceDescription", resourceCulture);
			}
		}
		
		internal static string AddServerInterfaceTooltip {
			get {
				return ResourceManager.GetString("AddServerInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string AddServerInterfaceUndoCommand {
			get {
				return ResourceManager.GetString("AddServerInterfaceUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddTextCaption {
			get {
				return ResourceManager.GetString("AddTextCaption", resourceCulture);
			}
		}
		
		internal static string AddTextDescription {
			get {
				return ResourceManager.GetString("AddTextDescription", resourceCulture);
			}
		}
		
		internal static string AddTextNoteCaption {
			get {
				return ResourceManager.GetString("AddTextNoteCaption", resourceCulture);
			}
		}
		
		internal static string AddTextNoteDescription {
			get {
				return ResourceManager.GetString("AddTextNoteDescription", resourceCulture);
			}
		}
		
		internal static string AddTextNoteTooltip {
			get {
				return ResourceManager.GetString("AddTextNoteTooltip", resourceCulture);
			}
		}
		
		internal static string AddTextNoteUndoCommand {
			get {
				return ResourceManager.GetString("AddTextNoteUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddTextTooltip {
			get {
				return ResourceManager.GetString("AddTextTooltip", resourceCulture);
			}
		}
		
		internal static string AddTextUndoCommand {
			get {
				return ResourceManager.GetString("AddTextUndoCommand", resourceCulture);
			}
		}
		
		internal static string AddTriggerInterfaceCaption {
			get {
				return ResourceManager.GetString("AddTriggerInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AddTriggerInterfaceInterfaceCaption {
			get {
				return ResourceManager.GetString("AddTriggerInterfaceInterfaceCaption", resourceCulture);
			}
		}
		
		internal static string AlignBottomsCaption {
			get {
				return ResourceManager.GetString("AlignBottomsCaption", resourceCulture);
			}
		}
		
		internal static string AlignBottomsDescription {
			get {
				return ResourceManager.GetString("AlignBottomsDescription", resourceCulture);
			}
		}
		
		internal static string AlignBottomsTooltip {
			get {
				return ResourceManager.GetString("AlignBottomsTooltip", resourceCulture);
			}
		}
		
		internal static string AlignCaption {
			get {
				return ResourceManager.GetString("AlignCaption", resourceCulture);
			}
		}
		
		internal static string AlignLabelUndoCommand {
			get {
				return ResourceManager.GetString("AlignLabelUndoCommand", resourceCulture);
			}
		}
		
		internal static string AlignLeftsCaption {
			get {
				return ResourceManager.GetString("AlignLeftsCaption", resourceCulture);
			}
		}
		
		internal static string AlignLeftsDescription {
			get {
				return ResourceManager.GetString("AlignLeftsDescription", resourceCulture);
			}
		}
		
		internal static string AlignLeftsTooltip {
			get {
				return ResourceManager.GetString("AlignLeftsTooltip", resourceCulture);
			}
		}
		
		internal static string AlignRightsCaption {
			get {
				return ResourceManager.GetString("AlignRightsCaption", resourceCulture);
			}
		}
		
		internal static string AlignRightsDescription {
			get {
				return ResourceManager.GetString("AlignRightsDescription", resourceCulture);
			}
		}
		
		internal static string AlignRightsTooltip {
			get {
				return ResourceManager.GetString("AlignRightsTooltip", resourceCulture);
			}
		}
		
		internal static string AlignTopsCaption {
			get {
				return ResourceManager.GetString("AlignTopsCaption", resourceCulture);
			}
		}
		
		internal static string AlignTopsDescription {
			get {
				return ResourceManager.GetString("AlignTopsDescription", resourceCulture);
			}
		}
		
		internal static string AlignTopsTooltip {
			get {
				return ResourceManager.GetString("AlignTopsTooltip", resourceCulture);
			}
		}
		
		internal static string ApplicationSwComponentKindCaption {
			get {
				return ResourceManager.GetString("ApplicationSwComponentKindCaption", resourceCulture);
			}
		}
		
		internal static string AtomicSoftwareComponentCaption {
			get {
				return ResourceManager.GetString("AtomicSoftwareComponentCaption", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap AutoLayout {
			get {
				object obj = ResourceManager.GetObject("AutoLayout", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static string AutoLayoutCaption {
			get {
				return ResourceManager.GetString("AutoLayoutCaption", resourceCulture);
			}
		}
		
		internal static string AutoLayoutDescription {
			get {
				return ResourceManager.GetString("AutoLayoutDescription", resourceCulture);
			}
		}
		
		internal static string AutoLayoutTooltip {
			get {
				return ResourceManager.GetString("AutoLayoutTooltip", resourceCulture);
			}
		}
		
		internal static string ChangeBackgroundColorUndoCommand {
			get {
				return ResourceManager.GetString("ChangeBackgroundColorUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangeBorderStyleUndoCommand {
			get {
				return ResourceManager.GetString("ChangeBorderStyleUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangeLineColorUndoCommand {
			get {
				return ResourceManager.GetString("ChangeLineColorUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangePositionUndoCommand {
			get {
				return ResourceManager.GetString("ChangePositionUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangeSizeUndoCommand {
			get {
				return ResourceManager.GetString("ChangeSizeUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangeTextColorUndoCommand {
			get {
				return ResourceManager.GetString("ChangeTextColorUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangeTextFontUndoCommand {
			get {
				return ResourceManager.GetString("ChangeTextFontUndoCommand", resourceCulture);
			}
		}
		
		internal static string ChangeTextUndoCommand {
			get {
				return ResourceManager.GetString("ChangeTextUndoCommand", resourceCulture);
			}
		}
		
		internal static string CommonPropertyCaption {
			get {
				return ResourceManager.GetString("CommonPropertyCaption", resourceCulture);
			}
		}
		
		internal static string CompositionCaption {
			get {
				return ResourceManager.GetString("CompositionCaption", resourceCulture);
			}
		}
		
		internal static string CompositionSwComponentKindCaption {
			get {
				return ResourceManager.GetString("CompositionSwComponentKindCaption", resourceCulture);
			}
		}
		
		internal static string ConvertAtomicComponentToCompositionCaption {
			get {
				return ResourceManager.GetString("ConvertAtomicComponentToCompositionCaption", resourceCulture);
			}
		}
		
		internal static string ConvertAtomicComponentToCompositionDescription {
			get {
				return ResourceManager.GetString("ConvertAtomicComponentToCompositionDescription", resourceCulture);
			}
		}
		
		internal static string ConvertAtomicComponentToCompositionTooltip {
			get {
				return ResourceManager.GetString("ConvertAtomicComponentToCompositionTooltip", resourceCulture);
			}
		}
		
		internal static string ConvertAtomicComponentToCompositioUndoCommand {
			get {
				return ResourceManager.GetString("ConvertAtomicComponentToCompositioUndoCommand", resourceCulture);
			}
		}
		
		internal static string ConvertComponentsToCompositionCaption {
			get {
				return ResourceManager.GetString("ConvertComponentsToCompositionCaption", resourceCulture);
			}
		}
		
		internal static string ConvertComponentsToCompositionDescription {
			get {
				return ResourceManager.GetString("ConvertComponentsToCompositionDescription", resourceCulture);
			}
		}
		
		internal static string ConvertComponentsToCompositionTooltip {
			get {
				return ResourceManager.GetString("ConvertComponentsToCompositionTooltip", resourceCulture);
			}
		}
		
		internal static string ConvertComponentsToCompositionUndoCommand {
			get {
				return ResourceManager.GetString("ConvertComponentsToCompositionUndoCommand", resourceCulture);
			}
		}
		
		internal static string CopyCaption {
			get {
				return ResourceManager.GetString("CopyCaption", resourceCulture);
			}
		}
		
		internal static string CopyDescription {
			get {
				return ResourceManager.GetString("CopyDescription", resourceCulture);
			}
		}
		
		internal static string CopyTooltip {
			get {
				return ResourceManager.GetString("CopyTooltip", resourceCulture);
			}
		}
		
		internal static string CreateConnectionCommand {
			get {
				return ResourceManager.GetString("CreateConnectionCommand", resourceCulture);
			}
		}
		
		internal static string CreateDelegationPortCaption {
			get {
				return ResourceManager.GetString("CreateDelegationPortCaption", resourceCulture);
			}
		}
		
		internal static string CreateDelegationPortDescription {
			get {
				return ResourceManager.GetString("CreateDelegationPortDescription", resourceCulture);
			}
		}
		
		internal static string CreateDelegationPortTooltip {
			get {
				return ResourceManager.GetString("CreateDelegationPortTooltip", resourceCulture);
			}
		}
		
		internal static string CreateDelegationPortUndoCommand {
			get {
				return ResourceManager.GetString("CreateDelegationPortUndoCommand", resourceCulture);
			}
		}
		
		internal static string CutCaption {
			get {
				return ResourceManager.GetString("CutCaption", resourceCulture);
			}
		}
		
		internal static string CutDescription {
			get {
				return ResourceManager.GetString("CutDescription", resourceCulture);
			}
		}
		
		internal static string CutTooltip {
			get {
				return ResourceManager.GetString("CutTooltip", resourceCulture);
			}
		}
		
		internal static string DefaultCompositionDiagramCaption {
			get {
				return ResourceManager.GetString("DefaultCompositionDiagramCaption", resourceCulture);
			}
		}
		
		internal static string DefaultCompositionDiagramDescription {
			get {
				return ResourceManager.GetString("DefaultCompositionDiagramDescription", resourceCulture);
			}
		}
		
		internal static string DefaultCompositionDiagramTooltip {
			get {
				return ResourceManager.GetString("DefaultCompositionDiagramTooltip", resourceCulture);
			}
		}
		
		internal static string DeleteAdapterUndoCommand {
			get {
				return ResourceManager.GetString("DeleteAdapterUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteAtomicSoftwareComponentUndoCommand {
			get {
				return ResourceManager.GetString("DeleteAtomicSoftwareComponentUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteBoundaryUndoCommand {
			get {
				return ResourceManager.GetString("DeleteBoundaryUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteCaption {
			get {
				return ResourceManager.GetString("DeleteCaption", resourceCulture);
			}
		}
		
		internal static string DeleteCompositionUndoCommand {
			get {
				return ResourceManager.GetString("DeleteCompositionUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteContextCaption {
			get {
				return ResourceManager.GetString("DeleteContextCaption", resourceCulture);
			}
		}
		
		internal static string DeleteContextDescription {
			get {
				return ResourceManager.GetString("DeleteContextDescription", resourceCulture);
			}
		}
		
		internal static string DeleteContextTooltip {
			get {
				return ResourceManager.GetString("DeleteContextTooltip", resourceCulture);
			}
		}
		
		internal static string DeleteDelegationPortUndoCommand {
			get {
				return ResourceManager.GetString("DeleteDelegationPortUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteDescription {
			get {
				return ResourceManager.GetString("DeleteDescription", resourceCulture);
			}
		}
		
		internal static string DeleteTextNoteUndoCommand {
			get {
				return ResourceManager.GetString("DeleteTextNoteUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteTextUndoCommand {
			get {
				return ResourceManager.GetString("DeleteTextUndoCommand", resourceCulture);
			}
		}
		
		internal static string DeleteTooltip {
			get {
				return ResourceManager.GetString("DeleteTooltip", resourceCulture);
			}
		}
		
		internal static string DeleteUndoCommand {
			get {
				return ResourceManager.GetString("DeleteUndoCommand", resourceCulture);
			}
		}
		
		internal static string DiagramMenuCaption {
			get {
				return ResourceManager.GetString("DiagramMenuCaption", resourceCulture);
			}
		}
		
		internal static string DiagramPropertiesDescription {
			get {
				return ResourceManager.GetString("DiagramPropertiesDescription", resourceCulture);
			}
		}
		
		internal static string DiagramPropertiesTooltip {
			get {
				return ResourceManager.GetString("DiagramPropertiesTooltip", resourceCulture);
			}
		}
		
		internal static string DiagramToolbarCaption {
			get {
				return ResourceManager.GetString("DiagramToolbarCaption", resourceCulture);
			}
		}
		
		internal static string DropElementUndoCommand {
			get {
				return ResourceManager.GetString("DropElementUndoCommand", resourceCulture);
			}
		}
		
		internal static string EdgeRoutingCaption {
			get {
				return ResourceManager.GetString("EdgeRoutingCaption", resourceCulture);
			}
		}
		
		internal static string EdgeRoutingDescription {
			get {
				return ResourceManager.GetString("EdgeRoutingDescription", resourceCulture);
			}
		}
		
		internal static string EdgeRoutingTooltip {
			get {
				return ResourceManager.GetString("EdgeRoutingTooltip", resourceCulture);
			}
		}
		
		internal static string EditCaption {
			get {
				return ResourceManager.GetString("EditCaption", resourceCulture);
			}
		}
		
		internal static string EditTextCaption {
			get {
				return ResourceManager.GetString("EditTextCaption", resourceCulture);
			}
		}
		
		internal static string EditTextDescription {
			get {
				return ResourceManager.GetString("EditTextDescription", resourceCulture);
			}
		}
		
		internal static string EditTextTooltip {
			get {
				return ResourceManager.GetString("EditTextTooltip", resourceCulture);
			}
		}
		
		internal static string EditToolbarCaption {
			get {
				return ResourceManager.GetString("EditToolbarCaption", resourceCulture);
			}
		}
		
		internal static string ElementsCaption {
			get {
				return ResourceManager.GetString("ElementsCaption", resourceCulture);
			}
		}
		
		internal static string ExportCaption {
			get {
				return ResourceManager.GetString("ExportCaption", resourceCulture);
			}
		}
		
		internal static string FileCaption {
			get {
				return ResourceManager.GetString("FileCaption", resourceCulture);
			}
		}
		
		internal static string FileToolbarCaption {
			get {
				return ResourceManager.GetString("FileToolbarCaption", resourceCulture);
			}
		}
		
		internal static string HideAssemblyPortCaption {
			get {
				return ResourceManager.GetString("HideAssemblyPortCaption", resourceCulture);
			}
		}
		
		internal static string HideAssemblyPortDescription {
			get {
				return ResourceManager.GetString("HideAssemblyPortDescription", resourceCulture);
			}
		}
		
		internal static string HideAssemblyPortTooltip {
			get {
				return ResourceManager.GetString("HideAssemblyPortTooltip", resourceCulture);
			}
		}
		
		internal static string HideAssemblyPortUndoCommand {
			get {
				return ResourceManager.GetString("HideAssemblyPortUndoCommand", resourceCulture);
			}
		}
		
		internal static string HideConnectionCaption {
			get {
				return ResourceManager.GetString("HideConnectionCaption", resourceCulture);
			}
		}
		
		internal static string HideConnectionDescription {
			get {
				return ResourceManager.GetString("HideConnectionDescription", resourceCulture);
			}
		}
		
		internal static string HideConnectionTooltip {
			get {
				return ResourceManager.GetString("HideConnectionTooltip", resourceCulture);
			}
		}
		
		internal static string HideConnectionUndoCommand {
			get {
				return ResourceManager.GetString("HideConnectionUndoCommand", resourceCulture);
			}
		}
		
		internal static string HideShowAssemblyPortsUndoCommand {
			get {
				return ResourceManager.GetString("HideShowAssemblyPortsUndoCommand", resourceCulture);
			}
		}
		
		internal static string HideShowCategoryUndoCommand {
			get {
				return ResourceManager.GetString("HideShowCategoryUndoCommand", resourceCulture);
			}
		}
		
		internal static string HideShowConnectionsUndoCommand {
			get {
				return ResourceManager.GetString("HideShowConnectionsUndoCommand", resourceCulture);
			}
		}
		
		internal static string HideShowNameUndoCommand {
			get {
				return ResourceManager.GetString("HideShowNameUndoCommand", resourceCulture);
			}
		}
		
		internal static string ImportCaption {
			get {
				return ResourceManager.GetString("ImportCaption", resourceCulture);
			}
		}
		
		internal static string InsertInternalConnectionPointCaption {
			get {
				return ResourceManager.GetString("InsertInternalConnectionPointCaption", resourceCulture);
			}
		}
		
		internal static string InsertInternalConnectionPointDescription {
			get {
				return ResourceManager.GetString("InsertInternalConnectionPointDescription", resourceCulture);
			}
		}
		
		internal static string InsertInternalConnectionPointTooltip {
			get {
				return ResourceManager.GetString("InsertInternalConnectionPointTooltip", resourceCulture);
			}
		}
		
		internal static string InvalidConnectionState {
			get {
				return ResourceManager.GetString("InvalidConnectionState", resourceCulture);
			}
		}
		
		internal static string IsExternalDefinedCaption {
			get {
				return ResourceManager.GetString("IsExternalDefinedCaption", resourceCulture);
			}
		}
		
		internal static string IsExternalDefinedDescription {
			get {
				return ResourceManager.GetString("IsExternalDefinedDescription", resourceCulture);
			}
		}
		
		internal static string IsExternalDefinedTooltip {
			get {
				return ResourceManager.GetString("IsExternalDefinedTooltip", resourceCulture);
			}
		}
		
		internal static string IsExternalDefinedUndoCommand {
			get {
				return ResourceManager.GetString("IsExternalDefinedUndoCommand", resourceCulture);
			}
		}
		
		internal static string LoadingBoundaries {
			get {
				return ResourceManager.GetString("LoadingBoundaries", resourceCulture);
			}
		}
		
		internal static string LoadingComponents {
			get {
				return ResourceManager.GetString("LoadingComponents", resourceCulture);
			}
		}
		
		internal static string LoadingConnections {
			get {
				return ResourceManager.GetString("LoadingConnections", resourceCulture);
			}
		}
		
		internal static string LoadingDelegationPorts {
			get {
				return ResourceManager.GetString("LoadingDelegationPorts", resourceCulture);
			}
		}
		
		internal static string LoadingFinished {
			get {
				return ResourceManager.GetString("LoadingFinished", resourceCulture);
			}
		}
		
		internal static string LoadingNotes {
			get {
				return ResourceManager.GetString("LoadingNotes", resourceCulture);
			}
		}
		
		internal static string LoadingTexts {
			get {
				return ResourceManager.GetString("LoadingTexts", resourceCulture);
			}
		}
		
		internal static string LocateDiagramInProjectExplorerCaption {
			get {
				return ResourceManager.GetString("LocateDiagramInProjectExplorerCaption", resourceCulture);
			}
		}
		
		internal static string LocateDiagramInProjectExplorerDescription {
			get {
				return ResourceManager.GetString("LocateDiagramInProjectExplorerDescription", resourceCulture);
			}
		}
		
		internal static string LocateDiagramInProjectExplorerTooltip {
			get {
				return ResourceManager.GetString("LocateDiagramInProjectExplorerTooltip", resourceCulture);
			}
		}
		
		internal static string LocateElementInProjectExplorerCaption {
			get {
				return ResourceManager.GetString("LocateElementInProjectExplorerCaption", resourceCulture);
			}
		}
		
		internal static string LocateElementInProjectExplorerDescription {
			get {
				return ResourceManager.GetString("LocateElementInProjectExplorerDescription", resourceCulture);
			}
		}
		
		internal static string LocateElementInProjectExplorerTooltip {
			get {
				return ResourceManager.GetString("LocateElementInProjectExplorerTooltip", resourceCulture);
			}
		}
		
		internal static string MakeSameCaption {
			get {
				return ResourceManager.GetString("MakeSameCaption", resourceCulture);
			}
		}
		
		internal static string MakeSameHeightsCaption {
			get {
				return ResourceManager.GetString("MakeSameHeightsCaption", resourceCulture);
			}
		}
		
		internal static string MakeSameHeightsDescription {
			get {
				return ResourceManager.GetString("MakeSameHeightsDescription", resourceCulture);
			}
		}
		
		internal static string MakeSameHeightsTooltip {
			get {
				return ResourceManager.GetString("MakeSameHeightsTooltip", resourceCulture);
			}
		}
		
		internal static string MakeSameSizeCaption {
			get {
				return ResourceManager.GetString("MakeSameSizeCaption", resourceCulture);
			}
		}
		
		internal static string MakeSameSizeDescription {
			get {
				return ResourceManager.GetString("MakeSameSizeDescription", resourceCulture);
			}
		}
		
		internal static string MakeSameSizeTooltip {
			get {
				return ResourceManager.GetString("MakeSameSizeTooltip", resourceCulture);
			}
		}
		
		internal static string MakeSameWidthsCaption {
			get {
				return ResourceManager.GetString("MakeSameWidthsCaption", resourceCulture);
			}
		}
		
		internal static string MakeSameWidthsDescription {
			get {
				return ResourceManager.GetString("MakeSameWidthsDescription", resourceCulture);
			}
		}
		
		internal static string MakeSameWidthsTooltip {
			get {
				return ResourceManager.GetString("MakeSameWidthsTooltip", resourceCulture);
			}
		}
		
		internal static string ModifyConnectionUndoCommand {
			get {
				return ResourceManager.GetString("ModifyConnectionUndoCommand", resourceCulture);
			}
		}
		
		internal static string MovePortCaption {
			get {
				return ResourceManager.GetString("MovePortCaption", resourceCulture);
			}
		}
		
		internal static string MovePortDescription {
			get {
				return ResourceManager.GetString("MovePortDescription", resourceCulture);
			}
		}
		
		internal static string MovePortTooltip {
			get {
				return ResourceManager.GetString("MovePortTooltip", resourceCulture);
			}
		}
		
		internal static string NoInterfaceTooltip {
			get {
				return ResourceManager.GetString("NoInterfaceTooltip", resourceCulture);
			}
		}
		
		internal static string OpenCaption {
			get {
				return ResourceManager.GetString("OpenCaption", resourceCulture);
			}
		}
		
		internal static string OpenCompositionDiagramCaption {
			get {
				return ResourceManager.GetString("OpenCompositionDiagramCaption", resourceCulture);
			}
		}
		
		internal static string OpenCompositionDiagramDescription {
			get {
				return ResourceManager.GetString("OpenCompositionDiagramDescription", resourceCulture);
			}
		}
		
		internal static string OpenCompositionDiagramTooltip {
			get {
				return ResourceManager.GetString("OpenCompositionDiagramTooltip", resourceCulture);
			}
		}
		
		internal static string OpenDefaultCompositionDiagramCaption {
			get {
				return ResourceManager.GetString("OpenDefaultCompositionDiagramCaption", resourceCulture);
			}
		}
		
		internal static string OpenDefaultCompositionDiagramDescription {
			get {
				return ResourceManager.GetString("OpenDefaultCompositionDiagramDescription", resourceCulture);
			}
		}
		
		internal static string OpenDefaultCompositionDiagramTooltip {
			get {
				return ResourceManager.GetString("OpenDefaultCompositionDiagramTooltip", resourceCulture);
			}
		}
		
		internal static string OpenDescription {
			get {
				return ResourceManager.GetString("OpenDescription", resourceCulture);
			}
		}
		
		internal static string OpenTooltip {
			get {
				return ResourceManager.GetString("OpenTooltip", resourceCulture);
			}
		}
		
		internal static string PageSetupCaption {
			get {
				return ResourceManager.GetString("PageSetupCaption", resourceCulture);
			}
		}
		
		internal static string PageSetupDescription {
			get {
				return ResourceManager.GetString("PageSetupDescription", resourceCulture);
			}
		}
		
		internal static string PageSetupTooltip {
			get {
				return ResourceManager.GetString("PageSetupTooltip", resourceCulture);
			}
		}
		
		internal static string ParameterSwComponentKindCaption {
			get {
				return ResourceManager.GetString("ParameterSwComponentKindCaption", resourceCulture);
			}
		}
		
		internal static string PasteAsLinkCaption {
			get {
				return ResourceManager.GetString("PasteAsLinkCaption", resourceCulture);
			}
		}
		
		internal static string PasteAsLinkDescription {
			get {
				return ResourceManager.GetString("PasteAsLinkDescription", resourceCulture);
			}
		}
		
		internal static string PasteAsLinkTooltip {
			get {
				return ResourceManager.GetString("PasteAsLinkTooltip", resourceCulture);
			}
		}
		
		internal static string PasteAsLinkUndoCommand {
			get {
				return ResourceManager.GetString("PasteAsLinkUndoCommand", resourceCulture);
			}
		}
		
		internal static string PasteCaption {
			get {
				return ResourceManager.GetString("PasteCaption", resourceCulture);
			}
		}
		
		internal static string PasteDescription {
			get {
				return ResourceManager.GetString("PasteDescription", resourceCulture);
			}
		}
		
		internal static string PasteTooltip {
			get {
				return ResourceManager.GetString("PasteTooltip", resourceCulture);
			}
		}
		
		internal static string PasteUndoCommand {
			get {
				return ResourceManager.GetString("PasteUndoCommand", resourceCulture);
			}
		}
		
		internal static string PreferencesHeader {
			get {
				return ResourceManager.GetString("PreferencesHeader", resourceCulture);
			}
		}
		
		internal static string PreferencesTreeNodeCaption {
			get {
				return ResourceManager.GetString("PreferencesTreeNodeCaption", resourceCulture);
			}
		}
		
		internal static string PreferencesTreeNodeTooltip {
			get {
				return ResourceManager.GetString("PreferencesTreeNodeTooltip", resourceCulture);
			}
		}
		
		internal static string PrintCaption {
			get {
				return ResourceManager.GetString("PrintCaption", resourceCulture);
			}
		}
		
		internal static string PrintDescription {
			get {
				return ResourceManager.GetString("PrintDescription", resourceCulture);
			}
		}
		
		internal static string PrintPreviewCaption {
			get {
				return ResourceManager.GetString("PrintPreviewCaption", resourceCulture);
			}
		}
		
		internal static string PrintPreviewDescription {
			get {
				return ResourceManager.GetString("PrintPreviewDescription", resourceCulture);
			}
		}
		
		internal static string PrintPreviewTooltip {
			get {
				return ResourceManager.GetString("PrintPreviewTooltip", resourceCulture);
			}
		}
		
		internal static string PrintTooltip {
			get {
				return ResourceManager.GetString("PrintTooltip", resourceCulture);
			}
		}
		
		internal static string RemoveAdapterUndoCommand {
			get {
				return ResourceManager.GetString("RemoveAdapterUndoCommand", resourceCulture);
			}
		}
		
		internal static string RemoveAtomicSoftwareComponentUndoCommand {
			get {
				return ResourceManager.GetString("RemoveAtomicSoftwareComponentUndoCommand", resourceCulture);
			}
		}
		
		internal static string RemoveBoundaryUndoCommand {
			get {
				return ResourceManager.GetString("RemoveBoundaryUndoCommand", resourceCulture);
			}
		}
		
		internal static string RemoveCaption {
			get {
				return ResourceManager.GetString("RemoveCaption", resourceCulture);
			}
		}
		
		internal static string RemoveCompositionUndoCommand {
			get {
				return ResourceManager.GetString("RemoveCompositionUndoCommand", resourceCulture);
			}
		}
		
		internal static string RemoveDescription {
			get {
				return ResourceManager.GetString("RemoveDescription", resourceCulture);
			}
		}
		
		internal static string RemoveInternalConnectionSegmentCaption {
			get {
				return ResourceManager.GetString("RemoveInternalConnectionSegmentCaption", resourceCulture);
			}
		}
		
		internal static string RemoveInternalConnectionSegmentDescription {
			get {
				return ResourceManager.GetString("RemoveInternalConnectionSegmentDescription", resourceCulture);
			}
		}
		
		internal static string RemoveInternalConnectionSegmentTooltip {
			get {
				return ResourceManager.GetString("RemoveInternalConnectionSegmentTooltip", resourceCulture);
			}
		}
		
		internal static string RemoveSegmentUndoCommand {
			get {
				return ResourceManager.GetString("RemoveSegmentUndoCommand", resourceCulture);
			}
		}
		
		internal static string RemoveTooltip {
			get {
				return ResourceManager.GetString("RemoveTooltip", resourceCulture);
			}
		}
		
		internal static string RemoveUndoCommand {
			get {
				return ResourceManager.GetString("RemoveUndoCommand", resourceCulture);
			}
		}
		
		internal static string RenameCaption {
			get {
				return ResourceManager.GetString("RenameCaption", resourceCulture);
			}
		}
		
		internal static string RenameDescription {
			get {
				return ResourceManager.GetString("RenameDescription", resourceCulture);
			}
		}
		
		internal static string RenameTooltip {
			get {
				return ResourceManager.GetString("RenameTooltip", resourceCulture);
			}
		}
		
		internal static string ResolvedReferencCaption {
			get {
				return ResourceManager.GetString("ResolvedReferencCaption", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsBitmapCaption {
			get {
				return ResourceManager.GetString("SaveDiagramAsBitmapCaption", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsBitmapDescription {
			get {
				return ResourceManager.GetString("SaveDiagramAsBitmapDescription", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsBitmapTooltip {
			get {
				return ResourceManager.GetString("SaveDiagramAsBitmapTooltip", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsCaption {
			get {
				return ResourceManager.GetString("SaveDiagramAsCaption", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsSVGCaption {
			get {
				return ResourceManager.GetString("SaveDiagramAsSVGCaption", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsSVGDescription {
			get {
				return ResourceManager.GetString("SaveDiagramAsSVGDescription", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsSVGTooltip {
			get {
				return ResourceManager.GetString("SaveDiagramAsSVGTooltip", resourceCulture);
			}
		}
		
		internal static string SaveDiagramAsXMLCaption {
			get {
				return ResourceManager.GetString("SaveDiagramAsXMLCaption", resourceCulture);
			}
		}
		
		internal static string SelectAllCaption {
			get {
				return ResourceManager.GetString("SelectAllCaption", resourceCulture);
			}
		}
		
		internal static string SelectAllDescription {
			get {
				return ResourceManager.GetString("SelectAllDescription", resourceCulture);
			}
		}
		
		internal static string SelectAllTooltip {
			get {
				return ResourceManager.GetString("SelectAllTooltip", resourceCulture);
			}
		}
		
		internal static string ShowGridCaption {
			get {
				return ResourceManager.GetString("ShowGridCaption", resourceCulture);
			}
		}
		
		internal static string ShowGridDescription {
			get {
				return ResourceManager.GetString("ShowGridDescription", resourceCulture);
			}
		}
		
		internal static string ShowGridTooltip {
			get {
				return ResourceManager.GetString("ShowGridTooltip", resourceCulture);
			}
		}
		
		internal static string ShowPortConnectionsCaption {
			get {
				return ResourceManager.GetString("ShowPortConnectionsCaption", resourceCulture);
			}
		}
		
		internal static string ShowPortConnectionsDescription {
			get {
				return ResourceManager.GetString("ShowPortConnectionsDescription", resourceCulture);
			}
		}
		
		internal static string ShowPortConnectionsDialog {
			get {
				return ResourceManager.GetString("ShowPortConnectionsDialog", resourceCulture);
			}
		}
		
		internal static string ShowPortConnectionsTooltip {
			get {
				return ResourceManager.GetString("ShowPortConnectionsTooltip", resourceCulture);
			}
		}
		
		internal static string ShowPortsCaption {
			get {
				return ResourceManager.GetString("ShowPortsCaption", resourceCulture);
			}
		}
		
		internal static string ShowPortsDescription {
			get {
				return ResourceManager.GetString("ShowPortsDescription", resourceCulture);
			}
		}
		
		internal static string ShowPortsTooltip {
			get {
				return ResourceManager.GetString("ShowPortsTooltip", resourceCulture);
			}
		}
		
		internal static string SnapToGridCaption {
			get {
				return ResourceManager.GetString("SnapToGridCaption", resourceCulture);
			}
		}
		
		internal static string SnapToGridDescription {
			get {
				return ResourceManager.GetString("SnapToGridDescription", resourceCulture);
			}
		}
		
		internal static string SnapToGridTooltip {
			get {
				return ResourceManager.GetString("SnapToGridTooltip", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenAcrossCaption {
			get {
				return ResourceManager.GetString("SpaceBetweenAcrossCaption", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenAcrossDescription {
			get {
				return ResourceManager.GetString("SpaceBetweenAcrossDescription", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenAcrossTooltip {
			get {
				return ResourceManager.GetString("SpaceBetweenAcrossTooltip", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenCaption {
			get {
				return ResourceManager.GetString("SpaceBetweenCaption", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenDownCaption {
			get {
				return ResourceManager.GetString("SpaceBetweenDownCaption", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenDownDescription {
			get {
				return ResourceManager.GetString("SpaceBetweenDownDescription", resourceCulture);
			}
		}
		
		internal static string SpaceBetweenDownTooltip {
			get {
				return ResourceManager.GetString("SpaceBetweenDownTooltip", resourceCulture);
			}
		}
		
		internal static string TypePropertiesCaption {
			get {
				return ResourceManager.GetString("TypePropertiesCaption", resourceCulture);
			}
		}
		
		internal static string TypePropertiesDescription {
			get {
				return ResourceManager.GetString("TypePropertiesDescription", resourceCulture);
			}
		}
		
		internal static string TypePropertiesTooltip {
			get {
				return ResourceManager.GetString("TypePropertiesTooltip", resourceCulture);
			}
		}
		
		internal static string UnresolvedReferenceComponentKind {
			get {
				return ResourceManager.GetString("UnresolvedReferenceComponentKind", resourceCulture);
			}
		}
		
		internal static string ViewCaption {
			get {
				return ResourceManager.GetString("ViewCaption", resourceCulture);
			}
		}
		
		internal static string ViewToolbarCaption {
			get {
				return ResourceManager.GetString("ViewToolbarCaption", resourceCulture);
			}
		}
		
		internal static string ZoomCaption {
			get {
				return ResourceManager.GetString("ZoomCaption", resourceCulture);
			}
		}
		
		internal static string ZoomFitToWindowCaption {
			get {
				return ResourceManager.GetString("ZoomFitToWindowCaption", resourceCulture);
			}
		}
		
		internal static string ZoomFitToWindowDescription {
			get {
				return ResourceManager.GetString("ZoomFitToWindowDescription", resourceCulture);
			}
		}
		
		internal static string ZoomFitToWindowTooltip {
			get {
				return ResourceManager.GetString("ZoomFitToWindowTooltip", resourceCulture);
			}
		}
		
		internal static string ZoomInCaption {
			get {
				return ResourceManager.GetString("ZoomInCaption", resourceCulture);
			}
		}
		
		internal static string ZoomInDescription {
			get {
				return ResourceManager.GetString("ZoomInDescription", resourceCulture);
			}
		}
		
		internal static string ZoomInTooltip {
			get {
				return ResourceManager.GetString("ZoomInTooltip", resourceCulture);
			}
		}
		
		internal static string ZoomOutCaption {
			get {
				return ResourceManager.GetString("ZoomOutCaption", resourceCulture);
			}
		}
		
		internal static string ZoomOutDescription {
			get {
				return ResourceManager.GetString("ZoomOutDescription", resourceCulture);
			}
		}
		
		internal static string ZoomOutTooltip {
			get {
				return ResourceManager.GetString("ZoomOutTooltip", resourceCulture);
			}
		}
		
		internal static string ZoomTo100Caption {
			get {
				return ResourceManager.GetString("ZoomTo100Caption", resourceCulture);
			}
		}
		
		internal static string ZoomTo100Description {
			get {
				return ResourceManager.GetString("ZoomTo100Description", resourceCulture);
			}
		}
		
		internal static string ZoomTo100Tooltip {
			get {
				return ResourceManager.GetString("ZoomTo100Tooltip", resourceCulture);
			}
		}
	}
}
