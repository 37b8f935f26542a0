/*
 * Runs the programming tool's start-up, unload and resource registration against module-wide
 * state, which is why the tests must not run in parallel.
 */
extern alias W;
using Xunit;
using Core = W::Module1;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartTests
{
    [Fact]
    public void StartUpRunsTheUnloadWorkOnce()
    {
        W::CrtImplementationDetails.LanguageSupport support;
        Module1.LanguageSupportInit(&support);
        Module1.Initialize(&support);
        Assert.Equal(W::CrtImplementationDetails.__enative_startup_state.__initialized, Core.__native_startup_state);
        Assert.Equal(1, Module1.ActiveHostCount);
        Assert.Equal(2, Module1.InitDepth);
        Assert.True(Module1.EnterLock());
        Assert.True(Module1.ExitLock());
        // 0 means Count was added to the domain's exit list.
        Assert.Equal(0, Core._atexit_m_appdomain(&Count));

        // The first unload runs the exit list, clears CleanupRequired and empties the list,
        // leaving its end at its start.
        Module1.DomainUnload(null, null);
        Assert.Equal(1, Module1.ExitGuard);
        Assert.False(Module1.CleanupRequired);
        Assert.True(Module1.__onexitend_app_domain == Module1.__onexitbegin_app_domain);
        // Setting the flag again shows that a second unload does nothing: ExitGuard stays set, so
        // the flag is not cleared and Count has still run only once.
        Module1.CleanupRequired = true;
        Module1.DomainUnload(null, null);
        Assert.True(Module1.CleanupRequired);
        Assert.Equal(1, exitWorkRuns);

        Module1.RemoveLockRef();
        Module1.RemoveLockRef();
        Assert.False(Module1.HasLock());
        Module1.LanguageSupportRelease(&support);
    }

    static int exitWorkRuns;

    static void Count()
    {
        exitWorkRuns++;
    }

    [Fact]
    public void ResourcesAreRegisteredUntilCleanedUp()
    {
        Module1.InitResources();
        Assert.Equal(1, Module1.ResourcesInitialized);
        Assert.True(Core.IsResourceRegistered("midatec"));
        qCleanupResources_midatec__dest_class__ resources;
        Module1.CleanupResourcesRelease(&resources);
        Assert.False(Core.IsResourceRegistered("midatec"));
    }
}
