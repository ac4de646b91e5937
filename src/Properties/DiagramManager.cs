/*
 * Serves the diagram manager's localized strings as static read-only properties, each backed by
 * one lookup in a single embedded resource table. The first string property read goes through
 * ResourceManager, which builds the shared ResourceManager from the base name and this type's
 * assembly, stores it in resourceMan, and hands back that same instance on every later read. Each
 * property passes its own key together with resourceCulture. That field stays null until Culture
 * is assigned, so by default lookups follow the calling thread's UI culture. Both fields are
 * static, so assigning Culture changes the culture used by every later read on every thread. No
 * call order is needed, because the manager is built on demand by whichever property is read
 * first.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Properties {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resource {
        
        /// <summary>
        /// Holds the one ResourceManager shared by all properties. It stays null until the
        /// ResourceManager getter runs for the first time, and that getter is the only code here
        /// that writes it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call. It is null unless Culture is assigned; a null
        /// culture makes each lookup use the calling thread's CurrentUICulture at the moment of the
        /// read.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create an instance.
        /// Every member is static, so an instance would carry no state of its own anyway.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Lazy creation: the first read pays for building the manager, and every later read
            // returns the stored instance without building another.
            get {
                // A reference check rather than ==, so the test only asks whether the field has
                // been set yet and depends on no operator defined by the type.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the name of the embedded .resources file in this
                    // assembly, and in its satellite assemblies, without the extension. If no
                    // resources with that name can be found for the neutral culture, string
                    // lookups fail with MissingManifestResourceException and do not return null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.DiagramManager.Properties.Resource", typeof(Resource).Assembly);
                    // The manager is built in a local and only then stored, so the field only ever
                    // receives a fully constructed instance.
                    resourceMan = temp;
                }
                // After the first call this is the only line that runs, so later string reads
                // share the same manager and its already loaded resource sets.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns whatever was last assigned, or null if nothing was, in which case lookups
            // fall back to the thread's UI culture.
            get {
                // A null result here is the normal default, not an error; callers that need the
                // effective culture must look at CultureInfo.CurrentUICulture themselves.
                return resourceCulture;
            }
            // Assigning a culture pins every later string read to that culture, no matter which
            // thread reads it or what that thread's UI culture is. Assigning null restores the
            // per-thread behaviour.
            set {
                // No validation or copy: the CultureInfo reference is stored as given and used as
                // is by the next GetString call.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each string property follows this shape: read ResourceManager, creating it on the first
        /// access, then look up one fixed key in resourceCulture. The result is null when no
        /// culture in the fallback chain holds that key.
        /// </summary>
        public static string AdaptiveApplicationSwComponentTypeCaption {
            // The getter does fresh work on every read. Nothing here caches the string, so a
            // change to Culture takes effect on the very next read.
            get {
                // Lookup falls back from the specific culture to its parent and then to the
                // neutral resources. With Culture set to de-DE, for example, it tries de-DE, then
                // de, then the neutral table, and returns the first match.
                return ResourceManager.GetString("AdaptiveApplicationSwComponentTypeCaption", resourceCulture);
            }
        }

        /// <summary>
        /// The key is matched exactly and case-sensitively. This entry is separate from
        /// AddConntectedElementsCaption below, and a value stored under one is never returned for
        /// the other.
        /// </summary>
        public static string AddConnectedElementsCaption {
            get {
                return ResourceManager.GetString("AddConnectedElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same key text as the Caption entry above apart from the suffix; the two are independent
        /// resource entries and can hold different text.
        /// </summary>
        public static string AddConnectedElementsTransaction {
            get {
                return ResourceManager.GetString("AddConnectedElementsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "AddConntectedElementsCaption" letter for letter. Renaming either the property
        /// or the key without changing the .resx entry makes the getter return null.
        /// </summary>
        public static string AddConntectedElementsCaption {
            get {
                return ResourceManager.GetString("AddConntectedElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spelled exactly like the property; lookups do not ignore case, so a resource stored
        /// under a different spelling or casing is not found.
        /// </summary>
        public static string AddConntectedPortPrototypeElementsCaption {
            get {
                return ResourceManager.GetString("AddConntectedPortPrototypeElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another lookup keyed on the "Conntected" spelling, matching the two entries above it.
        /// </summary>
        public static string AddConntectedSwComponentPrototypeElementsCaption {
            get {
                return ResourceManager.GetString("AddConntectedSwComponentPrototypeElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain key lookup; if the satellite table for the current culture lacks this key, the
        /// neutral value comes back and not null.
        /// </summary>
        public static string AddElementsCaption {
            get {
                return ResourceManager.GetString("AddElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction-suffixed keys are looked up exactly like caption keys; the getter does
        /// nothing different for them.
        /// </summary>
        public static string AddElementsTransaction {
            get {
                return ResourceManager.GetString("AddElementsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// A single lookup through the shared manager; reading it before anything else is harmless
        /// because ResourceManager builds itself on demand.
        /// </summary>
        public static string AddExistingCaption {
            get {
                return ResourceManager.GetString("AddExistingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Paired with the WithoutDiagram variant below; the two differ only in key text and
        /// resolve to separate entries.
        /// </summary>
        public static string AddExistingDelegationPortPrototypesTransaction {
            get {
                return ResourceManager.GetString("AddExistingDelegationPortPrototypesTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate key from the entry above; neither falls back to the other when missing.
        /// </summary>
        public static string AddExistingDelegationPortPrototypesWithoutDiagramTransaction {
            get {
                return ResourceManager.GetString("AddExistingDelegationPortPrototypesWithoutDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Category descriptions are plain strings here. If the stored text holds placeholders,
        /// this getter returns them unfilled.
        /// </summary>
        public static string AddExistingDialogDelegationPortPrototypesCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogDelegationPortPrototypesCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is long but is still one literal, so it is matched as a single unbroken name.
        /// </summary>
        public static string AddExistingDialogDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Direct lookup with the current resourceCulture.
        /// </summary>
        public static string AddExistingDialogDelegationPortPrototypesWithoutDiagramCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogDelegationPortPrototypesWithoutDiagramCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key below is split into two literals for line length only.
        /// </summary>
        public static string AddExistingDialogDelegationPortPrototypesWithoutDiagramToServiceConnectionDiagramCategoryDescription {
            get {
                // Both parts are constants, so the compiler joins them into one string, and the
                // key looked up is the whole name with no space at the join. Changing either half,
                // or adding a character at the split, changes the key and the getter returns null.
                return ResourceManager.GetString("AddExistingDialogDelegationPortPrototypesWithoutDiagramToServiceConnectionDiagramCa" +
                        "tegoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Header info text is looked up like any caption; any formatting of the returned text is
        /// up to the reader.
        /// </summary>
        public static string AddExistingDialogHeaderInfoText {
            get {
                return ResourceManager.GetString("AddExistingDialogHeaderInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Exact-key lookup; the manager's fallback chain applies as for every property here.
        /// </summary>
        public static string AddExistingDialogHeaderSwComponentPrototypesCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogHeaderSwComponentPrototypesCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another key split across two literals.
        /// </summary>
        public static string AddExistingDialogHeaderSwComponentPrototypesToServiceConnectionDiagramCategoryDescription {
            get {
                // The join falls between "Descript" and "ion"; the compiler concatenates them, so
                // the looked-up key ends in "Description" with nothing between the halves.
                return ResourceManager.GetString("AddExistingDialogHeaderSwComponentPrototypesToServiceConnectionDiagramCategoryDescript" +
                        "ion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain lookup of the WithoutDiagram description key.
        /// </summary>
        public static string AddExistingDialogSwComponentPrototypesWithoutDiagramCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogSwComponentPrototypesWithoutDiagramCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Split key; the halves meet inside the word "Category".
        /// </summary>
        public static string AddExistingDialogSwComponentPrototypesWithoutDiagramToServiceConnectionDiagramCategoryDescription {
            get {
                // Joined at compile time into one constant, so there is no runtime concatenation
                // cost on each read.
                return ResourceManager.GetString("AddExistingDialogSwComponentPrototypesWithoutDiagramToServiceConnectionDiagramCategor" +
                        "yDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Category description key for the component-type group; it is a separate entry from the
        /// prototype descriptions above.
        /// </summary>
        public static string AddExistingDialogSwComponentTypesCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogSwComponentTypesCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Single-literal key, looked up as is.
        /// </summary>
        public static string AddExistingDialogUnconnectedDelegationPortPrototypesCategoryDescription {
            get {
                return ResourceManager.GetString("AddExistingDialogUnconnectedDelegationPortPrototypesCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Split key; the two literals meet inside "Category".
        /// </summary>
        public static string AddExistingDialogUnconnectedDelegationPortPrototypesToServiceConnectionDiagramCategoryDescription {
            get {
                // "Catego" and "ryDescription" are joined at compile time; the resulting key has
                // to match the .resx entry exactly.
                return ResourceManager.GetString("AddExistingDialogUnconnectedDelegationPortPrototypesToServiceConnectionDiagramCatego" +
                        "ryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and transaction keys for the same action are separate entries and may be
        /// localized independently.
        /// </summary>
        public static string AddExistingElementsCaption {
            get {
                return ResourceManager.GetString("AddExistingElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookup of the transaction text; returns null if neither the current nor the neutral
        /// table has it.
        /// </summary>
        public static string AddExistingElementsTransaction {
            get {
                return ResourceManager.GetString("AddExistingElementsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string AddExistingPortInterfaceCaption {
            get {
                return ResourceManager.GetString("AddExistingPortInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain transaction-key lookup paired with the caption above.
        /// </summary>
        public static string AddExistingPortInterfaceTransaction {
            get {
                return ResourceManager.GetString("AddExistingPortInterfaceTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction key for existing prototypes; it is distinct from the WithoutDiagram variant
        /// that follows.
        /// </summary>
        public static string AddExistingSwComponentPrototypesTransaction {
            get {
                return ResourceManager.GetString("AddExistingSwComponentPrototypesTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate entry from the one above, despite the shared prefix.
        /// </summary>
        public static string AddExistingSwComponentPrototypesWithoutDiagramTransaction {
            get {
                return ResourceManager.GetString("AddExistingSwComponentPrototypesWithoutDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookup for the component-type variant of the add-existing transaction text.
        /// </summary>
        public static string AddExistingSwComponentTypesTransaction {
            get {
                return ResourceManager.GetString("AddExistingSwComponentTypesTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key includes "Click" in the middle; the getter matches exactly that text.
        /// </summary>
        public static string AddExistingUnconnectedDelegationPortPrototypesClickTransaction {
            get {
                return ResourceManager.GetString("AddExistingUnconnectedDelegationPortPrototypesClickTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular "Element" in this key, unlike AddElementsCaption above; they are different
        /// entries.
        /// </summary>
        public static string AddingElementCaption {
            get {
                return ResourceManager.GetString("AddingElementCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Direct lookup; reading it has no effect on any other property.
        /// </summary>
        public static string AddingElementsToDiagramTransaction {
            get {
                return ResourceManager.GetString("AddingElementsToDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AddingNew... keys below form a family that differs only in the element word; each
        /// getter reads its own entry.
        /// </summary>
        public static string AddingNewBoundaryElementToDiagramTransaction {
            get {
                return ResourceManager.GetString("AddingNewBoundaryElementToDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as the boundary transaction above, with its own key.
        /// </summary>
        public static string AddingNewDiagramNoteElementToDiagramTransaction {
            get {
                return ResourceManager.GetString("AddingNewDiagramNoteElementToDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key for the text-element variant; independent of the text-note variant that follows.
        /// </summary>
        public static string AddingNewTextElementToDiagramTransaction {
            get {
                return ResourceManager.GetString("AddingNewTextElementToDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// TextNote key, kept apart from the Text key above.
        /// </summary>
        public static string AddingNewTextNoteElementToDiagramTransaction {
            get {
                return ResourceManager.GetString("AddingNewTextNoteElementToDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain transaction-key lookup.
        /// </summary>
        public static string AddPortPrototypeTransaction {
            get {
                return ResourceManager.GetString("AddPortPrototypeTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Long key, still a single literal, so no join to keep in step.
        /// </summary>
        public static string AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction {
            get {
                return ResourceManager.GetString("AddSwComponentPrototypeWithSwComponentTypeReferenceTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup through the shared manager.
        /// </summary>
        public static string AdjustingSpaceBetweenDiagramElementsTransaction {
            get {
                return ResourceManager.GetString("AdjustingSpaceBetweenDiagramElementsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup through the shared manager.
        /// </summary>
        public static string AligningDiagramElementsTransaction {
            get {
                return ResourceManager.GetString("AligningDiagramElementsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses the "Auxilary" spelling, while AuxiliariesCaption and
        /// AuxiliaryToolboxCaption further down use "Auxiliar"; each getter finds only the entry
        /// spelled like its own key.
        /// </summary>
        public static string AllAuxilaryElementsCaption {
            get {
                return ResourceManager.GetString("AllAuxilaryElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The All... captions below are independent entries looked up one by one; none is derived
        /// from another.
        /// </summary>
        public static string AllCompatibleConnectedPortsCaption {
            get {
                return ResourceManager.GetString("AllCompatibleConnectedPortsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Exact-key lookup.
        /// </summary>
        public static string AllCompatibleConnectionsCaption {
            get {
                return ResourceManager.GetString("AllCompatibleConnectionsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Exact-key lookup.
        /// </summary>
        public static string AllComponentsCaption {
            get {
                return ResourceManager.GetString("AllComponentsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Exact-key lookup; distinct from AllCompatibleConnectionsCaption and
        /// AllIncompatibleConnectionsCaption.
        /// </summary>
        public static string AllConnectionsCaption {
            get {
                return ResourceManager.GetString("AllConnectionsCaption", resourceCulture);
            }
        }
        
        public static string AllDelegationPortsCaption {
            get {
                return ResourceManager.GetString("AllDelegationPortsCaption", resourceCulture);
            }
        }
        
        public static string AllElementsCaption {
            get {
                return ResourceManager.GetString("AllElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookup of the incompatible-ports caption; paired with the compatible one above but
        /// stored apart.
        /// </summary>
        public static string AllIncompatibleConnectedPortsCaption {
            get {
                return ResourceManager.GetString("AllIncompatibleConnectedPortsCaption", resourceCulture);
            }
        }
        
        public static string AllIncompatibleConnectionsCaption {
            get {
                return ResourceManager.GetString("AllIncompatibleConnectionsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string AllPortsCaption {
            get {
                return ResourceManager.GetString("AllPortsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// With/without interface captions are two separate keys; a missing translation in one does
        /// not affect the other.
        /// </summary>
        public static string AllPortsWithInterfaceCaption {
            get {
                return ResourceManager.GetString("AllPortsWithInterfaceCaption", resourceCulture);
            }
        }
        
        public static string AllPortsWithoutInterfaceCaption {
            get {
                return ResourceManager.GetString("AllPortsWithoutInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Toolbox caption lookup.
        /// </summary>
        public static string AllToolboxCaption {
            get {
                return ResourceManager.GetString("AllToolboxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is "APathCaption" exactly, with two capitals at the start; case-sensitive
        /// matching means "ApathCaption" would not be found.
        /// </summary>
        public static string APathCaption {
            get {
                return ResourceManager.GetString("APathCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without the Caption suffix; AppearanceCaption below is a different entry, and the
        /// two may hold different text.
        /// </summary>
        public static string Appearance {
            get {
                return ResourceManager.GetString("Appearance", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate entry from Appearance above.
        /// </summary>
        public static string AppearanceCaption {
            get {
                return ResourceManager.GetString("AppearanceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AppearanceOf... captions are looked up individually by key.
        /// </summary>
        public static string AppearanceOfComponentsCaption {
            get {
                return ResourceManager.GetString("AppearanceOfComponentsCaption", resourceCulture);
            }
        }
        
        public static string AppearanceOfConnectionsCaption {
            get {
                return ResourceManager.GetString("AppearanceOfConnectionsCaption", resourceCulture);
            }
        }
        
        public static string AppearanceOfPortInterfacesCaption {
            get {
                return ResourceManager.GetString("AppearanceOfPortInterfacesCaption", resourceCulture);
            }
        }
        
        public static string AppearanceOfPortPrototypesCaption {
            get {
                return ResourceManager.GetString("AppearanceOfPortPrototypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption lookup for this component type; each type caption in this class has its own
        /// entry.
        /// </summary>
        public static string ApplicationSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ApplicationSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string ApplyElementStyleCaption {
            get {
                return ResourceManager.GetString("ApplyElementStyleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string ApplyingStyleToDiagramElementTransaction {
            get {
                return ResourceManager.GetString("ApplyingStyleToDiagramElementTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short key with no suffix; looked up exactly as "ApplyTo".
        /// </summary>
        public static string ApplyTo {
            get {
                return ResourceManager.GetString("ApplyTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Export format captions for PNG, XML and XPS are three separate keys.
        /// </summary>
        public static string AsPngCaption {
            get {
                return ResourceManager.GetString("AsPngCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without any suffix, distinct from AssemblyPortsCaption.
        /// </summary>
        public static string AssemblyConnections {
            get {
                return ResourceManager.GetString("AssemblyConnections", resourceCulture);
            }
        }
        
        public static string AssemblyPortsCaption {
            get {
                return ResourceManager.GetString("AssemblyPortsCaption", resourceCulture);
            }
        }
        
        public static string AsXmlCaption {
            get {
                return ResourceManager.GetString("AsXmlCaption", resourceCulture);
            }
        }
        
        public static string AsXpsCaption {
            get {
                return ResourceManager.GetString("AsXpsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The casing "Autolayouting" in this key differs from "AutoLayout" in
        /// AutoLayoutTransaction below; the matching is case-sensitive, so both entries must exist
        /// separately.
        /// </summary>
        public static string AutolayoutingConnectorsTransaction {
            get {
                return ResourceManager.GetString("AutolayoutingConnectorsTransaction", resourceCulture);
            }
        }
        
        public static string AutolayoutingPortsTransaction {
            get {
                return ResourceManager.GetString("AutolayoutingPortsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in "Titel", not "Title"; the getter looks for exactly that spelling.
        /// </summary>
        public static string AutolayoutPortPrototypesOptionsDialogTitel {
            get {
                return ResourceManager.GetString("AutolayoutPortPrototypesOptionsDialogTitel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Capital L in "AutoLayout"; a separate entry from the Autolayouting keys above.
        /// </summary>
        public static string AutoLayoutTransaction {
            get {
                return ResourceManager.GetString("AutoLayoutTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spelled "Autor" as written; looked up without alteration.
        /// </summary>
        public static string AutorCaption {
            get {
                return ResourceManager.GetString("AutorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate entry from AutosizingDiagramElementsTransaction below.
        /// </summary>
        public static string AutoSizeTransaction {
            get {
                return ResourceManager.GetString("AutoSizeTransaction", resourceCulture);
            }
        }
        
        public static string AutosizingDiagramElementsTransaction {
            get {
                return ResourceManager.GetString("AutosizingDiagramElementsTransaction", resourceCulture);
            }
        }

        /// <summary>
        /// AuxiliariesCaption, AuxiliariesCategoryCaption and AuxiliariesCategoryDescription are
        /// three distinct keys, each resolved on its own.
        /// </summary>
        public static string AuxiliariesCaption {
            get {
                return ResourceManager.GetString("AuxiliariesCaption", resourceCulture);
            }
        }
        
        public static string AuxiliariesCategoryCaption {
            get {
                return ResourceManager.GetString("AuxiliariesCategoryCaption", resourceCulture);
            }
        }
        
        public static string AuxiliariesCategoryDescription {
            get {
                return ResourceManager.GetString("AuxiliariesCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Toolbox caption for the auxiliary group.
        /// </summary>
        public static string AuxiliaryToolboxCaption {
            get {
                return ResourceManager.GetString("AuxiliaryToolboxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "AvoidNodesLineStyle"; the caption below uses "AvoidsNode", so the two names are not
        /// interchangeable.
        /// </summary>
        public static string AvoidNodesLineStyle {
            get {
                return ResourceManager.GetString("AvoidNodesLineStyle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up "AvoidsNodeLineStyleCaption" exactly, with the s after "Avoid" and singular
        /// "Node".
        /// </summary>
        public static string AvoidsNodeLineStyleCaption {
            get {
                return ResourceManager.GetString("AvoidsNodeLineStyleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Formatting captions such as background, border colour, style and thickness are separate
        /// entries.
        /// </summary>
        public static string BackgroundColorCaption {
            get {
                return ResourceManager.GetString("BackgroundColorCaption", resourceCulture);
            }
        }
        
        public static string BorderColorCaption {
            get {
                return ResourceManager.GetString("BorderColorCaption", resourceCulture);
            }
        }
        
        public static string BorderStyleCaption {
            get {
                return ResourceManager.GetString("BorderStyleCaption", resourceCulture);
            }
        }
        
        public static string BorderThicknessCaption {
            get {
                return ResourceManager.GetString("BorderThicknessCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Side captions for bottom, left, right and top are each separate keys.
        /// </summary>
        public static string BottomSideCaption {
            get {
                return ResourceManager.GetString("BottomSideCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Singular caption key; BoundaryElements below is a different entry.
        /// </summary>
        public static string BoundaryCaption {
            get {
                return ResourceManager.GetString("BoundaryCaption", resourceCulture);
            }
        }
        
        public static string BoundaryElements {
            get {
                return ResourceManager.GetString("BoundaryElements", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and transaction keys for z-order actions are separate entries.
        /// </summary>
        public static string BringForwardCaption {
            get {
                return ResourceManager.GetString("BringForwardCaption", resourceCulture);
            }
        }
        
        public static string BringingDiagramElementForwardTransaction {
            get {
                return ResourceManager.GetString("BringingDiagramElementForwardTransaction", resourceCulture);
            }
        }
        
        public static string BringingDiagramElementToTopTransaction {
            get {
                return ResourceManager.GetString("BringingDiagramElementToTopTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string BringToTopCaption {
            get {
                return ResourceManager.GetString("BringToTopCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Button text keys use a "Button" prefix rather than a Caption suffix; lookup is the same.
        /// </summary>
        public static string ButtonChooseExportFile {
            get {
                return ResourceManager.GetString("ButtonChooseExportFile", resourceCulture);
            }
        }
        
        public static string ButtonExport {
            get {
                return ResourceManager.GetString("ButtonExport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "Cancel"; a resource table may hold other keys that contain this word, but only
        /// this exact name matches.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message text is returned as stored; this getter formats nothing.
        /// </summary>
        public static string CannotExportBitmapMessage {
            get {
                return ResourceManager.GetString("CannotExportBitmapMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction-key lookup.
        /// </summary>
        public static string CanPasteAsLinkCheckTransaction {
            get {
                return ResourceManager.GetString("CanPasteAsLinkCheckTransaction", resourceCulture);
            }
        }
        
        public static string CanPasteCheckTransaction {
            get {
                return ResourceManager.GetString("CanPasteCheckTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "CaseSensitive"; the tooltip below is its own entry.
        /// </summary>
        public static string CaseSensitive {
            get {
                return ResourceManager.GetString("CaseSensitive", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tooltip lookup; independent of the CaseSensitive label above.
        /// </summary>
        public static string CaseSensitiveFilterOptionTooltip {
            get {
                return ResourceManager.GetString("CaseSensitiveFilterOptionTooltip", resourceCulture);
            }
        }
        
        public static string ChangingConnectorElementPointsTransaction {
            get {
                return ResourceManager.GetString("ChangingConnectorElementPointsTransaction", resourceCulture);
            }
        }
        
        public static string ChangingLineStyleTransaction {
            get {
                return ResourceManager.GetString("ChangingLineStyleTransaction", resourceCulture);
            }
        }
        
        public static string ChangingPortVisibilityTransaction {
            get {
                return ResourceManager.GetString("ChangingPortVisibilityTransaction", resourceCulture);
            }
        }
        
        public static string ChangingVisibilityOfDiagramElementsTransaction {
            get {
                return ResourceManager.GetString("ChangingVisibilityOfDiagramElementsTransaction", resourceCulture);
            }
        }
        
        public static string CheckConnectionCompatibilityCaption {
            get {
                return ResourceManager.GetString("CheckConnectionCompatibilityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string CleanupTransaction {
            get {
                return ResourceManager.GetString("CleanupTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string ClearCaption {
            get {
                return ResourceManager.GetString("ClearCaption", resourceCulture);
            }
        }
        
        public static string ClearsTheCurrentSearchExpressionTooltip {
            get {
                return ResourceManager.GetString("ClearsTheCurrentSearchExpressionTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Interface-kind caption lookup.
        /// </summary>
        public static string ClientServerInterfaceCaption {
            get {
                return ResourceManager.GetString("ClientServerInterfaceCaption", resourceCulture);
            }
        }
        
        public static string ClosesTheDiagramToolbarTooltip {
            get {
                return ResourceManager.GetString("ClosesTheDiagramToolbarTooltip", resourceCulture);
            }
        }
        
        public static string CloseToolbarCaption {
            get {
                return ResourceManager.GetString("CloseToolbarCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Collapse captions for ports and interfaces are separate keys.
        /// </summary>
        public static string CollapseCaption {
            get {
                return ResourceManager.GetString("CollapseCaption", resourceCulture);
            }
        }
        
        public static string CollapseDelegationPortsCaption {
            get {
                return ResourceManager.GetString("CollapseDelegationPortsCaption", resourceCulture);
            }
        }
        
        public static string CollapseInterfacesCaption {
            get {
                return ResourceManager.GetString("CollapseInterfacesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string CollapsingPortInterfaceElementsTransaction {
            get {
                return ResourceManager.GetString("CollapsingPortInterfaceElementsTransaction", resourceCulture);
            }
        }
        
        public static string CollectDataTransaction {
            get {
                return ResourceManager.GetString("CollectDataTransaction", resourceCulture);
            }
        }
        
        public static string CollectPortPrototypesTransaction {
            get {
                return ResourceManager.GetString("CollectPortPrototypesTransaction", resourceCulture);
            }
        }
        
        public static string CompatibleConnectionsCaption {
            get {
                return ResourceManager.GetString("CompatibleConnectionsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Component-type caption lookup.
        /// </summary>
        public static string ComplexDeviceDriverSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ComplexDeviceDriverSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string ComponentCaption {
            get {
                return ResourceManager.GetString("ComponentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// ComponentsCaption, ComponentsCategoryDescription, ComponentsGroupCaption and
        /// ComponentsToolboxCaption are four independent entries.
        /// </summary>
        public static string ComponentsCaption {
            get {
                return ResourceManager.GetString("ComponentsCaption", resourceCulture);
            }
        }
        
        public static string ComponentsCategoryDescription {
            get {
                return ResourceManager.GetString("ComponentsCategoryDescription", resourceCulture);
            }
        }
        
        public static string ComponentsGroupCaption {
            get {
                return ResourceManager.GetString("ComponentsGroupCaption", resourceCulture);
            }
        }
        
        public static string ComponentsToolboxCaption {
            get {
                return ResourceManager.GetString("ComponentsToolboxCaption", resourceCulture);
            }
        }
        
        public static string CompositionSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("CompositionSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string ConfigureLineStyleCaption {
            get {
                return ResourceManager.GetString("ConfigureLineStyleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses "ComSpec" with a capital S, while ToReplaceComspecListCaption uses
        /// "Comspec"; the casing of each key must match its own .resx entry.
        /// </summary>
        public static string ConfirmComSpecReplacement {
            get {
                return ResourceManager.GetString("ConfirmComSpecReplacement", resourceCulture);
            }
        }
        
        public static string ConnectedPortPrototypesTooltip {
            get {
                return ResourceManager.GetString("ConnectedPortPrototypesTooltip", resourceCulture);
            }
        }
        
        public static string ConnectedPortsCaption {
            get {
                return ResourceManager.GetString("ConnectedPortsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in "Toopltip" exactly; a resource stored as
        /// "ConnectionCannotBeCreatedTooltip" would not be found by this getter.
        /// </summary>
        public static string ConnectionCannotBeCreatedToopltip {
            get {
                return ResourceManager.GetString("ConnectionCannotBeCreatedToopltip", resourceCulture);
            }
        }
        
        public static string ConnectionCaption {
            get {
                return ResourceManager.GetString("ConnectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without a Caption suffix; returned as stored.
        /// </summary>
        public static string ConnectionHidingTool {
            get {
                return ResourceManager.GetString("ConnectionHidingTool", resourceCulture);
            }
        }
        
        public static string ConnectionRoutingCaption {
            get {
                return ResourceManager.GetString("ConnectionRoutingCaption", resourceCulture);
            }
        }
        
        public static string ConnectionsCaption {
            get {
                return ResourceManager.GetString("ConnectionsCaption", resourceCulture);
            }
        }
        
        public static string ConnectionsCategoryDescription {
            get {
                return ResourceManager.GetString("ConnectionsCategoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dialog caption lookup.
        /// </summary>
        public static string ConnectionsDialogCaption {
            get {
                return ResourceManager.GetString("ConnectionsDialogCaption", resourceCulture);
            }
        }
        
        public static string ConnectionsGroupCaption {
            get {
                return ResourceManager.GetString("ConnectionsGroupCaption", resourceCulture);
            }
        }
        
        public static string ConnectionTypeCaption {
            get {
                return ResourceManager.GetString("ConnectionTypeCaption", resourceCulture);
            }
        }
        
        public static string ConnectPortPrototypesCaption {
            get {
                return ResourceManager.GetString("ConnectPortPrototypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another key ending in "Titel".
        /// </summary>
        public static string ConnectPortPrototypesDialogTitel {
            get {
                return ResourceManager.GetString("ConnectPortPrototypesDialogTitel", resourceCulture);
            }
        }
        
        public static string CopyAsImageCaption {
            get {
                return ResourceManager.GetString("CopyAsImageCaption", resourceCulture);
            }
        }
        
        public static string CopyCaption {
            get {
                return ResourceManager.GetString("CopyCaption", resourceCulture);
            }
        }
        
        public static string CopyElementStyleCaption {
            get {
                return ResourceManager.GetString("CopyElementStyleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture keys return plain strings; this getter does no parsing, and the value comes back
        /// exactly as the resource holds it.
        /// </summary>
        public static string CopyGesture {
            get {
                return ResourceManager.GetString("CopyGesture", resourceCulture);
            }
        }
        
        public static string CopyingCaption {
            get {
                return ResourceManager.GetString("CopyingCaption", resourceCulture);
            }
        }
        
        public static string CopyingStyleFromDiagramElementTransaction {
            get {
                return ResourceManager.GetString("CopyingStyleFromDiagramElementTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another gesture key, returned unparsed.
        /// </summary>
        public static string CopyStyleGesture {
            get {
                return ResourceManager.GetString("CopyStyleGesture", resourceCulture);
            }
        }
        
        public static string CopyTransaction {
            get {
                return ResourceManager.GetString("CopyTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message lookup; null if the key is absent from every table in the fallback chain.
        /// </summary>
        public static string CouldNotFindAnyElementsInTheCurrentDiagramMessage {
            get {
                return ResourceManager.GetString("CouldNotFindAnyElementsInTheCurrentDiagramMessage", resourceCulture);
            }
        }
        
        public static string CreatedAtCaption {
            get {
                return ResourceManager.GetString("CreatedAtCaption", resourceCulture);
            }
        }
        
        public static string CreatedByCaption {
            get {
                return ResourceManager.GetString("CreatedByCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string CreateDelegationPortPrototypeCaption {
            get {
                return ResourceManager.GetString("CreateDelegationPortPrototypeCaption", resourceCulture);
            }
        }
        
        public static string CreateDiagramDialogHeaderInfoText {
            get {
                return ResourceManager.GetString("CreateDiagramDialogHeaderInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plural and singular connector transaction keys are separate entries.
        /// </summary>
        public static string CreateNewConnectorsTransaction {
            get {
                return ResourceManager.GetString("CreateNewConnectorsTransaction", resourceCulture);
            }
        }
        
        public static string CreateNewConnectorTransaction {
            get {
                return ResourceManager.GetString("CreateNewConnectorTransaction", resourceCulture);
            }
        }
        
        public static string CreateNewDelegationPortPrototypeTransaction {
            get {
                return ResourceManager.GetString("CreateNewDelegationPortPrototypeTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and transaction for a new diagram are looked up separately.
        /// </summary>
        public static string CreateNewDiagramCaption {
            get {
                return ResourceManager.GetString("CreateNewDiagramCaption", resourceCulture);
            }
        }

        public static string CreateNewDiagramTransaction {
            get {
                return ResourceManager.GetString("CreateNewDiagramTransaction", resourceCulture);
            }
        }
        
        public static string CreateSwConnectorElementsTransaction {
            get {
                return ResourceManager.GetString("CreateSwConnectorElementsTransaction", resourceCulture);
            }
        }
        
        public static string CreatingOrUpdatingDiagramTransaction {
            get {
                return ResourceManager.GetString("CreatingOrUpdatingDiagramTransaction", resourceCulture);
            }
        }
        
        public static string CreatingPortsWithPortConnectorTransaction {
            get {
                return ResourceManager.GetString("CreatingPortsWithPortConnectorTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "CustomLineStyle"; CustomLineStyleCaption below is a different entry.
        /// </summary>
        public static string CustomLineStyle {
            get {
                return ResourceManager.GetString("CustomLineStyle", resourceCulture);
            }
        }
        
        public static string CustomLineStyleCaption {
            get {
                return ResourceManager.GetString("CustomLineStyleCaption", resourceCulture);
            }
        }
        
        public static string DataElementCaption {
            get {
                return ResourceManager.GetString("DataElementCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Default-value keys such as this one are still only looked up; any use as an initial name
        /// happens wherever the string is read.
        /// </summary>
        public static string DefaultBoundaryName {
            get {
                return ResourceManager.GetString("DefaultBoundaryName", resourceCulture);
            }
        }
        
        public static string DefaultDiagramTextValue {
            get {
                return ResourceManager.GetString("DefaultDiagramTextValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain lookup of the default free-text value.
        /// </summary>
        public static string DefaultFreeTextNoticeValue {
            get {
                return ResourceManager.GetString("DefaultFreeTextNoticeValue", resourceCulture);
            }
        }
        
        public static string DelegationConnections {
            get {
                return ResourceManager.GetString("DelegationConnections", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in "Prototyes", so it differs from DelegationPortPrototypesCaption below in
        /// both spelling and suffix.
        /// </summary>
        public static string DelegationPortPrototyes {
            get {
                return ResourceManager.GetString("DelegationPortPrototyes", resourceCulture);
            }
        }
        
        public static string DelegationPortPrototypesCaption {
            get {
                return ResourceManager.GetString("DelegationPortPrototypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Distinct key from the AddExisting... WithoutDiagram entries above.
        /// </summary>
        public static string DelegationPortPrototypesWithoutDiagram {
            get {
                return ResourceManager.GetString("DelegationPortPrototypesWithoutDiagram", resourceCulture);
            }
        }
        
        public static string DeleteCaption {
            get {
                return ResourceManager.GetString("DeleteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string DeleteInputGesture {
            get {
                return ResourceManager.GetString("DeleteInputGesture", resourceCulture);
            }
        }
        
        public static string DeleteTransaction {
            get {
                return ResourceManager.GetString("DeleteTransaction", resourceCulture);
            }
        }
        
        public static string DescriptionCaption {
            get {
                return ResourceManager.GetString("DescriptionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without a suffix; plain lookup.
        /// </summary>
        public static string DiagramElementVisibility {
            get {
                return ResourceManager.GetString("DiagramElementVisibility", resourceCulture);
            }
        }
        
        public static string DiagramNoteCaption {
            get {
                return ResourceManager.GetString("DiagramNoteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plural key; DiagramNoteCaption above is a separate entry.
        /// </summary>
        public static string DiagramNotes {
            get {
                return ResourceManager.GetString("DiagramNotes", resourceCulture);
            }
        }
        
        public static string DiagramsCaption {
            get {
                return ResourceManager.GetString("DiagramsCaption", resourceCulture);
            }
        }
        
        public static string DiagramTextCaption {
            get {
                return ResourceManager.GetString("DiagramTextCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString only returns string entries; if this key were stored as a non-string resource
        /// such as a file reference or binary, the call would throw InvalidOperationException and
        /// not return null.
        /// </summary>
        public static string DiagramXmlFormatSchema {
            get {
                return ResourceManager.GetString("DiagramXmlFormatSchema", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string DotsCaption {
            get {
                return ResourceManager.GetString("DotsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string DragOverTransaction {
            get {
                return ResourceManager.GetString("DragOverTransaction", resourceCulture);
            }
        }
        
        public static string EcuAbstractionSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("EcuAbstractionSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key starts with "ECU" in capitals, unlike "EcuAbstraction" above; each is matched
        /// with its own casing.
        /// </summary>
        public static string ECUConfigurationsAreNotSynchronousMessage {
            get {
                return ResourceManager.GetString("ECUConfigurationsAreNotSynchronousMessage", resourceCulture);
            }
        }
        
        public static string EditingDiagramElementTextTransaction {
            get {
                return ResourceManager.GetString("EditingDiagramElementTextTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and tooltip for the edit mode are separate keys.
        /// </summary>
        public static string EditModeConnectionModeCaption {
            get {
                return ResourceManager.GetString("EditModeConnectionModeCaption", resourceCulture);
            }
        }
        
        public static string EditModeConnectionModeTooltip {
            get {
                return ResourceManager.GetString("EditModeConnectionModeTooltip", resourceCulture);
            }
        }
        
        public static string EditTextCaption {
            get {
                return ResourceManager.GetString("EditTextCaption", resourceCulture);
            }
        }
        
        public static string EditTextDialogTitleCaption {
            get {
                return ResourceManager.GetString("EditTextDialogTitleCaption", resourceCulture);
            }
        }
        
        public static string ElementsCaption {
            get {
                return ResourceManager.GetString("ElementsCaption", resourceCulture);
            }
        }
        
        public static string ElementsDialogCaption {
            get {
                return ResourceManager.GetString("ElementsDialogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; StartPortPrototype further down is its counterpart and is looked up
        /// separately.
        /// </summary>
        public static string EndPortPrototype {
            get {
                return ResourceManager.GetString("EndPortPrototype", resourceCulture);
            }
        }
        
        public static string EventCaption {
            get {
                return ResourceManager.GetString("EventCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Redo and undo transaction texts are two independent entries.
        /// </summary>
        public static string ExecutingRedoStepTransaction {
            get {
                return ResourceManager.GetString("ExecutingRedoStepTransaction", resourceCulture);
            }
        }
        
        public static string ExecutingUndoStepTransaction {
            get {
                return ResourceManager.GetString("ExecutingUndoStepTransaction", resourceCulture);
            }
        }
        
        public static string ExpandCaption {
            get {
                return ResourceManager.GetString("ExpandCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Expand captions mirror the Collapse ones above but are separate keys.
        /// </summary>
        public static string ExpandDelegationPortsCaption {
            get {
                return ResourceManager.GetString("ExpandDelegationPortsCaption", resourceCulture);
            }
        }
        
        public static string ExpandingPortInterfaceElementsTransaction {
            get {
                return ResourceManager.GetString("ExpandingPortInterfaceElementsTransaction", resourceCulture);
            }
        }
        
        public static string ExpandInterfacesCaption {
            get {
                return ResourceManager.GetString("ExpandInterfacesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// File-dialog filter texts are returned as stored. This getter does not check the pattern
        /// syntax that a save dialog would expect.
        /// </summary>
        public static string ExportAsPngImageSaveFileDialogFilterText {
            get {
                return ResourceManager.GetString("ExportAsPngImageSaveFileDialogFilterText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key names XML alongside "Image"; the getter uses the key exactly as written.
        /// </summary>
        public static string ExportAsXmlImageSaveFileDialogFilterText {
            get {
                return ResourceManager.GetString("ExportAsXmlImageSaveFileDialogFilterText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Filter text for the XPS export, looked up as is.
        /// </summary>
        public static string ExportAsXpsImageSaveFileDialogFilterText {
            get {
                return ResourceManager.GetString("ExportAsXpsImageSaveFileDialogFilterText", resourceCulture);
            }
        }
        
        public static string ExportCaption {
            get {
                return ResourceManager.GetString("ExportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string ExportDiagramAsXmlTransaction {
            get {
                return ResourceManager.GetString("ExportDiagramAsXmlTransaction", resourceCulture);
            }
        }
        
        public static string ExportingCaption {
            get {
                return ResourceManager.GetString("ExportingCaption", resourceCulture);
            }
        }
        
        public static string FieldCaption {
            get {
                return ResourceManager.GetString("FieldCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FilterBy... tooltips are separate keys, one per filter kind.
        /// </summary>
        public static string FilterByPortInterfaceTooltip {
            get {
                return ResourceManager.GetString("FilterByPortInterfaceTooltip", resourceCulture);
            }
        }
        
        public static string FilterByPortPrototypeTooltip {
            get {
                return ResourceManager.GetString("FilterByPortPrototypeTooltip", resourceCulture);
            }
        }
        
        public static string FilterByServiceKindTooltip {
            get {
                return ResourceManager.GetString("FilterByServiceKindTooltip", resourceCulture);
            }
        }
        
        public static string FilterBySwComponentPrototypeTooltip {
            get {
                return ResourceManager.GetString("FilterBySwComponentPrototypeTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The tooltip for the "incl. description" option; the InclDescription label further down
        /// is a separate entry.
        /// </summary>
        public static string FilterOptionInclDescriptionTooltip {
            get {
                return ResourceManager.GetString("FilterOptionInclDescriptionTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string FindDiagramCaption {
            get {
                return ResourceManager.GetString("FindDiagramCaption", resourceCulture);
            }
        }
        
        public static string FindElementsCaption {
            get {
                return ResourceManager.GetString("FindElementsCaption", resourceCulture);
            }
        }
        
        public static string FindElementsTooltip {
            get {
                return ResourceManager.GetString("FindElementsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Next and previous tooltips are separate keys.
        /// </summary>
        public static string FindNextElementTooltip {
            get {
                return ResourceManager.GetString("FindNextElementTooltip", resourceCulture);
            }
        }
        
        public static string FindPreviousElementTooltip {
            get {
                return ResourceManager.GetString("FindPreviousElementTooltip", resourceCulture);
            }
        }
        
        public static string FollowHyperlinkCaption {
            get {
                return ResourceManager.GetString("FollowHyperlinkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Font captions for colour, family and size are separate keys.
        /// </summary>
        public static string FontColorCaption {
            get {
                return ResourceManager.GetString("FontColorCaption", resourceCulture);
            }
        }
        
        public static string FontFamilyCaption {
            get {
                return ResourceManager.GetString("FontFamilyCaption", resourceCulture);
            }
        }
        
        public static string FontSizeCaption {
            get {
                return ResourceManager.GetString("FontSizeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; FormatBackgroundCaption below is a separate entry.
        /// </summary>
        public static string FormatBackground {
            get {
                return ResourceManager.GetString("FormatBackground", resourceCulture);
            }
        }
        
        public static string FormatBackgroundCaption {
            get {
                return ResourceManager.GetString("FormatBackgroundCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses "Formating" with one t; the getter matches exactly that.
        /// </summary>
        public static string FormatingDiagramBackgroundTransaction {
            get {
                return ResourceManager.GetString("FormatingDiagramBackgroundTransaction", resourceCulture);
            }
        }
        
        public static string FormatingDiagramElementTransaction {
            get {
                return ResourceManager.GetString("FormatingDiagramElementTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string GenerateContextMenuTransaction {
            get {
                return ResourceManager.GetString("GenerateContextMenuTransaction", resourceCulture);
            }
        }
        
        public static string GetAllDiagramEntitiesTransaction {
            get {
                return ResourceManager.GetString("GetAllDiagramEntitiesTransaction", resourceCulture);
            }
        }
        
        public static string GetAllUsedDiagramEntitiesTransaction {
            get {
                return ResourceManager.GetString("GetAllUsedDiagramEntitiesTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetDefault... keys are ordinary string lookups here; nothing in these getters computes a
        /// default value.
        /// </summary>
        public static string GetDefaultLayoutRoundingRadiusTransaction {
            get {
                return ResourceManager.GetString("GetDefaultLayoutRoundingRadiusTransaction", resourceCulture);
            }
        }
        
        public static string GetDefaultPortPrototypeBrushTransaction {
            get {
                return ResourceManager.GetString("GetDefaultPortPrototypeBrushTransaction", resourceCulture);
            }
        }
        
        public static string GetDefaultUseLayoutRoundingOptionTransaction {
            get {
                return ResourceManager.GetString("GetDefaultUseLayoutRoundingOptionTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string GetDescriptionTransaction {
            get {
                return ResourceManager.GetString("GetDescriptionTransaction", resourceCulture);
            }
        }
        
        public static string GetDiagramXmlDocumentTransaction {
            get {
                return ResourceManager.GetString("GetDiagramXmlDocumentTransaction", resourceCulture);
            }
        }
        
        public static string GetPortInterfaceInformationTransaction {
            get {
                return ResourceManager.GetString("GetPortInterfaceInformationTransaction", resourceCulture);
            }
        }
        
        public static string GetShortNameTransaction {
            get {
                return ResourceManager.GetString("GetShortNameTransaction", resourceCulture);
            }
        }
        
        public static string GetSoftwareComponentCategoryTransaction {
            get {
                return ResourceManager.GetString("GetSoftwareComponentCategoryTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string GridSizeCaption {
            get {
                return ResourceManager.GetString("GridSizeCaption", resourceCulture);
            }
        }
        
        public static string HeightCaption {
            get {
                return ResourceManager.GetString("HeightCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// A separate key from HeightCaption above.
        /// </summary>
        public static string HeightPointsCaption {
            get {
                return ResourceManager.GetString("HeightPointsCaption", resourceCulture);
            }
        }
        
        public static string HelpCaption {
            get {
                return ResourceManager.GetString("HelpCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string HelpInputGesture {
            get {
                return ResourceManager.GetString("HelpInputGesture", resourceCulture);
            }
        }
        
        public static string HideAllCompatibleConnections {
            get {
                return ResourceManager.GetString("HideAllCompatibleConnections", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spelled with "Conntected", unlike HideAllCompatibleConnections above.
        /// </summary>
        public static string HideAllCompatibleConntectedPortPrototypes {
            get {
                return ResourceManager.GetString("HideAllCompatibleConntectedPortPrototypes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another "Conntected" key, matched exactly.
        /// </summary>
        public static string HideAllConntectedPortPrototypes {
            get {
                return ResourceManager.GetString("HideAllConntectedPortPrototypes", resourceCulture);
            }
        }
        
        public static string HideAllIncompatibleConnections {
            get {
                return ResourceManager.GetString("HideAllIncompatibleConnections", resourceCulture);
            }
        }
        
        public static string HideAllIncompatibleConntectedPortPrototypes {
            get {
                return ResourceManager.GetString("HideAllIncompatibleConntectedPortPrototypes", resourceCulture);
            }
        }
        
        public static string HideAllPortPrototypesWithInterfaces {
            get {
                return ResourceManager.GetString("HideAllPortPrototypesWithInterfaces", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string HideAllSelectedElementsCaption {
            get {
                return ResourceManager.GetString("HideAllSelectedElementsCaption", resourceCulture);
            }
        }
        
        public static string HideCaption {
            get {
                return ResourceManager.GetString("HideCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Hiding transaction keys for connections and port prototypes are separate entries.
        /// </summary>
        public static string HidingConnectionsTransaction {
            get {
                return ResourceManager.GetString("HidingConnectionsTransaction", resourceCulture);
            }
        }
        
        public static string HidingPortPrototypesTransaction {
            get {
                return ResourceManager.GetString("HidingPortPrototypesTransaction", resourceCulture);
            }
        }
        
        public static string HorizontalAlignmentCaption {
            get {
                return ResourceManager.GetString("HorizontalAlignmentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string ImportCaption {
            get {
                return ResourceManager.GetString("ImportCaption", resourceCulture);
            }
        }
        
        public static string ImportDiagramTransaction {
            get {
                return ResourceManager.GetString("ImportDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; it is a separate entry from FilterOptionInclDescriptionTooltip.
        /// </summary>
        public static string InclDescription {
            get {
                return ResourceManager.GetString("InclDescription", resourceCulture);
            }
        }
        
        public static string IncompatibleConnectionsCaption {
            get {
                return ResourceManager.GetString("IncompatibleConnectionsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looked up as text; the getter does not parse any counter value it may hold.
        /// </summary>
        public static string InitialSearchResultCounterValueCaption {
            get {
                return ResourceManager.GetString("InitialSearchResultCounterValueCaption", resourceCulture);
            }
        }
        
        public static string InsertPointCaption {
            get {
                return ResourceManager.GetString("InsertPointCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "Interface"; distinct from InterfaceCaption-style names such as
        /// InterfacesCaption.
        /// </summary>
        public static string Interface {
            get {
                return ResourceManager.GetString("Interface", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string InterfaceArPathCaption {
            get {
                return ResourceManager.GetString("InterfaceArPathCaption", resourceCulture);
            }
        }
        
        public static string InterfaceElementsToolboxCaption {
            get {
                return ResourceManager.GetString("InterfaceElementsToolboxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in the digit 1 exactly; without it the lookup would hit a different name.
        /// </summary>
        public static string InterfaceElementsTooltip1 {
            get {
                return ResourceManager.GetString("InterfaceElementsTooltip1", resourceCulture);
            }
        }
        
        public static string InterfacesCaption {
            get {
                return ResourceManager.GetString("InterfacesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// InterfacesCategoryCaption and InterfacesCategoryDescription are two separate keys.
        /// </summary>
        public static string InterfacesCategoryCaption {
            get {
                return ResourceManager.GetString("InterfacesCategoryCaption", resourceCulture);
            }
        }
        
        public static string InterfacesCategoryDescription {
            get {
                return ResourceManager.GetString("InterfacesCategoryDescription", resourceCulture);
            }
        }
        
        public static string InterfaceTypeCaption {
            get {
                return ResourceManager.GetString("InterfaceTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; returned as stored.
        /// </summary>
        public static string InvertSelection {
            get {
                return ResourceManager.GetString("InvertSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string IsValidLinkTransaction {
            get {
                return ResourceManager.GetString("IsValidLinkTransaction", resourceCulture);
            }
        }
        
        public static string IsVisibleCaption {
            get {
                return ResourceManager.GetString("IsVisibleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// A label key with a "Label" prefix; the lookup works like the caption keys.
        /// </summary>
        public static string LabelExportTargetFile {
            get {
                return ResourceManager.GetString("LabelExportTargetFile", resourceCulture);
            }
        }
        
        public static string LeftSideCaption {
            get {
                return ResourceManager.GetString("LeftSideCaption", resourceCulture);
            }
        }
        
        public static string LineStyleCaption {
            get {
                return ResourceManager.GetString("LineStyleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// LoadDiagramTransaction and LoadingDiagramTransaction are different keys and may hold
        /// different text.
        /// </summary>
        public static string LoadDiagramTransaction {
            get {
                return ResourceManager.GetString("LoadDiagramTransaction", resourceCulture);
            }
        }
        
        public static string LoadingDiagramTransaction {
            get {
                return ResourceManager.GetString("LoadingDiagramTransaction", resourceCulture);
            }
        }
        
        public static string LocateCaption {
            get {
                return ResourceManager.GetString("LocateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; LocateInAutosarProjectFilesTransaction below is its own entry.
        /// </summary>
        public static string LocateInAutosarProjectFiles {
            get {
                return ResourceManager.GetString("LocateInAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string LocateInAutosarProjectFilesTransaction {
            get {
                return ResourceManager.GetString("LocateInAutosarProjectFilesTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key paired with its Transaction entry below.
        /// </summary>
        public static string LocateInProjectManager {
            get {
                return ResourceManager.GetString("LocateInProjectManager", resourceCulture);
            }
        }
        
        public static string LocateInProjectManagerTransaction {
            get {
                return ResourceManager.GetString("LocateInProjectManagerTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LocateType... captions and transactions are four separate keys.
        /// </summary>
        public static string LocateTypeInAutosarProjectFilesCaption {
            get {
                return ResourceManager.GetString("LocateTypeInAutosarProjectFilesCaption", resourceCulture);
            }
        }
        
        public static string LocateTypeInAutosarProjectFilesTransaction {
            get {
                return ResourceManager.GetString("LocateTypeInAutosarProjectFilesTransaction", resourceCulture);
            }
        }
        
        public static string LocateTypeInProjectManagerCaption {
            get {
                return ResourceManager.GetString("LocateTypeInProjectManagerCaption", resourceCulture);
            }
        }
        
        public static string LocateTypeInProjectManagerTransaction {
            get {
                return ResourceManager.GetString("LocateTypeInProjectManagerTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string MakingSameSizeForDiagramElementsTransaction {
            get {
                return ResourceManager.GetString("MakingSameSizeForDiagramElementsTransaction", resourceCulture);
            }
        }
        
        public static string MappingRefCaption {
            get {
                return ResourceManager.GetString("MappingRefCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Maximum and minimum value captions are independent entries.
        /// </summary>
        public static string MaximumValueCaption {
            get {
                return ResourceManager.GetString("MaximumValueCaption", resourceCulture);
            }
        }
        
        public static string MethodCaption {
            get {
                return ResourceManager.GetString("MethodCaption", resourceCulture);
            }
        }
        
        public static string MinimumValueCaption {
            get {
                return ResourceManager.GetString("MinimumValueCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string ModeDeclarationGroupCaption {
            get {
                return ResourceManager.GetString("ModeDeclarationGroupCaption", resourceCulture);
            }
        }
        
        public static string ModeSwitchInterfaceCaption {
            get {
                return ResourceManager.GetString("ModeSwitchInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// ModifiedAt and ModifiedBy captions are separate keys.
        /// </summary>
        public static string ModifiedAtCaption {
            get {
                return ResourceManager.GetString("ModifiedAtCaption", resourceCulture);
            }
        }
        
        public static string ModifiedByCaption {
            get {
                return ResourceManager.GetString("ModifiedByCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Z in "ZOrder" is upper case, matching ZOrderCaption at the end of the class; a key
        /// with a lower-case z would not match.
        /// </summary>
        public static string ModifyZOrderCaption {
            get {
                return ResourceManager.GetString("ModifyZOrderCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare keys MoveDown and MoveUp are looked up separately.
        /// </summary>
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string MultiplePortPrototypeCreationCaption {
            get {
                return ResourceManager.GetString("MultiplePortPrototypeCreationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another key ending in "Titel".
        /// </summary>
        public static string MultiplePortPrototypeCreationTitel {
            get {
                return ResourceManager.GetString("MultiplePortPrototypeCreationTitel", resourceCulture);
            }
        }
        
        public static string NameCaption {
            get {
                return ResourceManager.GetString("NameCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string NavigateCaption {
            get {
                return ResourceManager.GetString("NavigateCaption", resourceCulture);
            }
        }
        
        public static string NavigatesToParentTooltip {
            get {
                return ResourceManager.GetString("NavigatesToParentTooltip", resourceCulture);
            }
        }
        
        public static string NavigateToParentCaption {
            get {
                return ResourceManager.GetString("NavigateToParentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string NewCaption {
            get {
                return ResourceManager.GetString("NewCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The New... transaction keys below each read their own entry; none is built from another
        /// by concatenation.
        /// </summary>
        public static string NewClientServerInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewClientServerInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewDataElementTransaction {
            get {
                return ResourceManager.GetString("NewDataElementTransaction", resourceCulture);
            }
        }
        
        public static string NewEventTransaction {
            get {
                return ResourceManager.GetString("NewEventTransaction", resourceCulture);
            }
        }
        
        public static string NewFieldTransaction {
            get {
                return ResourceManager.GetString("NewFieldTransaction", resourceCulture);
            }
        }
        
        public static string NewMethodTransaction {
            get {
                return ResourceManager.GetString("NewMethodTransaction", resourceCulture);
            }
        }
        
        public static string NewModeDeclarationGroupTransaction {
            get {
                return ResourceManager.GetString("NewModeDeclarationGroupTransaction", resourceCulture);
            }
        }
        
        public static string NewModeSwitchInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewModeSwitchInterfaceTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain transaction-key lookup.
        /// </summary>
        public static string NewMultiplePortPrototypeTransaction {
            get {
                return ResourceManager.GetString("NewMultiplePortPrototypeTransaction", resourceCulture);
            }
        }
        
        public static string NewNvDataInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewNvDataInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewNvDataTransaction {
            get {
                return ResourceManager.GetString("NewNvDataTransaction", resourceCulture);
            }
        }
        
        public static string NewOperationTransaction {
            get {
                return ResourceManager.GetString("NewOperationTransaction", resourceCulture);
            }
        }
        
        public static string NewParameterInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewParameterInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewParameterTransaction {
            get {
                return ResourceManager.GetString("NewParameterTransaction", resourceCulture);
            }
        }
        
        public static string NewPersistencyFileProxyTransaction {
            get {
                return ResourceManager.GetString("NewPersistencyFileProxyTransaction", resourceCulture);
            }
        }
        
        public static string NewPersistencyKeyValueDatabaseInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewPersistencyKeyValueDatabaseInterfaceTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// PPort, PrPort and RPort transaction keys are three separate entries; note the lower-case
        /// r in "PrPort" here.
        /// </summary>
        public static string NewPPortPrototypeTransaction {
            get {
                return ResourceManager.GetString("NewPPortPrototypeTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looked up as "NewPrPortPrototypeTransaction"; the caption further down uses "PRPort",
        /// and casing matters for the match.
        /// </summary>
        public static string NewPrPortPrototypeTransaction {
            get {
                return ResourceManager.GetString("NewPrPortPrototypeTransaction", resourceCulture);
            }
        }
        
        public static string NewRPortPrototypeTransaction {
            get {
                return ResourceManager.GetString("NewRPortPrototypeTransaction", resourceCulture);
            }
        }
        
        public static string NewSenderReceiverInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewSenderReceiverInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewServiceInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewServiceInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewSynchronizedTimeBaseConsumerInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewSynchronizedTimeBaseConsumerInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewSynchronizedTimeBaseProviderInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewSynchronizedTimeBaseProviderInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewTriggerInterfaceTransaction {
            get {
                return ResourceManager.GetString("NewTriggerInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string NewTriggerTransaction {
            get {
                return ResourceManager.GetString("NewTriggerTransaction", resourceCulture);
            }
        }

        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string NextCaption {
            get {
                return ResourceManager.GetString("NextCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The None... captions are separate entries from InterfaceArPathCaption and
        /// InterfaceTypeCaption.
        /// </summary>
        public static string NoneInterfaceArPathCaption {
            get {
                return ResourceManager.GetString("NoneInterfaceArPathCaption", resourceCulture);
            }
        }
        
        public static string NoneInterfaceTypeCaption {
            get {
                return ResourceManager.GetString("NoneInterfaceTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message lookup without a suffix.
        /// </summary>
        public static string NoParentElementsFound {
            get {
                return ResourceManager.GetString("NoParentElementsFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; NormalLineStyleCaption below is a different entry.
        /// </summary>
        public static string NormalLineStyle {
            get {
                return ResourceManager.GetString("NormalLineStyle", resourceCulture);
            }
        }
        
        public static string NormalLineStyleCaption {
            get {
                return ResourceManager.GetString("NormalLineStyleCaption", resourceCulture);
            }
        }
        
        public static string NvBlockSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("NvBlockSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string NvDataCaption {
            get {
                return ResourceManager.GetString("NvDataCaption", resourceCulture);
            }
        }
        
        public static string NvDataInterfaceCaption {
            get {
                return ResourceManager.GetString("NvDataInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "OK" in capitals; lookup is case-sensitive, so "Ok" would not match.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Open... captions each name a separate key.
        /// </summary>
        public static string OpenComponentDiagramCaption {
            get {
                return ResourceManager.GetString("OpenComponentDiagramCaption", resourceCulture);
            }
        }
        
        public static string OpenCompositionDiagramCaption {
            get {
                return ResourceManager.GetString("OpenCompositionDiagramCaption", resourceCulture);
            }
        }
        
        public static string OpenDefaultCompositionDiagramCaption {
            get {
                return ResourceManager.GetString("OpenDefaultCompositionDiagramCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another "Titel" key.
        /// </summary>
        public static string OpenDiagramDialogTitel {
            get {
                return ResourceManager.GetString("OpenDiagramDialogTitel", resourceCulture);
            }
        }
        
        public static string OpenDiagramTransaction {
            get {
                return ResourceManager.GetString("OpenDiagramTransaction", resourceCulture);
            }
        }
        
        public static string OpenInReferenceBrowserCaption {
            get {
                return ResourceManager.GetString("OpenInReferenceBrowserCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key without a suffix.
        /// </summary>
        public static string OpenPortConnectorWizard {
            get {
                return ResourceManager.GetString("OpenPortConnectorWizard", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tooltip and caption for the filter dialog are separate keys with different word order.
        /// </summary>
        public static string OpensTheFilterDialogTooltip {
            get {
                return ResourceManager.GetString("OpensTheFilterDialogTooltip", resourceCulture);
            }
        }
        
        public static string OpenTheFilterDialogCaption {
            get {
                return ResourceManager.GetString("OpenTheFilterDialogCaption", resourceCulture);
            }
        }
        
        public static string OperationCaption {
            get {
                return ResourceManager.GetString("OperationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "Options"; returned as stored.
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; OrthogonalLineStyleCaption below is its own entry.
        /// </summary>
        public static string OrthogonalLineStyle {
            get {
                return ResourceManager.GetString("OrthogonalLineStyle", resourceCulture);
            }
        }
        
        public static string OrthogonalLineStyleCaption {
            get {
                return ResourceManager.GetString("OrthogonalLineStyleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string OverviewCaption {
            get {
                return ResourceManager.GetString("OverviewCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no Transaction suffix, unlike PanningDiagramElementTransaction below.
        /// </summary>
        public static string PanningDiagramConnectionElement {
            get {
                return ResourceManager.GetString("PanningDiagramConnectionElement", resourceCulture);
            }
        }
        
        public static string PanningDiagramElementTransaction {
            get {
                return ResourceManager.GetString("PanningDiagramElementTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string PaperSizeCaption {
            get {
                return ResourceManager.GetString("PaperSizeCaption", resourceCulture);
            }
        }
        
        public static string ParameterCaption {
            get {
                return ResourceManager.GetString("ParameterCaption", resourceCulture);
            }
        }
        
        public static string ParameterInterfaceCaption {
            get {
                return ResourceManager.GetString("ParameterInterfaceCaption", resourceCulture);
            }
        }
        
        public static string ParameterSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ParameterSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spelled "PassThrought" exactly.
        /// </summary>
        public static string PassThroughtConnections {
            get {
                return ResourceManager.GetString("PassThroughtConnections", resourceCulture);
            }
        }
        
        public static string PasteAsLinkCaption {
            get {
                return ResourceManager.GetString("PasteAsLinkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string PasteAsLinkGesture {
            get {
                return ResourceManager.GetString("PasteAsLinkGesture", resourceCulture);
            }
        }
        
        public static string PasteAsLinkTransaction {
            get {
                return ResourceManager.GetString("PasteAsLinkTransaction", resourceCulture);
            }
        }
        
        public static string PasteCaption {
            get {
                return ResourceManager.GetString("PasteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture strings for paste and paste-style are separate keys.
        /// </summary>
        public static string PasteGesture {
            get {
                return ResourceManager.GetString("PasteGesture", resourceCulture);
            }
        }
        
        public static string PasteStyleGesture {
            get {
                return ResourceManager.GetString("PasteStyleGesture", resourceCulture);
            }
        }
        
        public static string PasteTransaction {
            get {
                return ResourceManager.GetString("PasteTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Interface-kind caption lookup.
        /// </summary>
        public static string PersistencyFileProxyInterfaceCaption {
            get {
                return ResourceManager.GetString("PersistencyFileProxyInterfaceCaption", resourceCulture);
            }
        }
        
        public static string PersistencyKeyValueDatabaseInterfaceCaption {
            get {
                return ResourceManager.GetString("PersistencyKeyValueDatabaseInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string PointsCaption {
            get {
                return ResourceManager.GetString("PointsCaption", resourceCulture);
            }
        }
        
        public static string PopulateDiagramTransaction {
            get {
                return ResourceManager.GetString("PopulateDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// PortDependencyCaption and PortDependencyContextmenu are separate keys; note the
        /// lower-case m in "Contextmenu".
        /// </summary>
        public static string PortDependencyCaption {
            get {
                return ResourceManager.GetString("PortDependencyCaption", resourceCulture);
            }
        }
        
        public static string PortDependencyContextmenu {
            get {
                return ResourceManager.GetString("PortDependencyContextmenu", resourceCulture);
            }
        }
        
        public static string PortInterfaceCaption {
            get {
                return ResourceManager.GetString("PortInterfaceCaption", resourceCulture);
            }
        }
        
        public static string PortInterfaceConnectionTooltip {
            get {
                return ResourceManager.GetString("PortInterfaceConnectionTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; PortPrototypeCaption below is a separate entry.
        /// </summary>
        public static string PortPrototype {
            get {
                return ResourceManager.GetString("PortPrototype", resourceCulture);
            }
        }
        
        public static string PortPrototypeCaption {
            get {
                return ResourceManager.GetString("PortPrototypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message text returned as stored.
        /// </summary>
        public static string PortPrototypeContainsUnresolvablePortInterfaceMessage {
            get {
                return ResourceManager.GetString("PortPrototypeContainsUnresolvablePortInterfaceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without a suffix.
        /// </summary>
        public static string PortPrototypeHidingTool {
            get {
                return ResourceManager.GetString("PortPrototypeHidingTool", resourceCulture);
            }
        }
        
        public static string PortPrototypesCaption {
            get {
                return ResourceManager.GetString("PortPrototypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Header key; the same suffix appears on ShowHideDialogSelectionViewModelHeader, but the
        /// two keys differ.
        /// </summary>
        public static string PortPrototypeShowHideDialogSelectionViewModelHeader {
            get {
                return ResourceManager.GetString("PortPrototypeShowHideDialogSelectionViewModelHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// A long single-literal key; one of two tooltips with similar names that resolve
        /// separately.
        /// </summary>
        public static string PortPrototypesNotCompatibleOrConnectionAlreadyExistsOrIsNotAllowedTooltip {
            get {
                return ResourceManager.GetString("PortPrototypesNotCompatibleOrConnectionAlreadyExistsOrIsNotAllowedTooltip", resourceCulture);
            }
        }
        
        public static string PortPrototypesNotCompatibleOrConnectionAlreadyExistsTooltip {
            get {
                return ResourceManager.GetString("PortPrototypesNotCompatibleOrConnectionAlreadyExistsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key has a lower-case "type" after "Prototype" and is matched exactly.
        /// </summary>
        public static string PortPrototypetypeCaption {
            get {
                return ResourceManager.GetString("PortPrototypetypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string PortsAndInterfacesToolboxCaption {
            get {
                return ResourceManager.GetString("PortsAndInterfacesToolboxCaption", resourceCulture);
            }
        }
        
        public static string PortsCaption {
            get {
                return ResourceManager.GetString("PortsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// PortsCategoryCaption and PortsCategoryDescription are two separate keys.
        /// </summary>
        public static string PortsCategoryCaption {
            get {
                return ResourceManager.GetString("PortsCategoryCaption", resourceCulture);
            }
        }
        
        public static string PortsCategoryDescription {
            get {
                return ResourceManager.GetString("PortsCategoryDescription", resourceCulture);
            }
        }
        
        public static string PortsDialogCaption {
            get {
                return ResourceManager.GetString("PortsDialogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spelled "PPortPrototye", matched letter for letter.
        /// </summary>
        public static string PPortPrototyeCaption {
            get {
                return ResourceManager.GetString("PPortPrototyeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain description lookup.
        /// </summary>
        public static string PreferencesDescription {
            get {
                return ResourceManager.GetString("PreferencesDescription", resourceCulture);
            }
        }
        
        public static string PreviousCaption {
            get {
                return ResourceManager.GetString("PreviousCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key without a suffix.
        /// </summary>
        public static string PrintPreview {
            get {
                return ResourceManager.GetString("PrintPreview", resourceCulture);
            }
        }
        
        public static string PropertiesCaption {
            get {
                return ResourceManager.GetString("PropertiesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string PropertyInputGesture {
            get {
                return ResourceManager.GetString("PropertyInputGesture", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key ends in "Prototyes"; ProvidedPorts below is a separate entry.
        /// </summary>
        public static string ProvidedPortPrototyes {
            get {
                return ResourceManager.GetString("ProvidedPortPrototyes", resourceCulture);
            }
        }
        
        public static string ProvidedPorts {
            get {
                return ResourceManager.GetString("ProvidedPorts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another "Prototyes" key, separate from ProvidedRequiredPorts below.
        /// </summary>
        public static string ProvidedRequiredPortPrototyes {
            get {
                return ResourceManager.GetString("ProvidedRequiredPortPrototyes", resourceCulture);
            }
        }
        
        public static string ProvidedRequiredPorts {
            get {
                return ResourceManager.GetString("ProvidedRequiredPorts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Capital R in "PRPort" here; compare the lower case in NewPrPortPrototypeTransaction
        /// above.
        /// </summary>
        public static string PRPortPrototyeCaption {
            get {
                return ResourceManager.GetString("PRPortPrototyeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string PushToCaption {
            get {
                return ResourceManager.GetString("PushToCaption", resourceCulture);
            }
        }
        
        public static string PushToSideTransaction {
            get {
                return ResourceManager.GetString("PushToSideTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and description for rearranging are separate keys.
        /// </summary>
        public static string RearrangePortPrototypePositionsCaption {
            get {
                return ResourceManager.GetString("RearrangePortPrototypePositionsCaption", resourceCulture);
            }
        }
        
        public static string RearrangePortPrototypePositionsDescription {
            get {
                return ResourceManager.GetString("RearrangePortPrototypePositionsDescription", resourceCulture);
            }
        }
        
        public static string ReferencingSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("ReferencingSwComponentTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tooltip lookup.
        /// </summary>
        public static string RefreshFilterTooltip {
            get {
                return ResourceManager.GetString("RefreshFilterTooltip", resourceCulture);
            }
        }
        
        public static string RefreshingDiagramTransaction {
            get {
                return ResourceManager.GetString("RefreshingDiagramTransaction", resourceCulture);
            }
        }
        
        public static string RegExFilterOptionTooltip {
            get {
                return ResourceManager.GetString("RegExFilterOptionTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reloading element and diagram transactions are separate keys.
        /// </summary>
        public static string ReloadingDiagramElementsTransaction {
            get {
                return ResourceManager.GetString("ReloadingDiagramElementsTransaction", resourceCulture);
            }
        }
        
        public static string ReloadingDiagramsTransaction {
            get {
                return ResourceManager.GetString("ReloadingDiagramsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string RemoveAllInterfacesCaption {
            get {
                return ResourceManager.GetString("RemoveAllInterfacesCaption", resourceCulture);
            }
        }
        
        public static string RemoveCaption {
            get {
                return ResourceManager.GetString("RemoveCaption", resourceCulture);
            }
        }
        
        public static string RemoveFromPortPrototypeCaption {
            get {
                return ResourceManager.GetString("RemoveFromPortPrototypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string RemoveInputGesture {
            get {
                return ResourceManager.GetString("RemoveInputGesture", resourceCulture);
            }
        }
        
        public static string RemoveInterfaceTransaction {
            get {
                return ResourceManager.GetString("RemoveInterfaceTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string RemovePointCaption {
            get {
                return ResourceManager.GetString("RemovePointCaption", resourceCulture);
            }
        }
        
        public static string RemovePortInterfaceCaption {
            get {
                return ResourceManager.GetString("RemovePortInterfaceCaption", resourceCulture);
            }
        }
        
        public static string RemoveTransaction {
            get {
                return ResourceManager.GetString("RemoveTransaction", resourceCulture);
            }
        }
        
        public static string RenameCaption {
            get {
                return ResourceManager.GetString("RenameCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string RenameInputGesture {
            get {
                return ResourceManager.GetString("RenameInputGesture", resourceCulture);
            }
        }
        
        public static string RenameTransaction {
            get {
                return ResourceManager.GetString("RenameTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Reorganize... captions and descriptions form four separate keys.
        /// </summary>
        public static string ReorganizePortPrototypesBySwConnectorCaption {
            get {
                return ResourceManager.GetString("ReorganizePortPrototypesBySwConnectorCaption", resourceCulture);
            }
        }
        
        public static string ReorganizePortPrototypesBySwConnectorDescription {
            get {
                return ResourceManager.GetString("ReorganizePortPrototypesBySwConnectorDescription", resourceCulture);
            }
        }
        
        public static string ReorganizePortPrototypesByTypeCaption {
            get {
                return ResourceManager.GetString("ReorganizePortPrototypesByTypeCaption", resourceCulture);
            }
        }
        
        public static string ReorganizePortPrototypesByTypeDescription {
            get {
                return ResourceManager.GetString("ReorganizePortPrototypesByTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key ends in "Prototyes", like ProvidedPortPrototyes above.
        /// </summary>
        public static string RequiredPortPrototyes {
            get {
                return ResourceManager.GetString("RequiredPortPrototyes", resourceCulture);
            }
        }
        
        public static string RequiredPorts {
            get {
                return ResourceManager.GetString("RequiredPorts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string ResetPointsCaption {
            get {
                return ResourceManager.GetString("ResetPointsCaption", resourceCulture);
            }
        }
        
        public static string ResetToDefaultCaption {
            get {
                return ResourceManager.GetString("ResetToDefaultCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Question text returned as stored; showing it and reading the answer are up to the
        /// caller.
        /// </summary>
        public static string ResetToDefaultSettingsQuestion {
            get {
                return ResourceManager.GetString("ResetToDefaultSettingsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string ResizingDiagramElementTransaction {
            get {
                return ResourceManager.GetString("ResizingDiagramElementTransaction", resourceCulture);
            }
        }
        
        public static string RightSideCaption {
            get {
                return ResourceManager.GetString("RightSideCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "RPortPrototyeCaption", with the same short "Prototye" spelling as the PPort and
        /// PRPort captions.
        /// </summary>
        public static string RPortPrototyeCaption {
            get {
                return ResourceManager.GetString("RPortPrototyeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string SaveDiagramTransaction {
            get {
                return ResourceManager.GetString("SaveDiagramTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string SearchDiagramCaption {
            get {
                return ResourceManager.GetString("SearchDiagramCaption", resourceCulture);
            }
        }
        
        public static string SearchElementsTransaction {
            get {
                return ResourceManager.GetString("SearchElementsTransaction", resourceCulture);
            }
        }
        
        public static string SearchOptionsCaption {
            get {
                return ResourceManager.GetString("SearchOptionsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; SelectAllCaption and SelectAllTooltip below are separate entries.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectAllCaption {
            get {
                return ResourceManager.GetString("SelectAllCaption", resourceCulture);
            }
        }
        
        public static string SelectAllTooltip {
            get {
                return ResourceManager.GetString("SelectAllTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key without a suffix.
        /// </summary>
        public static string SelectElementsByType {
            get {
                return ResourceManager.GetString("SelectElementsByType", resourceCulture);
            }
        }
        
        public static string SendBackCaption {
            get {
                return ResourceManager.GetString("SendBackCaption", resourceCulture);
            }
        }
        
        public static string SenderReceiverInterfaceCaption {
            get {
                return ResourceManager.GetString("SenderReceiverInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without a Transaction suffix, unlike SendingDiagramElementToBottomTransaction below.
        /// </summary>
        public static string SendingBackDiagramElement {
            get {
                return ResourceManager.GetString("SendingBackDiagramElement", resourceCulture);
            }
        }
        
        public static string SendingDiagramElementToBottomTransaction {
            get {
                return ResourceManager.GetString("SendingDiagramElementToBottomTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string SendToBottomCaption {
            get {
                return ResourceManager.GetString("SendToBottomCaption", resourceCulture);
            }
        }
        
        public static string SensorActuatorSwComponentTypeCaption {
            get {
                return ResourceManager.GetString("SensorActuatorSwComponentTypeCaption", resourceCulture);
            }
        }
        
        public static string ServiceInterfaceCaption {
            get {
                return ResourceManager.GetString("ServiceInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "ServiceKind".
        /// </summary>
        public static string ServiceKind {
            get {
                return ResourceManager.GetString("ServiceKind", resourceCulture);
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
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string SetConfiguredLineStyleCaption {
            get {
                return ResourceManager.GetString("SetConfiguredLineStyleCaption", resourceCulture);
            }
        }
        
        public static string SetConnectionLineStyle {
            get {
                return ResourceManager.GetString("SetConnectionLineStyle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without a suffix.
        /// </summary>
        public static string SetTextSideAutomaticallyAfterMove {
            get {
                return ResourceManager.GetString("SetTextSideAutomaticallyAfterMove", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowAll... keys are each looked up on their own.
        /// </summary>
        public static string ShowAllAssemblyPortPrototypes {
            get {
                return ResourceManager.GetString("ShowAllAssemblyPortPrototypes", resourceCulture);
            }
        }
        
        public static string ShowAllConnections {
            get {
                return ResourceManager.GetString("ShowAllConnections", resourceCulture);
            }
        }
        
        public static string ShowAllDelegationPortPrototypes {
            get {
                return ResourceManager.GetString("ShowAllDelegationPortPrototypes", resourceCulture);
            }
        }
        
        public static string ShowAllPortPrototypes {
            get {
                return ResourceManager.GetString("ShowAllPortPrototypes", resourceCulture);
            }
        }
        
        public static string ShowCategoryCaption {
            get {
                return ResourceManager.GetString("ShowCategoryCaption", resourceCulture);
            }
        }
        
        public static string ShowConnectedPortPrototypesCaption {
            get {
                return ResourceManager.GetString("ShowConnectedPortPrototypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string ShowFindDiagramsDialogTransaction {
            get {
                return ResourceManager.GetString("ShowFindDiagramsDialogTransaction", resourceCulture);
            }
        }
        
        public static string ShowGridCaption {
            get {
                return ResourceManager.GetString("ShowGridCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowHideAll... captions below are separate keys from the matching ShowsOrHides...
        /// tooltips.
        /// </summary>
        public static string ShowHideAllAuxiliaryElementsCaption {
            get {
                return ResourceManager.GetString("ShowHideAllAuxiliaryElementsCaption", resourceCulture);
            }
        }
        
        public static string ShowHideAllDelegationPortPrototypesCaption {
            get {
                return ResourceManager.GetString("ShowHideAllDelegationPortPrototypesCaption", resourceCulture);
            }
        }
        
        public static string ShowHideAllElementsCaption {
            get {
                return ResourceManager.GetString("ShowHideAllElementsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// "SW" is upper case in this key, unlike "Sw" in SwComponentPrototype keys; casing must
        /// match.
        /// </summary>
        public static string ShowHideAllSWComponentPrototypesCaption {
            get {
                return ResourceManager.GetString("ShowHideAllSWComponentPrototypesCaption", resourceCulture);
            }
        }
        
        public static string ShowHideAllSWConnectorElementsCaption {
            get {
                return ResourceManager.GetString("ShowHideAllSWConnectorElementsCaption", resourceCulture);
            }
        }
        
        public static string ShowHideCaption {
            get {
                return ResourceManager.GetString("ShowHideCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Header key, separate from the port-prototype variant above.
        /// </summary>
        public static string ShowHideDialogSelectionViewModelHeader {
            get {
                return ResourceManager.GetString("ShowHideDialogSelectionViewModelHeader", resourceCulture);
            }
        }
        
        public static string ShowHideElementsDialogTitle {
            get {
                return ResourceManager.GetString("ShowHideElementsDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShowIconsCaption and ShowIconTooltip differ in plurality and are separate keys.
        /// </summary>
        public static string ShowIconsCaption {
            get {
                return ResourceManager.GetString("ShowIconsCaption", resourceCulture);
            }
        }
        
        public static string ShowIconTooltip {
            get {
                return ResourceManager.GetString("ShowIconTooltip", resourceCulture);
            }
        }
        
        public static string ShowIncompatibleConnectionSymbolCaption {
            get {
                return ResourceManager.GetString("ShowIncompatibleConnectionSymbolCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Transaction text lookup.
        /// </summary>
        public static string ShowInterfaceTransaction {
            get {
                return ResourceManager.GetString("ShowInterfaceTransaction", resourceCulture);
            }
        }
        
        public static string ShowNameCaption {
            get {
                return ResourceManager.GetString("ShowNameCaption", resourceCulture);
            }
        }
        
        public static string ShowParentDiagramsTransaction {
            get {
                return ResourceManager.GetString("ShowParentDiagramsTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "p" in "port" is lower case in this key and must stay so to match.
        /// </summary>
        public static string ShowportInterfaceCaption {
            get {
                return ResourceManager.GetString("ShowportInterfaceCaption", resourceCulture);
            }
        }
        
        public static string ShowsASpecialSymbolForIncompatibleSwConnectorElementsTooltip {
            get {
                return ResourceManager.GetString("ShowsASpecialSymbolForIncompatibleSwConnectorElementsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowsOrHides... tooltips mirror the ShowHide captions above but are distinct
        /// entries.
        /// </summary>
        public static string ShowsOrHidesAllAuxiliaryElementsTooltip {
            get {
                return ResourceManager.GetString("ShowsOrHidesAllAuxiliaryElementsTooltip", resourceCulture);
            }
        }
        
        public static string ShowsOrHidesAllDelegationPortPrototypesTooltip {
            get {
                return ResourceManager.GetString("ShowsOrHidesAllDelegationPortPrototypesTooltip", resourceCulture);
            }
        }
        
        public static string ShowsOrHidesAllElementsTooltip {
            get {
                return ResourceManager.GetString("ShowsOrHidesAllElementsTooltip", resourceCulture);
            }
        }
        
        public static string ShowsOrHidesAllSelectedElementsTooltip {
            get {
                return ResourceManager.GetString("ShowsOrHidesAllSelectedElementsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// "SW" in capitals, as in the matching caption key.
        /// </summary>
        public static string ShowsOrHidesAllSWComponentPrototypesTooltip {
            get {
                return ResourceManager.GetString("ShowsOrHidesAllSWComponentPrototypesTooltip", resourceCulture);
            }
        }
        
        public static string ShowsOrHidesAllSWConnectorElementsTooltip {
            get {
                return ResourceManager.GetString("ShowsOrHidesAllSWConnectorElementsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Caption and tooltip for the watermark option are separate keys.
        /// </summary>
        public static string ShowWatermarkCaption {
            get {
                return ResourceManager.GetString("ShowWatermarkCaption", resourceCulture);
            }
        }
        
        public static string ShowWatermarkTooltip {
            get {
                return ResourceManager.GetString("ShowWatermarkTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key without a suffix.
        /// </summary>
        public static string SnapToGrid {
            get {
                return ResourceManager.GetString("SnapToGrid", resourceCulture);
            }
        }
        
        public static string SortingPortPrototypesByNameTransaction {
            get {
                return ResourceManager.GetString("SortingPortPrototypesByNameTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string SortPortPrototypesByNameCaption {
            get {
                return ResourceManager.GetString("SortPortPrototypesByNameCaption", resourceCulture);
            }
        }
        
        public static string SourcePortPrototypeCaption {
            get {
                return ResourceManager.GetString("SourcePortPrototypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SpecifiesThe... tooltips below are each separate long keys; none shares an entry
        /// with another.
        /// </summary>
        public static string SpecifiesTheBackgroundColorForConnectionsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheBackgroundColorForConnectionsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheBackgroundColorForPortInterfaceWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheBackgroundColorForPortInterfaceWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheBorderColorForComponentsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheBorderColorForComponentsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheBorderColorForPortInterfaceWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheBorderColorForPortInterfaceWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheBorderThicknessForComponentsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheBorderThicknessForComponentsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheBorderThicknessForPortInterfaceWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheBorderThicknessForPortInterfaceWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontColorForComponentsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontColorForComponentsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontColorForPortInterfaceWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontColorForPortInterfaceWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontColorForPortPrototypeWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontColorForPortPrototypeWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontFamilyForComponentsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontFamilyForComponentsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontFamilyForPortInterfaceWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontFamilyForPortInterfaceWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontFamilyForPortPrototypeWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontFamilyForPortPrototypeWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontSizeForComponentsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontSizeForComponentsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontSizeForPortInterfaceWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontSizeForPortInterfaceWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheFontSizeForPortPrototypeWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheFontSizeForPortPrototypeWithinADiagramTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key has "Within" with no "ADiagram" after it, unlike most keys in this group.
        /// </summary>
        public static string SpecifiesTheHorizontalTextAlignmentForComponentsWithinTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheHorizontalTextAlignmentForComponentsWithinTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheRoutingKindForConnectionsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheRoutingKindForConnectionsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifiesTheThicknessForConnectionsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheThicknessForConnectionsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key has no "Within" at all.
        /// </summary>
        public static string SpecifiesTheVerticalTextAlignmentForComponentsTooltip {
            get {
                return ResourceManager.GetString("SpecifiesTheVerticalTextAlignmentForComponentsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// A lower-case "whether" in the key; the lookup is case-sensitive, so the casing must
        /// match the .resx name.
        /// </summary>
        public static string SpecifieswhetherConnectedPortPrototypesShallBeShownTooltip {
            get {
                return ResourceManager.GetString("SpecifieswhetherConnectedPortPrototypesShallBeShownTooltip", resourceCulture);
            }
        }
        
        public static string SpecifieswhetherTheCategoryForComponentsWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifieswhetherTheCategoryForComponentsWithinADiagramTooltip", resourceCulture);
            }
        }
        
        public static string SpecifieswhetherTheCompatibilityOfAConnectionShallBeTooltip {
            get {
                return ResourceManager.GetString("SpecifieswhetherTheCompatibilityOfAConnectionShallBeTooltip", resourceCulture);
            }
        }
        
        public static string SpecifieswhetherTheNameForComponentsWithinADiagramShallTooltip {
            get {
                return ResourceManager.GetString("SpecifieswhetherTheNameForComponentsWithinADiagramShallTooltip", resourceCulture);
            }
        }
        
        public static string SpecifieswhetherTheNameForPortPrototypeWithinADiagramTooltip {
            get {
                return ResourceManager.GetString("SpecifieswhetherTheNameForPortPrototypeWithinADiagramTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key, counterpart of EndPortPrototype above.
        /// </summary>
        public static string StartPortPrototype {
            get {
                return ResourceManager.GetString("StartPortPrototype", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key without a suffix.
        /// </summary>
        public static string SwComponentAndDelegationPortPrototypesWithoutDiagram {
            get {
                return ResourceManager.GetString("SwComponentAndDelegationPortPrototypesWithoutDiagram", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; SwComponentPrototypesCaption below is a separate entry.
        /// </summary>
        public static string SwComponentPrototype {
            get {
                return ResourceManager.GetString("SwComponentPrototype", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message text returned as stored.
        /// </summary>
        public static string SwComponentPrototypeContainsUnresolvableTypeMessage {
            get {
                return ResourceManager.GetString("SwComponentPrototypeContainsUnresolvableTypeMessage", resourceCulture);
            }
        }
        
        public static string SwComponentPrototypeElements {
            get {
                return ResourceManager.GetString("SwComponentPrototypeElements", resourceCulture);
            }
        }
        
        public static string SwComponentPrototypesCaption {
            get {
                return ResourceManager.GetString("SwComponentPrototypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string SwComponentPrototypesWithoutDiagramCaption {
            get {
                return ResourceManager.GetString("SwComponentPrototypesWithoutDiagramCaption", resourceCulture);
            }
        }
        
        public static string SwComponentTypesCaption {
            get {
                return ResourceManager.GetString("SwComponentTypesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key without a suffix.
        /// </summary>
        public static string SwConnectorElements {
            get {
                return ResourceManager.GetString("SwConnectorElements", resourceCulture);
            }
        }
        
        public static string SwConnectorNotCompatibleTooltip {
            get {
                return ResourceManager.GetString("SwConnectorNotCompatibleTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup; SourcePortPrototypeCaption above is its counterpart.
        /// </summary>
        public static string TargetPortPrototypeCaption {
            get {
                return ResourceManager.GetString("TargetPortPrototypeCaption", resourceCulture);
            }
        }
        
        public static string TextCaption {
            get {
                return ResourceManager.GetString("TextCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// TextElements and TextNotes are bare keys, separate from TextCaption and TextNoteCaption.
        /// </summary>
        public static string TextElements {
            get {
                return ResourceManager.GetString("TextElements", resourceCulture);
            }
        }
        
        public static string TextNoteCaption {
            get {
                return ResourceManager.GetString("TextNoteCaption", resourceCulture);
            }
        }
        
        public static string TextNoteConnectionCaption {
            get {
                return ResourceManager.GetString("TextNoteConnectionCaption", resourceCulture);
            }
        }
        
        public static string TextNotes {
            get {
                return ResourceManager.GetString("TextNotes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key "TextSearch".
        /// </summary>
        public static string TextSearch {
            get {
                return ResourceManager.GetString("TextSearch", resourceCulture);
            }
        }
        
        public static string TextSideCaption {
            get {
                return ResourceManager.GetString("TextSideCaption", resourceCulture);
            }
        }
        
        public static string ThicknessCaption {
            get {
                return ResourceManager.GetString("ThicknessCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TimeSynchronization... captions are three separate keys.
        /// </summary>
        public static string TimeSynchronizationMasterInterfaceCaption {
            get {
                return ResourceManager.GetString("TimeSynchronizationMasterInterfaceCaption", resourceCulture);
            }
        }
        
        public static string TimeSynchronizationPureLocalInterfaceCaption {
            get {
                return ResourceManager.GetString("TimeSynchronizationPureLocalInterfaceCaption", resourceCulture);
            }
        }
        
        public static string TimeSynchronizationSlaveInterfaceCaption {
            get {
                return ResourceManager.GetString("TimeSynchronizationSlaveInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// ToolboxCaption and ToolsCaption are different keys.
        /// </summary>
        public static string ToolboxCaption {
            get {
                return ResourceManager.GetString("ToolboxCaption", resourceCulture);
            }
        }
        
        public static string ToolsCaption {
            get {
                return ResourceManager.GetString("ToolsCaption", resourceCulture);
            }
        }
        
        public static string TopSideCaption {
            get {
                return ResourceManager.GetString("TopSideCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Comspec" casing here, unlike "ComSpec" in ConfirmComSpecReplacement.
        /// </summary>
        public static string ToReplaceComspecListCaption {
            get {
                return ResourceManager.GetString("ToReplaceComspecListCaption", resourceCulture);
            }
        }
        
        public static string TriggerCaption {
            get {
                return ResourceManager.GetString("TriggerCaption", resourceCulture);
            }
        }
        
        public static string TriggerInterfaceCaption {
            get {
                return ResourceManager.GetString("TriggerInterfaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string UnconnectedDelegationPortPrototypesCaption {
            get {
                return ResourceManager.GetString("UnconnectedDelegationPortPrototypesCaption", resourceCulture);
            }
        }
        
        public static string UnconnectedPortsCaption {
            get {
                return ResourceManager.GetString("UnconnectedPortsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key spelled with "Tref" exactly.
        /// </summary>
        public static string UnresolvableSwComponentTypeTrefCaption {
            get {
                return ResourceManager.GetString("UnresolvableSwComponentTypeTrefCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key, counterpart of SelectAll.
        /// </summary>
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        public static string UpdateCaption {
            get {
                return ResourceManager.GetString("UpdateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Update... transaction keys are separate entries.
        /// </summary>
        public static string UpdateCompatibilityInformationTransaction {
            get {
                return ResourceManager.GetString("UpdateCompatibilityInformationTransaction", resourceCulture);
            }
        }
        
        public static string UpdateCompositionSwComponentConnectionsTransaction {
            get {
                return ResourceManager.GetString("UpdateCompositionSwComponentConnectionsTransaction", resourceCulture);
            }
        }
        
        public static string UpdateOrCreateEcuSystemTransaction {
            get {
                return ResourceManager.GetString("UpdateOrCreateEcuSystemTransaction", resourceCulture);
            }
        }
        
        public static string UpdatePortPrototypeConnectedInformationTransaction {
            get {
                return ResourceManager.GetString("UpdatePortPrototypeConnectedInformationTransaction", resourceCulture);
            }
        }
        
        public static string UpdatingDiagramNoteTransaction {
            get {
                return ResourceManager.GetString("UpdatingDiagramNoteTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bare key; the RegEx tooltip above is its own entry.
        /// </summary>
        public static string UseRegularExpressions {
            get {
                return ResourceManager.GetString("UseRegularExpressions", resourceCulture);
            }
        }
        
        public static string ValidateCaption {
            get {
                return ResourceManager.GetString("ValidateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gesture string, returned unparsed.
        /// </summary>
        public static string ValidateGesture {
            get {
                return ResourceManager.GetString("ValidateGesture", resourceCulture);
            }
        }
        
        public static string ValidateTransaction {
            get {
                return ResourceManager.GetString("ValidateTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tooltip text returned as stored; no range is checked here.
        /// </summary>
        public static string ValueIsOutOfRangeTooltip {
            get {
                return ResourceManager.GetString("ValueIsOutOfRangeTooltip", resourceCulture);
            }
        }
        
        public static string VerticalAlignmentCaption {
            get {
                return ResourceManager.GetString("VerticalAlignmentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain caption lookup.
        /// </summary>
        public static string VisibilityCaption {
            get {
                return ResourceManager.GetString("VisibilityCaption", resourceCulture);
            }
        }
        
        public static string WarningCaption {
            get {
                return ResourceManager.GetString("WarningCaption", resourceCulture);
            }
        }
        
        public static string WidthCaption {
            get {
                return ResourceManager.GetString("WidthCaption", resourceCulture);
            }
        }

        public static string WidthPointsCaption {
            get {
                return ResourceManager.GetString("WidthPointsCaption", resourceCulture);
            }
        }

        /// <summary>
        /// Message text returned as stored; this getter does no colour parsing.
        /// </summary>
        public static string WrongColorFormatMessage {
            get {
                return ResourceManager.GetString("WrongColorFormatMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another key ending in "Titel".
        /// </summary>
        public static string XpsExportDialogTitel {
            get {
                return ResourceManager.GetString("XpsExportDialogTitel", resourceCulture);
            }
        }
        
        public static string ZoomCaption {
            get {
                return ResourceManager.GetString("ZoomCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// ZoomCaption, ZoomFactorCaption, ZoomInCaption and ZoomOutCaption are separate entries.
        /// </summary>
        public static string ZoomFactorCaption {
            get {
                return ResourceManager.GetString("ZoomFactorCaption", resourceCulture);
            }
        }
        
        public static string ZoomInCaption {
            get {
                return ResourceManager.GetString("ZoomInCaption", resourceCulture);
            }
        }
        
        public static string ZoomOutCaption {
            get {
                return ResourceManager.GetString("ZoomOutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits are part of the key name and are matched like any other characters.
        /// </summary>
        public static string ZoomTo100PercentCaption {
            get {
                return ResourceManager.GetString("ZoomTo100PercentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last lookup in the class. The upper-case "ZOrder" matches ModifyZOrderCaption above, and
        /// this is a separate entry read through the same shared manager and culture.
        /// </summary>
        public static string ZOrderCaption {
            get {
                return ResourceManager.GetString("ZOrderCaption", resourceCulture);
            }
        }
    }
}
