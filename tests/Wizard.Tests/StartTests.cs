/*
 * Runs the wizard part's native start-up, domain unload and "mcewizard" resource registration
 * against module-wide state, so the tests run one at a time.
 */
using CrtImplementationDetails;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartTests
{
    [Fact]
    public void StartUpRunsTheUnloadWorkOnceAndTidiesTheFacets()
    {
        LanguageSupport support;
        Module1.InitNativeHandle(&support);
        Module1.InitializeNative(&support);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
        Assert.Equal(1, Module1.DomainCount);
        Assert.True(Module1.TryEnterLock());
        Assert.True(Module1.TryExitLock());
        var facet = (std.locale.facet*)Module1.Allocate(8);
        *(int*)((nint)facet + 4) = 1;
        Module1.AddFacet(facet);
        Assert.True(Module1.FacetHead != null);

        // Unloading releases the facets it holds and resets the native start-up state.
        Module1.OnDomainUnload(null, null);
        Assert.True(Module1.FacetHead == null);
        Assert.False(Module1.NativeInitialized);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
        Module1.NativeInitialized = true;
        // A second unload leaves the reset flag set, so the unload work runs only once.
        Module1.OnDomainUnload(null, null);
        Assert.True(Module1.NativeInitialized);

        int depth = Module1.InitDepth;
        // Leaving the lock scope takes the init depth down by exactly one.
        Module1.ExitLockScope();
        Assert.Equal(depth - 1, Module1.InitDepth);
        Module1.FreeNativeHandle(&support);
    }

    [Fact]
    public void ResourcesAreRegisteredUntilCleanedUp()
    {
        Module1.InitResources();
        Assert.Equal(1, Module1.ResourceInitResult);
        Assert.True(Module1.IsResourceRegistered("mcewizard"));
        qCleanupResources_mcewizard__dest_class__ resources;
        Module1.CleanupResources(&resources);
        Assert.False(Module1.IsResourceRegistered("mcewizard"));
    }

}
