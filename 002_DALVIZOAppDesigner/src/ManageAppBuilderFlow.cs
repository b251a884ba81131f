/*
 * Builds the code generator as chains of steps joined by events: each step's DefaultOutputPin is
 * subscribed to the next step's DefaultInputPin, so firing the first input pin runs the whole
 * chain in order. MakeCodeFileFlow writes a file in this order: usings, namespace header, the app
 * builder class, the single instances, the flow classes, namespace footer, then the file step. The
 * flow classes chain carries a nested chain for wrapper classes. BuildInstances must run before
 * BuildFlows, because BuildFlows subscribes to the fields BuildInstances creates, and the links
 * must exist before an input pin or Initialize fires events.
 */
using System;

using DALVIZO.AppBuilder.Generator;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps;
using DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow;
using DALVIZO.AppBuilder.Generator.MakeAppWrapperClassesFlow;
using DALVIZO.AppBuilder.Generator.MakeCodeFileSteps;
using DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using DALVIZO.AppDesigner.Core;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Steps;
using DALVIZO.AppDesigner.WPF.TypeConverters;

namespace DALVIZO.AppDesigner
{
    /// <summary>
    /// Top-level chain for one code file. The three sub-flow properties are created in the
    /// constructor, so they exist before BuildInstances. The private step fields stay null until
    /// BuildInstances runs.
    /// </summary>
    public class MakeCodeFileFlow
    {
        /// <summary>
        /// Raised when the MakeFile step fires its output, which is the end of the whole chain.
        /// </summary>
        public event Action DefaultOutputPin;

        /// <summary>
        /// Set only by the constructor. They are public so callers can reach the sub-flows and the
        /// flows nested in them.
        /// </summary>
        public MakeAppBuilderClassFlow MakeAppBuilderClassFlowInstance { get; private set; }
        public MakeAppSingleInstancesFlow MakeAppSingleInstancesFlowInstance { get; private set; }
        public MakeAppFlowClassesFlow MakeAppFlowClassesFlowInstance { get; private set; }

        /// <summary>
        /// Steps for the parts of the file outside the generated classes.
        /// </summary>
        MakeUsings _MakeUsings = null;
        MakeNamespaceHeader _MakeNamespaceHeader = null;
        MakeNamespaceFooter _MakeNamespaceFooter = null;
        MakeFile _MakeFile = null;

        public MakeCodeFileFlow()
        {
            MakeAppBuilderClassFlowInstance = new MakeAppBuilderClassFlow();
            MakeAppSingleInstancesFlowInstance = new MakeAppSingleInstancesFlow();
            MakeAppFlowClassesFlowInstance = new MakeAppFlowClassesFlow();
        }
        /// <summary>
        /// Creates the file-level steps, then has each sub-flow create its own steps. appBuilder is
        /// only passed down and is not given to any step here.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            _MakeUsings = new MakeUsings();
            _MakeNamespaceHeader = new MakeNamespaceHeader();
            _MakeNamespaceFooter = new MakeNamespaceFooter();
            _MakeFile = new MakeFile();
            
            MakeAppBuilderClassFlowInstance.BuildInstances(appBuilder);
            MakeAppSingleInstancesFlowInstance.BuildInstances(appBuilder);
            MakeAppFlowClassesFlowInstance.BuildInstances(appBuilder);
        }
        /// <summary>
        /// Links the file-level chain and splices each sub-flow in through its input and output
        /// pins. Then each sub-flow links its inner steps. Calling this twice would subscribe every
        /// handler again, so each step would fire its successor twice.
        /// </summary>
        public void BuildFlows()
        {
            _MakeUsings.DefaultOutputPin += _MakeNamespaceHeader.DefaultInputPin;
            // The sub-flow's DefaultInputPin fires its first inner step, so the app builder class
            // is written between the namespace header and the single instances.
            _MakeNamespaceHeader.DefaultOutputPin += MakeAppBuilderClassFlowInstance.DefaultInputPin;
            MakeAppBuilderClassFlowInstance.DefaultOutputPin += MakeAppSingleInstancesFlowInstance.DefaultInputPin;
            MakeAppSingleInstancesFlowInstance.DefaultOutputPin += MakeAppFlowClassesFlowInstance.DefaultInputPin;
            MakeAppFlowClassesFlowInstance.DefaultOutputPin += _MakeNamespaceFooter.DefaultInputPin;
            _MakeNamespaceFooter.DefaultOutputPin += _MakeFile.DefaultInputPin;
            // A lambda rather than a direct subscription. It reads this class's DefaultOutputPin
            // when MakeFile fires, so subscribers added after BuildFlows are still reached.
            _MakeFile.DefaultOutputPin += () => DefaultOutputPin();
            
            // Each call links only that sub-flow's own fields, so the order of these three calls
            // does not affect the result.
            MakeAppBuilderClassFlowInstance.BuildFlows();
            MakeAppSingleInstancesFlowInstance.BuildFlows();
            MakeAppFlowClassesFlowInstance.BuildFlows();
        }
        /// <summary>
        /// Passes the same value to every sub-flow. The file-level steps get no Configure call.
        /// </summary>
        public void Configure(object value)
        {
            MakeAppBuilderClassFlowInstance.Configure(value);
            MakeAppSingleInstancesFlowInstance.Configure(value);
            MakeAppFlowClassesFlowInstance.Configure(value);
        }
        public void Initialize(object value)
        {
            MakeAppBuilderClassFlowInstance.Initialize(value);
            MakeAppSingleInstancesFlowInstance.Initialize(value);
            MakeAppFlowClassesFlowInstance.Initialize(value);
        }

