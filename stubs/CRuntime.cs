// Stand-in for the C and C++ runtime the module was linked with: operator new and delete, the
// C runtime's exit processing, abort, pointer encoding, the C++ library's numbered locks, its
// string and its locale facet's release.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1 {
    static readonly int pointerCookie = new Random().Next(1, int.MaxValue);
    static readonly object[] runtimeLocks = { new object(), new object(), new object(), new object() };

    internal static unsafe void* @new(uint size) {
        return qMalloc(size);
    }
    internal static unsafe void delete(void* a) {
        qFree(a);
    }
    internal static void _cexit() {
        Console.Out.Flush();
        Console.Error.Flush();
    }
    internal static void abort() {
        Environment.FailFast("abort() was called");
    }
    internal static unsafe void* _encode_pointer(void* a) {
        return (void*)((int)a ^ pointerCookie);
    }
    internal static unsafe void* _decode_pointer(void* a) {
        return (void*)((int)a ^ pointerCookie);
    }
    internal static void stdLock(int a) {
        Monitor.Enter(runtimeLocks[a]);
    }
    internal static void stdUnlock(int a) {
        Monitor.Exit(runtimeLocks[a]);
    }

    // std::string: +0 its NUL-ended characters.
    internal static unsafe std.basic_string* stdStringAssign(std.basic_string* a, string text) {
        *(int*)a = (int)Marshal.StringToHGlobalAnsi(text);
        return a;
    }
    internal static unsafe void stdStringFree(std.basic_string* a) {
        Marshal.FreeHGlobal((IntPtr)(*(int*)a));
        *(int*)a = 0;
    }
    internal static unsafe sbyte* stdStringCStr(std.basic_string* a) {
        return *(sbyte**)a;
    }

    // std::locale::facet: +0 how it destroys itself, +4 reference count.
    internal static unsafe void facetRelease(std.locale.facet* a) {
        if (Interlocked.Decrement(ref *(int*)((nint)a + 4)) == 0) {
            ((delegate*<std.locale.facet*, void>)(*(void**)a))(a);
        }
    }
}
