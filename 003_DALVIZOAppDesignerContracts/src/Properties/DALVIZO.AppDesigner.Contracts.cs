/*
 * Holds the shared contracts of an app designer: a resource lookup, data types that describe a
 * parsed application text and the map items drawn from it, a line-based config store, string
 * helpers, and generic building blocks whose public "InputPin" methods take data in and whose
 * "OutputPin" events pass it on. The parsed text covers flows, step definitions, wires, design
 * attributes, settings and error entries. Index ranges, with -1 meaning unset, tie these
 * definitions back to positions in the text. AppDesignerConfig and AppDefinition expose
 * process-wide instances created in static constructors, and Cache<T> keeps one static value per
 * closed type, so every cache subclass over the same T reads the same slot. The pin classes keep
 * per-instance state and raise their events directly, so callers attach handlers before feeding
 * inputs.
 */
namespace DALVIZO.AppDesigner.Contracts.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Built on the first read of ResourceManager and reused for every later read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until Culture is set; the setter stores whatever it is given, null included.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created only while the field is still null, bound to this
                // assembly and the resource name below, and then cached in the field.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DALVIZO.AppDesigner.Contracts.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
namespace DALVIZO.AppDesigner.Contracts.DataTypes {
    using System;
    
    
    /// <summary>
    /// A point given by Left and Top; AppPinItem uses it as a pin's place inside a flow, starting
    /// at (10, 10).
    /// </summary>
    public class AppAbsolutePosition {
        
        public int Left { get; set; }
        
        public int Top { get; set; }
    }
    
    
    /// <summary>
    /// Places a pin on one border of a step, together with an Offset; AppPinItem starts In pins on
    /// LeftEdge and all others on RightEdge, both at offset 0.
    /// </summary>
    public class AppEdgePosition {
        
        public DALVIZO.AppDesigner.Contracts.Enumerators.PinEdges Edge { get; set; }
        
        public int Offset { get; set; }
    }
    
    
    /// <summary>
    /// Shares the static Value of Cache&lt;AppFlowMapItem&gt; with every other subclass built over
    /// the same type argument.
    /// </summary>
    public class AppFlowMapItemCache : DALVIZO.AppDesigner.Contracts.BaseClasses.Cache<AppFlowMapItem> {
    }
    
    
    /// <summary>
    /// Its static Value is the top-level list that GetFlowMapItem searches when it is given no
    /// parent.
    /// </summary>
    public class AppFlowMapItemsCache : DALVIZO.AppDesigner.Contracts.BaseClasses.Cache<System.Collections.Generic.List<AppFlowMapItem>> {
        
        /// <summary>
        /// Depth-first search for the first item whose TypeName equals typeName (ordinal,
        /// case-sensitive). With a null parent it starts from the cached top-level list, otherwise
        /// from the parent's Children values, and it descends only into items flagged IsFlowStep.
        /// It returns null when nothing matches. Example: a top list [A, B] where B is a flow step
        /// with child C, searched for "C": A fails, B fails, then the recursion into B returns C.
        /// </summary>
        public static AppFlowMapItem GetFlowMapItem(AppFlowMapItem parentFlowMapItem, string typeName) {
            AppFlowMapItem flowMapItem = null;
            System.Collections.Generic.IEnumerable<AppFlowMapItem> flowMapItems;
            if ((parentFlowMapItem == null)) {
                flowMapItems = AppFlowMapItemsCache.Value;
            }
            else {
                flowMapItems = parentFlowMapItem.Children.Values;
            }
            foreach (AppFlowMapItem currentFlowMapItem in flowMapItems) {
                if ((currentFlowMapItem.TypeName == typeName)) {
                    flowMapItem = currentFlowMapItem;
                    break;
                }
                // A non-matching flow step is searched before its later siblings, so a nested
                // match wins over a match further down the same list.
                if (currentFlowMapItem.IsFlowStep) {
                    flowMapItem = AppFlowMapItemsCache.GetFlowMapItem(currentFlowMapItem, typeName);
                    // Only a hit ends the loop; a null from the subtree lets the scan go on with
                    // the next sibling.
                    if ((flowMapItem != null)) {
                        break;
                    }
                }
            }
            return flowMapItem;
        }
    }
    
    
    /// <summary>
    /// Caption text with a position and size, placed inside the flow given by ParentFlowMapItem.
    /// </summary>
    public class AppFlowRemarkItem : DALVIZO.AppDesigner.Contracts.Interfaces.IItem {
        
        public AppFlowMapItem ParentFlowMapItem { get; set; }
        
        public string Caption { get; set; }
        
        public AppAbsolutePosition Position { get; set; }
        
        public AppSize Size { get; set; }
    }
    
    
    /// <summary>
    /// TextRange marks where the global step block sits in the text; Collection maps string keys to
    /// the steps defined there.
    /// </summary>
    public class AppGlobalStepDefinitions {
        
        public AppIndexRange TextRange { get; set; } = new AppIndexRange();
        
