using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    public class ContractsTests
    {
        [Fact]
        public void AppDesignerConfig_ReadsTheShippedCfg()
        {
            // Reads the cfg shipped next to the tests; the values asserted below are the ones that
            // file holds.
            AppDesignerConfig.Instance.Initialize();

            Assert.True(AppDesignerConfig.Instance.GetValueAsBoolean("FlowChartGridLines"));
            // Doubles are stored as hundredths.
            Assert.Equal(12.0, AppDesignerConfig.Instance.GetValueAsDouble("FlowChartFontSize"));
            Assert.Equal("Named Only", AppDesignerConfig.Instance.GetValueAsString("FlowChartFlowPinCaptions"));

            // The comment line is not a key, and an unknown key is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => AppDesignerConfig.Instance.GetValueAsString("// DALVIZO App Designer settings, one \"Key"));
            Assert.Throws<ArgumentOutOfRangeException>(() => AppDesignerConfig.Instance.GetValueAsString("UnknownKey"));
        }

        [Fact]
        public void AppFlowMapItemsCache_FindsANestedFlowStep_AndGivesNullForAnUnknownTypeName()
        {
            // The root is second in the cache list and the wanted step sits two levels below it.
            // The lookup has to search past the first item and down through Children.
            var root = new AppFlowMapItem(null, "RootFlow") { IsRootFlow = true, IsFlowStep = true };
            var child = new AppFlowMapItem(root, "ChildFlow") { IsFlowStep = true };
            var grandChild = new AppFlowMapItem(child, "GrandChildFlow") { IsFlowStep = true };
            // Children is keyed by KeyName and filled here by the test itself.
            root.Children.Add(child.KeyName, child);
            child.Children.Add(grandChild.KeyName, grandChild);
            // The cache is static, so this replaces whatever an earlier test left in it.
            AppFlowMapItemsCache.Value = new List<AppFlowMapItem> { new AppFlowMapItem(null, "Other"), root };

            Assert.Same(grandChild, AppFlowMapItemsCache.GetFlowMapItem(null, "GrandChildFlow"));
            Assert.Null(AppFlowMapItemsCache.GetFlowMapItem(null, "Unknown"));
        }
    }
}
