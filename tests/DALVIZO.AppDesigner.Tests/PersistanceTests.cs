/*
 * Opens, parses, converts and saves design files through the program's own steps and flows, and
 * reads the results from the shared AppDefinition.Instance. Open writes the wanted file name into
 * the cfg as its last file, starts the open handler and its two branches, then runs the parse
 * flow; GeneratorTests uses it too. The cfg is written on a thread of its own, so helpers poll the
 * file before reading or rewriting it. Describe flattens a definition into ordered text so that a
 * saved and reopened file can be compared with the first parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Persistance.Steps;
using DALVIZO.AppDesigner.WPF.Preparers;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    public class PersistanceTests
    {
        /// <summary>
        /// Both the test data under Data and the files the tests write live in the test output
        /// folder.
        /// </summary>
        private static readonly string OutputFolder = AppContext.BaseDirectory;

        [Fact]
        public void OpenLastFile_ParsesTheFileIntoTheDefinition_AndStoresLastFileName()
        {
            // A copy is opened so the file in Data is never changed.
            string fileName = CopyData("Orders.dalvizo");

            // False means the file existed and was loaded rather than replaced by the new-file
            // template.
            Assert.False(Open(fileName));
            Assert.Empty(AppDefinition.Instance.Exceptions);
            Assert.Equal(fileName, AppDefinition.Instance.File.Name);
            Assert.Equal("generated", AppDefinition.Instance.Settings.CodeFolder);
            Assert.True(AppDefinition.Instance.Settings.BinIncludeSubFolder);
            Assert.Equal("Test.Orders", AppDefinition.Instance.Settings.Namespace);
            Assert.True(AppDefinition.Instance.GlobalStepDefinitions.Collection["Logger"].IsSingleInstance);

            var main = AppDefinition.Instance.FlowDefinitions["MainFlow"];
            // Keys are sorted because the asserts do not depend on dictionary order.
            Assert.Equal(new[] { "InBackground", "LoadOrders", "Logger", "ProcessFlow" }, main.StepDefinitions.Keys.OrderBy(o => o));
            Assert.True(main.StepDefinitions["LoadOrders"].IsPreparedInstance);
            var background = main.StepDefinitions["InBackground"];
            Assert.Equal(Contracts.Enumerators.Patterns.TaskAsynchronizer, background.Pattern);
            Assert.Equal("TaskLockOptions=QueueSingleTask", background.PatternParameters);
            // Wires are compared in the order they appear in the file.
            Assert.Equal(new[] { "?Start -> LoadOrders", "LoadOrders?Loaded -> InBackground", "InBackground -> ProcessFlow?Orders", "ProcessFlow -> ?Done" },
                main.WireDefinitions.Select(s => s.Source.KeyName + " -> " + s.Target.KeyName));
            Assert.Equal(5, main.DesignAttributes.Count);
            var step = main.DesignAttributes.Single(w => w.ElementType == Contracts.Enumerators.ElementTypes.Step);
            Assert.Equal(("LoadOrders", "100,80", "120,40"), (step.ElementKey, step.Position, step.Size));
            Assert.Equal(new[] { "260,100", "260,160" }, main.DesignAttributes.Single(w => w.ElementType == Contracts.Enumerators.ElementTypes.Wire).Points);

            var process = AppDefinition.Instance.FlowDefinitions["ProcessFlow"];
            Assert.Equal("Key=State, Values=Valid,Invalid", process.StepDefinitions["SwitchState"].PatternParameters);
            Assert.Equal(4, process.WireDefinitions.Count);

            // Polls the cfg, because the last file name is stored on another thread.
            Assert.True(WaitForCfgLine("LastFileName: " + fileName));
        }

        [Fact]
        public void OpenLastFile_WithAMissingFile_StartsTheNewFileTemplate()
        {
            // A file that does not exist takes the new-file branch, which leaves no file name but
            // fills content whose settings range is valid.
            Assert.True(Open(Path.Combine(OutputFolder, "Missing.dalvizo")));
            Assert.Equal(string.Empty, AppDefinition.Instance.File.Name);
            Assert.NotEmpty(AppDefinition.Instance.File.Content);
            Assert.True(AppDefinition.Instance.Settings.TextRange.IsValid);
            Assert.Empty(AppDefinition.Instance.Exceptions);
        }

        [Fact]
        public void ParseBrokenFile_RecordsEachFaultWithItsLine_AndDoesNotThrow()
        {
            // Faults are collected with their line index and parsing goes on, so MainFlow keeps
            // its step A while the duplicate MainFlow and the unclosed OpenFlow are not added.
            Open(CopyData("Broken.dalvizo"));

            Assert.Equal(new[]
            {
                "3: Unknown code generation attribute 'Colour' detected!",
                "11: Duplicate flow of type 'MainFlow' detected!",
                "15: Closing bracket '}' of flow 'OpenFlow' is missing!"
            }, AppDefinition.Instance.Exceptions.Select(s => s.Index + ": " + s.Message));
            Assert.Equal(new[] { "MainFlow" }, AppDefinition.Instance.FlowDefinitions.Keys);
            Assert.Equal(new[] { "A" }, AppDefinition.Instance.FlowDefinitions["MainFlow"].StepDefinitions.Keys);
        }

        [Fact]
        public void ConvertAndSave_WritesTextThatOpensToTheSameDefinition()
        {
            Open(CopyData("Orders.dalvizo"));
            // Snapshot of the parsed definition, compared after the save and reopen.
            string opened = Describe(AppDefinition.Instance);
            string savedName = Path.Combine(OutputFolder, "Saved.dalvizo");
            // Deleting first means File.Exists below can only succeed if this save wrote the file.
            File.Delete(savedName);

            // ConvertToFileContentFlow, then the SaveFile step of SaveFileFlow, whose next step is
            // a message window.
            ProgramFlows.Run(new ConvertToFileContentFlow());
            var save = new SaveFile();
            bool saved = false;
            save.DefaultOutputPin += () => saved = true;
            // Saving under a new name leaves the opened copy untouched.
            AppDefinition.Instance.File.Name = savedName;
            save.DefaultInputPin();

            Assert.True(saved);
            Assert.True(File.Exists(savedName));
            Open(savedName);
            Assert.Empty(AppDefinition.Instance.Exceptions);
            // Equal descriptions show the round trip keeps every setting, step, wire and design
            // attribute that Describe lists.
            Assert.Equal(opened, Describe(AppDefinition.Instance));
        }

        [Fact]
        public void SaveFile_WithoutNameOrContent_WritesNothing()
        {
            var save = new SaveFile();
            bool saved = false;
            save.DefaultOutputPin += () => saved = true;
            string fileName = Path.Combine(OutputFolder, "NotSaved.dalvizo");
            File.Delete(fileName);

            // A fresh definition has content but no file name, so the first call must neither
            // write nor fire its output pin.
            AppDefinition.Instance = new AppDefinition();
            AppDefinition.Instance.File.Content = new List<string> { "$App Settings {", "}" };
            save.DefaultInputPin();

            AppDefinition.Instance.File.Name = fileName;
            // The second call has a name but empty content and must also write nothing.
            AppDefinition.Instance.File.Content = new List<string>();
            save.DefaultInputPin();

            Assert.False(saved);
            Assert.False(File.Exists(fileName));
        }

        /// <summary>
        /// OpenFileFlow at start: OpenLastFileHandler -> LoadFile, or PrepareNewAppDefinition when
        /// the last file is gone. Its presenters come next, so the test goes on with the flow after
        /// them, ParseFileContentFlow. True when the new file template was prepared.
        /// </summary>
        internal static bool Open(string lastFileName)
        {
            // OpenLastFileHandler takes the file to open from the cfg's LastFileName.
            SetLastFileName(lastFileName);
            var openLastFile = new OpenLastFileHandler();
            var loadFile = new LoadFile();
            var prepareNew = new PrepareNewAppDefinition();
            bool newFile = false;
            openLastFile.FileExistsOutputPin += loadFile.DefaultInputPin;
            openLastFile.NewFileOutputPin += () => newFile = true;
            openLastFile.NewFileOutputPin += prepareNew.DefaultInputPin;
            // Each output pin gets an empty handler, so the steps end there and the test goes on
            // with parsing itself.
            loadFile.DefaultOutputPin += () => { };
            prepareNew.DefaultOutputPin += () => { };

            openLastFile.Initialize(null);
            // Parses whatever either branch left in AppDefinition.Instance.File.
            ProgramFlows.Run(new ParseFileContentFlow());
            return newFile;
        }

        /// <summary>
        /// Writes LastFileName into the cfg next to the tests, as the program left it, and reads the
        /// cfg again.
        /// </summary>
        internal static void SetLastFileName(string fileName)
        {
            string cfgName = Path.Combine(OutputFolder, "DALVIZO.AppDesigner.cfg");
            // A LoadFile before may still be writing the cfg.
            string current = null;
            // A NullReferenceException from the config read is caught, leaving current null so no
            // wait happens.
            try { current = AppDesignerConfig.Instance.GetValueAsString("LastFileName"); } catch (NullReferenceException) { }
            // Waits until the earlier name is on disk, so that pending write cannot overwrite the
            // line written below.
            if (current != null) WaitForCfgLine("LastFileName: " + current);
            // Only a line starting with LastFileName: is replaced; if the cfg has none, no line is
            // added.
            var lines = File.ReadAllLines(cfgName).Select(s => s.StartsWith("LastFileName:") ? "LastFileName: " + fileName : s);
            File.WriteAllLines(cfgName, lines);
            // Reading the cfg again makes the in-memory config match the file.
            AppDesignerConfig.Instance.Initialize();
        }

        /// <summary>
        /// The cfg is written on a thread of its own, so the tests wait for it.
        /// </summary>
        private static bool WaitForCfgLine(string line)
        {
            string cfgName = Path.Combine(OutputFolder, "DALVIZO.AppDesigner.cfg");
            // Up to 100 tries of 20 ms, about two seconds; an IOException while the file is being
            // written only leads to another try.
            for (int tries = 0; tries < 100; tries++)
            {
                try
                {
                    var lines = File.ReadAllLines(cfgName);
                    if (lines.Any(w => w.Trim() == line.Trim()))
                        return true;
                }
                catch (IOException) { }
                Thread.Sleep(20);
            }
            return false;
        }

        internal static string CopyData(string name)
        {
            // Copies to Open<name> in the output folder, overwriting a copy from an earlier run.
            string target = Path.Combine(OutputFolder, "Open" + name);
            File.Copy(Path.Combine(OutputFolder, "Data", name), target, true);
            return target;
        }

        /// <summary>
        /// The definition's content, without the line indexes that a rewrite moves.
        /// </summary>
        internal static string Describe(AppDefinition definition)
        {
            // Steps are sorted by key and flows by type name so dictionary order does not matter,
            // while wires keep their file order.
            var text = new StringBuilder();
            var settings = definition.Settings;
            text.AppendLine($"{settings.BinFolder}|{settings.BinIncludeSubFolder}|{settings.CodeFolder}|{settings.Namespace}");
            foreach (var step in definition.GlobalStepDefinitions.Collection.Values.OrderBy(o => o.KeyName))
                text.AppendLine(DescribeStep(step));
            foreach (var flow in definition.FlowDefinitions.Values.OrderBy(o => o.TypeName))
            {
                text.AppendLine("flow " + flow.TypeName);
                foreach (var step in flow.StepDefinitions.Values.OrderBy(o => o.KeyName))
                    text.AppendLine(DescribeStep(step));
                foreach (var wire in flow.WireDefinitions)
                    text.AppendLine($"wire {wire.Source.KeyName} -> {wire.Target.KeyName}");
                // Attributes are sorted by element type, then key, and each attribute's points are
                // joined with semicolons.
                foreach (var attribute in flow.DesignAttributes.OrderBy(o => o.ElementType).ThenBy(o => o.ElementKey))
                    text.AppendLine($"design {attribute.ElementType}|{attribute.ElementKey}|{attribute.Caption}|{attribute.Position}|{attribute.LabelPosition}|{attribute.Size}|{string.Join(";", attribute.Points)}");
            }
            return text.ToString();
        }

        /// <summary>
        /// One pipe-separated line holding every property of a step that a save and reopen must
        /// keep.
        /// </summary>
        private static string DescribeStep(AppStepDefinition step) =>
            $"step {step.KeyName}|{step.TypeName}|{step.CustomName}|{step.IsGlobalDefined}|{step.IsSingleInstance}|{step.IsPreparedInstance}|{step.Pattern}|{step.PatternParameters}";
    }
}
