// The game keeps its state in statics, as it does in the Unity player: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