        /// <summary>
        /// The private setter keeps this dictionary reference fixed, so callers fill or clear it in
        /// place.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, AppStepDefinition> Collection {
            get;
            private set;
        } = new System.Collections.Generic.Dictionary<string, AppStepDefinition>();
    }
    
    
    /// <summary>
    /// One flow read from the text: its steps, wires and design attributes, and the index range it
    /// covers.
    /// </summary>
    public class AppFlowDefinition {
        
        public int Index { get; set; }
        
        public string TypeName { get; set; } = string.Empty;
        
        public System.Collections.Generic.Dictionary<string, AppStepDefinition> StepDefinitions {
            get;
            private set;
        } = new System.Collections.Generic.Dictionary<string, AppStepDefinition>();
        
        /// <summary>
        /// Wires and design attributes keep the order in which they are added; steps are looked up
        /// by key.
        /// </summary>
        public System.Collections.Generic.IList<AppWireDefinition> WireDefinitions {
            get;
            private set;
        } = new System.Collections.Generic.List<AppWireDefinition>();
        
        public System.Collections.Generic.IList<AppDesignAttribute> DesignAttributes {
            get;
            private set;
        } = new System.Collections.Generic.List<AppDesignAttribute>();
        
        public AppIndexRange IndexRange { get; set; } = new AppIndexRange();
    }
    
    
    /// <summary>
    /// Layout data for one flow element, kept as the raw strings that were read (Position,
    /// LabelPosition, Size, Points); ElementType and ElementKey name the element it belongs to.
    /// </summary>
    public class AppDesignAttribute {
        
        public int Index { get; set; }
        
        public AppIndexRange IndexRange { get; set; }
        
        public DALVIZO.AppDesigner.Contracts.Enumerators.ElementTypes ElementType { get; set; }
        
        /// <summary>
        /// A parameterless build gets a fresh, unset range with both ends at -1.
        /// </summary>
        public AppDesignAttribute() : 
                this(new AppIndexRange()) {
        }
        
        public string ElementKey { get; set; } = string.Empty;
        
        public string Caption { get; set; } = string.Empty;
        
        public string Position { get; set; } = string.Empty;
        
        public string LabelPosition { get; set; } = string.Empty;
        
        public string Size { get; set; } = string.Empty;
        
        public System.Collections.Generic.IList<string> Points { get; set; } = new System.Collections.Generic.List<string>();
        
        public AppDesignAttribute(AppIndexRange indexRange) {
            this.IndexRange = indexRange;
        }
    }
    
    
    /// <summary>
    /// The shape shared by step and flow map items: naming, flags, pattern, and input and output
    /// pins held in dictionaries keyed by string.
    /// </summary>
    public abstract class AppMapItemBase {
        
        /// <summary>
        /// Returns CustomName when it is non-empty and TypeName otherwise; for example, TypeName
        /// "Reader" with CustomName "" gives "Reader", and with CustomName "Reader2" gives
        /// "Reader2".
        /// </summary>
        public string KeyName {
            get {
                if (string.IsNullOrEmpty(this.CustomName)) {
                    return this.TypeName;
                }
                else {
                    return this.CustomName;
                }
            }
        }
        
        public bool IsRootFlow { get; set; }
        
        public bool IsFlowStep { get; set; }
        
        public bool IsPreparedInstance { get; set; }
        
        public bool IsGlobalDefined { get; set; }
        
        public bool IsSingleInstance { get; set; }
        
        public string TypeName { get; set; } = string.Empty;
        
        public string CustomName { get; set; } = string.Empty;
        
        /// <summary>
        /// NoPattern holds until a pattern is assigned.
        /// </summary>
        public DALVIZO.AppDesigner.Contracts.Enumerators.Patterns Pattern { get; set; } = DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.NoPattern;
        
        public string PatternParameters { get; set; } = string.Empty;
        
        public System.Collections.Generic.Dictionary<string, AppPinItem> InputPins { get; set; } = new System.Collections.Generic.Dictionary<string, AppPinItem>();

        public System.Collections.Generic.Dictionary<string, AppPinItem> OutputPins { get; set; } = new System.Collections.Generic.Dictionary<string, AppPinItem>();
    }
    
    
    /// <summary>
    /// A pin of a map item with two placements: FlowPinPosition for drawing inside a flow and
    /// StepPinPosition on the step's border. Each placement has its own caption offset.
    /// </summary>
    public class AppPinItem : DALVIZO.AppDesigner.Contracts.Interfaces.IItem {
        
        /// <summary>
        /// Set only by the constructor, so a pin cannot be moved to another owner.
        /// </summary>
        public AppMapItemBase Parent {
            get;
            private set;
        }
        
        public string KeyName { get; set; }

        public DALVIZO.AppDesigner.Contracts.Enumerators.Directions Direction {
            get;
            protected set;
        }

        public AppAbsolutePosition FlowPinPosition { get; set; } = new AppAbsolutePosition() { Left = 10, Top = 10 };

        public AppEdgePosition StepPinPosition { get; set; }

        public AppRelativePosition StepPinCaptionPosition { get; set; } = new AppRelativePosition();

        public AppRelativePosition FlowPinCaptionPosition { get; set; } = new AppRelativePosition();
        
        /// <summary>
        /// Creates the pin with an empty key name.
        /// </summary>
        public AppPinItem(AppMapItemBase parent, DALVIZO.AppDesigner.Contracts.Enumerators.Directions direction) : 
                this(parent, direction, string.Empty) {
        }
        
        /// <summary>
        /// Direction picks the starting border: In goes to LeftEdge and any other value (Out) goes
        /// to RightEdge, both at offset 0.
        /// </summary>
        public AppPinItem(AppMapItemBase parent, DALVIZO.AppDesigner.Contracts.Enumerators.Directions direction, string keyName) {
            this.Parent = parent;
            this.KeyName = keyName;
            this.Direction = direction;
            if ((direction == DALVIZO.AppDesigner.Contracts.Enumerators.Directions.In)) {
                this.StepPinPosition = new AppEdgePosition() { Edge = DALVIZO.AppDesigner.Contracts.Enumerators.PinEdges.LeftEdge, Offset = 0 };
            }
            else {
                this.StepPinPosition = new AppEdgePosition() { Edge = DALVIZO.AppDesigner.Contracts.Enumerators.PinEdges.RightEdge, Offset = 0 };
            }
        }
    }
    
    
    /// <summary>
    /// An offset relative to an owner, used for pin and wire captions.
    /// </summary>
    public class AppRelativePosition {
        
        public int Left { get; set; }
        
        public int Top { get; set; }
    }
    
    
    public class AppSize {
        
        public int Width { get; set; }
        
        public int Height { get; set; }
    }
    
    
    /// <summary>
    /// A step as written in the text: index, naming, flags, pattern and the text range it occupies.
    /// </summary>
    public class AppStepDefinition {
        
        /// <summary>
        ///  Gets the value of the ApplicationStep key
        /// </summary>
        /// <returns>Type when ApplicationStep custom name is empty, otherwise name</returns>
        public string KeyName {
            get {
                if (string.IsNullOrEmpty(this.CustomName)) {
                    return this.TypeName;
                }
                else {
                    return this.CustomName;
                }
            }
        }
        
        public int Index { get; set; }
        
        public string CustomName { get; set; } = string.Empty;
        
        public string TypeName { get; set; } = string.Empty;
        
        public bool IsGlobalDefined { get; set; } = false;
        
        public bool IsSingleInstance { get; set; } = false;
        
        public bool IsPreparedInstance { get; set; } = false;
        
        public DALVIZO.AppDesigner.Contracts.Enumerators.Patterns Pattern { get; set; } = DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.NoPattern;
        
        public string PatternParameters { get; set; } = string.Empty;
        
        public AppIndexRange IndexRange { get; set; } = new AppIndexRange();
    }
    
    
    /// <summary>
    /// The map item of a step type; each instance starts with its own empty FlowMapItems list.
    /// </summary>
    public class AppStepMapItem : AppMapItemBase, DALVIZO.AppDesigner.Contracts.Interfaces.IItem {
        
        public System.Collections.Generic.IList<AppFlowMapItem> FlowMapItems { get; set; }
        
        public AppStepMapItem(string typeName, bool isGlobalDefined) {
            this.TypeName = typeName;
            this.IsGlobalDefined = isGlobalDefined;
            this.FlowMapItems = new System.Collections.Generic.List<AppFlowMapItem>();
        }
    }
    
    
    /// <summary>
    /// A null folder or namespace means the text has not set it.
    /// </summary>
    public class AppSettings {
        
        public AppIndexRange TextRange { get; set; } = new AppIndexRange();
        
        public string BinFolder { get; set; } = null;
        
        public bool BinIncludeSubFolder { get; set; } = false;
        
        public string CodeFolder { get; set; } = null;
        
        public string Namespace { get; set; } = null;
    }
    
    
    /// <summary>
    /// An error entry tied to a zero-based Index in the text, with a level, a message and an
    /// optional description.
    /// </summary>
    public class AppException : AppPartBase {
        
        public int TextEditorLineNumber {
            get {
                return (base.Index + 1);
            }
        }
        
        public int ExceptionLevel { get; set; }
        
        public string Message { get; set; }
        
        public string Description { get; set; } = string.Empty;
        
        public AppException(int index, int exceptionLevel, string message) : 
                base(index) {
            this.ExceptionLevel = exceptionLevel;
            this.Message = message;
        }
    }
    
    
    /// <summary>
    /// Loads "DALVIZO.AppDesigner.cfg" from the entry assembly's folder, keeps every line in order,
    /// and maps each "key: value // comment" line to its definition. An update then rewrites only
    /// that one line, and the file is saved with its comments and blank lines intact.
    /// </summary>
    public class AppDesignerConfig {

        /// <summary>
        /// Lets only one background save write the file at a time.
        /// </summary>
        private object _Lock = new object();

        private string _AppConfigFullFileName = null;

        /// <summary>
        /// Every line of the file in its original order; each map entry points back into this array
        /// through its Index.
        /// </summary>
        private string[] _FileContent;

        /// <summary>
        /// Keyed by the trimmed text before the first colon of each entry line.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, AppDesigner.Contracts.DataTypes.AppConfigValueDefinition> _FileContentMap;

        /// <summary>
        /// Filled by the static constructor before first use, and replaceable from outside.
        /// </summary>
        public static AppDesignerConfig Instance {
            get;
            set;
        }

        static AppDesignerConfig() {
            Instance = new AppDesignerConfig();
        }

        /// <summary>
        /// Must run before any Get or Set call, because those read the map built here. A missing or
        /// unreadable file raises the usual file exceptions, and a key that appears twice makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public void Initialize() {
            string codeBase = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
            _AppConfigFullFileName = System.IO.Path.Combine(codeBase, "DALVIZO.AppDesigner.cfg");
            _FileContent = System.IO.File.ReadAllLines(_AppConfigFullFileName);
            _FileContentMap = new System.Collections.Generic.Dictionary<string, AppDesigner.Contracts.DataTypes.AppConfigValueDefinition>();
            AppDesigner.Contracts.DataTypes.AppConfigValueDefinition currentValue;
            // The array position is stored with each entry so that SetValue can replace exactly
            // that line.
            for (int fileContentIndex = 0; (fileContentIndex < _FileContent.Length); fileContentIndex = (fileContentIndex + 1)) {
                // A line is skipped only when it is blank or begins with "//" at its very first
                // character; an indented "//" line is parsed as an entry.
                if ((!_FileContent[fileContentIndex].StartsWith("//", System.StringComparison.OrdinalIgnoreCase) 
                            && (_FileContent[fileContentIndex].Trim().Length != 0))) {
                    currentValue = new AppDesigner.Contracts.DataTypes.AppConfigValueDefinition(fileContentIndex, _FileContent[fileContentIndex]);
                    _FileContentMap.Add(currentValue.Key, currentValue);
                }
            }
        }

        /// <summary>
        /// Runs on its own thread for each change and rewrites the whole line array, replacing the
        /// file because append is false. IO and access errors are written to Trace and are not
        /// passed back to the caller.
        /// </summary>
        private void SaveAppConfigValues() {
            lock (_Lock) {
                try {
                    using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(_AppConfigFullFileName, false)) {
                        foreach (string currentContentLine in _FileContent) {
                            streamWriter.WriteLine(currentContentLine);
                        }
                    }
                }
                catch (System.IO.IOException exception) {
                    System.Diagnostics.Trace.TraceError("AppDesignerConfig: Saving the config file failed: " + exception.Message);
                }
                catch (System.UnauthorizedAccessException exception) {
                    System.Diagnostics.Trace.TraceError("AppDesignerConfig: Saving the config file failed: " + exception.Message);
                }
            }
        }
        
        public bool GetValueAsBoolean(string key) {
            // bool.Parse accepts "True" or "False" in any case, which is the form SetValue(bool)
            // writes; any other text throws FormatException.
            return bool.Parse(this.GetValueAsString(key));
        }
        
        public double GetValueAsDouble(string key) {
            // Doubles are stored as whole hundredths, so "75" reads as 0.75.
            return (double.Parse(this.GetValueAsString(key)) / 100d);
        }
        
        public System.Windows.Media.FontFamily GetValueAsFontFamily(string key) {
            // The stored text is used as the font family name.
            return new System.Windows.Media.FontFamily(this.GetValueAsString(key));
        }
        
        public int GetValueAsInt(string key) {
            // Non-integer text throws FormatException.
            return int.Parse(this.GetValueAsString(key));
        }
        
        public string GetValueAsString(string key) {
            // An unknown key throws ArgumentOutOfRangeException instead of falling back to a
            // default.
            if (this._FileContentMap.ContainsKey(key)) {
                return this._FileContentMap[key].Value;
            }
            else { throw new ArgumentOutOfRangeException("key", ("AppConfigCache: Unknown value name '" 
                            + (key + "'"))); }
        }
        
        public void SetValue(string key, bool value) {
            this.SetValue(key, value.ToString());
        }
        
        public void SetValue(string key, System.Windows.Media.FontFamily value) {
            if ((value != null)) {
                // Stores the font family's ToString text, which GetValueAsFontFamily turns back
                // into a family.
                this.SetValue(key, value.ToString());
            }
            else { throw new ArgumentNullException("value"); }
        }
        
        public void SetValue(string key, double value) {
            // The inverse of GetValueAsDouble: 0.75 becomes 75 and is written as "75"; format F0
            // drops any fraction of a hundredth by rounding.
            this.SetValue(key, (value * 100d).ToString("F0"));
        }
        
        public void SetValue(string key, int value) {
            this.SetValue(key, value.ToString());
        }
        
        /// <summary>
        /// Writes only when the text actually changes. It updates the definition, rebuilds that
        /// line at the same index, and starts a thread to save, so the call returns before the file
        /// is written. An unknown key throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetValue(string key, string value) {
            if (this._FileContentMap.ContainsKey(key)) {
                AppDesigner.Contracts.DataTypes.AppConfigValueDefinition currentValue = this._FileContentMap[key];
                if ((value != currentValue.Value)) {
                    currentValue.Value = value;
                    // The rebuilt line keeps its comment: key "Zoom", value "80" and comment "//
                    // percent" give "Zoom: 80 // percent".
                    this._FileContent[currentValue.Index] = currentValue.ToString();
                    // Every change starts its own save, and the lock makes those saves run one
                    // after another, each writing the array as it stands when it runs.
                    System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.SaveAppConfigValues));
                    thread.Start();
                }
            }
            else { throw new ArgumentOutOfRangeException("key", ("AppConfigCache: Unknown config key '" 
                            + (key + "'"))); }
        }
    }
    
    
    /// <summary>
    /// One "key: value // comment" line of the config file, together with its index in the file.
    /// </summary>
    public class AppConfigValueDefinition {
        
        public string Key {
            get;
            private set;
        }
        
        public string Value { get; set; }
        
        public string Comment {
            get;
            private set;
        }
        
        public int Index {
            get;
            private set;
        }
        
        public AppConfigValueDefinition(int index, string line) {
            this.Index = index;
            if ((line == null)) {
                throw new System.ArgumentNullException("line");
            }
            // Key is the trimmed text before the first colon; a line without a colon uses the
            // whole line as its key.
            string[] keyValuePair = line.Split(new string[] {
                        ":"}, System.StringSplitOptions.None);
            this.Key = keyValuePair[0].Trim();
            // The value text is the line with "Key:" removed and then trimmed, so a colon inside
            // the value stays: "Path: C:\x" gives "C:\x".
            string rawValue = line.Replace((this.Key + ":"), string.Empty).Trim();
            // Everything from the first "//" onward becomes the comment, keeping its "//", and the
            // value is the trimmed text before it; "Size: 12 // pt" gives Value "12" and Comment
            // "// pt".
            if (rawValue.Contains("//")) {
                string[] valueComment = rawValue.Split(new string[] {
                            "//"}, System.StringSplitOptions.None);
                this.Value = valueComment[0].Trim();
                Comment = rawValue.Substring(rawValue.IndexOf("//", System.StringComparison.Ordinal)).Trim();
            }
            else {
                this.Value = rawValue;
                this.Comment = string.Empty;
            }
        }
        
        public override string ToString() {
            // Produces "Key: Value Comment"; when there is no comment, a trailing space follows
            // the value.
            return ((this.Key + (": " + (this.Value + (" " + this.Comment)))));
        }
    }
    
    
    /// <summary>
    /// Process-wide model of the loaded application text: the file, the parsed flows, error
    /// entries, settings and global step definitions.
    /// </summary>
    public class AppDefinition {
        
        public static AppDefinition Instance {
            get;
            set;
        }
        
        public AppFile File { get; set; } = new AppFile();
        
        public System.Collections.Generic.Dictionary<string, AppFlowDefinition> FlowDefinitions { get; set; } = new System.Collections.Generic.Dictionary<string, AppFlowDefinition>();
        
        public System.Collections.Generic.IList<AppException> Exceptions { get; set; } = new System.Collections.Generic.List<AppException>();
        
        public AppSettings Settings { get; set; } = new AppSettings();
        
        public AppGlobalStepDefinitions GlobalStepDefinitions { get; set; } = new AppGlobalStepDefinitions();
        
        static AppDefinition() {
            Instance = new AppDefinition();
        }
    }
    
    
    /// <summary>
    /// One snapshot of file content, tagged with the kind of change that produced it.
    /// </summary>
    public class AppFileContentState {
        
        public FileContentStates FileContentState { get; private set; }
        
        public string ContentString { get; private set; }
        
        public AppFileContentState(FileContentStates fileContentState, System.Collections.Generic.IList<string> content) {
            this.FileContentState = fileContentState;
            // The lines are joined with Environment.NewLine into one string.
            this.ContentString = string.Join(System.Environment.NewLine, content);
        }
        
        public AppFileContentState(FileContentStates fileContentState, string content) {
            this.FileContentState = fileContentState;
            this.ContentString = content;
        }
    }
    
    
    /// <summary>
    /// Content holds the text as lines, while the undo and redo lists hold whole-text snapshots.
    /// </summary>
    public class AppFile {
        
        public string Name { get; set; } = string.Empty;
        
        public System.Collections.Generic.IList<string> Content { get; set; } = new System.Collections.Generic.List<string>();
        
        public System.Collections.Generic.IList<AppFileContentState> UndoContentStates { get; set; } = new System.Collections.Generic.List<AppFileContentState>();
        
        public System.Collections.Generic.IList<AppFileContentState> RedoContentStates { get; set; } = new System.Collections.Generic.List<AppFileContentState>();
    }
    
    
    public abstract class AppPartBase {
        
        public int Index { get; set; }

        protected AppPartBase(int index) {
            this.Index = index;
        }
    }
    
    
    /// <summary>
    /// A start and end index where -1 means not set, so a freshly created range is invalid.
    /// </summary>
    public class AppIndexRange {
        
        /// <summary>
        /// True only when neither end is -1; it does not compare StartIndex with EndIndex.
        /// </summary>
        public bool IsValid {
            get {
                if (((this.StartIndex == -1) 
                            || (this.EndIndex == -1))) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }
        
        public int StartIndex { get; set; } = -1;
        
        public int EndIndex { get; set; } = -1;
    }
    
    
    /// <summary>
    /// Its static Value is shared with every subclass built over
    /// Cache&lt;List&lt;AppStepMapItem&gt;&gt;.
    /// </summary>
    public class AppStepMapItemsCache : DALVIZO.AppDesigner.Contracts.BaseClasses.Cache<System.Collections.Generic.List<AppStepMapItem>> {
    }
    
    
    /// <summary>
    /// A wire as written in the text; Source and Target stay null until they are assigned.
    /// </summary>
    public class AppWireDefinition : AppPartBase {
        
        public AppWirePart Source { get; set; } = null;
        
        public AppWirePart Target { get; set; } = null;
        
        public AppWireDefinition(int index) : 
                base(index) {
        }
    }
    
    
    /// <summary>
    /// A drawn wire in a flow, with its endpoints, a caption and its offset, and its bend points;
    /// both endpoints start as empty parts.
    /// </summary>
    public class AppWireMapItem : DALVIZO.AppDesigner.Contracts.Interfaces.IItem {
        
        public AppFlowMapItem Parent { get; set; }
        
        public AppWirePart Source { get; set; } = new AppWirePart();
        
        public AppWirePart Target { get; set; } = new AppWirePart();
        
        public AppRelativePosition CaptionPosition { get; set; } = new AppRelativePosition();
        
        public string Caption { get; set; } = null;
        
        public System.Collections.Generic.IList<AppAbsolutePosition> Points { get; set; } = new System.Collections.Generic.List<AppAbsolutePosition>();

        public AppWireMapItem(AppFlowMapItem parent) {
            this.Parent = parent;
        }
    }
    
    
    public class AppWirePart {
        
        /// <summary>
        /// Joins step and pin into one key: "" when both are empty, StepKeyName alone when the pin
        /// is empty, and otherwise step, "?" and pin. For example, "Reader" with "Out" gives
        /// "Reader?Out", and an empty step with pin "Out" gives "?Out".
        /// </summary>
        public string KeyName {
            get {
                if ((string.IsNullOrEmpty(this.StepKeyName) 
                            && string.IsNullOrEmpty(this.PinKeyName))) {
                    return string.Empty;
                }
                else if (string.IsNullOrEmpty(this.PinKeyName)) {
                    return this.StepKeyName;
                }
                else {
                    return (this.StepKeyName + ("?" + this.PinKeyName));
                }
            }
        }
        
        public string StepKeyName { get; set; } = string.Empty;
        
        public string PinKeyName { get; set; } = string.Empty;
    }
    
    
    public class AppProgressMessage {
        
        public DateTime Timestamp { get; set; } = System.DateTime.Now;

        public int MessageLevel { get; set; } = 2;
        
        public string Content { get; set; } = string.Empty;
        
        /// <summary>
        /// The constructor replaces all three initial values.
        /// </summary>
        public AppProgressMessage(DateTime timestamp, int messageLevel, string content) {
            this.Timestamp = timestamp;
            this.MessageLevel = messageLevel;
            this.Content = content;
        }
    }
}
namespace DALVIZO.AppDesigner.Contracts.Common {
    public static class StringEx {
        
