/*
 * Drives the module's startup and unload sequence through its static state: Helpers.Start runs
 * initialization, DomainUnload and _app_exit_callback run the exit lists, and the checks read the
 * counters, flags, lock and resource list left behind. Because this state is shared, several
 * checks call Helpers.Start again or set fields such as domainCount and __native_startup_state
 * back by hand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using static Module1;

public unsafe class StartupTests {
    /// <summary>
    /// ran records the order in which registered exit callbacks run, and destroyed counts facet
    /// releases.
    /// </summary>
    static readonly List<int> ran = new List<int>();
    static int destroyed;
    static void First() => ran.Add(1);
    static void Second() => ran.Add(2);
    /// <summary>
    /// Destroy is written into a facet's first slot, so each release of a facet through it is
    /// counted before the memory is freed.
    /// </summary>
    static void Destroy(std.locale.facet* a) {
        destroyed++;
        delete(a);
    }

    [Fact]
    public void StartUpRunsEveryStageAndUnloadRunsTheExitListsOnceAndReleasesWhatItTook() {
        // A full start sets each domain counter to 1, marks every stage done and registers the
        // resources once.
        CrtImplementationDetails.LanguageSupport* a = Helpers.Start();
        Assert.Equal(1, domainInitialized);
        Assert.Equal(1, domainCount);
        Assert.True(nativeInitialized && cRuntimeInitialized && appDomainInitialized);
        Assert.Equal(__enative_startup_state.__initialized, __native_startup_state);
        Assert.Equal(1, qInitResources_mcewizard__init_variable__);
        Assert.False(NeedsInitialization());
        ran.Clear();
        Assert.Equal(0, _atexit_m_appdomain(&First));
        // A second unload runs nothing more, so First appears only once in ran.
        DomainUnload(null, EventArgs.Empty);
        DomainUnload(null, EventArgs.Empty);
        Assert.Equal(new[] { 1 }, ran);
        Assert.Equal(0, domainCount);
        // Unload returns the startup state to uninitialized and releases the resources and the
        // lock it took.
        Assert.Equal(__enative_startup_state.__uninitialized, __native_startup_state);
        Assert.True(NeedsInitialization());
        Assert.Empty(qtResources);
        Assert.Equal(0, lockUseCount);
        Assert.False(isLockAllocated());
        destructor(a);
        // Starting again registers the resources once more, and a further unload releases them
        // again.
        a = Helpers.Start();
        Assert.Single(qtResources);
        DomainUnload(null, EventArgs.Empty);
        Assert.Empty(qtResources);
        Assert.Equal(0, lockUseCount);
        Assert.False(isLockAllocated());
        destructor(a);
    }

    [Fact]
    public void AFailingStageThrowsItsMessageAndTakesTheCountBack() {
        Helpers.Start();
        UninitializeDefaultDomain();
        domainCount = 0;
        // Leaving the state at __initializing makes Initialize fail with an
        // InvalidOperationException wrapped in the load message.
        __native_startup_state = __enative_startup_state.__initializing;
        CrtImplementationDetails.LanguageSupport* a = (CrtImplementationDetails.LanguageSupport*)@new(4);
        constructor(a);
        Exception e = Assert.Throws<Exception>(() => Initialize(a));
        Assert.Equal("The C++ module failed to load during native initialization.\n", e.Message);
        Assert.IsType<InvalidOperationException>(e.InnerException);
        // The failure takes the domain count back to 0 and leaves the app domain uninitialized.
        Assert.Equal(0, domainCount);
        Assert.False(appDomainInitialized);
        // The state is reset so later starts can run.
        __native_startup_state = __enative_startup_state.__uninitialized;
    }

    [Fact]
    public void EntryReasonsDecideWhatStartUpReports() {
        Assert.True(IsSafeForManagedCode());
        __native_dllmain_reason = 1;
        // Entry reason 1 counts as a process attach, during which managed code is reported unsafe;
        // reason 2 is reported safe.
        Assert.True(IsInDllMain() && IsInProcessAttach() && !IsInProcessDetach());
        Assert.False(IsSafeForManagedCode());
        __native_dllmain_reason = 2;
        Assert.True(IsSafeForManagedCode());
        __native_vcclrit_reason = 0;
        Assert.True(IsInVcclrit() && IsSafeForManagedCode());
        // Setting both reasons to uint.MaxValue clears the entry states before the domain flag and
        // olk are reset.
        __native_dllmain_reason = __native_vcclrit_reason = uint.MaxValue;
        domainInitialized = 1;
        olk = (CrtImplementationDetails.Progress.State)2;
        ResetDomainInitialized();
        pod();
        Assert.Equal(0, domainInitialized);
        Assert.Equal(CrtImplementationDetails.Progress.State.NoneRequested, olk);
    }

    [Fact]
    public void ExitListsGrowWhenFullAndRunNewestFirstOnce() {
        Helpers.Start();
        ran.Clear();
        Assert.Equal(0, _atexit_m_appdomain(&First));
        // Thirty-two more entries overflow the list, which grows to 64 slots.
        for (int i = 0; i < 32; i++) {
            _AtModuleExit_m(&Second);
        }
        Assert.Equal(64u, __exit_list_size_app_domain);
        _app_exit_callback();
        _app_exit_callback();
        // All 33 callbacks run newest first, so First comes last, and a second exit call runs none
        // again.
        Assert.Equal(33, ran.Count);
        Assert.Equal(1, ran[32]);
        // Once the exit list has run, further registrations are refused with -1.
        Assert.Equal(-1, _atexit_m_appdomain(&First));
    }

    [Fact]
    public void TheLockObjectLivesWhileItHasUsers() {
        freeLockHandle();
        lockUseCount = 0;
        Assert.Null(getLockHandle());
        Assert.False(enterLockIfAllocated());
        // Once allocated, the lock can be entered and exited, and adding and removing a user keeps
        // the same object.
        Assert.True(allocGlobalLock());
        object a = getLockObject();
        Assert.True(enterLockIfAllocated());
        Assert.True(Monitor.IsEntered(a));
        Assert.True(exitLockIfAllocated());
        addLockUser();
        Assert.Same(a, getLockObject());
        removeLockUser();
        Assert.True(isLockAllocated());
        deallocGlobalLock();
        Assert.False(isLockAllocated());
        // setLockObject stores the given object as the handle's target.
        setLockObject("kept");
        Assert.Equal("kept", ((GCHandle)getLockHandle()).Target);
        freeLockHandle();
    }

    [Fact]
    public void FacetsAreTidiedOnceAtExitAndEachReleased() {
        Helpers.Start();
        _Fac_head = null;
        void* before = __onexitend_app_domain;
        std.locale.facet* f = (std.locale.facet*)@new(8), g = (std.locale.facet*)@new(8);
        *(void**)f = *(void**)g = (delegate*<std.locale.facet*, void>)&Destroy;
        *(int*)((nint)f + 4) = 1;
        *(int*)((nint)g + 4) = 2;
        _Facet_Register_m(f);
        // Only the first facet registration adds an exit entry; the second leaves the list end
        // unchanged.
        void* registered = __onexitend_app_domain;
        _Facet_Register_m(g);
        Assert.True(before != registered && registered == __onexitend_app_domain);
        destroyed = 0;
        _app_exit_callback();
        Assert.True(_Fac_head == null);
        // At exit f, whose count is 1, is released through Destroy, while g's count of 2 only
        // drops to 1.
        Assert.Equal(1, destroyed);
        Assert.Equal(1, *(int*)((nint)g + 4));
    }

    [Fact]
    public void TheResourceTreeIsRegisteredUntilCleanUp() {
        qtResources.Clear();
        initResourcesVariable();
        Assert.Equal(1, qInitResources_mcewizard__init_variable__);
        Assert.Single(qtResources);
        qCleanupResources_mcewizard__dest_class__ a;
        destructor(constructor(&a));
        // Destroying the cleanup object unregisters the tree that initResourcesVariable added.
        Assert.Empty(qtResources);
    }
}
