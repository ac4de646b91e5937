/*
 * Supplies the diagram manager with images, icons and localized strings through static read-only
 * properties. Each property asks one shared ResourceManager for a single entry by a fixed key. The
 * manager is created lazily on the first property read and then reused. Every lookup passes the
 * static Culture value, so setting Culture once changes the language of all later reads by any
 * caller. Bitmap and Icon properties fetch an object and cast it, while string properties call
 * GetString. No call order is required: whichever property is read first triggers creation of the
 * manager.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Properties {
    /// <summary>
    /// Ein stark typisierte Ressourcenklasse zum Nachschlagen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
    // automatisch generiert.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class DiagramManagerResources {
        /// <summary>
        /// Holds the one ResourceManager shared by every property. It stays null until the
        /// ResourceManager getter first runs, and nothing in this class clears it afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture handed to every lookup. It starts as null, and a null culture makes
        /// ResourceManager use the calling thread's CurrentUICulture at the moment of each read.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        #region Constructor
        /// <summary>
        /// All members are static, so callers never need an instance. The internal constructor
        /// keeps code outside this assembly from creating one.
        /// </summary>
        internal DiagramManagerResources() {
        }
        
        
        #endregion
        #region Properties
        /// <summary>
        /// Ruft die zwischengespeicherte ResourceManager-Instanz ab, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Every resource property in this class reads through this getter, so the first read
            // of any of them is what creates the manager.
            get {
                // The null check and the assignment below take no lock. Two threads reading for
                // the first time at once can each build a manager, and the field keeps whichever
                // assignment runs last. Both are built from the same base name and assembly, so
                // they find the same entries.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name is the namespace plus the class name and has to match the name
                    // under which the resources are embedded in this class's assembly. If no
                    // resources can be found for the requested culture or for the neutral
                    // fallback, the lookup calls throw MissingManifestResourceException instead of
                    // returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramManagerResources", typeof(DiagramManagerResources).Assembly);
                    // Storing the manager lets later reads skip construction. They also reuse the
                    // per-culture resource sets the manager has already loaded.
                    resourceMan = temp;
                }
                // After the first read, callers get the stored instance instead of a new one.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Überschreibt die aktuelle Thread-CurrentUICulture-Eigenschaft aller Ressourcenzuordnungen, die 
        /// diese stark typisierte Ressourcenklasse nutzen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns null until a caller assigns a culture. In that state each lookup follows the
            // UI culture of whichever thread performs it.
            get {
                return resourceCulture;
            }
            // Because the backing field is static, a value set here applies to every property of
            // this class on every thread. Assigning null afterwards returns to per-thread UI
            // culture.
            set {
                // Worked example: with this field null and a thread UI culture of de-DE, a lookup
                // tries de-DE first, then de, then the neutral resources, and returns the first
                // matching entry it finds.
                resourceCulture = value;
            }
        }
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap _030601_16 {
            // Fetching the entry as object first lets one GetObject call serve any stored type.
            // The key string must equal the stored entry name exactly, because lookups are
            // case-sensitive unless IgnoreCase is turned on.
            get {
                // GetObject returns null when no culture in the fallback chain holds this key. The
                // cast below then yields null as well, so a missing image reaches the caller as
                // null rather than as an exception.
                object obj = ResourceManager.GetObject("_030601_16", resourceCulture);
                // If the entry exists but holds something other than a Bitmap, this explicit cast
                // throws InvalidCastException as soon as the property is read.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap _031200_16 {
            // The property keeps no field of its own, so every read repeats the lookup for the
            // current Culture rather than reusing a value from an earlier read.
            get {
                object obj = ResourceManager.GetObject("_031200_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap _031201_16 {
            get {
                object obj = ResourceManager.GetObject("_031201_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap _031202_16 {
            get {
                object obj = ResourceManager.GetObject("_031202_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap _031203_16 {
            get {
                object obj = ResourceManager.GetObject("_031203_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon _031230_32 {
            // The lookup is the same as for the bitmaps above, but the result is cast to Icon, so
            // the entry under this key must have been stored as an icon. A missing key still comes
            // back as null.
            get {
                object obj = ResourceManager.GetObject("_031230_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon _031231_32 {
            // A second icon under a different key. The two are fetched independently, so one being
            // absent does not affect the other.
            get {
                object obj = ResourceManager.GetObject("_031231_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// String properties differ from the image ones. GetString returns the text directly
        /// without a cast. It returns null when no culture in the fallback chain has the key, and
        /// it throws InvalidOperationException if the entry exists but is not a string.
        /// </summary>
        public static string Adapter {
            get {
                return ResourceManager.GetString("Adapter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key passed here matches the property name character for character. Changing one
        /// without the other makes the lookup miss and the property return null.
        /// </summary>
        public static string AddMultiplePortPrototyesCaption {
            get {
                return ResourceManager.GetString("AddMultiplePortPrototyesCaption", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        /// Appearance texts come as three separate keys: caption, description and tooltip. Each can
        /// be translated on its own, and a missing one returns null without affecting the other
        /// two.
        /// </summary>
        public static string AppearanceMenuItemCaption {
            get {
                return ResourceManager.GetString("AppearanceMenuItemCaption", resourceCulture);
            }
        }
        
        public static string AppearanceMenuItemDescription {
            get {
                return ResourceManager.GetString("AppearanceMenuItemDescription", resourceCulture);
            }
        }
        
        public static string AppearanceMenuItemTooltip {
            get {
                return ResourceManager.GetString("AppearanceMenuItemTooltip", resourceCulture);
            }
        }
        
        public static string ApplicationSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ApplicationSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string AtomicSoftwareComponent {
            get {
                return ResourceManager.GetString("AtomicSoftwareComponent", resourceCulture);
            }
        }
        
        public static string Auxiliary {
            get {
                return ResourceManager.GetString("Auxiliary", resourceCulture);
            }
        }
        
        public static string BottomComboBoxItem {
            get {
                return ResourceManager.GetString("BottomComboBoxItem", resourceCulture);
            }
        }
        
        public static string Boundary {
            get {
                return ResourceManager.GetString("Boundary", resourceCulture);
            }
        }
        
        /// <summary>
        /// The library-link texts follow the same caption, description and tooltip split for each
        /// action (break, create, disable, enable). Each of the twelve strings is its own lookup.
        /// </summary>
        public static string BreakLibraryLinkCaption {
            get {
                return ResourceManager.GetString("BreakLibraryLinkCaption", resourceCulture);
            }
        }
        
        public static string BreakLibraryLinkDescription {
            get {
                return ResourceManager.GetString("BreakLibraryLinkDescription", resourceCulture);
            }
        }
        
        public static string BreakLibraryLinkTooltip {
            get {
                return ResourceManager.GetString("BreakLibraryLinkTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// BringToTheFront and SendToTheBack are independent entries. Reading one neither loads nor
        /// checks the other.
        /// </summary>
        public static string BringToTheFrontCaption {
            get {
                return ResourceManager.GetString("BringToTheFrontCaption", resourceCulture);
            }
        }
        
        public static string CalibrationComponent {
            get {
                return ResourceManager.GetString("CalibrationComponent", resourceCulture);
            }
        }
        
        public static string CalibrationElement {
            get {
                return ResourceManager.GetString("CalibrationElement", resourceCulture);
            }
        }
        
        public static string CalibrationReceiverInterface {
            get {
                return ResourceManager.GetString("CalibrationReceiverInterface", resourceCulture);
            }
        }
        
        public static string CalibrationSenderInterface {
            get {
                return ResourceManager.GetString("CalibrationSenderInterface", resourceCulture);
            }
        }
        
        public static string CalibrationSenderReceiverInterface {
            get {
                return ResourceManager.GetString("CalibrationSenderReceiverInterface", resourceCulture);
            }
        }
        
        /// <summary>
        /// The alignment and line-style texts are plain display strings read under the current
        /// Culture. Any text a caller has already copied keeps the language that was in force when
        /// it was read.
        /// </summary>
        public static string CenterComboBoxItem {
            get {
                return ResourceManager.GetString("CenterComboBoxItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// The undo text is fetched on each read, so it follows the Culture in effect when it is
        /// requested, not when the class was first used.
        /// </summary>
        public static string ChangeSettingsUndoCommand {
            get {
                return ResourceManager.GetString("ChangeSettingsUndoCommand", resourceCulture);
            }
        }
        
        public static string ClientInterface {
            get {
                return ResourceManager.GetString("ClientInterface", resourceCulture);
            }
        }
        
        public static string ClientServerInterface {
            get {
                return ResourceManager.GetString("ClientServerInterface", resourceCulture);
            }
        }
        
        public static string ComplexDeviceDriverSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ComplexDeviceDriverSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string ComponentDiagram {
            get {
                return ResourceManager.GetString("ComponentDiagram", resourceCulture);
            }
        }
        
        public static string Components {
            get {
                return ResourceManager.GetString("Components", resourceCulture);
            }
        }
        
        public static string Composition {
            get {
                return ResourceManager.GetString("Composition", resourceCulture);
            }
        }
        
        public static string CompositionDiagram {
            get {
                return ResourceManager.GetString("CompositionDiagram", resourceCulture);
            }
        }
        
        public static string CompositionSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("CompositionSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string CreateLibraryLinkCaption {
            get {
                return ResourceManager.GetString("CreateLibraryLinkCaption", resourceCulture);
            }
        }
        
        public static string CreateLibraryLinkDescription {
            get {
                return ResourceManager.GetString("CreateLibraryLinkDescription", resourceCulture);
            }
        }
        
        public static string CreateLibraryLinkTooltip {
            get {
                return ResourceManager.GetString("CreateLibraryLinkTooltip", resourceCulture);
            }
        }
        
        public static string DashedComboBoxItem {
            get {
                return ResourceManager.GetString("DashedComboBoxItem", resourceCulture);
            }
        }
        
        public static string DataElement {
            get {
                return ResourceManager.GetString("DataElement", resourceCulture);
            }
        }
        
        public static string DelegationPort {
            get {
                return ResourceManager.GetString("DelegationPort", resourceCulture);
            }
        }
        
        public static string DiagramNote {
            get {
                return ResourceManager.GetString("DiagramNote", resourceCulture);
            }
        }
        
        public static string DiagramOverview {
            get {
                return ResourceManager.GetString("DiagramOverview", resourceCulture);
            }
        }
        
        public static string DisableLibraryLinkCaption {
            get {
                return ResourceManager.GetString("DisableLibraryLinkCaption", resourceCulture);
            }
        }
        
        public static string DisableLibraryLinkDescription {
            get {
                return ResourceManager.GetString("DisableLibraryLinkDescription", resourceCulture);
            }
        }
        
        public static string DisableLibraryLinkTooltip {
            get {
                return ResourceManager.GetString("DisableLibraryLinkTooltip", resourceCulture);
            }
        }
        
        public static string DottedComboBoxItem {
            get {
                return ResourceManager.GetString("DottedComboBoxItem", resourceCulture);
            }
        }
        
        public static string EcuAbstractionSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("EcuAbstractionSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string EnableLibraryLinkCaption {
            get {
                return ResourceManager.GetString("EnableLibraryLinkCaption", resourceCulture);
            }
        }
        
        public static string EnableLibraryLinkDescription {
            get {
                return ResourceManager.GetString("EnableLibraryLinkDescription", resourceCulture);
            }
        }
        
        public static string EnableLibraryLinkTooltip {
            get {
                return ResourceManager.GetString("EnableLibraryLinkTooltip", resourceCulture);
            }
        }
        
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        /// <summary>
        /// FindCaption is a separate entry from the caption/description/tooltip triples that follow
        /// for diagrams, elements and ports.
        /// </summary>
        public static string FindCaption {
            get {
                return ResourceManager.GetString("FindCaption", resourceCulture);
            }
        }
        
        public static string FindDiagramsCaption {
            get {
                return ResourceManager.GetString("FindDiagramsCaption", resourceCulture);
            }
        }

        public static string FindDiagramsDescription {
            get {
                return ResourceManager.GetString("FindDiagramsDescription", resourceCulture);
            }
        }
        
        public static string FindDiagramsTooltip {
            get {
                return ResourceManager.GetString("FindDiagramsTooltip", resourceCulture);
            }
        }

        public static string FindElementsCaption {
            get {
                return ResourceManager.GetString("FindElementsCaption", resourceCulture);
            }
        }
        
        public static string FindElementsDescription {
            get {
                return ResourceManager.GetString("FindElementsDescription", resourceCulture);
            }
        }
        
        public static string FindElementsTooltip {
            get {
                return ResourceManager.GetString("FindElementsTooltip", resourceCulture);
            }
        }
        
        public static string FindPortsCaption {
            get {
                return ResourceManager.GetString("FindPortsCaption", resourceCulture);
            }
        }
        
        public static string FindPortsDescription {
            get {
                return ResourceManager.GetString("FindPortsDescription", resourceCulture);
            }
        }
        
        public static string FindPortsTooltip {
            get {
                return ResourceManager.GetString("FindPortsTooltip", resourceCulture);
            }
        }
        
        public static string HelpCaption {
            get {
                return ResourceManager.GetString("HelpCaption", resourceCulture);
            }
        }
        
        public static string HelpDescription {
            get {
                return ResourceManager.GetString("HelpDescription", resourceCulture);
            }
        }
        
        public static string HelpTooltip {
            get {
                return ResourceManager.GetString("HelpTooltip", resourceCulture);
            }
        }
        
        public static string InterfaceElements {
            get {
                return ResourceManager.GetString("InterfaceElements", resourceCulture);
            }
        }
        
        public static string LeftComboBoxItem {
            get {
                return ResourceManager.GetString("LeftComboBoxItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// LibraryCaption is looked up on its own key and is independent of the library-link
        /// captions above.
        /// </summary>
        public static string LibraryCaption {
            get {
                return ResourceManager.GetString("LibraryCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// LocateCaption heads the locate texts. Each target that follows (package manager, project
        /// manager, part and type) again has its own caption, description and tooltip keys.
        /// </summary>
        public static string LocateCaption {
            get {
                return ResourceManager.GetString("LocateCaption", resourceCulture);
            }
        }
        
        public static string LocateInPackageManagerCaption {
            get {
                return ResourceManager.GetString("LocateInPackageManagerCaption", resourceCulture);
            }
        }
        
        public static string LocateInPackageManagerDescription {
            get {
                return ResourceManager.GetString("LocateInPackageManagerDescription", resourceCulture);
            }
        }
        
        public static string LocateInPackageManagerTooltip {
            get {
                return ResourceManager.GetString("LocateInPackageManagerTooltip", resourceCulture);
            }
        }
        
        public static string LocateInProjectManagerCaption {
            get {
                return ResourceManager.GetString("LocateInProjectManagerCaption", resourceCulture);
            }
        }
        
        public static string LocateInProjectManagerDescription {
            get {
                return ResourceManager.GetString("LocateInProjectManagerDescription", resourceCulture);
            }
        }
        
        public static string LocateInProjectManagerTooltip {
            get {
                return ResourceManager.GetString("LocateInProjectManagerTooltip", resourceCulture);
            }
        }
        
        public static string LocatePartCaption {
            get {
                return ResourceManager.GetString("LocatePartCaption", resourceCulture);
            }
        }
        
        public static string LocatePartDescription {
            get {
                return ResourceManager.GetString("LocatePartDescription", resourceCulture);
            }
        }
        
        public static string LocatePartTooltip {
            get {
                return ResourceManager.GetString("LocatePartTooltip", resourceCulture);
            }
        }
        
        public static string LocateTypeCaption {
            get {
                return ResourceManager.GetString("LocateTypeCaption", resourceCulture);
            }
        }

        public static string LocateTypeDescription {
            get {
                return ResourceManager.GetString("LocateTypeDescription", resourceCulture);
            }
        }
        
        public static string LocateTypeTooltip {
            get {
                return ResourceManager.GetString("LocateTypeTooltip", resourceCulture);
            }
        }
        
        public static string ModeDeclarationGroup {
            get {
                return ResourceManager.GetString("ModeDeclarationGroup", resourceCulture);
            }
        }
        
        public static string ModeSwitchReceiverInterface {
            get {
                return ResourceManager.GetString("ModeSwitchReceiverInterface", resourceCulture);
            }
        }
        
        public static string ModeSwitchSenderInterface {
            get {
                return ResourceManager.GetString("ModeSwitchSenderInterface", resourceCulture);
            }
        }
        
        public static string ModeSwitchSenderReceiverInterface {
            get {
                return ResourceManager.GetString("ModeSwitchSenderReceiverInterface", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three "No…Result" strings are returned like any other text. A null here means the
        /// key is missing in every culture tried; it says nothing about whether a search found
        /// anything.
        /// </summary>
        public static string NoDiagramForElementResult {
            get {
                return ResourceManager.GetString("NoDiagramForElementResult", resourceCulture);
            }
        }
        
        public static string NoElementsWithoutDiagramResult {
            get {
                return ResourceManager.GetString("NoElementsWithoutDiagramResult", resourceCulture);
            }
        }
        
        public static string NoPortsResult {
            get {
                return ResourceManager.GetString("NoPortsResult", resourceCulture);
            }
        }
        
        /// <summary>
        /// The captions for the different component types are looked up one key at a time. A
        /// missing translation for one type falls back through parent cultures to the neutral text
        /// independently of the others.
        /// </summary>
        public static string NvBlockSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("NvBlockSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string OpenComponentDiagramCaption {
            get {
                return ResourceManager.GetString("OpenComponentDiagramCaption", resourceCulture);
            }
        }
        
        public static string OpenDefaultDiagramCaption {
            get {
                return ResourceManager.GetString("OpenDefaultDiagramCaption", resourceCulture);
            }
        }
        
        public static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        public static string ParameterSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ParameterSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short keys such as Port, PPort and RPort are matched exactly and case-sensitively, so
        /// PPort and Port are unrelated entries even though one name contains the other.
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PortAndInterfaces {
            get {
                return ResourceManager.GetString("PortAndInterfaces", resourceCulture);
            }
        }
        
        public static string PPort {
            get {
                return ResourceManager.GetString("PPort", resourceCulture);
            }
        }
        
        public static string ReceiverInterface {
            get {
                return ResourceManager.GetString("ReceiverInterface", resourceCulture);
            }
        }
        
        public static string RightComboBoxItem {
            get {
                return ResourceManager.GetString("RightComboBoxItem", resourceCulture);
            }
        }
        
        public static string RPort {
            get {
                return ResourceManager.GetString("RPort", resourceCulture);
            }
        }
        
        public static string SenderInterface {
            get {
                return ResourceManager.GetString("SenderInterface", resourceCulture);
            }
        }
        
        public static string SenderReceiverInterface {
            get {
                return ResourceManager.GetString("SenderReceiverInterface", resourceCulture);
            }
        }
        
        public static string SendToTheBackCaption {
            get {
                return ResourceManager.GetString("SendToTheBackCaption", resourceCulture);
            }
        }
        
        public static string SensorActuatorSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("SensorActuatorSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Server, client, sender and receiver interface texts, together with their combined forms,
        /// are each stored under their own key. There is no shared lookup between, for example,
        /// SenderInterface and SenderReceiverInterface.
        /// </summary>
        public static string ServerInterface {
            get {
                return ResourceManager.GetString("ServerInterface", resourceCulture);
            }
        }
        
        public static string ServiceProxySwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ServiceProxySwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string ServiceSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ServiceSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string SolidComboBoxItem {
            get {
                return ResourceManager.GetString("SolidComboBoxItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is the single word Text and, like every other key here, resolves against the
        /// same base name and the same Culture.
        /// </summary>
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextNote {
            get {
                return ResourceManager.GetString("TextNote", resourceCulture);
            }
        }
        
        public static string Toolbox {
            get {
                return ResourceManager.GetString("Toolbox", resourceCulture);
            }
        }
        
        public static string TopComboBoxItem {
            get {
                return ResourceManager.GetString("TopComboBoxItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// The unused-port caption, description, tooltip and undo text are four separate lookups.
        /// Each can be present or absent on its own, so a caller may receive null for one while the
        /// others resolve.
        /// </summary>
        public static string UnusedPortCaption {
            get {
                return ResourceManager.GetString("UnusedPortCaption", resourceCulture);
            }
        }
        
        public static string UnusedPortDescription {
            get {
                return ResourceManager.GetString("UnusedPortDescription", resourceCulture);
            }
        }
        
        public static string UnusedPortTooltip {
            get {
                return ResourceManager.GetString("UnusedPortTooltip", resourceCulture);
            }
        }
        
        public static string UnusedPortUndoCommand {
            get {
                return ResourceManager.GetString("UnusedPortUndoCommand", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ValidateBranchIcon {
            // Despite its name, this entry is cast to Bitmap rather than Icon, so the stored
            // resource must be a bitmap or the read throws InvalidCastException. An absent key
            // yields null.
            get {
                object obj = ResourceManager.GetObject("ValidateBranchIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each read of this caption repeats the lookup under the current Culture.
        /// </summary>
        public static string ValidationCaption {
            get {
                return ResourceManager.GetString("ValidationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last string property. Like the others, it adds no caching and no null
        /// handling beyond what GetString itself returns.
        /// </summary>
        public static string ZOrderCaption {
            get {
                return ResourceManager.GetString("ZOrderCaption", resourceCulture);
            }
        }
        #endregion
    }
}
