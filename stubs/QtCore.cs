// Stand-in for Qt 4's QtCore library (QBasicAtomicInt, QListData, QHashData, QString, qMalloc
// and qFree): small working replacements on the stand-in's own native blocks.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1 {
    // Blocks handed out by qMalloc and not yet given back to qFree.
    internal static int liveBlocks;
    static unsafe int* listSharedNull;
    const int hashBuckets = 17;

    internal static unsafe void* qMalloc(uint size) {
        void* a = Marshal.AllocHGlobal((int)size).ToPointer();
        Interlocked.Increment(ref liveBlocks);
        return a;
    }
    internal static unsafe void qFree(void* a) {
        if (a != null) {
            Marshal.FreeHGlobal((IntPtr)a);
            Interlocked.Decrement(ref liveBlocks);
        }
    }
    internal static unsafe void qZero(void* a, int bytes) {
        for (int i = 0; i < bytes; i++) {
            ((byte*)a)[i] = 0;
        }
    }
    internal static unsafe void qAtomicRef(QBasicAtomicInt* a) {
        Interlocked.Increment(ref *(int*)a);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qAtomicDeref(QBasicAtomicInt* a) {
        return Interlocked.Decrement(ref *(int*)a) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qAtomicNotEquals(QBasicAtomicInt* a, int value) {
        return *(int*)a != value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qAtomicEquals(QBasicAtomicInt* a, int value) {
        return *(int*)a == value;
    }

    // List data: +0 reference count, +4 alloc, +8 begin, +12 end, +16 sharable, +20 the slots.
    internal static unsafe QListData.Data* qListSharedNull() {
        if (listSharedNull == null) {
            // Held by the library itself for the whole process, so its count never reaches 0.
            int* a = (int*)Marshal.AllocHGlobal(20);
            a[0] = 1; a[1] = 0; a[2] = 0; a[3] = 0; a[4] = 1;
            listSharedNull = a;
        }
        return (QListData.Data*)listSharedNull;
    }
    internal static unsafe void** qListBegin(QListData* a) {
        int* b = *(int**)a;
        return (void**)(b + 5 + b[2]);
    }
    internal static unsafe void** qListEnd(QListData* a) {
        int* b = *(int**)a;
        return (void**)(b + 5 + b[3]);
    }
    internal static unsafe int qListSize(QListData* a) {
        int* b = *(int**)a;
        return b[3] - b[2];
    }
    internal static unsafe void** qListAt(QListData* a, int i) {
        return qListBegin(a) + i;
    }
    // Gives the list a new unshared block holding the same slots and returns the old block,
    // whose count the caller lowers.
    internal static unsafe QListData.Data* qListDetach(QListData* a) {
        int* b = *(int**)a;
        int c = b[3] - b[2];
        int* d = (int*)qMalloc((uint)(20 + c * 4));
        d[0] = 1; d[1] = c; d[2] = 0; d[3] = c; d[4] = 1;
        Buffer.MemoryCopy(b + 5 + b[2], d + 5, c * 4, c * 4);
        *(int**)a = d;
        return (QListData.Data*)b;
    }
    // Grows an unshared list by n slots at its end and returns the first of them.
    internal static unsafe void** qListGrow(QListData* a, int n) {
        int* b = *(int**)a;
        if (b[3] + n > b[1]) {
            int c = Math.Max(b[3] + n, b[1] * 2);
            b = (int*)Marshal.ReAllocHGlobal((IntPtr)b, (IntPtr)(20 + c * 4));
            b[1] = c;
            *(int**)a = b;
        }
        void** d = (void**)(b + 5 + b[3]);
        b[3] += n;
        return d;
    }

    // Hash data: +0 null (the block is the end node of every chain), +4 buckets, +8 reference
    // count, +12 node count, +24 bucket count. A node: +0 next, +4 hash.
    internal static unsafe QHashData* qHashCreate() {
        int* a = (int*)qMalloc(28);
        int* b = (int*)qMalloc(hashBuckets * 4);
        for (int i = 0; i < hashBuckets; i++) {
            b[i] = (int)a;
        }
        a[0] = 0; a[1] = (int)b; a[2] = 1; a[3] = 0; a[4] = 0; a[5] = 0; a[6] = hashBuckets;
        return (QHashData*)a;
    }
    // Adds a zeroed node of nodeSize bytes with hash h to an unshared hash.
    internal static unsafe QHashData.Node* qHashAddNode(QHashData* a, uint h, int nodeSize) {
        int* b = (int*)a;
        int* c = (int*)qMalloc((uint)nodeSize);
        qZero(c, nodeSize);
        int* bucket = (int*)b[1] + h % (uint)b[6];
        c[0] = *bucket;
        c[1] = (int)h;
        *bucket = (int)c;
        b[3]++;
        return (QHashData.Node*)c;
    }
    static unsafe QHashData.Node* hashFirstFrom(int* d, int bucket) {
        for (; bucket < d[6]; bucket++) {
            int a = ((int*)d[1])[bucket];
            if (a != (int)d) {
                return (QHashData.Node*)a;
            }
        }
        return (QHashData.Node*)d;
    }
    internal static unsafe QHashData.Node* qHashFirstNode(int data) {
        return hashFirstFrom((int*)data, 0);
    }
    // The node after a, in bucket order; the data block itself after the last.
    internal static unsafe QHashData.Node* qHashNextNode(QHashData.Node* a) {
        int* b = *(int**)a;
        if (*b != 0) {
            return (QHashData.Node*)b;
        }
        return hashFirstFrom(b, (int)(*(uint*)((nint)a + 4) % (uint)b[6]) + 1);
    }
    internal static unsafe void qHashDestroyAndFree(QHashData* a) {
        qFree(*(void**)((nint)a + 4));
        qFree(a);
    }
    internal static unsafe void qHashFreeNode(QHashData* a, void* node) {
        qFree(node);
        *(int*)((nint)a + 12) -= 1;
    }
    internal static unsafe uint qHash(QString* a) {
        uint b = 0;
        foreach (char c in qStringText(a)) {
            b = b * 31 + c;
        }
        return b;
    }

    // Shared blocks (QString, and the cursor, format and pixmap data): +0 reference count, then
    // their contents. A slot holding 0 shares nothing.
    internal static unsafe int* sharedNew(int* slot, int bytes) {
        int* a = (int*)qMalloc((uint)(4 + bytes));
        *a = 1;
        *slot = (int)a;
        return a;
    }
    internal static unsafe void sharedCopy(int* slot, int* from) {
        *slot = *from;
        if (*slot != 0) {
            Interlocked.Increment(ref *(int*)*slot);
        }
    }
    internal static unsafe void sharedRelease(int* slot) {
        if (*slot != 0 && Interlocked.Decrement(ref *(int*)*slot) == 0) {
            qFree((void*)*slot);
        }
        *slot = 0;
    }
    internal static unsafe void sharedAssign(int* slot, int* from) {
        int a = *slot;
        sharedCopy(slot, from);
        sharedRelease(&a);
    }

    // QString: a shared block of +4 length and +8 UTF-16 characters; 0 is the empty string.
    internal static unsafe QString* qStringFromText(QString* a, string text) {
        int* b = sharedNew((int*)a, 4 + text.Length * 2);
        b[1] = text.Length;
        for (int i = 0; i < text.Length; i++) {
            ((char*)(b + 2))[i] = text[i];
        }
        return a;
    }
    internal static unsafe string qStringText(QString* a) {
        int* b = *(int**)a;
        return b == null ? "" : new string((char*)(b + 2), 0, b[1]);
    }
    internal static unsafe void qStringCopy(QString* a, QString* other) {
        sharedCopy((int*)a, (int*)other);
    }
    internal static unsafe void qStringDestroy(QString* a) {
        sharedRelease((int*)a);
    }
    internal static unsafe QString* qStringAssign(QString* a, QString* other) {
        sharedAssign((int*)a, (int*)other);
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qStringEquals(QString* a, QString* other) {
        return qStringText(a) == qStringText(other);
    }
}
