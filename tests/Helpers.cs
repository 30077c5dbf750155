using Xunit;
using static Module1;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static unsafe class Helpers {
    // A list block whose items are the given 4-byte slots.
    internal static void* List(params int[] slots) {
        QList_QString* a = (QList_QString*)@new(4);
        constructor(a);
        detach(a);
        // The new slots get the raw values themselves, so no item constructor runs and each slot
        // is whatever 4-byte value the caller gave.
        void** b = qListGrow((QListData*)a, slots.Length);
        for (int i = 0; i < slots.Length; i++) {
            b[i] = (void*)slots[i];
        }
        return a;
    }
    internal static QList_QString* Strings(params string[] items) {
        QList_QString* a = (QList_QString*)@new(4);
        constructor(a);
        foreach (string item in items) {
            QString b;
            append((QStringList*)a, qStringFromText(&b, item));
            // Each temporary string is destroyed after the append, which relies on the list
            // holding its own reference.
            qStringDestroy(&b);
        }
        return a;
    }
    internal static string Texts(QList_QString* a) {
        string b = "";
        for (int i = 0; i < size(a); i++) {
            b += (i > 0 ? "," : "") + qStringText(at(a, i));
        }
        return b;
    }
    // A QHash_QString_QString holding key=value pairs.
    internal static QHash_QString_QString* Hash(params string[] pairs) {
        QHash_QString_QString* a = (QHash_QString_QString*)@new(4);
        *(QHashData**)a = qHashCreate();
        for (int i = 0; i < pairs.Length; i += 2) {
            QString key;
            qStringFromText(&key, pairs[i]);
            // Nodes are 16 bytes: next at +0, hash at +4, key at +8 set by the dummy-node
            // constructor, and the value string written at +12.
            QHashData.Node* b = qHashAddNode(*(QHashData**)a, qHash(&key), 16);
            constructor((QHashDummyNode_QString_QString*)b, &key);
            qStringFromText((QString*)((nint)b + 12), pairs[i + 1]);
            qStringDestroy(&key);
        }
        return a;
    }
    internal static string HashTexts(int data) {
        string a = "";
        // The walk ends when a node's address equals the data block, which is its own end node; a
        // zero word at +12 means a key-only set entry, printed without "=value", e.g.
        // "k1=v1;k2=v2;" for a string hash.
        for (QHashData.Node* b = qHashFirstNode(data); (int)b != data; b = qHashNextNode(b)) {
            a += qStringText((QString*)((nint)b + 8)) + (*(int*)((nint)b + 12) != 0 ? "=" + qStringText((QString*)((nint)b + 12)) : "") + ";";
        }
        return a;
    }
    // A widget or object block with fresh widgets at the given offsets.
    internal static T* With<T>(int size, params int[] offsets) where T : unmanaged {
        // Children are 20-byte blocks, each with its own record, and their addresses are stored at
        // the given offsets so At can find them later.
        byte* a = (byte*)qtNew((uint)size);
        foreach (int offset in offsets) {
            *(int*)(a + offset) = (int)qtNew(20);
        }
        return (T*)a;
    }
    internal static QtObject At(void* a, int offset) {
        return qtObject((void*)*(int*)((nint)a + offset));
    }
    internal sealed class Seen {
        internal int Count, Arg;
    }
    // Counts the signal's emissions and keeps the first 4 bytes of its last argument.
    internal static Seen Watch(void* sender, int signal) {
        Seen a = new Seen();
        qConnect(sender, signal, argv => {
            a.Count++;
            // A null argv records 0.
            a.Arg = argv == null ? 0 : *(int*)argv[1];
        });
        return a;
    }
    // Starts the module afresh, as its load does.
    internal static CrtImplementationDetails.LanguageSupport* Start() {
        _app_exit_callback();
        UninitializeDefaultDomain();
        ResetDomainInitialized();
        ResetDomainUninitialized();
        domainCount = 0;
        CrtImplementationDetails.LanguageSupport* a = (CrtImplementationDetails.LanguageSupport*)@new(4);
        constructor(a);
        Initialize(a);
        return a;
    }
}