        /// <summary>
        /// Counts a character by jumping from one hit to the next. IndexOf returns -1 when no hit
        /// is left, and adding 1 turns that into 0, which ends the loop. Null text gives 0. "a?b?c"
        /// with '?' finds index 1, then index 3, so the count is 2.
        /// </summary>
        public static int CountPattern(string text, char pattern) {
            if ((text == null)) {
                return 0;
            }
            int count = 0;
            int position = 0;
            while ((position = (text.IndexOf(pattern, position) + 1)) != 0) {
                count = (count + 1);
            }
            return count;
        }

        /// <summary>
        /// Parses comma-separated "key=value" pairs into a dictionary with trimmed keys and values.
        /// A piece without '=' is joined with a comma onto an existing value, and pieces before the
        /// first pair are dropped. Null or empty input throws ArgumentNullException, a piece with
        /// two '=' throws ArgumentOutOfRangeException, and a repeated key makes Add throw. "a=1,2"
        /// gives a -&gt; "1,2".
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> GetKeyValuePairsFromString(this string value) {
            if (string.IsNullOrEmpty(value)) {
                throw new System.ArgumentNullException("value");
            }
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            string[] pairs = value.Split(',');
            foreach (string currentPair in pairs) {
                if (currentPair.Contains("=")) {
                    string[] keyValue = currentPair.Split('=');
                    if ((keyValue.Length == 2)) {
                        result.Add(keyValue[0].Trim(), keyValue[1].Trim());
                    }
                    else {
                        throw new System.ArgumentOutOfRangeException("value", string.Format("DALVIZO.AppDesigner.Contracts.Common.GetKeyValuePairsFromString: The given pattern parameter \'{0}\' is not valid!", currentPair));
                    }
                }
                else if ((result.Keys.Count != 0)) {
                    // The receiving key is whatever Enumerable.Last yields from the key
                    // collection.
                    string lastKey = System.Linq.Enumerable.Last(result.Keys);
                    result[lastKey] = (result[lastKey] + ("," + currentPair.Trim()));
                }
            }
            return result;
        }
    }
}
namespace DALVIZO.AppDesigner.Contracts.BaseClasses {
    /// <summary>
    /// Holds one static value per closed type T, shared by all instances and subclasses over that
    /// T, while each instance owns its own event. Every pin raises ValueOutputPin with the current
    /// value, so a handler is attached before any pin is used.
    /// </summary>
    public class Cache<T> {
        
