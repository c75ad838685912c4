// The tests share one database and one site: they run one class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
