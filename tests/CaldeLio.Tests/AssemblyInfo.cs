using Xunit;

// The program's state (the meeting tree, the host connections, WinForms) is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
