using Xunit;

// The program's services (PrismServiceManager, the event aggregator) and the database's
// DataDirectory are process-wide, so the test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
