using Xunit;

// The program's options are static and Mono's Windows Forms runs one driver: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
