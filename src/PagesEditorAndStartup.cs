/*
 * Provides low-level helpers for a Qt wizard application, plus the C++ runtime's start-up and
 * shutdown support for a module that runs managed code. Several page classes filter out
 * mouse-wheel events. A multi-page widget keeps a stacked widget at +20 and a combo box at +24 in
 * step by index. QHash and QList helpers walk raw node pointers and copy or free list data by
 * reference count, and a code editor works with a line-number area that asks it for its width and
 * painting. Initialize raises domainCount, and Cleanup or DomainUnload lower it, calling
 * UninitializeDefaultDomain once it reaches zero. A shared lock counted by lockUseCount and
 * 32-entry exit lists back the at-exit registrations.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1 {
    /// <summary>
    /// A Qt event filter that returns true consumes the event. Wheel events stop here and never
    /// reach the watched object, so scrolling cannot change its controls, while every other event
    /// type returns false and is handled normally.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eventFilter(FirstPage* a, QObject* @object, QEvent* @event) {
        bool b;
        if (qEventType(@event) == QEvent.Type.Wheel) {
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    /// <summary>
    /// The container is destroyed by treating it as the hash it holds, so the copied hash must sit
    /// at offset 0 of the container.
    /// </summary>
    internal static unsafe void destructor(QForeachContainer_QHash_QString_QString* a) {
        destructor((QHash_QString_QString*)a);
    }
    /// <summary>
    /// The elements of b are appended to a through the QList_QString overload, and a is returned so
    /// calls can be chained.
    /// </summary>
    internal static unsafe QStringList* append(QStringList* a, QStringList* b) {
        append((QList_QString*)a, (QList_QString*)b);
        return a;
    }
    /// <summary>
    /// This follows the same rule as the hash container above: the held value sits at offset 0 and
    /// is destroyed in place.
    /// </summary>
    internal static unsafe void destructor(QForeachContainer_ok* a) {
        destructor((ok*)a);
    }
    /// <summary>
    /// The wizard is torn down through the main-window destroy routine rather than the plain widget
    /// one used by the pages.
    /// </summary>
    internal static unsafe void destructor(MCEWizard* a) {
        qMainWindowDestroy((QWidget*)a);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eventFilter(MCEWizard* a, QObject* @object, QEvent* @event) {
        bool b;
        if (qEventType(@event) == QEvent.Type.Wheel) {
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    /// <summary>
    /// size and count give the same answer. Both read the element count from the list data.
    /// </summary>
    internal static unsafe int size(QList_QString* a) {
        return qListSize((QListData*)a);
    }
    internal static unsafe int count(QList_QString* a) {
        return qListSize((QListData*)a);
    }
    /// <summary>
    /// A flag set is just its int value in the first four bytes, so a single button value is stored
    /// unchanged and can later be combined with others.
    /// </summary>
    internal static unsafe QFlags_QDialogButtonBox_StandardButton* constructor(QFlags_QDialogButtonBox_StandardButton* a, QDialogButtonBox.StandardButton f) {
        *(int*)a = (int)f;
        return a;
    }
    /// <summary>
    /// The container keeps its hash copy at offset 0 and its current const_iterator at offset 8.
    /// value and key both read through that iterator. qt_noop does nothing.
    /// </summary>
    internal static unsafe QString* value(QForeachContainer_QHash_QString_QString* a) {
        qt_noop();
        return value((QHash_QString_QString.const_iterator*)((nint)a + 8));
    }
    internal static unsafe QString* key(QForeachContainer_QHash_QString_QString* a) {
        qt_noop();
        return key((QHash_QString_QString.const_iterator*)((nint)a + 8));
    }
    /// <summary>
    /// This overload builds an empty flag set with value 0. The b argument is not read.
    /// </summary>
    internal static unsafe QFlags_QDialogButtonBox_StandardButton* constructor(QFlags_QDialogButtonBox_StandardButton* a, void** b) {
        *(int*)a = 0;
        return a;
    }
    internal static unsafe QHash_QString_QString.const_iterator* constBegin(QHash_QString_QString* a, QHash_QString_QString.const_iterator* b) {
        // The data pointer is turned into its first node by qHashFirstNode and used as the iterator
        // position.
        constructor(b, qHashFirstNode(*(int*)a));
        return b;
    }
    /// <summary>
    /// The end iterator is the hash's data pointer itself. A loop from constBegin runs until
    /// notEquals finds the node equal to that pointer.
    /// </summary>
    internal static unsafe QHash_QString_QString.const_iterator* constEnd(QHash_QString_QString* a, QHash_QString_QString.const_iterator* b) {
        constructor(b, *(void**)a);
        return b;
    }
    internal static unsafe QString* key(QHash_QString_QString.const_iterator* a) {
        // The node's key QString is read at offset 8, and value reads the value at offset 12.
        return (QString*)((nint)concrete_QString_QString((QHashData.Node*)(*(int*)a)) + 8);
    }
    internal static unsafe QString* value(QHash_QString_QString.const_iterator* a) {
        return (QString*)((nint)concrete_QString_QString((QHashData.Node*)(*(int*)a)) + 12);
    }
    /// <summary>
    /// Only the node pointers in the first four bytes are compared, so two iterators on the same
    /// node count as equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool notEquals(QHash_QString_QString.const_iterator* a, QHash_QString_QString.const_iterator* o) {
        int c;
        if (*(int*)a != *(int*)o) {
            c = 1;
        } else {
            c = 0;
        }
        return c != 0;
    }
    /// <summary>
    /// This uses the same begin rule as the QString hash: the first node from qHashFirstNode
    /// becomes the iterator position.
    /// </summary>
    internal static unsafe ok.const_iterator* constBegin(ok* a, ok.const_iterator* b) {
        constructor(b, qHashFirstNode(*(int*)a));
        return b;
    }
    internal static unsafe ok.const_iterator* constEnd(ok* a, ok.const_iterator* b) {
        constructor(b, *(void**)a);
        return b;
    }
    /// <summary>
    /// An iterator here is only a node pointer. Constructing one stores node and nothing else.
    /// </summary>
    internal static unsafe QHash_QString_QString.const_iterator* constructor(QHash_QString_QString.const_iterator* a, void* node) {
        *(void**)a = node;
        return a;
    }
    internal static unsafe ok.const_iterator* constructor(ok.const_iterator* a, void* node) {
        *(void**)a = node;
        return a;
    }
    /// <summary>
    /// i must lie from 0 to size minus 1, because nothing here checks it before qListAt is called.
    /// </summary>
    internal static unsafe QString* at(QList_QString* a, int i) {
        qt_noop();
        return item((QList_QString.Node*)qListAt((QListData*)a, i));
    }
    /// <summary>
    /// Out-of-range indices give 0 instead of reading memory. With three elements, i = -1 or i = 3
    /// both return 0, while i = 2 returns the third element.
    /// </summary>
    internal static unsafe int value(QList_int* a, int i) {
        int b;
        if (i < 0 || i >= qListSize((QListData*)a)) {
            b = 0;
        } else {
            b = *item((QList_int.Node*)qListAt((QListData*)a, i));
        }
        return b;
    }
    internal static unsafe void destructor(MultiPageWidget* a) {
        qWidgetDestroy((QWidget*)a);
    }
    /// <summary>
    /// The page is inserted at the current count, which is the end of the list. With three pages,
    /// the new one goes to index 3.
    /// </summary>
    internal static unsafe void addPage(MultiPageWidget* a, QWidget* page) {
        insertPage(a, count(a), page);
    }
    /// <summary>
    /// The page widget is looked up before it is removed from the stack. The combo entry at the
    /// same index is removed as well, so stack and combo indices keep matching.
    /// </summary>
    internal static unsafe void removePage(MultiPageWidget* a, int index) {
        QWidget* b = qStackWidget(*(int*)((nint)a + 20), index);
        qStackRemove(*(int*)((nint)a + 20), b);
        qComboRemove(*(int*)((nint)a + 24), index);
    }
    /// <summary>
    /// The page count is taken from the stacked widget at +20, not from the combo box.
    /// </summary>
    internal static unsafe int count(MultiPageWidget* a) {
        return qStackCount(*(int*)((nint)a + 20));
    }
    internal static unsafe int currentIndex(MultiPageWidget* a) {
        return qStackCurrentIndex(*(int*)((nint)a + 20));
    }
    internal static unsafe void setCurrentIndex(MultiPageWidget* a, int index) {
        // Selecting the current index again does nothing, so currentIndexChanged is not raised for
        // a repeated selection.
        if (index != currentIndex(a)) {
            // The stack and the combo are moved to the same index before currentIndexChanged
            // fires, so listeners see both already showing the new page.
            qStackSetCurrentIndex(*(int*)((nint)a + 20), index);
            qComboSetCurrentIndex(*(int*)((nint)a + 24), index);
            currentIndexChanged(a, index);
        }
    }
    internal static unsafe QWidget* widget(MultiPageWidget* a, int index) {
        return qStackWidget(*(int*)((nint)a + 20), index);
    }
    internal static unsafe void setPageTitle(MultiPageWidget* a, QString* newTitle) {
        // The title is changed in three places for the current page: the list entry, the current
        // widget, and then pageTitleChanged.
        qComboSetItemText(*(int*)((nint)a + 24), currentIndex(a), newTitle);
        qSetWindowTitle(qStackCurrentWidget(*(int*)((nint)a + 20)), newTitle);
        pageTitleChanged(a, newTitle);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eventFilter(MultiPageWidget* a, QObject* @object, QEvent* @event) {
        bool b;
        if (qEventType(@event) == QEvent.Type.Wheel) {
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    internal static unsafe void destructor(frontPage* a) {
        qWidgetDestroy((QWidget*)a);
    }
    internal static unsafe void destructor(textAnswerPage* a) {
        qWidgetDestroy((QWidget*)a);
    }
    internal static unsafe void destructor(checkAndCalc* a) {
        qWidgetDestroy((QWidget*)a);
    }
    /// <summary>
    /// The widget pointer read here sits at offset 48 (20 + 28), and status is passed straight to
    /// qSetEnabled.
    /// </summary>
    internal static unsafe void setButtonEnabled(checkAndCalc* a, [MarshalAs(UnmanagedType.U1)] bool status) {
        qSetEnabled(*(int*)((nint)a + 20 + 28), status);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eventFilter(frontPage* a, QObject* @object, QEvent* @event) {
        bool b;
        if (qEventType(@event) == QEvent.Type.Wheel) {
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    /// <summary>
    /// This follows the same flag rule as the button flags: the hint's int value is stored as is,
    /// and the void** overload gives 0.
    /// </summary>
    internal static unsafe QFlags_RenderHint* constructor(QFlags_RenderHint* a, QPainter.RenderHint f) {
        *(int*)a = (int)f;
        return a;
    }
    internal static unsafe QFlags_RenderHint* constructor(QFlags_RenderHint* a, void** b) {
        *(int*)a = 0;
        return a;
    }
    internal static unsafe void destructor(questionTree* a) {
        qObjectDestroy((QObject*)a);
    }
    /// <summary>
    /// Members are copied one by one: six QStrings at offsets 0 to 20, a QPixmap at 24, and one
    /// more QString at 36, so the pixmap takes 12 bytes. a is returned for chaining.
    /// </summary>
    internal static unsafe questionData* assign(questionData* a, questionData* b) {
        qStringAssign((QString*)a, (QString*)b);
        qStringAssign((QString*)((nint)a + 4), (QString*)((nint)b + 4));
        qStringAssign((QString*)((nint)a + 8), (QString*)((nint)b + 8));
        qStringAssign((QString*)((nint)a + 12), (QString*)((nint)b + 12));
        qStringAssign((QString*)((nint)a + 16), (QString*)((nint)b + 16));
        qStringAssign((QString*)((nint)a + 20), (QString*)((nint)b + 20));
        qPixmapAssign((QPixmap*)((nint)a + 24), (QPixmap*)((nint)b + 24));
        qStringAssign((QString*)((nint)a + 36), (QString*)((nint)b + 36));
        return a;
    }
    internal static unsafe void detach(QList_questionData* a) {
        // Detaching runs only when qAtomicNotEquals on the data with 1 returns true. Otherwise the
        // list is left as it is.
        if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a), 1)) {
            detach_helper(a);
        }
    }
    internal static unsafe void detach_helper(QList_questionData* a) {
        QListData.Data* b;
        // c holds the old node start, taken before qListDetach swaps in new data, so node_copy
        // copies from the old nodes into the new ones.
        QList_questionData.Node* c = (QList_questionData.Node*)qListBegin((QListData*)a);
        // qListDetach installs fresh data in a and hands back the old block in b, which still owns
        // the original nodes until it is released below.
        b = qListDetach((QListData*)a);
        node_copy(a, (QList_questionData.Node*)qListBegin((QListData*)a), (QList_questionData.Node*)qListEnd((QListData*)a), c);
        // The old block is released only when qAtomicDeref on its count returns false.
        if (!qAtomicDeref((QBasicAtomicInt*)b)) {
            free(a, b);
        }
    }
    /// <summary>
    /// Node slots are four bytes each and start at d+20, with the begin index at d+8 and the end
    /// index at d+12. With begin 2 and end 5, node_destruct gets d+28 and d+40 and destroys slots
    /// d+36, d+32 and d+28 in that order.
    /// </summary>
    internal static unsafe void free(QList_questionData* a, QListData.Data* d) {
        node_destruct(a, (QList_questionData.Node*)((nint)d + 20 + *(int*)((nint)d + 8) * 4), (QList_questionData.Node*)((nint)d + 20 + *(int*)((nint)d + 12) * 4));
        // The block itself is freed only when qAtomicEquals on its count with 0 returns true.
        if (qAtomicEquals((QBasicAtomicInt*)d, 0)) {
            qFree(d);
        }
    }
    /// <summary>
    /// The walk moves to back toward from, deleting the element each slot points to and skipping
    /// null slots. When from equals to, nothing is destroyed.
    /// </summary>
    internal static unsafe void node_destruct(QList_questionData* a, QList_questionData.Node* from, QList_questionData.Node* to) {
        while (from != to) {
            to = (QList_questionData.Node*)((nint)to - 4);
            questionData* b = *(questionData**)to;
            if (b != null) {
                deletingDestructor(b, 1u);
            }
        }
    }
    /// <summary>
    /// Bit 0 of b asks for the memory to be freed after destruction. Without it, only the
    /// destructor runs and the pointer is returned.
    /// </summary>
    internal static unsafe void* deletingDestructor(questionData* a, uint b) {
        destructor(a);
        if ((b & 1u) != 0u) {
            delete(a);
        }
        return a;
    }
    internal static unsafe QSize* sizeHint(LineNumberArea* a, QSize* b) {
        // The width comes from lineNumberAreaWidth on the editor at +20. The height is 0.
        qSizeConstruct(b, lineNumberAreaWidth((CodeEditor*)(*(int*)((nint)a + 20))), 0);
        return b;
    }
    /// <summary>
    /// Painting is handed to the editor whose pointer is stored at +20, so the editor draws the
    /// numbers into this area.
    /// </summary>
    internal static unsafe void paintEvent(LineNumberArea* a, QPaintEvent* @event) {
        lineNumberAreaPaintEvent((CodeEditor*)(*(int*)((nint)a + 20)), @event);
    }
    internal static unsafe void destructor(LineNumberArea* a) {
        qWidgetDestroy((QWidget*)a);
    }
    /// <summary>
    /// The index is stored at +444 only while the byte at +440 equals 1. At any other value, the
    /// call is ignored.
    /// </summary>
    internal static unsafe void saveIndex(scriptPage* a, int index) {
        if (*(byte*)((nint)a + 440) == 1) {
            *(int*)((nint)a + 444) = index;
        }
    }
    /// <summary>
    /// The two saved positions live at +448 and +452, and restoreFirstPosition and
    /// restoreSecondPosition read them back.
    /// </summary>
    internal static unsafe void saveFirstPosition(scriptPage* a, int pos) {
        *(int*)((nint)a + 448) = pos;
    }
    internal static unsafe void saveSecondPosition(scriptPage* a, int pos) {
        *(int*)((nint)a + 452) = pos;
    }
    /// <summary>
    /// The value is restored only when the widget at +20 exists and the saved position is not -1,
    /// which is treated as nothing saved.
    /// </summary>
    internal static unsafe void restoreFirstPosition(scriptPage* a, int min, int max) {
        if (*(int*)((nint)a + 20) != 0 && *(int*)((nint)a + 448) != -1) {
            qSetValue(*(int*)((nint)a + 20), *(int*)((nint)a + 448));
        }
    }
    /// <summary>
    /// This follows the same rule for the second position: the widget at +24 and the saved value at
    /// +452.
    /// </summary>
    internal static unsafe void restoreSecondPosition(scriptPage* a, int min, int max) {
        if (*(int*)((nint)a + 24) != 0 && *(int*)((nint)a + 452) != -1) {
            qSetValue(*(int*)((nint)a + 24), *(int*)((nint)a + 452));
        }
    }
    internal static unsafe void enableControls(scriptPage* a) {
        // Each field from +132 to +240 and from +252 to +360 gets qSetEnabled with true. Fields
        // +244 and +248 are not included.
        qSetEnabled(*(int*)((nint)a + 132), true);
        qSetEnabled(*(int*)((nint)a + 136), true);
        qSetEnabled(*(int*)((nint)a + 140), true);
        qSetEnabled(*(int*)((nint)a + 144), true);
        qSetEnabled(*(int*)((nint)a + 148), true);
        qSetEnabled(*(int*)((nint)a + 152), true);
        qSetEnabled(*(int*)((nint)a + 156), true);
        qSetEnabled(*(int*)((nint)a + 160), true);
        qSetEnabled(*(int*)((nint)a + 164), true);
        qSetEnabled(*(int*)((nint)a + 168), true);
        qSetEnabled(*(int*)((nint)a + 172), true);
        qSetEnabled(*(int*)((nint)a + 176), true);
        qSetEnabled(*(int*)((nint)a + 180), true);
        qSetEnabled(*(int*)((nint)a + 184), true);
        qSetEnabled(*(int*)((nint)a + 188), true);
        qSetEnabled(*(int*)((nint)a + 192), true);
        qSetEnabled(*(int*)((nint)a + 196), true);
        qSetEnabled(*(int*)((nint)a + 200), true);
        qSetEnabled(*(int*)((nint)a + 204), true);
        qSetEnabled(*(int*)((nint)a + 208), true);
        qSetEnabled(*(int*)((nint)a + 212), true);
        qSetEnabled(*(int*)((nint)a + 216), true);
        qSetEnabled(*(int*)((nint)a + 220), true);
        qSetEnabled(*(int*)((nint)a + 224), true);
        qSetEnabled(*(int*)((nint)a + 228), true);
        qSetEnabled(*(int*)((nint)a + 232), true);
        qSetEnabled(*(int*)((nint)a + 236), true);
        qSetEnabled(*(int*)((nint)a + 240), true);
        qSetEnabled(*(int*)((nint)a + 252), true);
        qSetEnabled(*(int*)((nint)a + 256), true);
        qSetEnabled(*(int*)((nint)a + 260), true);
        qSetEnabled(*(int*)((nint)a + 264), true);
        qSetEnabled(*(int*)((nint)a + 268), true);
        qSetEnabled(*(int*)((nint)a + 272), true);
        qSetEnabled(*(int*)((nint)a + 276), true);
        qSetEnabled(*(int*)((nint)a + 280), true);
        qSetEnabled(*(int*)((nint)a + 284), true);
        qSetEnabled(*(int*)((nint)a + 288), true);
        qSetEnabled(*(int*)((nint)a + 292), true);
        qSetEnabled(*(int*)((nint)a + 296), true);
        qSetEnabled(*(int*)((nint)a + 300), true);
        qSetEnabled(*(int*)((nint)a + 304), true);
        qSetEnabled(*(int*)((nint)a + 308), true);
        qSetEnabled(*(int*)((nint)a + 312), true);
        qSetEnabled(*(int*)((nint)a + 316), true);
        qSetEnabled(*(int*)((nint)a + 320), true);
        qSetEnabled(*(int*)((nint)a + 324), true);
        qSetEnabled(*(int*)((nint)a + 328), true);
        qSetEnabled(*(int*)((nint)a + 332), true);
        qSetEnabled(*(int*)((nint)a + 336), true);
        qSetEnabled(*(int*)((nint)a + 340), true);
        qSetEnabled(*(int*)((nint)a + 344), true);
        qSetEnabled(*(int*)((nint)a + 348), true);
        qSetEnabled(*(int*)((nint)a + 352), true);
        qSetEnabled(*(int*)((nint)a + 356), true);
        qSetEnabled(*(int*)((nint)a + 360), true);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eventFilter(scriptPage* a, QObject* @object, QEvent* @event) {
        bool b;
        if (qEventType(@event) == QEvent.Type.Wheel) {
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    internal static unsafe void destructor(CodeEditor* a) {
        qPlainTextEditDestroy((QPlainTextEdit*)a);
    }
    internal static unsafe void updateLineNumberAreaWidth(CodeEditor* a, int newBlockCount) {
        // The left viewport margin follows lineNumberAreaWidth. newBlockCount is not read, and the
        // width is recomputed on each change.
        qSetViewportMargins((QAbstractScrollArea*)a, lineNumberAreaWidth(a), 0, 0, 0);
    }
    /// <summary>
    /// The completer pointer at +24 is returned as is and may be null. focusInEvent checks it the
    /// same way.
    /// </summary>
    internal static unsafe QCompleter* completer(CodeEditor* a) {
        return *(QCompleter**)((nint)a + 24);
    }
    /// <summary>
    /// When a completer is set, it is attached to this editor each time the editor gains focus.
    /// Base focus handling runs afterwards in both cases.
    /// </summary>
    internal static unsafe void focusInEvent(CodeEditor* a, QFocusEvent* e) {
        if (*(int*)((nint)a + 24) != 0) {
            qCompleterSetWidget(*(int*)((nint)a + 24), (QWidget*)a);
        }
        qPlainTextEditFocusIn((QPlainTextEdit*)a, e);
    }
    internal static unsafe QFlags_KeyboardModifier* constructor(QFlags_KeyboardModifier* a, Qt.KeyboardModifier f) {
        *(int*)a = (int)f;
        return a;
    }
    /// <summary>
    /// The raw int value of the modifier flags is returned, so they can be tested with bitwise
    /// operations.
    /// </summary>
    internal static unsafe int toInt(QFlags_KeyboardModifier* a) {
        return *(int*)a;
    }
    internal static unsafe QFlags_KeyboardModifier* constructor(QFlags_KeyboardModifier* a, void** b) {
        *(int*)a = 0;
        return a;
    }
    /// <summary>
    /// A pointer to the larger value is returned. On a tie, a is returned. For example, *a = 3 and
    /// *b = 3 gives a.
    /// </summary>
    internal static unsafe int* max(int* a, int* b) {
        int* c;
        if (*a < *b) {
            c = b;
        } else {
            c = a;
        }
        return c;
    }
    /// <summary>
    /// The shared data is released only when the list has a data pointer and qAtomicDeref on its
    /// count returns false. free then destroys the nodes.
    /// </summary>
    internal static unsafe void destructor(QList_ExtraSelection* a) {
        if (*(int*)a != 0 && !qAtomicDeref(*(QBasicAtomicInt**)a)) {
            free(a, *(QListData.Data**)a);
        }
    }
    /// <summary>
    /// This follows the same copy-on-write rule as the questionData list: detach_helper runs only
    /// when qAtomicNotEquals with 1 reports true.
    /// </summary>
    internal static unsafe void detach(QList_ExtraSelection* a) {
        if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a), 1)) {
            detach_helper(a);
        }
    }
    internal static unsafe void detach_helper(QList_ExtraSelection* a) {
        QListData.Data* b;
        QList_ExtraSelection.Node* c = (QList_ExtraSelection.Node*)qListBegin((QListData*)a);
        b = qListDetach((QListData*)a);
        node_copy(a, (QList_ExtraSelection.Node*)qListBegin((QListData*)a), (QList_ExtraSelection.Node*)qListEnd((QListData*)a), c);
        if (!qAtomicDeref((QBasicAtomicInt*)b)) {
            free(a, b);
        }
    }
    internal static unsafe void free(QList_ExtraSelection* a, QListData.Data* d) {
        // This uses the same layout as the questionData list's free: slots from d+20, with begin
        // and end indices at d+8 and d+12, each ExtraSelection destroyed from the end back.
        node_destruct(a, (QList_ExtraSelection.Node*)((nint)d + 20 + *(int*)((nint)d + 8) * 4), (QList_ExtraSelection.Node*)((nint)d + 20 + *(int*)((nint)d + 12) * 4));
        if (qAtomicEquals((QBasicAtomicInt*)d, 0)) {
            qFree(d);
        }
    }
    /// <summary>
    /// An ExtraSelection is copied as two parts: the QTextCursor at offset 0 and the
    /// QTextCharFormat at +4.
    /// </summary>
    internal static unsafe QTextEdit.ExtraSelection* assign(QTextEdit.ExtraSelection* a, QTextEdit.ExtraSelection* b) {
        qTextCursorAssign((QTextCursor*)a, (QTextCursor*)b);
        qTextCharFormatAssign((QTextCharFormat*)((nint)a + 4), (QTextCharFormat*)((nint)b + 4));
        return a;
    }
    /// <summary>
    /// As with questionData, the slots are walked from the end back toward from, and each non-null
    /// selection is deleted through deletingDestructor with flag 1.
    /// </summary>
    internal static unsafe void node_destruct(QList_ExtraSelection* a, QList_ExtraSelection.Node* from, QList_ExtraSelection.Node* to) {
        while (from != to) {
            to = (QList_ExtraSelection.Node*)((nint)to - 4);
            QTextEdit.ExtraSelection* b = *(QTextEdit.ExtraSelection**)to;
            if (b != null) {
                deletingDestructor(b, 1u);
            }
        }
    }
    /// <summary>
    /// Same flag rule: bit 0 deletes the selection after its destructor runs.
    /// </summary>
    internal static unsafe void* deletingDestructor(QTextEdit.ExtraSelection* a, uint b) {
        destructor(a);
        if ((b & 1u) != 0u) {
            delete(a);
        }
        return a;
    }
    /// <summary>
    /// The base widget handles its own meta-method ids and returns what is left. This class adds
    /// none of its own, so the result passes through unchanged.
    /// </summary>
    internal static unsafe int qt_metacall(aboutDialog* a, QMetaObject.Call b, int c, void** d) {
        c = qWidgetMetacall((QWidget*)a, b, c, d);
        int e;
        if (c < 0) {
            e = c;
        } else {
            e = c;
        }
        return e;
    }
    /// <summary>
    /// After the base call, a non-negative c is an id local to this class. For a method call, 0
    /// runs chooseFirst and 1 runs chooseSecond, and 2 is subtracted so ids past this class start
    /// at 0. For example, c = 1 runs chooseSecond and returns -1. Other call kinds are passed on
    /// unchanged.
    /// </summary>
    internal static unsafe int qt_metacall(FirstPage* a, QMetaObject.Call b, int c, void** d) {
        c = qWidgetMetacall((QWidget*)a, b, c, d);
        int e, f;
        if (c < 0) {
            f = c;
        } else {
            if (b == QMetaObject.Call.InvokeMetaMethod) {
                e = c;
                switch (e) {
                case 0:
                    chooseFirst(a);
                    break;
                case 1:
                    chooseSecond(a);
                    break;
                }
                c = c - 2;
            }
            f = c;
        }
        return f;
    }
    /// <summary>
    /// Like aboutDialog, this class adds no meta-methods, so the base widget's result is returned
    /// as it is.
    /// </summary>
    internal static unsafe int qt_metacall(textAnswerPage* a, QMetaObject.Call b, int c, void** d) {
        c = qWidgetMetacall((QWidget*)a, b, c, d);
        int e;
        if (c < 0) {
            e = c;
        } else {
            e = c;
        }
        return e;
    }
    internal static unsafe int qt_metacall(resultsDialog* a, QMetaObject.Call b, int c, void** d) {
        c = qWidgetMetacall((QWidget*)a, b, c, d);
        int e;
        if (c < 0) {
            e = c;
        } else {
            e = c;
        }
        return e;
    }
    /// <summary>
    /// The return value of qInitResources_mcewizard is kept in a static variable, so the resource
    /// registration runs when this initializer runs.
    /// </summary>
    internal static void initResourcesVariable() {
        qInitResources_mcewizard__init_variable__ = qInitResources_mcewizard();
    }
    internal static unsafe qCleanupResources_mcewizard__dest_class__* constructor(qCleanupResources_mcewizard__dest_class__* a) {
        return a;
    }
    /// <summary>
    /// Destroying this helper object calls qCleanupResources_mcewizard, which undoes the
    /// registration made by initResourcesVariable.
    /// </summary>
    internal static unsafe void destructor(qCleanupResources_mcewizard__dest_class__* a) {
        qCleanupResources_mcewizard();
    }
    /// <summary>
    /// uint.MaxValue in __native_dllmain_reason means no entry-point reason is recorded. Any other
    /// value counts as being inside DllMain.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain() {
        int a;
        if (__native_dllmain_reason == uint.MaxValue) {
            a = 0;
        } else {
            a = 1;
        }
        return a != 0;
    }
    /// <summary>
    /// These are the standard DLL reasons: 1 is process attach and 0 is process detach.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessAttach() {
        return __native_dllmain_reason == 1u;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInProcessDetach() {
        return __native_dllmain_reason == 0u;
    }
    /// <summary>
    /// This uses the same sentinel as IsInDllMain, applied to __native_vcclrit_reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInVcclrit() {
        int a;
        if (__native_vcclrit_reason == uint.MaxValue) {
            a = 0;
        } else {
            a = 1;
        }
        return a != 0;
    }
    /// <summary>
    /// For example, reason uint.MaxValue gives true. Reason 1 or 0 with no vcclrit reason gives
    /// false. Reason 2 with no vcclrit reason gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode() {
        int b;
        if (__native_dllmain_reason == uint.MaxValue) {
            b = 0;
        } else {
            b = 1;
        }
        if (b == 0) {
            return true;
        }
        int c;
        if (__native_vcclrit_reason == uint.MaxValue) {
            c = 0;
        } else {
            c = 1;
        }
        if (c != 0) {
            return true;
        }
        int a;
        // This is true only when the DLL entry reason is known and is neither 1 nor 0. An unknown
        // reason, or a known vcclrit reason, returns true earlier.
        if (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u) {
            a = 1;
        } else {
            a = 0;
        }
        return a != 0;
    }
    /// <summary>
    /// The cookie is not read, and the result is 0.
    /// </summary>
    internal static unsafe int DoNothing(void* cookie) {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
    /// <summary>
    /// The result is true when native initialization is needed but not done, or when app-domain
    /// initialization is needed, not done, and native start-up is still uninitialized.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization() {
        int a;
        // && binds tighter than ||. The state check applies only to the
        // NeedsAppDomainInitialization branch, not to the NeedsNativeInitialization branch.
        if (NeedsNativeInitialization() && !nativeInitialized || NeedsAppDomainInitialization() && !appDomainInitialized && __native_startup_state == __enative_startup_state.__uninitialized) {
            a = 1;
        } else {
            a = 0;
        }
        return a != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool pny() {
        return olq;
    }
    internal static void ResetDomainInitialized() {
        domainInitialized = 0;
    }
    /// <summary>
    /// Putting domainUninitialized back to 0 lets DomainUnload's exchange succeed again, so its
    /// body can run once more.
    /// </summary>
    internal static void ResetDomainUninitialized() {
        domainUninitialized = 0;
    }
    internal static void poc() {
        olc = false;
    }
    /// <summary>
    /// pod, poe, pof and pog each set one progress state field back to NoneRequested.
    /// </summary>
    internal static void pod() {
        olk = CrtImplementationDetails.Progress.State.NoneRequested;
    }
    internal static void poe() {
        olf = CrtImplementationDetails.Progress.State.NoneRequested;
    }
    internal static void pof() {
        oln = CrtImplementationDetails.Progress.State.NoneRequested;
    }
    internal static void pog() {
        ola = CrtImplementationDetails.Progress.State.NoneRequested;
    }
    /// <summary>
    /// The failure text is stored on the handle before InitializeDefaultDomain runs. If that call
    /// throws, Initialize's handler reads this text back through target.
    /// </summary>
    internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* a) {
        assign((gcroot_String*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }
    /// <summary>
    /// DomainUnload is registered as the handler that runs when the module is unloaded, after the
    /// failure text is stored for this step.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* a) {
        assign((gcroot_String*)a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }
    /// <summary>
    /// Only the app-level exit callback runs for the current domain. The process-wide teardown is
    /// left to UninitializeDefaultDomain.
    /// </summary>
    internal static void UninitializeCurrentDomain() {
        _app_exit_callback();
    }
    /// <summary>
    /// The order is: run the exit callback, clear nativeInitialized, run the guarded C runtime
    /// exit, and finally clear appDomainInitialized. The cookie is not read, and the result is 0.
    /// </summary>
    internal static unsafe int UninitializeDefaultDomain(void* cookie) {
        _exit_callback();
        nativeInitialized = false;
        // The C runtime exit runs only when cRuntimeInitialized is set, and cRuntimeInitialized is
        // cleared after that, so a second call skips it.
        if (cRuntimeInitialized) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            cRuntimeInitialized = false;
        }
        appDomainInitialized = false;
        return 0;
    }
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments) {
        // domainUninitialized is exchanged to 1, so this body runs at most once even if several
        // unload events arrive. It runs only when domainInitialized is nonzero. The exit callback
        // always runs here, but UninitializeDefaultDomain runs only for the caller whose decrement
        // brings domainCount to zero.
        if (domainInitialized != 0 && Interlocked.Exchange(ref domainUninitialized, 1) == 0) {
            bool a = Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if (a) {
                UninitializeDefaultDomain();
            }
        }
    }
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* a, Exception innerException) {
        try {
            // The decrement happens before the exit callback. Whether domainCount reached zero is
            // taken at that point, and UninitializeDefaultDomain runs only in that case.
            bool c = Interlocked.Decrement(ref domainCount) == 0;
            UninitializeCurrentDomain();
            if (c) {
                UninitializeDefaultDomain();
            }
        } catch (Exception b) {
            // A failure during cleanup is raised together with the original load exception, so
            // both causes are kept. A non-Exception throw passes null as the second one.
            ThrowNestedModuleLoadException(innerException, b);
        } catch {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* a) {
        bool b = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        // The increment sits in the finally of an empty try, so an asynchronous abort cannot land
        // between the increment of domainCount and setting b. Then b tells the handlers whether
        // domainCount must be taken back down.
        try {
            // The handle's text is set before each risky step. When a step throws,
            // target() reads back the message for the step that failed.
            assign((gcroot_String*)a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                Interlocked.Increment(ref domainCount);
                b = true;
            }
            // _Initialize runs only after domainCount has been raised and b set, so a failure
            // inside it always reaches Cleanup.
            _Initialize(a);
        } catch (Exception c) {
            // Cleanup is called only when domainCount was incremented, so a failure before the
            // increment never decrements domainCount.
            if (b) {
                Cleanup(a, c);
            }
            ThrowModuleLoadException(target((gcroot_String*)a), c);
        } catch {
            if (b) {
                Cleanup(a, null);
            }
            ThrowModuleLoadException(target((gcroot_String*)a), (Exception)null);
        }
    }
    /// <summary>
    /// The language-support object begins with its gcroot handle, so constructing it means
    /// constructing that handle in place.
    /// </summary>
    internal static unsafe CrtImplementationDetails.LanguageSupport* constructor(CrtImplementationDetails.LanguageSupport* a) {
        constructor((gcroot_String*)a);
        return a;
    }
    internal static unsafe void destructor(CrtImplementationDetails.LanguageSupport* a) {
        destructor((gcroot_String*)a);
    }
    [DebuggerStepThrough]
    internal static unsafe gcroot_String* constructor(gcroot_String* a) {
        // The handle starts with a null target. Later, assign sets a message string on it, and its
        // destructor must free it exactly once.
        nint b = (nint)GCHandle.Alloc(null);
        *(void**)a = ((IntPtr)b).ToPointer();
        return a;
    }
    /// <summary>
    /// The handle is freed, and the slot is set to 0 so it no longer refers to the freed handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void destructor(gcroot_String* a) {
        nint b = new IntPtr(*(int*)a);
        GCHandle c = (GCHandle)b;
        c.Free();
        *(int*)a = 0;
    }
    /// <summary>
    /// Only the handle's target changes. The handle value in the slot stays the same, so anything
    /// reading it later sees the new string.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe gcroot_String* assign(gcroot_String* a, string t) {
        nint b = new IntPtr(*(int*)a);
        GCHandle c = (GCHandle)b;
        c.Target = t;
        return a;
    }
    /// <summary>
    /// The target is cast back to string. It is null while assign has not yet stored a message.
    /// </summary>
    internal static unsafe string target(gcroot_String* a) {
        nint b = new IntPtr(*(int*)a);
        GCHandle c = (GCHandle)b;
        return (string)c.Target;
    }
    /// <summary>
    /// A nonzero result from _atexit_m_appdomain counts as failure to register pf, and the process
    /// is aborted instead of continuing without the exit call.
    /// </summary>
    internal static unsafe void _AtModuleExit_m(delegate*<void> pf) {
        if (_atexit_m_appdomain(pf) != 0) {
            abort();
        }
    }
    internal static unsafe std._Fac_node* constructor(std._Fac_node* a, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg) {
        *(std._Fac_node**)a = _Nextarg;
        *(std.locale.facet**)((nint)a + 4) = _Facptrarg;
        return a;
    }
    /// <summary>
    /// Every node of the facet list is deleted while stdLock with id 0 is held. The lock is taken
    /// inside the finally of an empty try, and c records that, so it is released only if it was
    /// acquired.
    /// </summary>
    internal static unsafe void _Fac_tidy_m() {
        std._Fac_node* a;
        int b;
        bool c = false;
        b = 0;
        RuntimeHelpers.PrepareConstrainedRegions();
        try {
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                stdLock(b);
                c = true;
            }
            // The head is advanced before the old node is destroyed, so _Fac_head never points at
            // freed memory while the loop runs.
            while (_Fac_head != null) {
                a = _Fac_head;
                _Fac_head = *(std._Fac_node**)_Fac_head;
                deletingDestructor(a, 1u);
            }
        } finally {
            if (c) {
                stdUnlock(b);
            }
        }
    }
    /// <summary>
    /// Same flag rule as questionData's deletingDestructor: bit 0 frees the node after its
    /// destructor runs.
    /// </summary>
    internal static unsafe void* deletingDestructor(std._Fac_node* a, uint b) {
        destructor(a);
        if ((b & 1u) != 0u) {
            delete(a);
        }
        return a;
    }
    /// <summary>
    /// Registering into an empty list schedules _Fac_tidy_m at module exit. The new node is then
    /// pushed at the front, holding the previous head as its next.
    /// </summary>
    internal static unsafe void _Facet_Register_m(std.locale.facet* a) {
        if (_Fac_head == null) {
            _AtModuleExit_m((delegate*<void>)(&_Fac_tidy_m));
        }
        std._Fac_node* b = (std._Fac_node*)@new(8u);
        bool d = false;
        std._Fac_node* c;
        try {
            if (b != null) {
                *(std._Fac_node**)b = _Fac_head;
                *(std.locale.facet**)((nint)b + 4) = a;
                c = b;
            } else {
                c = null;
            }
            // d is set only after the node is filled, so the finally deletes b only when a throw
            // happened before that point.
            d = true;
        } finally {
            if (!d) {
                delete(b);
            }
        }
        _Fac_head = c;
    }
    /// <summary>
    /// a is returned unchanged, and nothing is copied from b.
    /// </summary>
    [SpecialName]
    internal static unsafe std.fg* assign(std.fg* a, std.fg* b) {
        return a;
    }
    [DebuggerStepThrough]
    internal static unsafe ValueType getLockHandle() {
        if (lockHandle != 0) {
            nint a = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(a);
        }
        return null;
    }
    [DebuggerStepThrough]
    internal static unsafe void setLockObject(object value) {
        // lockHandle is cleared before allocLockHandle stores the new value.
        lockHandle = 0;
        allocLockHandle(value);
    }
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isLockAllocated() {
        int a;
        if (getLockObject() == null) {
            a = 0;
        } else {
            a = 1;
        }
        return a != 0;
    }
    [DebuggerStepThrough]
    internal static unsafe void addLockUser() {
        // The lock object is created only when none exists. The use count lockUseCount restarts at
        // 0 before the increment below, so the first user leaves it at 1.
        if (!isLockAllocated()) {
            object a = new object();
            lockHandle = 0;
            allocLockHandle(a);
            lockUseCount = 0;
        }
        lockUseCount = lockUseCount + 1;
    }
    [DebuggerStepThrough]
    internal static void removeLockUser() {
        // When the last user releases, freeLockHandle runs. Calls must pair with addLockUser, or
        // lockUseCount goes negative and freeLockHandle never runs.
        lockUseCount = lockUseCount - 1;
        if (lockUseCount == 0) {
            freeLockHandle();
        }
    }
    /// <summary>
    /// A lock object must exist, normally created by addLockUser, because this does not check first
    /// the way enterLockIfAllocated does.
    /// </summary>
    [DebuggerStepThrough]
    internal static void enterLock() {
        Monitor.Enter(getLockObject());
    }
    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException when the calling thread does not hold the
    /// lock, so this must pair with an earlier enterLock on the same thread.
    /// </summary>
    [DebuggerStepThrough]
    internal static void exitLock() {
        Monitor.Exit(getLockObject());
    }
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool enterLockIfAllocated() {
        bool a = false;
        // Enter and exit happen only while a lock object exists. The result tells the caller
        // whether the lock was actually taken, so it can pair with exitLockIfAllocated.
        if (isLockAllocated()) {
            Monitor.Enter(getLockObject());
            a = true;
        }
        return a;
    }
    /// <summary>
    /// This only checks that a lock object exists, not that this thread holds it. Call it only when
    /// enterLockIfAllocated returned true.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool exitLockIfAllocated() {
        bool a = false;
        if (isLockAllocated()) {
            Monitor.Exit(getLockObject());
            a = true;
        }
        return a;
    }
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool allocGlobalLock() {
        addLockUser();
        return isLockAllocated();
    }
    [DebuggerStepThrough]
    internal static void deallocGlobalLock() {
        lockUseCount = lockUseCount - 1;
        if (lockUseCount == 0) {
            freeLockHandle();
        }
    }
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        bool c = true;
        // The result is 1 only when allocGlobalLock succeeded. The app-domain variant below returns
        // 1 whatever allocGlobalLock gives.
        int b = 0;
        if (allocGlobalLock() == c) {
            // 128 bytes hold 32 four-byte function pointers, which matches __exit_list_size = 32.
            // The begin pointer is stored encoded.
            IntPtr a = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(a.ToPointer());
            // Begin and end start at the same encoded pointer, which is an empty exit list.
            // Entries are added between them, up to __exit_list_size.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            b = 1;
        }
        return b;
    }
    /// <summary>
    /// This app-domain list uses the same layout as _initatexit_m: 128 bytes for 32 entries, with
    /// begin and end equal at first so the list starts empty.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        bool b = true;
        if (allocGlobalLock() == b) {
            IntPtr a = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(a.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
}