        private static T _Value = default(T);
        
        public event System.Action<T> ValueOutputPin;
        
        public static T Value {
            get {
                return Cache<T>._Value;
            }
            set {
                Cache<T>._Value = value;
            }
        }
        
        public void ClearInputPin() {
            // Resets the shared value to default(T), which is null for reference types, and
            // reports it.
            Cache<T>._Value = default(T);
            this.ValueOutputPin(Cache<T>._Value);
        }
        
        public void SendValueInputPin() {
            // Re-sends the current value without changing it.
            this.ValueOutputPin(Cache<T>._Value);
        }
        
        public void ValueInputPin(T value) {
            Cache<T>._Value = value;
            this.ValueOutputPin(Cache<T>._Value);
        }
    }

    /// <summary>
    /// Turns a sequence into one ValueOutputPin event per element, in order, followed by a single
    /// EndOfStreamOutputPin; a null sequence yields only the end signal.
    /// </summary>
    public abstract class ConvertEnumerableToStream<T> {
        
        public event System.Action<T> ValueOutputPin;
        
        public event System.Action EndOfStreamOutputPin;
        
        public void DefaultInputPin(System.Collections.Generic.IEnumerable<T> values) {
            if ((values != null)) {
                foreach (T currentValue in values) {
                    this.ValueOutputPin(currentValue);
                }
            }
            this.EndOfStreamOutputPin();
        }
    }

