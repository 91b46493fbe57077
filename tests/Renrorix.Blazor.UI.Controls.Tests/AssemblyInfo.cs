// The bUnit tests wait synchronously for renders; run in parallel on a small machine they starve the
// thread pool, so they run one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
