/*
 * Brings the module up in two phases and keeps the exit work it will need. A native phase runs
 * once and is guarded by a start-up state. A per-domain phase creates the domain's exit list and
 * puts the resource tree's clean-up on it. Exit lists are heap arrays of encoded function pointers
 * that double when full, run newest first and are emptied by each run. A GCHandle stored as an int
 * keeps the lock object reachable.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

// The module's start-up and exit state and the members its start-up and exit code call.
internal partial class Module1 {
    internal static int qInitResources_mcewizard__init_variable__;
    /// <summary>
    /// domainInitialized turns to 1 only as the last step of _Initialize, after both phases.
    /// </summary>
    internal static int domainUninitialized, domainInitialized, domainCount, lockUseCount;
    internal static bool olc, nativeInitialized, olq, appDomainInitialized, cRuntimeInitialized;
    internal static CrtImplementationDetails.Progress.State olk, olf, oln, ola;
    internal static unsafe std._Fac_node* _Fac_head;
    /// <summary>
    /// Holds the GCHandle as an int; 0 means no handle is allocated.
    /// </summary>
    internal static int lockHandle;
    /// <summary>
    /// Capacities are counted in entries, not bytes, and are compared with the entry count to
    /// decide when a list doubles.
    /// </summary>
    internal static uint __exit_list_size, __exit_list_size_app_domain;
    // The exit lists' encoded begin and end pointers (delegate*<void>* in the module): held as
    // void*, since Mono 6.8 cannot lay out a static field of that type.
    internal static unsafe void* __onexitbegin_m, __onexitend_m;
    internal static unsafe void* __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint __native_dllmain_reason = uint.MaxValue, __native_vcclrit_reason = uint.MaxValue;
    /// <summary>
    /// Moves from __uninitialized to __initializing to __initialized; a second start that finds
    /// __initializing throws.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;
    // The static object whose destructor cleans the resource tree up at exit.
    static qCleanupResources_mcewizard__dest_class__ resourceCleanup;

    internal static unsafe void _Initialize(CrtImplementationDetails.LanguageSupport* a) {
        InitializeDefaultAppDomain(a);
        if (NeedsNativeInitialization()) {
            assign((gcroot_String*)a, "The C++ module failed to load during native initialization.\n");
            // NeedsNativeInitialization is also true while the phase is still running, so re-entry
            // lands here instead of starting the phase twice.
            if (__native_startup_state == __enative_startup_state.__initializing) {
                throw new InvalidOperationException("Native initialization is already in progress.");
            }
            __native_startup_state = __enative_startup_state.__initializing;
            _initatexit_m();
            initResourcesVariable();
            nativeInitialized = true;
            cRuntimeInitialized = true;
            __native_startup_state = __enative_startup_state.__initialized;
        }
        if (NeedsAppDomainInitialization()) {
            assign((gcroot_String*)a, "The C++ module failed to load during appdomain initialization.\n");
            _initatexit_app_domain();
            // The resource tree's clean-up is exit work; the exit list it goes in exists only now.
            fixed (qCleanupResources_mcewizard__dest_class__* b = &resourceCleanup) {
                constructor(b);
            }
            // resourceCleanupExit reaches the field again under fixed when the list runs.
            _AtModuleExit_m(&resourceCleanupExit);
            appDomainInitialized = true;
        }
        InitializeUninitializer(a);
        domainInitialized = 1;
    }
    static unsafe void resourceCleanupExit() {
        // The address of a static field can be taken only under fixed.
        fixed (qCleanupResources_mcewizard__dest_class__* a = &resourceCleanup) {
            destructor(a);
        }
    }
    internal static unsafe void InitializeDefaultDomain() {
        DoNothing(null);
    }
    internal static unsafe void UninitializeDefaultDomain() {
        UninitializeDefaultDomain(null);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization() {
        // Any state short of __initialized counts as needing the phase.
        return __native_startup_state != __enative_startup_state.__initialized;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsAppDomainInitialization() {
        return !appDomainInitialized;
    }
    internal static void allocLockHandle(object value) {
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToInt32();
    }
    internal static object getLockObject() {
        // 0 gives null, so callers must allow for no lock object.
        return lockHandle == 0 ? null : GCHandle.FromIntPtr(new IntPtr(lockHandle)).Target;
    }
    internal static void freeLockHandle() {
        // A second call does nothing, since the handle is zeroed after the first Free.
        if (lockHandle != 0) {
            GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
            lockHandle = 0;
        }
    }
    internal static unsafe int _atexit_m_appdomain(delegate*<void> pf) {
        // The list holds encoded pointers and grows to twice its size when full.
        bool a = enterLockIfAllocated();
        try {
            // A null list means the domain phase has not created it yet, so registration fails
            // with -1.
            if (__onexitbegin_app_domain == null) {
                return -1;
            }
            void** b = (void**)_decode_pointer(__onexitbegin_app_domain);
            void** c = (void**)_decode_pointer(__onexitend_app_domain);
            // The distance from begin to end is the entry count; when it equals the capacity, the
            // list is full.
            uint d = (uint)(c - b);
            if (d == __exit_list_size_app_domain) {
                try {
                    // Entries are 4 bytes. A full list of 4 becomes 8 entries, 32 bytes, and the
                    // new end is b + 4.
                    b = (void**)Marshal.ReAllocHGlobal((IntPtr)b, (IntPtr)(d * 2 * 4));
                } catch (OutOfMemoryException) {
                    return -1;
                }
                c = b + d;
                __exit_list_size_app_domain = d * 2;
                __onexitbegin_app_domain = _encode_pointer(b);
            }
            *c = _encode_pointer(pf);
            // The end is stored encoded too, one past the new entry.
            __onexitend_app_domain = _encode_pointer(c + 1);
            return 0;
        } finally {
            if (a) {
                exitLockIfAllocated();
            }
        }
    }
    /// <summary>
    /// Runs an exit list newest first, each entry decoded, then frees it and gives back the lock
    /// user the list held (deallocGlobalLock). The list is taken before it runs, so it runs once.
    /// </summary>
    static unsafe void runExitList(ref void* begin, ref void* end) {
        if (begin == null) {
            return;
        }
        void** a = (void**)_decode_pointer(begin);
        void** b = (void**)_decode_pointer(end);
        begin = null;
        end = null;
        while (b != a) {
            b--;
            ((delegate*<void>)_decode_pointer(*b))();
        }
        Marshal.FreeHGlobal((IntPtr)a);
        deallocGlobalLock();
    }
    internal static unsafe void _app_exit_callback() {
        runExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
        // The capacity is zeroed along with the list, so a later list starts from nothing.
        __exit_list_size_app_domain = 0;
    }
    internal static unsafe void _exit_callback() {
        runExitList(ref __onexitbegin_m, ref __onexitend_m);
        __exit_list_size = 0;
    }
    internal static void ThrowModuleLoadException(string message, Exception innerException) {
        throw new Exception(message, innerException);
    }
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) {
        // Nulls are filtered out, so the aggregate holds only the exceptions actually given.
        throw new AggregateException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n",
            new[] { innerException, nestedException }.Where(e => e != null));
    }
    internal static void RegisterModuleUninitializer(EventHandler handler) {
        // Both events take the handler, so it runs whether the domain unloads or the process
        // exits.
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }
}