    /// <summary>
    /// Collects items as they arrive and emits them all as one list at end of stream; an empty
    /// stream emits an empty list.
    /// </summary>
    public abstract class ConvertStreamToEnumerable<T> {
        
        private System.Collections.Generic.List<T> _Values = new System.Collections.Generic.List<T>();
        
        public event System.Action<System.Collections.Generic.IEnumerable<T>> DefaultOutputPin;

        public void ValueInputPin(T item) {
            this._Values.Add(item);
        }
        
        public void EndOfStreamInputPin() {
            this.DefaultOutputPin(this._Values);
            // A fresh list replaces the emitted one, so the receiver's list stays unchanged while
            // the next stream is collected.
            _Values = new System.Collections.Generic.List<T>();
        }
    }

    /// <summary>
    /// The same buffering as the one-type form, but each arrival is a pair stored as a Tuple.
    /// </summary>
    public abstract class ConvertStreamToEnumerable<S, T> {
        
        private System.Collections.Generic.List<System.Tuple<S, T>> _Values = new System.Collections.Generic.List<System.Tuple<S, T>>();
        
        public event System.Action<System.Collections.Generic.IEnumerable<System.Tuple<S, T>>> DefaultOutputPin;

        public void ValueInputPin(S item1, T item2) {
            this._Values.Add(new System.Tuple<S, T>(item1, item2));
        }
        
