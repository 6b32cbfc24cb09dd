/*
 * Serves every string entry of the embedded resource set named
 * Almevan.Shared.HL7.Resources.Resource as a static read-only string property, so callers use a
 * property name instead of a raw key. Every property getter goes through the shared
 * ResourceManager property, which builds one manager on first use and keeps it in a static field
 * for all later reads. Each lookup passes the static resourceCulture, so a culture set through
 * Culture changes every later read on all threads, while the default null lets each thread's
 * CurrentUICulture decide. No property keeps its own copy of a value: each read is a fresh
 * GetString call with the key that matches the property's name.
 */
namespace Almevan.Shared.HL7.Resources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        /// <summary>
        /// Stays null until ResourceManager is first read; from then on it holds the one manager
        /// that every property getter in this class shares. The getter assigns it only from a local
        /// that already holds a finished instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed as the second argument of every GetString call. It starts as null, and
        /// GetString treats a null culture as the current thread's CurrentUICulture, so until
        /// Culture is set each thread gets strings in its own UI language. Because the field is
        /// static, a non-null value overrides the thread culture for every caller in the process at
        /// once.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so no instance is needed to read a string; the internal access
        /// keeps code outside this assembly from creating one, and the attribute silences the
        /// analysis rule that reports a constructor nobody calls.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Lazy creation: the manager is built on the first read of this property, which in
            // practice is the first read of any string property below, and not when the class is
            // first touched for any other reason.
            get {
                // ReferenceEquals tests the reference itself, so the null check does not depend on
                // any equality operator of ResourceManager.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources file,
                    // and typeof(Resource).Assembly restricts the search to the assembly that
                    // holds this class. The constructor does not open the resource, so a base name
                    // that matches nothing surfaces only at the first GetString, as a
                    // MissingManifestResourceException, rather than on this line; moving or
                    // renaming the resource file without changing this string has that effect.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Almevan.Shared.HL7.Resources.Resource", typeof(Resource).Assembly);
                    // The manager is built into a local first and stored in the field only after
                    // its constructor has returned.
                    resourceMan = temp;
                }
                // Every later read finds the field set, skips the branch and returns the same
                // manager, so all properties share one lookup source and one set of loaded
                // resources.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Null until some caller assigns a culture, which means lookups follow each
                // thread's CurrentUICulture until then.
                return resourceCulture;
            }
            set {
                // Replaces the culture for all later lookups through this class in the whole
                // process, not only for the calling thread; strings that callers read earlier and
                // kept are not refreshed. Assigning null restores per-thread behaviour. Example:
                // after Culture is set to fr-FR, a read of lblHL7Type_Field returns the fr-FR
                // entry if one exists, otherwise the fr entry, otherwise the neutral one.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The five def properties each read one stored default delimiter text: component, escape,
        /// field, repeat and sub-component. Each comes back as a whole string, not a char, so its
        /// length is whatever the resource entry holds.
        /// </summary>
        public static string defDefaultComponentDelimiter {
            get {
                // Pattern shared by every getter: the literal key must match the resource entry
                // name exactly, since the manager does not ignore case by default. If a key is
                // missing in the requested culture, its parents and the neutral resources,
                // GetString returns null instead of throwing, so renaming an entry without
                // renaming the literal makes this property yield null.
                return ResourceManager.GetString("defDefaultComponentDelimiter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the escape delimiter entry; like its four neighbours it is looked up again on
        /// every read, so a Culture change reaches it on the next access.
        /// </summary>
        public static string defDefaultEscapeDelimiter {
            get {
                return ResourceManager.GetString("defDefaultEscapeDelimiter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the field delimiter entry under its own key; it has no link in code to the other
        /// four def entries, so each must be edited separately in the resource file.
        /// </summary>
        public static string defDefaultFieldDelimiter {
            get {
                return ResourceManager.GetString("defDefaultFieldDelimiter", resourceCulture);
            }
        }
        
        public static string defDefaultRepeatDelimiter {
            get {
                return ResourceManager.GetString("defDefaultRepeatDelimiter", resourceCulture);
            }
        }
        
        public static string defDefaultSubComponentDelimiter {
            get {
                return ResourceManager.GetString("defDefaultSubComponentDelimiter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The six lblBasicDataType_ entries are Date, DateTime, Numeric, NumericNonNegative,
        /// String and Time, one key per suffix. Five of these suffixes reappear in the validation
        /// keys further down as InvalidDateFormat, InvalidDateTimeFormat, InvalidNumericFormat,
        /// InvalidNumericNonNegativeFormat and InvalidTimeFormat; there is no matching Invalid key
        /// for String.
        /// </summary>
        public static string lblBasicDataType_Date {
            get {
                return ResourceManager.GetString("lblBasicDataType_Date", resourceCulture);
            }
        }
        
        public static string lblBasicDataType_DateTime {
            get {
                return ResourceManager.GetString("lblBasicDataType_DateTime", resourceCulture);
            }
        }
        
        public static string lblBasicDataType_Numeric {
            get {
                return ResourceManager.GetString("lblBasicDataType_Numeric", resourceCulture);
            }
        }
        
        /// <summary>
        /// Distinct key from lblBasicDataType_Numeric; lookup is by exact name, so neither read
        /// ever returns the other's entry.
        /// </summary>
        public static string lblBasicDataType_NumericNonNegative {
            get {
                return ResourceManager.GetString("lblBasicDataType_NumericNonNegative", resourceCulture);
            }
        }
        
        public static string lblBasicDataType_String {
            get {
                return ResourceManager.GetString("lblBasicDataType_String", resourceCulture);
            }
        }
        
        public static string lblBasicDataType_Time {
            get {
                return ResourceManager.GetString("lblBasicDataType_Time", resourceCulture);
            }
        }
        
        /// <summary>
        /// This segment delimiter entry carries the lbl prefix rather than def, so it sits apart
        /// from the five def delimiter keys above and must be found under this name when the
        /// resource file is edited.
        /// </summary>
        public static string lblDefaultHL7SegmentDelimiter {
            get {
                return ResourceManager.GetString("lblDefaultHL7SegmentDelimiter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate entry from lblHL7MessageValidationFieldDefinitionNotFound and
        /// msgHL7MessageValidationFieldDefinitionNotFound; changing the text of one of the three
        /// leaves the other two as they are.
        /// </summary>
        public static string lblFieldDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblFieldDefinitionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Single entry with no counterpart in any other group of this class.
        /// </summary>
        public static string lblHL7FieldValidationRule_DisplayValue {
            get {
                return ResourceManager.GetString("lblHL7FieldValidationRule_DisplayValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lblHL7MessageDifference_ group holds 21 keys: five each for component, field and
        /// sub-component (presence with _Left and _Right variants, value, value format, value
        /// position), three for segment (position and presence on each side) and three Line
        /// entries. The caller's choice of side decides which of the _Left and _Right keys is read.
        /// </summary>
        public static string lblHL7MessageDifference_ComponentPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_ComponentPresence_Left", resourceCulture);
            }
        }
        
        /// <summary>
        /// Right-hand twin of the entry above; the two are stored separately, so a wording change
        /// on one side must be repeated on the other.
        /// </summary>
        public static string lblHL7MessageDifference_ComponentPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_ComponentPresence_Right", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_ComponentValue {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_ComponentValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Format and Position variants are independent keys beside the plain Value key, so a
        /// caller reading ComponentValue gets neither of them.
        /// </summary>
        public static string lblHL7MessageDifference_ComponentValueFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_ComponentValueFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_ComponentValuePosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_ComponentValuePosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// Field presence follows the same _Left and _Right split as components; here too each side
        /// is its own resource entry.
        /// </summary>
        public static string lblHL7MessageDifference_FieldPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_FieldPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_FieldPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_FieldPresence_Right", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_FieldValue {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_FieldValue", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_FieldValueFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_FieldValueFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_FieldValuePosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_FieldValuePosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// LineBoth, LineLeft and LineRight exist only in this group; the Logs group that follows
        /// has no Line keys, so there is no Logs entry to read for these cases.
        /// </summary>
        public static string lblHL7MessageDifference_LineBoth {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_LineBoth", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_LineLeft {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_LineLeft", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_LineRight {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_LineRight", resourceCulture);
            }
        }
        
        /// <summary>
        /// The segment part of this group has a position key and two presence keys but no Value or
        /// Format keys, unlike the component, field and sub-component parts.
        /// </summary>
        public static string lblHL7MessageDifference_SegmentPosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SegmentPosition", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_SegmentPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SegmentPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_SegmentPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SegmentPresence_Right", resourceCulture);
            }
        }
        
        /// <summary>
        /// Sub-component keys repeat the component pattern: two presence sides, then value, value
        /// format and value position.
        /// </summary>
        public static string lblHL7MessageDifference_SubComponentPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SubComponentPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_SubComponentPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SubComponentPresence_Right", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_SubComponentValue {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SubComponentValue", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_SubComponentValueFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SubComponentValueFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifference_SubComponentValuePosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifference_SubComponentValuePosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lblHL7MessageDifferenceLogs_ group holds 18 keys that mirror the
        /// lblHL7MessageDifference_ group name for name, minus the three Line keys. Because every
        /// key is distinct, text in one group can be changed without touching its twin in the
        /// other; for example lblHL7MessageDifference_FieldValue and
        /// lblHL7MessageDifferenceLogs_FieldValue are read from two different entries.
        /// </summary>
        public static string lblHL7MessageDifferenceLogs_ComponentPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_ComponentPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_ComponentPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_ComponentPresence_Right", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_ComponentValue {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_ComponentValue", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_ComponentValueFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_ComponentValueFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_ComponentValuePosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_ComponentValuePosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// Field presence in the Logs group, left side; the right side is the next property and a
        /// separate entry.
        /// </summary>
        public static string lblHL7MessageDifferenceLogs_FieldPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_FieldPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_FieldPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_FieldPresence_Right", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_FieldValue {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_FieldValue", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_FieldValueFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_FieldValueFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_FieldValuePosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_FieldValuePosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// Segment keys in the Logs group are position and the two presence sides, the same three
        /// as in the non-Logs group.
        /// </summary>
        public static string lblHL7MessageDifferenceLogs_SegmentPosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SegmentPosition", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_SegmentPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SegmentPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_SegmentPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SegmentPresence_Right", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_SubComponentPresence_Left {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SubComponentPresence_Left", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_SubComponentPresence_Right {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SubComponentPresence_Right", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last three keys of the Logs group, for sub-component value, value format and value
        /// position; the group ends here.
        /// </summary>
        public static string lblHL7MessageDifferenceLogs_SubComponentValue {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SubComponentValue", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_SubComponentValueFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SubComponentValueFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceLogs_SubComponentValuePosition {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceLogs_SubComponentValuePosition", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two side entries, Message1 and Message2, stored under separate keys; neither is derived
        /// from the other.
        /// </summary>
        public static string lblHL7MessageDifferenceSide_Message1 {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceSide_Message1", resourceCulture);
            }
        }
        
        public static string lblHL7MessageDifferenceSide_Message2 {
            get {
                return ResourceManager.GetString("lblHL7MessageDifferenceSide_Message2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two standalone reader error entries, one named for IOException and one for OutOfMemory;
        /// each is looked up on its own key and returns null if that entry is absent.
        /// </summary>
        public static string lblHL7MessageReaderIOExceptionError {
            get {
                return ResourceManager.GetString("lblHL7MessageReaderIOExceptionError", resourceCulture);
            }
        }
        
        public static string lblHL7MessageReaderOutOfMemoryError {
            get {
                return ResourceManager.GetString("lblHL7MessageReaderOutOfMemoryError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lblHL7MessageValidation group holds 31 keys: four for components, one for a custom
        /// trigger event, fourteen for fields, two for the message, eight for segments and two for
        /// sub-components. Thirty of them have a msg twin with the same suffix further down.
        /// </summary>
        public static string lblHL7MessageValidationComponentDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationComponentDefinitionNotFound", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationComponentNotExpectedInField {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationComponentNotExpectedInField", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationComponentRequiredNotPresent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationComponentRequiredNotPresent", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationComponentShouldNotContainSubComponent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationComponentShouldNotContainSubComponent", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationCustomTriggerEventNotFound {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationCustomTriggerEventNotFound", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldDefinitionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// ExceedLengthLimit and ExceedTotalLengthLimit are two entries; the shorter key is not a
        /// prefix match for the longer one, since lookup compares whole names.
        /// </summary>
        public static string lblHL7MessageValidationFieldExceedLengthLimit {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldExceedLengthLimit", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldExceedTotalLengthLimit {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldExceedTotalLengthLimit", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldInvalidDateFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldInvalidDateFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldInvalidDateTimeFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldInvalidDateTimeFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldInvalidNumericFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldInvalidNumericFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldInvalidNumericNonNegativeFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldInvalidNumericNonNegativeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Table entry value is one of the field keys that has no lblBasicDataType_ counterpart,
        /// unlike the date, time and numeric format keys around it.
        /// </summary>
        public static string lblHL7MessageValidationFieldInvalidTableEntryValue {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldInvalidTableEntryValue", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldInvalidTimeFormat {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldInvalidTimeFormat", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldRepetitionNotAllowed {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldRepetitionNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        /// RequiredButEmpty and RequiredNotPresent are separate entries, so the empty case and the
        /// absent case each read their own text.
        /// </summary>
        public static string lblHL7MessageValidationFieldRequiredButEmpty {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldRequiredButEmpty", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldRequiredNotPresent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldRequiredNotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Its own key, distinct from lblHL7MessageValidationFieldRequiredNotPresent above it; it
        /// is the only key in this group with no msg counterpart below.
        /// </summary>
        public static string lblHL7MessageValidationFieldRequiredNotPresent1 {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldRequiredNotPresent1", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationFieldShouldNotContainComponent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationFieldShouldNotContainComponent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message-level keys: definition not found and header not found, each with a msg twin of
        /// the same suffix.
        /// </summary>
        public static string lblHL7MessageValidationMessageDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationMessageDefinitionNotFound", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationMessageHeaderNotFound {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationMessageHeaderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Eight segment keys start here, running through SegmentRequiredNotPresent;
        /// SegmentAllowedRepetitionExceeded and SegmentRepetitionNotAllowed are different entries
        /// even though both concern repetition.
        /// </summary>
        public static string lblHL7MessageValidationSegmentAllowedRepetitionExceeded {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentAllowedRepetitionExceeded", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentDefinitionNotFound", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentGroupRequiredNotPresent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentGroupRequiredNotPresent", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentInvalidPosition {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentInvalidPosition", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentMisplaced {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentMisplaced", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentNotExpectedInMessage {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentNotExpectedInMessage", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentRepetitionNotAllowed {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentRepetitionNotAllowed", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSegmentRequiredNotPresent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSegmentRequiredNotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last two keys of the lbl validation group, for sub-components not expected in a
        /// component and required but not present.
        /// </summary>
        public static string lblHL7MessageValidationSubComponentNotExpectedInComponent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSubComponentNotExpectedInComponent", resourceCulture);
            }
        }
        
        public static string lblHL7MessageValidationSubComponentRequiredNotPresent {
            get {
                return ResourceManager.GetString("lblHL7MessageValidationSubComponentRequiredNotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The bare lblHL7Type key is separate from the nine suffixed lblHL7Type_ keys after it:
        /// Component, DataType, Field, Message, Segment, SegmentGroup, SubComponent, Table and
        /// TableEntry. Lookup matches whole names, so lblHL7Type never returns any of the suffixed
        /// entries.
        /// </summary>
        public static string lblHL7Type {
            get {
                return ResourceManager.GetString("lblHL7Type", resourceCulture);
            }
        }
        
        public static string lblHL7Type_Component {
            get {
                return ResourceManager.GetString("lblHL7Type_Component", resourceCulture);
            }
        }
        
        public static string lblHL7Type_DataType {
            get {
                return ResourceManager.GetString("lblHL7Type_DataType", resourceCulture);
            }
        }
        
        public static string lblHL7Type_Field {
            get {
                return ResourceManager.GetString("lblHL7Type_Field", resourceCulture);
            }
        }
        
        public static string lblHL7Type_Message {
            get {
                return ResourceManager.GetString("lblHL7Type_Message", resourceCulture);
            }
        }
        
        public static string lblHL7Type_Segment {
            get {
                return ResourceManager.GetString("lblHL7Type_Segment", resourceCulture);
            }
        }
        
        /// <summary>
        /// SegmentGroup is its own key, not a combination of the Segment entry with anything else.
        /// </summary>
        public static string lblHL7Type_SegmentGroup {
            get {
                return ResourceManager.GetString("lblHL7Type_SegmentGroup", resourceCulture);
            }
        }
        
        public static string lblHL7Type_SubComponent {
            get {
                return ResourceManager.GetString("lblHL7Type_SubComponent", resourceCulture);
            }
        }
        
        public static string lblHL7Type_Table {
            get {
                return ResourceManager.GetString("lblHL7Type_Table", resourceCulture);
            }
        }
        
        public static string lblHL7Type_TableEntry {
            get {
                return ResourceManager.GetString("lblHL7Type_TableEntry", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two order entries, Ascending and Descending, read under separate keys.
        /// </summary>
        public static string lblLogDataOrderType_Ascending {
            get {
                return ResourceManager.GetString("lblLogDataOrderType_Ascending", resourceCulture);
            }
        }
        
        public static string lblLogDataOrderType_Descending {
            get {
                return ResourceManager.GetString("lblLogDataOrderType_Descending", resourceCulture);
            }
        }
        
        /// <summary>
        /// Distinct from namMultipleMessageName further down; the two keys hold separate texts.
        /// </summary>
        public static string lblMultipleMessageTitle {
            get {
                return ResourceManager.GetString("lblMultipleMessageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two receiver entries, MLLPr1 and MLLPr2; each property reads only its own exact key.
        /// </summary>
        public static string lblReceiverType_MLLPr1 {
            get {
                return ResourceManager.GetString("lblReceiverType_MLLPr1", resourceCulture);
            }
        }
        
        public static string lblReceiverType_MLLPr2 {
            get {
                return ResourceManager.GetString("lblReceiverType_MLLPr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four standalone reverse-engineering texts (element progress and three preparing entries)
        /// precede the twelve lblReverseEngineeringStep_ keys. Every step suffix here has a ttl
        /// twin at the end of the class.
        /// </summary>
        public static string lblReverseEngineeringElementProgress {
            get {
                return ResourceManager.GetString("lblReverseEngineeringElementProgress", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringPreparingMessageList {
            get {
                return ResourceManager.GetString("lblReverseEngineeringPreparingMessageList", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringPreparingSegmentList {
            get {
                return ResourceManager.GetString("lblReverseEngineeringPreparingSegmentList", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringPreparingSpecificationDefinition {
            get {
                return ResourceManager.GetString("lblReverseEngineeringPreparingSpecificationDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        /// First of the twelve step keys: AdvancedFieldAnalysis, BasicFieldAnalysis, Canceled,
        /// CollectMessageFlows, FileSelection, FilterSelection, Finished, OptionsChoice,
        /// ProcessInitialization, SegmentPositioning, SendingAndReceivingApplicationFilter and
        /// SpecificationDefinitionSelection.
        /// </summary>
        public static string lblReverseEngineeringStep_AdvancedFieldAnalysis {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_AdvancedFieldAnalysis", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_BasicFieldAnalysis {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_BasicFieldAnalysis", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_Canceled {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_Canceled", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_CollectMessageFlows {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_CollectMessageFlows", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_FileSelection {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_FileSelection", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_FilterSelection {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_FilterSelection", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_Finished {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_Finished", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_OptionsChoice {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_OptionsChoice", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_ProcessInitialization {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_ProcessInitialization", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_SegmentPositioning {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_SegmentPositioning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Longest step suffix; its ttl twin uses the identical suffix, so renaming a step means
        /// renaming both keys and both properties.
        /// </summary>
        public static string lblReverseEngineeringStep_SendingAndReceivingApplicationFilter {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_SendingAndReceivingApplicationFilter", resourceCulture);
            }
        }
        
        public static string lblReverseEngineeringStep_SpecificationDefinitionSelection {
            get {
                return ResourceManager.GetString("lblReverseEngineeringStep_SpecificationDefinitionSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from lblHL7MessageValidationSegmentDefinitionNotFound and its msg twin, as with
        /// lblFieldDefinitionNotFound above.
        /// </summary>
        public static string lblSegmentDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblSegmentDefinitionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The plain key and its _Empty variant are two entries; reading one never yields the
        /// other.
        /// </summary>
        public static string lblSendingAndReceivingApplication {
            get {
                return ResourceManager.GetString("lblSendingAndReceivingApplication", resourceCulture);
            }
        }
        
        public static string lblSendingAndReceivingApplication_Empty {
            get {
                return ResourceManager.GetString("lblSendingAndReceivingApplication_Empty", resourceCulture);
            }
        }
        
        public static string lblSpecificationDefinitionNotFound {
            get {
                return ResourceManager.GetString("lblSpecificationDefinitionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Eight lblUsageType_ keys: B, C, CE, O, R, RE, W and X. Because matching is by whole
        /// name, lblUsageType_C reads only the C entry and never the CE one, and lblUsageType_R
        /// never the RE one.
        /// </summary>
        public static string lblUsageType_B {
            get {
                return ResourceManager.GetString("lblUsageType_B", resourceCulture);
            }
        }
        
        public static string lblUsageType_C {
            get {
                return ResourceManager.GetString("lblUsageType_C", resourceCulture);
            }
        }
        
        public static string lblUsageType_CE {
            get {
                return ResourceManager.GetString("lblUsageType_CE", resourceCulture);
            }
        }
        
        public static string lblUsageType_O {
            get {
                return ResourceManager.GetString("lblUsageType_O", resourceCulture);
            }
        }
        
        public static string lblUsageType_R {
            get {
                return ResourceManager.GetString("lblUsageType_R", resourceCulture);
            }
        }
        
        public static string lblUsageType_RE {
            get {
                return ResourceManager.GetString("lblUsageType_RE", resourceCulture);
            }
        }
        
        public static string lblUsageType_W {
            get {
                return ResourceManager.GetString("lblUsageType_W", resourceCulture);
            }
        }
        
        public static string lblUsageType_X {
            get {
                return ResourceManager.GetString("lblUsageType_X", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fourteen lblValidationErrorType_ keys: DataType, Length, MaxField, MaxSegment, MinField,
        /// MinSegment, PositionSegment, RestrictedValue, five Unsupported keys (Component, Field,
        /// Message, Segment, SubComponent) and ValidationRule.
        /// </summary>
        public static string lblValidationErrorType_DataType {
            get {
                return ResourceManager.GetString("lblValidationErrorType_DataType", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_Length {
            get {
                return ResourceManager.GetString("lblValidationErrorType_Length", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_MaxField {
            get {
                return ResourceManager.GetString("lblValidationErrorType_MaxField", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_MaxSegment {
            get {
                return ResourceManager.GetString("lblValidationErrorType_MaxSegment", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_MinField {
            get {
                return ResourceManager.GetString("lblValidationErrorType_MinField", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_MinSegment {
            get {
                return ResourceManager.GetString("lblValidationErrorType_MinSegment", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_PositionSegment {
            get {
                return ResourceManager.GetString("lblValidationErrorType_PositionSegment", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_RestrictedValue {
            get {
                return ResourceManager.GetString("lblValidationErrorType_RestrictedValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five Unsupported keys each cover one level and are independent entries, so a missing
        /// one returns null without affecting its neighbours.
        /// </summary>
        public static string lblValidationErrorType_UnsupportedComponent {
            get {
                return ResourceManager.GetString("lblValidationErrorType_UnsupportedComponent", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_UnsupportedField {
            get {
                return ResourceManager.GetString("lblValidationErrorType_UnsupportedField", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_UnsupportedMessage {
            get {
                return ResourceManager.GetString("lblValidationErrorType_UnsupportedMessage", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_UnsupportedSegment {
            get {
                return ResourceManager.GetString("lblValidationErrorType_UnsupportedSegment", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_UnsupportedSubComponent {
            get {
                return ResourceManager.GetString("lblValidationErrorType_UnsupportedSubComponent", resourceCulture);
            }
        }
        
        public static string lblValidationErrorType_ValidationRule {
            get {
                return ResourceManager.GetString("lblValidationErrorType_ValidationRule", resourceCulture);
            }
        }
        
        /// <summary>
        /// The msg validation group holds 30 keys, one for every lbl validation key except the one
        /// ending in 1. Each pair is two entries: for example
        /// lblHL7MessageValidationSegmentMisplaced and msgHL7MessageValidationSegmentMisplaced are
        /// read separately, so changing wording for one does not change the other.
        /// </summary>
        public static string msgHL7MessageValidationComponentDefinitionNotFound {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationComponentDefinitionNotFound", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationComponentNotExpectedInField {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationComponentNotExpectedInField", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationComponentRequiredNotPresent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationComponentRequiredNotPresent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationComponentShouldNotContainSubComponent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationComponentShouldNotContainSubComponent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationCustomTriggerEventNotFound {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationCustomTriggerEventNotFound", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldDefinitionNotFound {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldDefinitionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pair of length keys as in the lbl group, again read as two separate entries.
        /// </summary>
        public static string msgHL7MessageValidationFieldExceedLengthLimit {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldExceedLengthLimit", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldExceedTotalLengthLimit {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldExceedTotalLengthLimit", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldInvalidDateFormat {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldInvalidDateFormat", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldInvalidDateTimeFormat {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldInvalidDateTimeFormat", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldInvalidNumericFormat {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldInvalidNumericFormat", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldInvalidNumericNonNegativeFormat {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldInvalidNumericNonNegativeFormat", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldInvalidTableEntryValue {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldInvalidTableEntryValue", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldInvalidTimeFormat {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldInvalidTimeFormat", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldRepetitionNotAllowed {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldRepetitionNotAllowed", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldRequiredButEmpty {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldRequiredButEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        /// msg counterpart of lblHL7MessageValidationFieldRequiredNotPresent; there is no msg key
        /// ending in 1.
        /// </summary>
        public static string msgHL7MessageValidationFieldRequiredNotPresent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldRequiredNotPresent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationFieldShouldNotContainComponent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationFieldShouldNotContainComponent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationMessageDefinitionNotFound {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationMessageDefinitionNotFound", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationMessageHeaderNotFound {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationMessageHeaderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the eight msg segment keys, mirroring the lbl segment keys suffix for suffix.
        /// </summary>
        public static string msgHL7MessageValidationSegmentAllowedRepetitionExceeded {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentAllowedRepetitionExceeded", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentDefinitionNotFound {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentDefinitionNotFound", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentGroupRequiredNotPresent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentGroupRequiredNotPresent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentInvalidPosition {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentInvalidPosition", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentMisplaced {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentMisplaced", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentNotExpectedInMessage {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentNotExpectedInMessage", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentRepetitionNotAllowed {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentRepetitionNotAllowed", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSegmentRequiredNotPresent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSegmentRequiredNotPresent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSubComponentNotExpectedInComponent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSubComponentNotExpectedInComponent", resourceCulture);
            }
        }
        
        public static string msgHL7MessageValidationSubComponentRequiredNotPresent {
            get {
                return ResourceManager.GetString("msgHL7MessageValidationSubComponentRequiredNotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Standalone msg entry with no lbl twin.
        /// </summary>
        public static string msgInvalidHL7_XmlMessageFile {
            get {
                return ResourceManager.GetString("msgInvalidHL7_XmlMessageFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fourteen nam keys follow: ten for message, segment, field and specification names, then
        /// four SpecificationDefinitionCustomControlType_ keys. Each is returned as stored, with no
        /// formatting applied here.
        /// </summary>
        public static string namMessageEventSegmentName {
            get {
                return ResourceManager.GetString("namMessageEventSegmentName", resourceCulture);
            }
        }
        
        public static string namMessageHeaderSegmentName {
            get {
                return ResourceManager.GetString("namMessageHeaderSegmentName", resourceCulture);
            }
        }
        
        public static string namMultipleMessageName {
            get {
                return ResourceManager.GetString("namMultipleMessageName", resourceCulture);
            }
        }
        
        public static string namNewFieldComponent {
            get {
                return ResourceManager.GetString("namNewFieldComponent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Suffix entries for fields, messages and segments are three separate keys.
        /// </summary>
        public static string namNewFieldSuffixName {
            get {
                return ResourceManager.GetString("namNewFieldSuffixName", resourceCulture);
            }
        }
        
        public static string namNewMessageSuffixName {
            get {
                return ResourceManager.GetString("namNewMessageSuffixName", resourceCulture);
            }
        }
        
        public static string namNewSegment {
            get {
                return ResourceManager.GetString("namNewSegment", resourceCulture);
            }
        }
        
        public static string namNewSegmentField {
            get {
                return ResourceManager.GetString("namNewSegmentField", resourceCulture);
            }
        }
        
        public static string namNewSegmentSuffixName {
            get {
                return ResourceManager.GetString("namNewSegmentSuffixName", resourceCulture);
            }
        }
        
        public static string namNewSpecificationName {
            get {
                return ResourceManager.GetString("namNewSpecificationName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four custom control type keys: FieldCustomControls, MessageCustomControls,
        /// SpecificationDefinitionCustomControls and TableCustomControls.
        /// </summary>
        public static string namSpecificationDefinitionCustomControlType_FieldCustomControls {
            get {
                return ResourceManager.GetString("namSpecificationDefinitionCustomControlType_FieldCustomControls", resourceCulture);
            }
        }
        
        public static string namSpecificationDefinitionCustomControlType_MessageCustomControls {
            get {
                return ResourceManager.GetString("namSpecificationDefinitionCustomControlType_MessageCustomControls", resourceCulture);
            }
        }
        
        public static string namSpecificationDefinitionCustomControlType_SpecificationDefinitionCustomControls {
            get {
                return ResourceManager.GetString("namSpecificationDefinitionCustomControlType_SpecificationDefinitionCustomControls", resourceCulture);
            }
        }
        
        public static string namSpecificationDefinitionCustomControlType_TableCustomControls {
            get {
                return ResourceManager.GetString("namSpecificationDefinitionCustomControlType_TableCustomControls", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three reg keys are returned as plain strings like all others; nothing here compiles
        /// or checks their content, and a missing entry yields null.
        /// </summary>
        public static string regHeaderFooterSegmentName {
            get {
                return ResourceManager.GetString("regHeaderFooterSegmentName", resourceCulture);
            }
        }
        
        public static string regSegmentNameFormat {
            get {
                return ResourceManager.GetString("regSegmentNameFormat", resourceCulture);
            }
        }
        
        public static string regSegmentThreeFirstCharacter {
            get {
                return ResourceManager.GetString("regSegmentThreeFirstCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Twelve ttl step keys, one for each lblReverseEngineeringStep_ suffix, in the same order.
        /// Example: lblReverseEngineeringStep_Finished and ttlReverseEngineeringStep_Finished are
        /// two entries, so both must exist for a step to have its text under each prefix.
        /// </summary>
        public static string ttlReverseEngineeringStep_AdvancedFieldAnalysis {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_AdvancedFieldAnalysis", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_BasicFieldAnalysis {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_BasicFieldAnalysis", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_Canceled {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_Canceled", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_CollectMessageFlows {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_CollectMessageFlows", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_FileSelection {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_FileSelection", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_FilterSelection {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_FilterSelection", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_Finished {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_Finished", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_OptionsChoice {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_OptionsChoice", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_ProcessInitialization {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_ProcessInitialization", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_SegmentPositioning {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_SegmentPositioning", resourceCulture);
            }
        }
        
        public static string ttlReverseEngineeringStep_SendingAndReceivingApplicationFilter {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_SendingAndReceivingApplicationFilter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last property: like every other, it reads its key under resourceCulture at the moment of
        /// the call, so its value follows any Culture change made before the read.
        /// </summary>
        public static string ttlReverseEngineeringStep_SpecificationDefinitionSelection {
            get {
                return ResourceManager.GetString("ttlReverseEngineeringStep_SpecificationDefinitionSelection", resourceCulture);
            }
        }
    }
}
