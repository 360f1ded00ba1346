using Xunit;

// The screens share one database and one display: their tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
