// The licensing tests of 004, 005 and 006 share this machine's licence store: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
