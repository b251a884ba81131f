/*
 * Runs the code generator's own flow chain on copies of one design file and checks the C# it
 * writes. PrepareDesign gives each test a fresh folder holding the changed design and the
 * code-step dll in its bin folder. GenerateFlow opens and parses that design, prepares its maps,
 * then chains the generation steps and runs them on the test's thread while keeping the messages
 * they report. The tests cut single flow classes and their BuildFlows bodies out of the written
 * file with regular expressions and compile the whole file with Roslyn. A run leaves its state in
 * the shared AppDefinition and AppBuilderDefinition instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using DALVIZO.AppBuilder.Generator;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Persistance.Steps;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    public class GeneratorTests
    {
        [Fact]
        public void Generate_WritesOneCodeFile_ThatCompilesAgainstCoreAndTheCodeSteps()
        {
            var generate = new GenerateFlow(PrepareDesign("Generated", null));

            generate.Run();

            Assert.Empty(generate.Errors);
            // After a run the definition no longer holds the reflected assemblies, which the
            // rebuild test depends on for its load contexts to be collected.
            Assert.Null(AppBuilderDefinition.Instance.Assemblies);
            string text = File.ReadAllText(generate.CodeFileName);
            Assert.Contains("namespace Generated.App", text);
            Assert.Contains("\tpublic class AppBuilder", text);
            Assert.Contains("\t\tpublic MainFlow MainFlowInstance { get; set; }", text);
            Assert.Contains("\tpublic class AppSingleInstances", text);
            Assert.Contains("\t\t\tthis.LoggerInstance = new CodeSteps.Logger();", text);
            Assert.Contains("\t\t\tthis.LoggerInstance.Configure(value);", text);

            // Both MainFlow and SubFlow declare a _Printer field, so the asserts look inside one
            // flow's region rather than at the whole file.
            string main = FlowClass(text, "MainFlow");
            Assert.Contains("\t\tpublic SubFlow SubFlowInstance { get; private set; }", main);
            Assert.Contains("\t\tprivate CodeSteps.Printer _Printer = null;", main);
            Assert.Contains("\t\tpublic DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<System.Int32> _InBackground = null;", main);
            Assert.Contains("\t\t\tthis._InBackground = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<System.Int32>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.QueueSingleTask);", main);
            Assert.Contains("\t\t\tthis.SubFlowInstance.BuildInstances(appBuilder);", main);
            Assert.Contains("\t\tpublic void Start()\n\t\t{\n\t\t\tthis._Loader.Load();", main);
            Assert.Contains("\t\tpublic event Action Finished;", main);
            // Assert.Equal on the list checks the wiring statements in the order they are written,
            // one trimmed line per statement, so reordering the generator's output fails the test.
            Assert.Equal(new[]
            {
                "this._Loader.Loaded += _InBackground.DefaultInputPin;",
                "this._InBackground.DefaultOutputPin += this.SubFlowInstance.Count;",
                "SubFlowInstance.Done += _ToCaller.DefaultInputPin;",
                "this._ToCaller.DefaultOutputPin += this._Printer.Print;",
                "SubFlowInstance.Logged += _ToTrigger.DefaultInputPin;",
                "this._ToTrigger.DefaultOutputPin +=  ()  => Finished () ;",
                "this.SubFlowInstance.BuildFlows();"
            }, BuildFlows(main));
            Assert.Contains("\t\tpublic void Configure(object value)", main);
            Assert.Contains("\t\tpublic void Initialize(object value)", main);

            string sub = FlowClass(text, "SubFlow");
            Assert.Contains("\t\tprivate CodeSteps.Printer _Printer = null;", sub);
            Assert.Contains("\t\t\tthis._Logger = appBuilder.SingleInstances.LoggerInstance;", sub);
            Assert.Contains("\t\tpublic class SwitchState:  DALVIZO.AppDesigner.Core.Patterns.Switch<System.Int32>", sub);
            Assert.Contains("\t\t\tpublic SwitchState(): base(\"State\", \"Valid\", \"Invalid\")", sub);
            Assert.Contains("\t\tpublic void Count(System.Int32 count)", sub);
            Assert.Contains("\t\tpublic event Action<System.String> Logged;", sub);
            Assert.Equal(new[]
            {
                "this._Validator.State += _SwitchState.SetSwitchValueInputPin;",
                "this._Validator.Checked += _SwitchState.DoSwitchInputPin;",
                "this._Validator.State += this._Logger.Log;",
                "this._SwitchState.ValidOutputPin +=  (a0)  => Done (a0) ;",
                "this._SwitchState.InvalidOutputPin += _InThread.DefaultInputPin;",
                "this._InThread.DefaultOutputPin += this._Printer.Print;",
                "this._Printer.Printed += _Stop.DefaultInputPin;",
                "CodeSteps.Logger.Logged +=  (a0)  => Logged (a0) ;"
            }, BuildFlows(sub));
            Assert.Contains("\t\tpublic void Configure(object value)", sub);
            Assert.Contains("\t\tpublic void Initialize(object value)", sub);

            // Compile gives only error diagnostics, so an empty list means the text builds against
            // the framework, Core and the CodeSteps.dll copied into this design's bin folder.
            Assert.Empty(Compile(text, generate.CodeStepsFileName));
        }

        [Fact]
        public void Generate_WithAWrappedStaticCodeClass_CallsItsMethodsThroughTheClass()
        {
            // The replacement adds a Counter step and wires the flow input Count to Counter?Reset
            // and Validator?Checked through Counter?Next to Printer?Print, and the call is then
            // expected through the class name CodeSteps.Counter.
            var generate = new GenerateFlow(PrepareDesign("Static", content => content.Replace("\t$Wire ?Count -> Validator",
                "\t$Step Counter\n\t$Wire ?Count -> Validator\n\t$Wire ?Count -> Counter?Reset\n\t$Wire Validator?Checked -> Counter?Next\n\t$Wire Counter?Next -> Printer?Print")));

            generate.Run();

            Assert.Empty(generate.Errors);
            string text = File.ReadAllText(generate.CodeFileName);
            Assert.Contains("CodeSteps.Counter.Reset(count);", text);
            Assert.Empty(Compile(text, generate.CodeStepsFileName));
        }

        [Theory]
        [InlineData("", "Code generation failed because of missing bin folder parameter!")]
        [InlineData("nowhere", "Folder '{0}' of app libraries does NOT exist! Abort ...")]
        [InlineData("native", "Code generation failed because of missing assemblies!")]
        public void Generate_WithoutAssembliesInTheBinFolder_ReportsAnError_AndWritesNoFile(string binFolder, string error)
        {
            // Each case gets its own folder, such as NoBinnowhere, and the design's BinFolder
            // setting is rewritten to the case's value.
            string fileName = PrepareDesign("NoBin" + binFolder, content => content.Replace("BinFolder = \"bin\"", "BinFolder = \"" + binFolder + "\""));
            // A dll that is no .NET assembly is left out.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(fileName), "native"));
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(fileName), "native", "Native.dll"), "no assembly");
            var generate = new GenerateFlow(fileName);

            generate.Run();

            // Only the second message has a {0}, which string.Format fills with the full folder
            // path, for example <design folder>/nowhere, while the other two messages pass through
            // unchanged.
            Assert.Equal(new[] { string.Format(error, Path.Combine(Path.GetDirectoryName(fileName), binFolder)) }, generate.Errors);
            // An aborted generation must not leave a code file behind.
            Assert.False(File.Exists(generate.CodeFileName));
        }

        [Theory]
        [InlineData("ToCaller -> Printer?Print", "ToCaller -> Printer?Paint", "Class 'CodeSteps.Printer': Could not find method for input pin 'Paint'")]
        [InlineData("Loader?Loaded -> InBackground", "Loader?Unloaded -> InBackground", "Class 'CodeSteps.Loader': Could not find event, function or continuation method for output pin 'Unloaded'")]
        public void Generate_WithAWireToAPinTheClassDoesNotHave_ReportsThePin_AndWritesNoFile(string wire, string wrongWire, string error)
        {
            // Only the pin name in one wire changes, so the run reports exactly that pin and then
            // the abort message, in this order.
            var generate = new GenerateFlow(PrepareDesign("WrongPin", content => content.Replace(wire, wrongWire)));

            generate.Run();

            Assert.Equal(new[] { error, "The following steps can't be done if errors occoured! Abort ..." }, generate.Errors);
            Assert.False(File.Exists(generate.CodeFileName));
        }

        [Fact]
        public void Generate_AfterTheCodeStepsAreRebuiltWithANewPin_FindsThePin()
        {
            string fileName = PrepareDesign("Rebuilt", null);
            // Counted before the first run so the end of the test can check that both runs left no
            // load context behind.
            int loadContexts = AssemblyLoadContext.All.Count();
            var generate = new GenerateFlow(fileName);
            generate.Run();
            Assert.Empty(generate.Errors);

            // The code steps are rebuilt at the same place with an input pin Paint, and the design
            // wires it.
            File.Delete(generate.CodeStepsFileName);
            // The replaced text must match the source exactly, otherwise no Paint method is added
            // and the second run reports the pin as missing.
            string source = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "CodeSteps", "CodeSteps.cs"))
                .Replace("public void Print(int count) { Printed(); }", "public void Print(int count) { Printed(); }\n\n        public void Paint(int count) { }");
            // The new dll is written to the path the first run reflected, so the second run only
            // finds Paint if it reads the rebuilt file.
            Assert.True(CSharpCompilation.Create("CodeSteps", new[] { CSharpSyntaxTree.ParseText(source) }, FrameworkReferences(),
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)).Emit(generate.CodeStepsFileName).Success);
            File.WriteAllText(fileName, File.ReadAllText(fileName).Replace("ToCaller -> Printer?Print", "ToCaller -> Printer?Paint"));
            generate = new GenerateFlow(fileName);
            generate.Run();

            Assert.Empty(generate.Errors);
            Assert.Contains("this._ToCaller.DefaultOutputPin += this._Printer.Paint;", File.ReadAllText(generate.CodeFileName));
            // The load contexts of both runs are gone once nothing refers to them.
            for (int tries = 0; tries < 10 && AssemblyLoadContext.All.Count() > loadContexts; tries++)
            {
                // Collecting and waiting for finalizers up to ten times gives collectible contexts
                // time to unload, and the loop stops early once the count is back.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            Assert.Equal(loadContexts, AssemblyLoadContext.All.Count());
        }

        /// <summary>
        /// Generate source code on a design file, after it is opened (PersistanceTests.Open) and
        /// its maps are prepared (PrepareMapsFlow): GenerateSourcecodeFlow from the step after its
        /// click handler, without its task asynchronizer and message presenters, so it runs on the
        /// test's thread. SaveFile -> PrepareAppBuilderDefinition -> ReflectAssembliesFlow ->
        /// AbortAppBuilderDefinitionErrors -> MakeCodeFileFlow.
        /// </summary>
        private class GenerateFlow
        {
            /// <summary>
            /// Path of the design file, from which the code file and code-step paths are derived.
            /// </summary>
            private readonly string _FileName;
            /// <summary>
            /// Filled only when PrepareAppBuilderDefinition reports its messages, so Errors may
            /// only be read after Run.
            /// </summary>
            private IEnumerable<AppProgressMessage> _Messages = null;

            public GenerateFlow(string fileName)
            {
                _FileName = fileName;
            }

            /// <summary>
            /// For …/Generate/Generated/Generate.dalvizo this gives
            /// …/Generate/Generated/generated/Generate.cs, matching the folders PrepareDesign
            /// creates.
            /// </summary>
            public string CodeFileName => Path.Combine(Path.GetDirectoryName(_FileName), "generated", Path.GetFileNameWithoutExtension(_FileName) + ".cs");

            public string CodeStepsFileName => Path.Combine(Path.GetDirectoryName(_FileName), "bin", "CodeSteps.dll");

            /// <summary>
            /// Keeps the error-level message texts in the order they were reported.
            /// </summary>
            public IList<string> Errors => _Messages.Where(w => w.MessageLevel == AppMessages.Error).Select(s => s.Content).ToList();

            public void Run()
            {
                PersistanceTests.Open(_FileName);
                // The maps must be prepared from the parsed definition before any generation step
                // runs.
                ProgramFlows.Run(new PrepareMapsFlow());
                var saveFile = new SaveFile();
                var prepareAppBuilderDefinition = new PrepareAppBuilderDefinition();
                // The two flows are built through ProgramFlows.Build as their parent flow would
                // do, while the other three are plain steps used as they are.
                var reflectAssemblies = ProgramFlows.Build(new ReflectAssembliesFlow());
                var abortAppBuilderDefinitionErrors = new AbortAppBuilderDefinitionErrors();
                var makeCodeFile = ProgramFlows.Build(new MakeCodeFileFlow());
                bool generated = false;
                saveFile.DefaultOutputPin += prepareAppBuilderDefinition.DefaultInputPin;
                // Keeps the messages so that Errors can read them after the chain has ended.
                prepareAppBuilderDefinition.MessagesOutputPin += messages => _Messages = messages;
                prepareAppBuilderDefinition.TriggerOut += reflectAssemblies.DefaultInputPin;
                reflectAssemblies.DefaultOutputPin += abortAppBuilderDefinitionErrors.DefaultInputPin;
                abortAppBuilderDefinitionErrors.DefaultOutputPin += makeCodeFile.DefaultInputPin;
                // Set only when the chain reaches its last flow, because an earlier step that
                // aborts does not fire its output pin.
                makeCodeFile.DefaultOutputPin += () => generated = true;

                // Starts the chain at SaveFile; the whole chain runs before this call returns.
                saveFile.DefaultInputPin();
                // Generation must finish exactly when no error was reported.
                Assert.Equal(Errors.Count == 0, generated);
            }
        }

        /// <summary>
        /// Lays the design file Data/Generate.dalvizo, changed by the caller, into a folder of its own
        /// with the code-step assembly in its bin folder and an empty code folder.
        /// </summary>
        private static string PrepareDesign(string folderName, Func<string, string> change)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Generate", folderName);
            // Deleting the folder of an earlier run ensures no stale code file or dll can satisfy
            // the asserts.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(Path.Combine(folder, "bin"));
            Directory.CreateDirectory(Path.Combine(folder, "generated"));
            // The code-step dll built next to the tests is copied so each design reflects its own
            // copy.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "CodeSteps", "CodeSteps.dll"), Path.Combine(folder, "bin", "CodeSteps.dll"));
            string content = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Generate.dalvizo"));
            string fileName = Path.Combine(folder, "Generate.dalvizo");
            // A null change writes the design unchanged.
            File.WriteAllText(fileName, change == null ? content : change(content));
            return fileName;
        }

        private static string FlowClass(string text, string flowClassName)
        {
            // Line endings are normalised first so the pattern's \n matches, Singleline lets .*?
            // span lines, and the lazy match stops at the first #endregion after the region opens.
            return Regex.Match(text.Replace("\r\n", "\n"), "\n\t#region " + flowClassName + "\n(.*?)\n\t#endregion", RegexOptions.Singleline).Groups[1].Value;
        }

        private static IList<string> BuildFlows(string flowClass)
        {
            // Takes the body of BuildFlows up to its closing brace at two tabs; trimming drops the
            // indentation but keeps inner spaces such as "+=  ()  => Finished () ;".
            string body = Regex.Match(flowClass, @"public void BuildFlows\(\)\n\t\t\{\n(.*?)\n\t\t\}", RegexOptions.Singleline).Groups[1].Value;
            return body.Split('\n').Select(s => s.Trim()).ToList();
        }

        /// <summary>
        /// Compiles the text against the framework, Core and the code-step assembly, and gives the
        /// errors.
        /// </summary>
        private static IEnumerable<MetadataReference> FrameworkReferences()
        {
            // Only trusted platform assemblies in the same folder as the assembly of object are
            // kept, so just the shared framework is referenced and not the test's own packages.
            string frameworkFolder = Path.GetDirectoryName(typeof(object).Assembly.Location);
            return ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
                .Where(w => Path.GetDirectoryName(w) == frameworkFolder)
                .Select(s => MetadataReference.CreateFromFile(s));
        }

        private static IList<string> Compile(string text, string codeStepsFileName)
        {
            // Core is referenced through the assembly of Terminator, and the code steps through
            // the dll in the design's bin folder.
            var references = FrameworkReferences()
                .Append(MetadataReference.CreateFromFile(typeof(Terminator).Assembly.Location))
                .Append(MetadataReference.CreateFromFile(codeStepsFileName));
            var compilation = CSharpCompilation.Create("Generated", new[] { CSharpSyntaxTree.ParseText(text) }, references,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            // Warnings are dropped, so only errors make a test fail.
            return compilation.GetDiagnostics().Where(w => w.Severity == DiagnosticSeverity.Error).Select(s => s.ToString()).ToList();
        }
    }
}
