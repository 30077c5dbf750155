/*
 * Declares the module's native types as empty fixed-size structs. Code never names their members;
 * it reads and writes at byte offsets from a pointer, so only the size matters for allocation and
 * pointer arithmetic. The groups cover pages and widgets, plain objects, container instances with
 * their nodes and iterators, hash nodes, foreach containers, flag values and the start-up types. A
 * size smaller than the offsets used elsewhere would let a write run past the block it was given.
 */
using System.Runtime.InteropServices;

// The module's own native types. Each is a block reached through a pointer; the size is the
// smallest that holds every offset the module reads (a Qt widget base takes +0..+19, a Qt
// object base +0..+7).

// Pages and widgets.
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FirstPage { }
/// <summary>
/// Types of 20 bytes carry nothing beyond the widget base.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct frontPage { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct textAnswerPage { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct aboutDialog { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct resultsDialog { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct customLineEdit { }
[StructLayout(LayoutKind.Sequential, Size = 88)] internal struct advancedPage { }
[StructLayout(LayoutKind.Sequential, Size = 456)] internal struct scriptPage { }
/// <summary>
/// controlsChanged raises signal 0 on this page.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 132)] internal struct combinePage { }
[StructLayout(LayoutKind.Sequential, Size = 52)] internal struct checkAndCalc { }
/// <summary>
/// Holds the stack pointer at +20 and the combo box pointer at +24, both written as 4-byte ints;
/// Main allocates the full 32 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct MultiPageWidget { }
/// <summary>
/// +20 holds the line-number area that lineNumberAreaPaintEvent draws on.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct CodeEditor { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct LineNumberArea { }
/// <summary>
/// pressed and released raise signals 0 and 1 on it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct buttonPresses { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct MCEWizard { }

// Objects.
[StructLayout(LayoutKind.Sequential, Size = 60)] internal struct calculate { }
/// <summary>
/// 8 bytes is the object base alone.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct answerHandler { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct questionTree { }
/// <summary>
/// Six QStrings at +0 to +20, a QPixmap at +24 and a QString at +36 end exactly at 40, the size
/// node_copy allocates.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct questionData { }

// Container instances: a pointer to shared data, with 4-byte nodes.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QList_QString {
    /// <summary>
    /// A node is one 4-byte slot holding the QString's block pointer itself.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Node { }
    /// <summary>
    /// Main places two of these at +8 and +12 of a foreach container.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
}
/// <summary>
/// Slots hold the customLineEdit pointer directly, as item returns it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QList_customLineEditPtr {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Node { }
}
/// <summary>
/// An int fits the slot, so item hands back the node as the int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QList_int {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Node { }
}
/// <summary>
/// A slot holds a pointer to a separately allocated 40-byte questionData.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QList_questionData {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Node { }
}
/// <summary>
/// A slot holds a pointer to a 12-byte ExtraSelection block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QList_ExtraSelection {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Node { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QList_QStyleOptionQ3ListViewItem {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Node { }
}
/// <summary>
/// +0 is the pointer to the hash data block; detach_helper swaps it for a fresh copy.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QHash_QString_QString {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ok {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct om {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
}

// Hash nodes: +0 next, +4 hash, +8 key, and for QHash_QString_QString's +12 value; and their
// key-only forms.
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct QHashNode_QString_QString { }
/// <summary>
/// Key-only nodes are 12 bytes: hashCopy is called with 12 for them and with 16 for
/// QHash_QString_QString's nodes, whose value sits at +12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QHashNode_ok { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QHashNode_om { }
/// <summary>
/// Dummy nodes stop at the key, so even QHash_QString_QString's is 12 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QHashDummyNode_QString_QString { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QHashDummyNode_ok { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QHashDummyNode_om { }

// Foreach containers: +0 the container, +4 break count, +8 current, +12 end.
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct QForeachContainer_QStringList { }
/// <summary>
/// Main writes and reads +4, +8 and +12 directly; +0 is a container pointer sharing the walked
/// container's data.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct QForeachContainer_QHash_QString_QString { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct QForeachContainer_ok { }

// Flag values: a QFlags of one enum each, named after the enum where the code names it.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct du { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dr { }
/// <summary>
/// Each flag value is one 4-byte int of bits.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_AlignmentFlag { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_ImageConversionFlag { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dk { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_QMessageBox_StandardButton { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_KeyboardModifier { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dx { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dz { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ea { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_MatchFlag { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ec { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_OpenModeFlag { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fe { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ff { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_RenderHint { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ju { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jx { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jz { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ka { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kb { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ke { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ki { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kj { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct km { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kq { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ks { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ku { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lf { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lk { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ll { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFlags_QDialogButtonBox_StandardButton { }

// Module start-up.
internal static class CrtImplementationDetails {
    /// <summary>
    /// 4 bytes, the same as gcroot_String, which _Initialize casts it to, so both views start at
    /// +0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
    internal static class Progress {
        /// <summary>
        /// Its single member has value 0, which the four State fields in Startup hold until they
        /// are set.
        /// </summary>
        internal enum State { NoneRequested }
    }
}
/// <summary>
/// 4 bytes, the same size as LanguageSupport.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gcroot_String { }
/// <summary>
/// Members keep the values 0, 1 and 2, so the startup field begins as __uninitialized.
/// </summary>
internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }
/// <summary>
/// C++ gives an empty class one byte. The object has no data; its work lies in the constructor and
/// destructor that _Initialize and resourceCleanupExit call.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct qCleanupResources_mcewizard__dest_class__ { }
