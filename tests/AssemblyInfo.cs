using Xunit;

// The tests share UDP port 2234 on loopback and the WinForms driver, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