        public void EndOfStreamInputPin() {
            this.DefaultOutputPin(this._Values);
            _Values = new System.Collections.Generic.List<System.Tuple<S, T>>();
        }
    }

    public class ConvertTupleToMultivalueOutput<S, T> {
        
        public event System.Action<S, T> DefaultOuputPin;
        
        /// <summary>
        /// Unpacks the tuple into the two-argument event; null input throws ArgumentNullException.
        /// </summary>
        public void DefaultInputPin(System.Tuple<S, T> value) {
            if ((value == null)) {
                throw new System.ArgumentNullException("value");
            }
            this.DefaultOuputPin(value.Item1, value.Item2);
        }
    }

    public class ConvertTupleToMultivalueOutput<R, S, T> {
        
        public event System.Action<R, S, T> DefaultOuputPin;
        
        /// <summary>
        /// The three-part form of the same unpacking.
        /// </summary>
        public void DefaultInputPin(System.Tuple<R, S, T> value) {
            if ((value == null)) {
                throw new System.ArgumentNullException("value");
            }
            this.DefaultOuputPin(value.Item1, value.Item2, value.Item3);
        }
    }

    /// <summary>
    /// A singleton over T that hands each received instance to DefaultOutputPin unchanged.
    /// </summary>
    public abstract class HandleEventBase<S, T> : SingletonBase<T> where T : class, new () {
        
