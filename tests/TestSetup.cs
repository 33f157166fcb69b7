using Xunit;

// The tests share process-wide settings (environment variables, the registry root), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