        /// <summary>
        /// Starts the whole chain. _MakeUsings is null before BuildInstances, and without
        /// BuildFlows only the usings step would run.
        /// </summary>
        public void DefaultInputPin()
        {
            _MakeUsings.DefaultInputPin();
        }
    }
    /// <summary>
    /// Chain that writes the app builder class, from its header through the properties, constructor
    /// and lifecycle methods to its footer.
    /// </summary>
    public class MakeAppBuilderClassFlow
    {
        public event Action DefaultOutputPin;
        
        MakeAppBuilderHeader _MakeAppBuilderHeader = null;
        MakeAppBuilderProperties _MakeAppBuilderProperties = null;
        MakeAppBuilderCtor _MakeAppBuilderCtor = null;
        MakeAppBuilderBuildApp _MakeAppBuilderBuildApp = null;
        MakeAppBuilderBuildInstances _MakeAppBuilderBuildInstances = null;
        MakeAppBuilderBuildFlows _MakeAppBuilderBuildFlows = null;
        MakeAppBuilderConfigure _MakeAppBuilderConfigure = null;
        MakeAppBuilderInitialize _MakeAppBuilderInitialize = null;
        MakeAppBuilderFooter _MakeAppBuilderFooter = null;

        /// <summary>
        /// appBuilder is not used here. Every step is created with its default constructor.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            _MakeAppBuilderHeader = new MakeAppBuilderHeader();
            _MakeAppBuilderProperties = new MakeAppBuilderProperties();
            _MakeAppBuilderCtor = new MakeAppBuilderCtor();
            _MakeAppBuilderBuildApp = new MakeAppBuilderBuildApp();
            _MakeAppBuilderBuildInstances = new MakeAppBuilderBuildInstances();
            _MakeAppBuilderBuildFlows = new MakeAppBuilderBuildFlows();
            _MakeAppBuilderConfigure = new MakeAppBuilderConfigure();
            _MakeAppBuilderInitialize = new MakeAppBuilderInitialize();
            _MakeAppBuilderFooter = new MakeAppBuilderFooter();
        }
        public void BuildFlows()
        {
            _MakeAppBuilderHeader.DefaultOutputPin += _MakeAppBuilderProperties.DefaultInputPin;
            _MakeAppBuilderProperties.DefaultOutputPin += _MakeAppBuilderCtor.DefaultInputPin;
            _MakeAppBuilderCtor.DefaultOutputPin += _MakeAppBuilderBuildApp.DefaultInputPin;
            _MakeAppBuilderBuildApp.DefaultOutputPin += _MakeAppBuilderBuildInstances.DefaultInputPin;
            _MakeAppBuilderBuildInstances.DefaultOutputPin += _MakeAppBuilderBuildFlows.DefaultInputPin;
            _MakeAppBuilderBuildFlows.DefaultOutputPin += _MakeAppBuilderConfigure.DefaultInputPin;
            _MakeAppBuilderConfigure.DefaultOutputPin += _MakeAppBuilderInitialize.DefaultInputPin;
            _MakeAppBuilderInitialize.DefaultOutputPin += _MakeAppBuilderFooter.DefaultInputPin;
            _MakeAppBuilderFooter.DefaultOutputPin += () => DefaultOutputPin();
        }
        /// <summary>
        /// Empty, so the value passed by MakeCodeFileFlow goes no further in this flow.
        /// </summary>
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }

        /// <summary>
        /// Called by the namespace header's output. Firing the header step runs all nine steps, and
        /// the footer's output leaves through DefaultOutputPin.
        /// </summary>
        public void DefaultInputPin()
        {
            _MakeAppBuilderHeader.DefaultInputPin();
        }
        
    }
    /// <summary>
    /// Same pattern with six steps: header, properties, BuildInstances, Configure, Initialize and
    /// footer for the single instances.
    /// </summary>
    public class MakeAppSingleInstancesFlow
    {
        public event Action DefaultOutputPin;
        
        MakeAppSingleInstancesHeader _MakeAppSingleInstancesHeader = null;
        MakeAppSingleInstancesProperties _MakeAppSingleInstancesProperties = null;
        MakeAppSingleInstancesBuildInstances _MakeAppSingleInstancesBuildInstances = null;
        MakeAppSingleInstancesConfigure _MakeAppSingleInstancesConfigure = null;
        MakeAppSingleInstancesInitialize _MakeAppSingleInstancesInitialize = null;
        MakeAppSingleInstancesFooter _MakeAppSingleInstancesFooter = null;

        public void BuildInstances(AppBuilder appBuilder)
        {
            _MakeAppSingleInstancesHeader = new MakeAppSingleInstancesHeader();
            _MakeAppSingleInstancesProperties = new MakeAppSingleInstancesProperties();
            _MakeAppSingleInstancesBuildInstances = new MakeAppSingleInstancesBuildInstances();
            _MakeAppSingleInstancesConfigure = new MakeAppSingleInstancesConfigure();
            _MakeAppSingleInstancesInitialize = new MakeAppSingleInstancesInitialize();
            _MakeAppSingleInstancesFooter = new MakeAppSingleInstancesFooter();
        }
        public void BuildFlows()
        {
            _MakeAppSingleInstancesHeader.DefaultOutputPin += _MakeAppSingleInstancesProperties.DefaultInputPin;
            _MakeAppSingleInstancesProperties.DefaultOutputPin += _MakeAppSingleInstancesBuildInstances.DefaultInputPin;
            _MakeAppSingleInstancesBuildInstances.DefaultOutputPin += _MakeAppSingleInstancesConfigure.DefaultInputPin;
            _MakeAppSingleInstancesConfigure.DefaultOutputPin += _MakeAppSingleInstancesInitialize.DefaultInputPin;
            _MakeAppSingleInstancesInitialize.DefaultOutputPin += _MakeAppSingleInstancesFooter.DefaultInputPin;
            _MakeAppSingleInstancesFooter.DefaultOutputPin += () => DefaultOutputPin();
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }

        /// <summary>
        /// Called by MakeAppBuilderClassFlow's output, and starts the header step.
        /// </summary>
        public void DefaultInputPin()
        {
            _MakeAppSingleInstancesHeader.DefaultInputPin();
        }
        
    }
    /// <summary>
    /// Runs two paths off one containers step. Each firing of SingleFlowClassContainerOutputPin
    /// runs the class-writing chain, which ends in _TerminateAnything. The containers step's
    /// DefaultOutputPin is what continues the outer chain toward the namespace footer.
    /// </summary>
    public class MakeAppFlowClassesFlow
    {
        public event Action DefaultOutputPin;
        
        MakeFlowClassContainers _MakeFlowClassContainers = null;
        MakeFlowClassHeader _MakeFlowClassHeader = null;
        MakeFlowClassFields _MakeFlowClassFields = null;
        MakeCodeClassFields _MakeCodeClassFields = null;
        MakeWrapperClassFields _MakeWrapperClassFields = null;
        MakePatternClassFields _MakePatternClassFields = null;
        MakePatternClasses _MakePatternClasses = null;
                
        /// <summary>
        /// Created in the constructor so it exists with this object. Its steps are created later by
        /// BuildInstances.
        /// </summary>
        public MakeAppWrapperClassesFlow MakeAppWrapperClassesFlowInstance { get; private set; }

        MakeFlowClassCtor _MakeFlowClassCtor = null;
        MakeFlowBuildInstances _MakeFlowBuildInstances = null;
        MakeFlowBuildFlows _MakeFlowBuildFlows = null;
        MakeFlowConfigure _MakeFlowConfigure = null;
        MakeFlowInitialize _MakeFlowInitialize = null;
        MakeFlowClassInputPins _MakeFlowClassInputPins = null;
        MakeFlowClassOutputPins _MakeFlowClassOutputPins = null;
        MakeFlowClassFooter _MakeFlowClassFooter = null;

        public MakeAppFlowClassesFlow()
        {
            MakeAppWrapperClassesFlowInstance = new MakeAppWrapperClassesFlow();
        }
        /// <summary>
        /// Creates every step, including the terminator for AppFlowClassContainer, and then the
        /// wrapper flow's steps. appBuilder is only passed down to the wrapper flow.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            _MakeFlowClassContainers = new MakeFlowClassContainers();
            _MakeFlowClassHeader = new MakeFlowClassHeader();
            _MakeFlowClassFields = new MakeFlowClassFields();
            _MakeCodeClassFields = new MakeCodeClassFields();
            _MakeWrapperClassFields = new MakeWrapperClassFields();
            _MakePatternClassFields = new MakePatternClassFields();
            _MakePatternClasses = new MakePatternClasses();
            _MakeFlowClassCtor = new MakeFlowClassCtor();
            _MakeFlowBuildInstances = new MakeFlowBuildInstances();
            _MakeFlowBuildFlows = new MakeFlowBuildFlows();
            _MakeFlowConfigure = new MakeFlowConfigure();
            _MakeFlowInitialize = new MakeFlowInitialize();
            _MakeFlowClassInputPins = new MakeFlowClassInputPins();
            _MakeFlowClassOutputPins = new MakeFlowClassOutputPins();
            _MakeFlowClassFooter = new MakeFlowClassFooter();
            _TerminateAnything = new Terminator<AppFlowClassContainer>();
            MakeAppWrapperClassesFlowInstance.BuildInstances(appBuilder);
        }
        /// <summary>
        /// Nothing fires while these links are made, so the order of the += lines does not change
        /// the run order. Only the chain of subscriptions sets it.
        /// </summary>
        public void BuildFlows()
        {
            _MakeFlowClassContainers.SingleFlowClassContainerOutputPin += _MakeFlowClassHeader.DefaultInputPin;
            _MakeFlowClassHeader.DefaultOutputPin += _MakeFlowClassFields.DefaultInputPin;
            _MakeFlowClassFields.DefaultOutputPin += _MakeCodeClassFields.DefaultInputPin;
            _MakeCodeClassFields.DefaultOutputPin += _MakeWrapperClassFields.DefaultInputPin;
            _MakeWrapperClassFields.DefaultOutputPin += _MakePatternClassFields.DefaultInputPin;
            _MakePatternClassFields.DefaultOutputPin += _MakePatternClasses.DefaultInputPin;
            // The wrapper classes flow is spliced in here. It receives a flow class container from
            // the pattern classes step, and when its containers step finishes it passes a flow
            // class container on to the constructor step.
            _MakePatternClasses.DefaultOutputPin += MakeAppWrapperClassesFlowInstance.DefaultInputPin;
            MakeAppWrapperClassesFlowInstance.DefaultOutputPin += _MakeFlowClassCtor.DefaultInputPin;
            _MakeFlowClassCtor.DefaultOutputPin += _MakeFlowBuildInstances.DefaultInputPin;
            _MakeFlowBuildInstances.DefaultOutputPin += _MakeFlowBuildFlows.DefaultInputPin;
            _MakeFlowBuildFlows.DefaultOutputPin += _MakeFlowConfigure.DefaultInputPin;
            _MakeFlowConfigure.DefaultOutputPin += _MakeFlowInitialize.DefaultInputPin;
            _MakeFlowInitialize.DefaultOutputPin += _MakeFlowClassInputPins.DefaultInputPin;
            _MakeFlowClassInputPins.DefaultOutputPin += _MakeFlowClassOutputPins.DefaultInputPin;
            _MakeFlowClassOutputPins.DefaultOutputPin += _MakeFlowClassFooter.DefaultInputPin;
            // Only this event leaves the flow. The outer chain resumes from the containers step,
            // not from each class footer.
            _MakeFlowClassContainers.DefaultOutputPin += () => DefaultOutputPin();
            // The class chain ends in the terminator instead of feeding the outer chain.
            _MakeFlowClassFooter.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
            // The wrapper flow's outer links above are made before its inner links. Both only need
            // its BuildInstances, which already ran in BuildInstances here.
            MakeAppWrapperClassesFlowInstance.BuildFlows();
        }
        public void Configure(object value)
        {
            MakeAppWrapperClassesFlowInstance.Configure(value);
        }
        public void Initialize(object value)
        {
            MakeAppWrapperClassesFlowInstance.Initialize(value);
        }

        /// <summary>
        /// Called by MakeAppSingleInstancesFlow's output, and starts the flow class containers
        /// step.
        /// </summary>
        public void DefaultInputPin()
        {
            _MakeFlowClassContainers.DefaultInputPin();
        }
        
        /// <summary>
        /// Public, and created in BuildInstances. BuildFlows subscribes it to the class footer.
        /// </summary>
        public Terminator<AppFlowClassContainer> _TerminateAnything = null;
    }
    /// <summary>
    /// Nested chain for one flow class container. Each SingleWrapperClassContainerOutputPin runs
    /// header through footer into a terminator for AppWrapperClassContainer, and the containers
    /// step's DefaultOutputPin passes a flow class container back out.
    /// </summary>
    public class MakeAppWrapperClassesFlow
    {
        /// <summary>
        /// Carries the flow class container to the enclosing chain, which continues with the flow
        /// class constructor step.
        /// </summary>
        public event Action<AppFlowClassContainer> DefaultOutputPin;
        
        MakeWrapperClassContainers _MakeWrapperClassContainers = null;
        MakeWrapperClassHeader _MakeWrapperClassHeader = null;
        MakeWrapperCodeClassField _MakeWrapperCodeClassField = null;
        MakeWrapperBuildInstances _MakeWrapperBuildInstances = null;
        MakeWrapperBuildFlows _MakeWrapperBuildFlows = null;
        MakeWrapperConfigure _MakeWrapperConfigure = null;
        MakeWrapperInitialize _MakeWrapperInitialize = null;
        MakeWrapperClassInputPins _MakeWrapperClassInputPins = null;
        MakeWrapperClassOutputPins _MakeWrapperClassOutputPins = null;
        MakeWrapperClassFooter _MakeWrapperClassFooter = null;

        public MakeAppWrapperClassesFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _MakeWrapperClassContainers = new MakeWrapperClassContainers();
            _MakeWrapperClassHeader = new MakeWrapperClassHeader();
            _MakeWrapperCodeClassField = new MakeWrapperCodeClassField();
            _MakeWrapperBuildInstances = new MakeWrapperBuildInstances();
            _MakeWrapperBuildFlows = new MakeWrapperBuildFlows();
            _MakeWrapperConfigure = new MakeWrapperConfigure();
            _MakeWrapperInitialize = new MakeWrapperInitialize();
            _MakeWrapperClassInputPins = new MakeWrapperClassInputPins();
            _MakeWrapperClassOutputPins = new MakeWrapperClassOutputPins();
            _MakeWrapperClassFooter = new MakeWrapperClassFooter();
            _TerminateAnything = new Terminator<AppWrapperClassContainer>();
        }
        public void BuildFlows()
        {
            _MakeWrapperClassContainers.SingleWrapperClassContainerOutputPin += _MakeWrapperClassHeader.DefaultInputPin;
            _MakeWrapperClassHeader.DefaultOutputPin += _MakeWrapperCodeClassField.DefaultInputPin;
            _MakeWrapperCodeClassField.DefaultOutputPin += _MakeWrapperBuildInstances.DefaultInputPin;
            _MakeWrapperBuildInstances.DefaultOutputPin += _MakeWrapperBuildFlows.DefaultInputPin;
            _MakeWrapperBuildFlows.DefaultOutputPin += _MakeWrapperConfigure.DefaultInputPin;
            _MakeWrapperConfigure.DefaultOutputPin += _MakeWrapperInitialize.DefaultInputPin;
            _MakeWrapperInitialize.DefaultOutputPin += _MakeWrapperClassInputPins.DefaultInputPin;
            _MakeWrapperClassInputPins.DefaultOutputPin += _MakeWrapperClassOutputPins.DefaultInputPin;
            _MakeWrapperClassOutputPins.DefaultOutputPin += _MakeWrapperClassFooter.DefaultInputPin;
            // MakeAppFlowClassesFlow subscribes to DefaultOutputPin before it calls this
            // BuildFlows. The lambda reads the event only when it fires, so that subscriber is
            // reached either way.
            _MakeWrapperClassContainers.DefaultOutputPin += (AppFlowClassContainer flowClassContainer) => DefaultOutputPin(flowClassContainer);
            _MakeWrapperClassFooter.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }

        /// <summary>
        /// Receives the container from the pattern classes step and hands it to the containers
        /// step, which starts this chain.
        /// </summary>
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            _MakeWrapperClassContainers.DefaultInputPin(flowClassContainer);
        }
        
        public Terminator<AppWrapperClassContainer> _TerminateAnything = null;
    }
    
    /// <summary>
    /// Reads the start values of the switch tables from the cfg: "ShowGridLines" takes the
    /// FlowChartGridLines setting.
    /// </summary>
    public class InitializeSwitchTables : IInitialize
    {
        /// <summary>
        /// Reads the setting from the config singleton when Initialize is called, not when the
        /// object is built. The value reaches the switch only if
        /// InitializeSwitchTablesFlow.BuildFlows has already linked this event.
        /// </summary>
        public void Initialize(object arg)
        {
            DefaultOutputPin(AppDesignerConfig.Instance.GetValueAsBoolean("FlowChartGridLines"));
        }

        public event Action<bool> DefaultOutputPin;
    }

    /// <summary>
    /// Feeds the grid-line setting into the ShowGridLines switch. Initialize fires the config bool,
    /// ConvertToString turns it into text, and the switch takes that text through
    /// SetSwitchValueInputPin.
    /// </summary>
    public class InitializeSwitchTablesFlow
    {
        /// <summary>
        /// Two-way switch named ShowGridLines whose allowed values are "False" and "True". DoSwitch
        /// turns the chosen value into one of two events.
        /// </summary>
        public class SwitchRenderGridLines : Switch
        {
            public SwitchRenderGridLines() : base("ShowGridLines", new string[] { "False", "True" }) { }
            /// <summary>
            /// Uses ordinal, case-sensitive string equality. "True" fires TrueOutputPin and "False"
            /// fires FalseOutputPin, while any other value, such as "true" or null, fires neither.
            /// </summary>
            protected override void DoSwitch(string switchValue)
            {
                if (switchValue == "False")
                    FalseOutputPin();
                else if (switchValue == "True")
                    TrueOutputPin();
            }
            public event Action FalseOutputPin;
            public event Action TrueOutputPin;
        }
        
        ConvertToString _ConvertToString = null;
        InitializeSwitchTables _InitializeSwitchTables = null;

        /// <summary>
        /// Public so other code can subscribe to its FalseOutputPin and TrueOutputPin.
        /// </summary>
        public SwitchRenderGridLines _SwitchRenderGridLines = null;

        public InitializeSwitchTablesFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToString = new ConvertToString();
            _InitializeSwitchTables = new InitializeSwitchTables();

            _SwitchRenderGridLines = new SwitchRenderGridLines();
        }
        /// <summary>
        /// The cfg value goes through the converter into the switch table, which every
        /// SwitchRenderGridLines reads.
        /// </summary>
        public void BuildFlows()
        {
            // The config bool enters the converter's bool input.
            _InitializeSwitchTables.DefaultOutputPin += _ConvertToString.BoolInputPin;
            // The converted text sets the switch value. SetSwitchValueInputPin is not declared in
            // SwitchRenderGridLines, so it comes from the Switch base class.
            _ConvertToString.DefaultOutputPin += _SwitchRenderGridLines.SetSwitchValueInputPin;
        }
        public void Configure(object value)
        {
        }
        /// <summary>
        /// Must run after BuildFlows, since the config value reaches the switch only through the
        /// links made there.
        /// </summary>
        public void Initialize(object value)
        {
            _InitializeSwitchTables.Initialize(value);
        }
    }
    /// <summary>
    /// Holds the main window's close handler, zoom button handler and presenter. BuildFlows links
    /// nothing, and Initialize does nothing.
    /// </summary>
    public class ManageMainWindowLayoutFlow
    {
        HandleCloseMainWindowEvent _HandleCloseMainWindowEvent = null;
        HandleZoomButtonEvents _HandleZoomButtonEvents = null;
        PresentMainWindow _PresentMainWindow = null;

        public ManageMainWindowLayoutFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _HandleCloseMainWindowEvent = new HandleCloseMainWindowEvent();
            _HandleZoomButtonEvents = new HandleZoomButtonEvents();
            _PresentMainWindow = new PresentMainWindow();
        }
        public void BuildFlows()
        {
        }
        /// <summary>
        /// Needs BuildInstances first, since the three fields are null until then. Each of the
        /// three receives the same value.
        /// </summary>
        public void Configure(object value)
        {
            _HandleCloseMainWindowEvent.Configure(value);
            _HandleZoomButtonEvents.Configure(value);
            _PresentMainWindow.Configure(value);
        }
        public void Initialize(object value)
        {
        }
    }
}