        public event System.Action<S> DefaultOutputPin;
        
        public void EventInputPin(S instance) {
            this.DefaultOutputPin(instance);
        }
    }

    /// <summary>
    /// Waits until both inputs have arrived since the last output and then emits them together. A
    /// repeat on the same pin before the other arrives overwrites the earlier value: InputPin1(a),
    /// InputPin1(b), InputPin2(c) emits (b, c).
    /// </summary>
    public class JoinMultipleInputs<S, T> {
        
        private S _Input1;
        
        private bool _Input1Present;
        
        private T _Input2;
        
        private bool _Input2Present;
        
        public JoinMultipleInputs() {
            _Input1Present = false;
            _Input2Present = false;
        }
        
        public event System.Action<S, T> OutputPin;
        
        public void InputPin1(S input1) {
            _Input1 = input1;
            _Input1Present = true;
            this.TrySendOutput();
        }
        
        public void InputPin2(T input2) {
            _Input2 = input2;
            _Input2Present = true;
            this.TrySendOutput();
        }
        
        /// <summary>
        /// Drops both stored values and both flags, so no pending input counts toward the next
        /// output.
        /// </summary>
        public void ResetInputPin() {
            _Input1 = default(S);
            _Input1Present = false;
            _Input2 = default(T);
            _Input2Present = false;
        }
        
        /// <summary>
        /// The flags are cleared before the event is raised, so a handler that feeds the pins again
        /// starts a new round; the stored values themselves remain.
        /// </summary>
        private void TrySendOutput() {
            if ((_Input1Present && _Input2Present)) {
                _Input1Present = false;
                _Input2Present = false;
                OutputPin(_Input1, _Input2);
            }
        }
    }

    /// <summary>
    /// The three-input form of the same rule. It has no reset pin, so a pending input waits until
    /// its partners arrive.
    /// </summary>
    public class JoinMultipleInputs<R, S, T> {
        
        private R _Input1;
        
        private bool _Input1Present;
        
        private S _Input2;
        
        private bool _Input2Present;
        
        private T _Input3;
        
        private bool _Input3Present;
        
        public JoinMultipleInputs() {
            _Input1Present = false;
            _Input2Present = false;
            _Input3Present = false;
        }
        
        public event System.Action<R, S, T> OutputPin;
        
        public void InputPin1(R input1) {
            _Input1 = input1;
            _Input1Present = true;
            this.TrySendOutput();
        }
        
        public void InputPin2(S input2) {
            _Input2 = input2;
            _Input2Present = true;
            this.TrySendOutput();
        }
        
        public void InputPin3(T input3) {
            _Input3 = input3;
            _Input3Present = true;
            this.TrySendOutput();
        }
        
