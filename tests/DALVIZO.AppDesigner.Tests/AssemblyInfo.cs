using Xunit;

// AppDefinition.Instance, AppBuilderDefinition.Instance and AppDesignerConfig.Instance are shared
// by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
