using Xunit;

// The library keeps process-wide singletons (log, date calc, wareki) and opens Windows Forms
// dialogs, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
