// The game runs on one thread (the engine loop and its singletons): its tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
