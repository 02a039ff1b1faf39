using Xunit;

// The program keeps its settings, user folder and masters in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
