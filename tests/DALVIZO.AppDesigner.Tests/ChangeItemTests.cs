using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Adders;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Steps;
using DALVIZO.AppDesigner.WPF.Updaters;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    public class ChangeItemTests
    {
        [Fact]
        public void ChangeInTheMap_ReachesTheText_AndTheTextGivesTheSameMap()
        {
            PersistanceTests.Open(PersistanceTests.CopyData("Orders.dalvizo"));
            var openedContent = AppDefinition.Instance.File.Content.ToList();
            var rootFlows = PrepareMaps();

            // Edits as the chart and the trees make them: a moved step, a moved step pin, a wire
            // point, a new remark, a changed pattern parameter.
            var main = rootFlows.Single(w => w.TypeName == "MainFlow");
            main.Children["LoadOrders"].Position = new AppAbsolutePosition { Left = 140, Top = 90 };
            main.Children["LoadOrders"].OutputPins["Loaded"].StepPinPosition = new AppEdgePosition { Edge = PinEdges.BottomEdge, Offset = 30 };
            main.WireItems[2].Points.Add(new AppAbsolutePosition { Left = 300, Top = 120 });
            main.FlowRemarks.Add(new AppFlowRemarkItem { ParentFlowMapItem = main, Caption = "New", Position = new AppAbsolutePosition { Left = 5, Top = 6 }, Size = new AppSize { Width = 70, Height = 30 } });
            main.Children["InBackground"].PatternParameters = "TaskLockOptions=UnlockedTask";
            string changedMap = DescribeMap(rootFlows);

            // ChangeItemFlow's queue end.
            ProgramFlows.Run(new ConvertToAppDefinitionFlow());
            ProgramFlows.Run(new ConvertToFileContentFlow());

            Assert.Equal(2, AppDefinition.Instance.File.UndoContentStates.Count);
            Assert.Contains("\t$Step TaskAsynchronizer { CustomName = \"InBackground\" Pattern = \"TaskAsynchronizer\" PatternParameters = \"TaskLockOptions=UnlockedTask\" }", AppDefinition.Instance.File.Content);
            Assert.Contains("$App GlobalStepDefinitions {", AppDefinition.Instance.File.Content);
            Assert.Equal(changedMap, ParseAndDescribeMap());

            // Undo gives the opened text back, redo the changed one.
            var changedContent = AppDefinition.Instance.File.Content.ToList();
            var undo = new UndoTextChangings();
            var redo = new RedoTextChangings();
            int presented = 0;
            undo.DefaultOutputPin += () => presented++;
            redo.DefaultOutputPin += () => presented++;

            undo.DefaultInputPin();
            Assert.Equal(openedContent, AppDefinition.Instance.File.Content);
            undo.DefaultInputPin();
            redo.DefaultInputPin();
            Assert.Equal(changedContent, AppDefinition.Instance.File.Content);
            redo.DefaultInputPin();
            Assert.Equal(2, presented);
        }

        [Fact]
        public void TypedText_IsSetAsContent_AndDropsTheRedoStates()
        {
            AppDefinition.Instance = new AppDefinition();
            AppDefinition.Instance.File.UndoContentStates.Add(new AppFileContentState(FileContentStates.Initial, "a"));
            AppDefinition.Instance.File.RedoContentStates.Add(new AppFileContentState(FileContentStates.TextEditorChange, "b"));
            var set = new SetAppDefinitionFileContent();
            bool sent = false;
            set.DefaultOutputPin += () => sent = true;

            set.StringInputPin("$App Settings {\r\n}\n");

            Assert.True(sent);
            Assert.Equal(new[] { "$App Settings {", "}", "" }, AppDefinition.Instance.File.Content);
            Assert.Equal(FileContentStates.TextEditorChange, AppDefinition.Instance.File.UndoContentStates.Last().FileContentState);
            Assert.Empty(AppDefinition.Instance.File.RedoContentStates);
        }

        [Fact]
        public void FirstUndoAfterNew_GivesTheTemplateBack()
        {
            var prepare = new PrepareNewAppDefinition();
            var set = new SetAppDefinitionFileContent();
            var undo = new UndoTextChangings();
            prepare.DefaultOutputPin += () => { };
            set.DefaultOutputPin += () => { };
            undo.DefaultOutputPin += () => { };

            prepare.DefaultInputPin();
            var template = AppDefinition.Instance.File.Content.ToList();
            set.StringInputPin("$App Settings {\n}");
            undo.DefaultInputPin();

            Assert.Equal(template, AppDefinition.Instance.File.Content);
        }

        [Fact]
        public void DefaultFlow_OfADesignWithoutFlows_IsNull()
        {
            AppFlowMapItemsCache.Value = new List<AppFlowMapItem>();
            var find = new FindDefaultFlowMapItem();
            var sent = new List<AppFlowMapItem>();
            find.DefaultOutputPin += sent.Add;

            find.DefaultInputPin();

            Assert.Equal(new AppFlowMapItem[] { null }, sent);
        }

        [Fact]
        public void PreviousSelectedFlow_WithNothingCharted_IsTheFirstFlow_OrNothingWithoutFlows()
        {
            AppFlowMapItemCache.Value = null;
            AppFlowMapItemsCache.Value = new List<AppFlowMapItem>();
            var find = new FindPreviousSelectedFlowMapItem();
            var sent = new List<AppFlowMapItem>();
            find.Out += sent.Add;

            find.In();
            AppFlowMapItemsCache.Value = new List<AppFlowMapItem> { new AppFlowMapItem(null, "ZFlow"), new AppFlowMapItem(null, "AFlow") };
            find.In();

            Assert.Equal(new[] { "AFlow" }, sent.Select(s => s.TypeName));
        }

        [Fact]
        public void RenamedPinOfAFlowAtTwoPlaces_StandsOnlyUnderItsNewName()
        {
            PersistanceTests.Open(PersistanceTests.CopyData("Places.dalvizo"));
            var places = PrepareMaps().Where(w => w.TypeName != "FFlow").Select(s => s.Children["PFlow"]).ToList();
            var update = new UpdatePinItem();
            update.Out += pin => { };

            update.In(places[0].InputPins["In"], new AppPinItem(places[0], Directions.In, "Begin"));

            Assert.All(places, place => Assert.Equal(new[] { "Begin" }, place.InputPins.Keys));
            Assert.All(places, place => Assert.Equal("Begin", place.WireItems.Single().Source.PinKeyName));
        }

        [Fact]
        public void FlowDroppedOntoAFlowAtTwoPlaces_KeepsItsDefinition()
        {
            PersistanceTests.Open(PersistanceTests.CopyData("Places.dalvizo"));
            var roots = PrepareMaps();
            var dropTarget = roots.Single(w => w.TypeName == "BFlow").Children["PFlow"];
            var dropped = roots.Single(w => w.TypeName == "FFlow");
            var add = new AddFlowMapItem();
            add.Out += item => { };

            // PrepareNewFlowMapItem.DropFlowMapItem moves a dropped root flow onto the charted flow.
            AppFlowMapItemCache.Value = dropTarget;
            dropped.IsRootFlow = false;
            dropped.ParentFlowMapItem = dropTarget;
            roots.Remove(dropped);
            add.FlowMapItem(dropped);
            ProgramFlows.Run(new ConvertToAppDefinitionFlow());

            var flow = AppDefinition.Instance.FlowDefinitions["FFlow"];
            Assert.Equal(new[] { "MyJob" }, flow.StepDefinitions.Keys);
            Assert.Equal("?Go -> MyJob", flow.WireDefinitions.Select(s => s.Source.KeyName + " -> " + s.Target.KeyName).Single());
            Assert.Contains(flow.DesignAttributes, w => w.ElementKey == "MyJob" && w.Position == "40,60");
        }

        [Fact]
        public void GlobalStepUsedInTwoFlows_IsOneStepOfTheStepMap()
        {
            string fileName = PersistanceTests.CopyData("Places.dalvizo");
            System.IO.File.WriteAllText(fileName, System.IO.File.ReadAllText(fileName)
                .Replace("$Flow AFlow  {\n\t$Step PFlow", "$App GlobalStepDefinitions {\n\t$Step Job { CustomName = \"A\" }\n\t$Step Job { CustomName = \"B\" }\n}\n\n$Flow AFlow  {\n\t$Step PFlow\n\t$Step A\n\t$Step B")
                .Replace("$Flow BFlow  {\n\t$Step PFlow", "$Flow BFlow  {\n\t$Step PFlow\n\t$Step B"));
            PersistanceTests.Open(fileName);

            PrepareMaps();

            Assert.Equal(new[] { "AFlow", "BFlow" }, AppStepMapItemsCache.Value.Single(w => w.CustomName == "B").FlowMapItems.Select(s => s.ParentFlowMapItem.TypeName));
        }

        private static List<AppFlowMapItem> PrepareMaps()
        {
            ProgramFlows.Run(new PrepareMapsFlow());
            return AppFlowMapItemsCache.Value;
        }

        /// <summary>
        /// EditTextFlow's parse of the current content, then the maps.
        /// </summary>
        private static string ParseAndDescribeMap()
        {
            ProgramFlows.Run(new ParseFileContentFlow());
            Assert.Empty(AppDefinition.Instance.Exceptions);
            return DescribeMap(PrepareMaps());
        }

        private static string DescribeMap(IEnumerable<AppFlowMapItem> flowMapItems)
        {
            var text = new StringBuilder();
            foreach (var flowMapItem in flowMapItems.OrderBy(o => o.TypeName))
                DescribeFlowMapItem(text, flowMapItem, string.Empty);
            return text.ToString();
        }

        private static void DescribeFlowMapItem(StringBuilder text, AppFlowMapItem item, string indent)
        {
            text.AppendLine($"{indent}{item.KeyName}|{item.TypeName}|{item.CustomName}|{item.IsRootFlow}|{item.IsFlowStep}|{item.IsGlobalDefined}|{item.IsSingleInstance}|{item.IsPreparedInstance}|{item.Pattern}|{item.PatternParameters}|{item.Position.Left},{item.Position.Top}|{item.Size.Width},{item.Size.Height}");
            foreach (var pin in item.InputPins.Values.Concat(item.OutputPins.Values).OrderBy(o => o.Direction).ThenBy(o => o.KeyName))
                text.AppendLine($"{indent} pin {pin.Direction}|{pin.KeyName}|{pin.FlowPinPosition.Left},{pin.FlowPinPosition.Top}|{pin.FlowPinCaptionPosition.Left},{pin.FlowPinCaptionPosition.Top}|{pin.StepPinPosition.Edge},{pin.StepPinPosition.Offset}|{pin.StepPinCaptionPosition.Left},{pin.StepPinCaptionPosition.Top}");
            foreach (var wire in item.WireItems)
                text.AppendLine($"{indent} wire {wire.Source.KeyName} -> {wire.Target.KeyName}|{wire.Caption}|{wire.CaptionPosition.Left},{wire.CaptionPosition.Top}|{string.Join(";", wire.Points.Select(s => s.Left + "," + s.Top))}");
            foreach (var remark in item.FlowRemarks)
                text.AppendLine($"{indent} remark {remark.Caption}|{remark.Position.Left},{remark.Position.Top}|{remark.Size.Width},{remark.Size.Height}");
            foreach (var child in item.Children.OrderBy(o => o.Key))
                DescribeFlowMapItem(text, child.Value, indent + "  ");
        }
    }
}