        private void TrySendOutput() {
            if (((_Input1Present && _Input2Present) 
                        && _Input3Present)) {
                _Input1Present = false;
                _Input2Present = false;
                _Input3Present = false;
                OutputPin(_Input1, _Input2, _Input3);
            }
        }
    }

    /// <summary>
    /// Passes on the latest value only once a trigger has also arrived, in either order. Several
    /// values before the trigger keep only the last one, and several triggers before a value count
    /// as one.
    /// </summary>
    public abstract class JoinMultipleInputsAndTrigger<T> {
        
        private bool _TriggerPresent;
        
        private T _Input;
        
        private bool _InputPresent;
        
        protected JoinMultipleInputsAndTrigger() {
            _TriggerPresent = false;
            _InputPresent = false;
        }
        
        public event System.Action<T> OutputPin;
        
        public void ValueInputPin(T input) {
            _Input = input;
            _InputPresent = true;
            this.TrySendOutput();
        }
        
        public void TriggerInputPin() {
            _TriggerPresent = true;
            this.TrySendOutput();
        }
        
        public void ResetInputPin() {
            _TriggerPresent = false;
            _Input = default(T);
            _InputPresent = false;
        }
        
        /// <summary>
        /// Both flags are cleared before raising, so the next output needs a new value and a new
        /// trigger.
        /// </summary>
        private void TrySendOutput() {
            if ((_TriggerPresent && _InputPresent)) {
                _TriggerPresent = false;
                _InputPresent = false;
                OutputPin(_Input);
            }
        }
    }

    /// <summary>
    /// Subclasses store the value under ParameterName in ValueInputPin; ParameterName stays null
    /// until ParameterNameInputPin has been called.
    /// </summary>
    public abstract class SaveOptionValueToAppDesignerConfigBase<T> {
        
        public string ParameterName { get; private set; }
        
        public abstract void ValueInputPin(T value);
        
        public void ParameterNameInputPin(string value) {
            ParameterName = value;
        }
    }

    /// <summary>
    /// Records the first constructed instance as the static Instance for T; each closed T has its
    /// own slot.
    /// </summary>
    public abstract class SingletonBase<T> where T : class, new() {
        
        private static T _Instance = default(T);
        
        /// <summary>
        /// The first construction fills the slot, and any later construction throws
        /// InvalidOperationException, so a subclass can be created only once.
        /// </summary>
        protected SingletonBase() {
            if ((_Instance == null)) {
                _Instance = (this as T);
            }
            else {
                string typeName = typeof(T).ToString();
                throw new System.InvalidOperationException((typeName + ": More than a single instance is not possible!"));
            }
        }
        
        /// <summary>
        /// Null until the first instance is built.
        /// </summary>
        public static T Instance {
            get {
                return _Instance;
            }
            private set {
                SingletonBase<T>._Instance = value;
            }
        }
    }

    /// <summary>
    /// Splits a pair over two events, raising ResetOutputPin first, then OutputPin1 with value1,
    /// then OutputPin2 with value2.
    /// </summary>
    public class SplitToMultipleOutputs<S, T> {
        
        public event System.Action<S> OutputPin1;
        
        public event System.Action<T> OutputPin2;
        
        /// <summary>
        /// The empty default handler lets ResetOutputPin fire even when nobody has subscribed.
        /// </summary>
        public event System.Action ResetOutputPin = delegate () {
        };
        
        public void InputPin(S value1, T value2) {
            ResetOutputPin();
            OutputPin1(value1);
            OutputPin2(value2);
        }
    }
}
namespace DALVIZO.AppDesigner.Contracts.DataTypes {
    using System;
    
    
    /// <summary>
    /// Tags each AppFileContentState with the kind of change it came from.
    /// </summary>
    public enum FileContentStates {
        
        Initial = 0,
        
        TextEditorChange = 1,
        
        FlowDefinitionChange = 2,
        
        FlowDesignChange = 3,
    }
}
namespace DALVIZO.AppDesigner.Contracts.Enumerators {
    using System;
    
    
    /// <summary>
    /// Pin direction; a new AppPinItem with In starts on the left border and one with Out starts on
    /// the right.
    /// </summary>
    public enum Directions {
        
        In = 0,
        
        Out = 1,
    }

    /// <summary>
    /// The element kinds an AppDesignAttribute can describe.
    /// </summary>
    public enum ElementTypes {
        
        FlowRemark = 0,
        
        InputPin = 1,
        
        OutputPin = 2,
        
        Step = 3,
        
        Wire = 4,
    }

    /// <summary>
    /// Step patterns; NoPattern is the starting value in AppMapItemBase and AppStepDefinition.
    /// </summary>
    public enum Patterns {
        
        ConvertToTrigger = 0,
        
        NoPattern = 1,
        
        Synchronizer = 2,
        
        Switch = 3,
        
        TaskAsynchronizer = 4,
        
        Terminator = 5,
        
        ThreadAsynchronizer = 6,
    }

    /// <summary>
    /// The step border a pin sits on, paired with AppEdgePosition.Offset.
    /// </summary>
    public enum PinEdges {
        
        BottomEdge = 0,
        
        LeftEdge = 1,
        
        TopEdge = 2,
        
        RightEdge = 3,
    }

    public enum SelectionModes {
        
        MultiSelected = 0,
        
        NotSelected = 1,
        
        SingleSelected = 2,
    }
}
