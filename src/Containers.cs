/*
 * Implements the module's list and hash members on reference-counted shared blocks. A list or hash
 * is one 4-byte pointer to data that several holders may share, and a write first detaches so the
 * holder gets its own copy. Elements that fit a 4-byte slot live in it, while larger ones get a
 * heap copy per node. Destructors release fields in the reverse of their order in the node.
 */
using System;

// The module's own container code: list and hash template members the two pieces call.
internal partial class Module1 {
    internal static unsafe void constructor(QList_QString* a) {
        // An empty list shares the library's empty block.
        *(QListData.Data**)a = qListSharedNull();
        qAtomicRef(*(QBasicAtomicInt**)a);
    }
    /// <summary>
    /// Shares l's block instead of copying elements; copies are made only when a later write
    /// detaches.
    /// </summary>
    internal static unsafe void constructor(QList_QString* a, QList_QString* l) {
        *(int*)a = *(int*)l;
        qAtomicRef(*(QBasicAtomicInt**)a);
    }
    internal static unsafe void append(QList_QString* a, QString* t) {
        // The item is copied before the list grows: it may be one of the list's own.
        detach(a);
        QString b;
        // The copy takes its own reference to t's block, so b stays valid even if growing moves
        // the slots that t pointed into.
        qStringCopy(&b, t);
        *(QString*)qListGrow((QListData*)a, 1) = b;
    }
    internal static unsafe void append(QList_QString* a, QList_QString* l) {
        detach(a);
        int b = size(l);
        QList_QString.Node* c = (QList_QString.Node*)qListGrow((QListData*)a, b);
        // Copies into the new slots, from c up to the new end. With 2 items in a and 3 in l,
        // growth makes 5 slots, and slots 2 to 4 receive l's three strings.
        node_copy(a, c, (QList_QString.Node*)qListEnd((QListData*)a), (QList_QString.Node*)qListBegin((QListData*)l));
    }
    internal static unsafe void node_copy(QList_QString* a, QList_QString.Node* from, QList_QString.Node* to, QList_QString.Node* src) {
        // A QString fits a 4-byte node, so each copy shares the string's block and raises its
        // count.
        while ((nint)from != (nint)to) {
            qStringCopy((QString*)from, (QString*)src);
            from = (QList_QString.Node*)((nint)from + 4);
            src = (QList_QString.Node*)((nint)src + 4);
        }
    }
    internal static unsafe void node_copy(QList_questionData* a, QList_questionData.Node* from, QList_questionData.Node* to, QList_questionData.Node* src) {
        // Each node gets its own heap copy: six QStrings at 0 to 20, the QPixmap at 24 and the
        // QString at 36.
        while ((nint)from != (nint)to) {
            // 40 bytes is questionData's size; the node keeps only the pointer to this block.
            questionData* b = (questionData*)@new(40u);
            questionData* c = *(questionData**)src;
            for (int d = 0; d <= 20; d += 4) {
                qStringCopy((QString*)((nint)b + d), (QString*)((nint)c + d));
            }
            qPixmapCopy((QPixmap*)((nint)b + 24), (QPixmap*)((nint)c + 24));
            qStringCopy((QString*)((nint)b + 36), (QString*)((nint)c + 36));
            *(questionData**)from = b;
            from = (QList_questionData.Node*)((nint)from + 4);
            src = (QList_questionData.Node*)((nint)src + 4);
        }
    }
    internal static unsafe void node_copy(QList_ExtraSelection* a, QList_ExtraSelection.Node* from, QList_ExtraSelection.Node* to, QList_ExtraSelection.Node* src) {
        while ((nint)from != (nint)to) {
            QTextEdit.ExtraSelection* b = (QTextEdit.ExtraSelection*)@new(12u);
            QTextEdit.ExtraSelection* c = *(QTextEdit.ExtraSelection**)src;
            // The cursor sits at +0 and the format at +4 of the 12-byte block.
            qTextCursorCopy((QTextCursor*)b, (QTextCursor*)c);
            qTextCharFormatCopy((QTextCharFormat*)((nint)b + 4), (QTextCharFormat*)((nint)c + 4));
            *(QTextEdit.ExtraSelection**)from = b;
            from = (QList_ExtraSelection.Node*)((nint)from + 4);
            src = (QList_ExtraSelection.Node*)((nint)src + 4);
        }
    }
    /// <summary>
    /// These element types fit a 4-byte node, so the node is the element itself.
    /// </summary>
    internal static unsafe QString* item(QList_QString.Node* a) {
        return (QString*)a;
    }
    internal static unsafe customLineEdit** item(QList_customLineEditPtr.Node* a) {
        return (customLineEdit**)a;
    }
    internal static unsafe int* item(QList_int.Node* a) {
        return (int*)a;
    }
    /// <summary>
    /// An unshared copy of the hash data d: every node with its hash and key at +8, and for
    /// 16-byte nodes the value at +12.
    /// </summary>
    static unsafe QHashData* hashCopy(int d, int nodeSize) {
        QHashData* a = qHashCreate();
        // The walk ends when the next node is the data block d itself, which closes every chain.
        for (QHashData.Node* b = qHashFirstNode(d); (int)b != d; b = qHashNextNode(b)) {
            // Reusing the stored hash puts each node in the same bucket. qHashAddNode pushes at
            // the bucket's head, so the order within a bucket comes out reversed.
            QHashData.Node* c = qHashAddNode(a, *(uint*)((nint)b + 4), nodeSize);
            qStringCopy((QString*)((nint)c + 8), (QString*)((nint)b + 8));
            if (nodeSize == 16) {
                qStringCopy((QString*)((nint)c + 12), (QString*)((nint)b + 12));
            }
        }
        return a;
    }
    internal static unsafe void detach_helper(QHash_QString_QString* a) {
        // The copy is made before the old data is released, because the release may free the very
        // nodes being read.
        QHashData* b = hashCopy(*(int*)a, 16);
        destructor(a);
        *(QHashData**)a = b;
    }
    internal static unsafe void detach_helper(ok* a) {
        // 12-byte nodes carry no value, only the key at +8.
        QHashData* b = hashCopy(*(int*)a, 12);
        destructor(a);
        *(QHashData**)a = b;
    }
    internal static unsafe void detach_helper(om* a) {
        QHashData* b = hashCopy(*(int*)a, 12);
        destructor(a);
        *(QHashData**)a = b;
    }
    /// <summary>
    /// Releases the value before the key, the reverse of their order in the node.
    /// </summary>
    internal static unsafe void destructor(QHashNode_QString_QString* a) {
        qStringDestroy((QString*)((nint)a + 12));
        qStringDestroy((QString*)((nint)a + 8));
    }
    internal static unsafe void destructor(questionData* a) {
        qStringDestroy((QString*)((nint)a + 36));
        qPixmapDestroy((QPixmap*)((nint)a + 24));
        for (int b = 20; b >= 0; b -= 4) {
            qStringDestroy((QString*)((nint)a + b));
        }
    }
    internal static unsafe void destructor(QTextEdit.ExtraSelection* a) {
        qTextCharFormatDestroy((QTextCharFormat*)((nint)a + 4));
        qTextCursorDestroy((QTextCursor*)a);
    }
    internal static unsafe void destructor(std._Fac_node* a) {
        // The facet pointer sits at +4; facetRelease destroys the facet when its count reaches 0.
        facetRelease(*(std.locale.facet**)((nint)a + 4));
    }
}
