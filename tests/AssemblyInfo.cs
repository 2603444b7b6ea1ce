// In-process tests switch the PlayerPrefs file through an environment variable, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
