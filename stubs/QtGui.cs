// Stand-in for Qt 4's QtGui library and the signal and resource parts of QtCore: no rendering.
// A widget or object is a zeroed block of its class's size; the state Qt would keep for it is
// kept here by address, so callers can make a widget, act on it and read its state back.
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe delegate void QSlot(void** argv);

internal partial class Module1 {
    internal class QtObject {
        internal bool Enabled = true, Checked, Focused;
        internal string Title = "", Text = "";
        internal int Value, Current = -1, Widget;
        internal int[] Margins = new int[4];
        internal List<int> Pages = new List<int>();
        internal List<string> Items = new List<string>();
        internal List<string> Drawn = new List<string>();
        internal Dictionary<int, List<QSlot>> Slots = new Dictionary<int, List<QSlot>>();
    }
    internal static readonly Dictionary<int, QtObject> qtObjects = new Dictionary<int, QtObject>();
    // Resource trees registered, each as its tree, names and data addresses.
    internal static readonly List<(int, int, int)> qtResources = new List<(int, int, int)>();
    const int fontAdvance = 8, fontHeight = 16;

    internal static unsafe void* qtNew(uint size) {
        void* a = @new(size);
        qZero(a, (int)size);
        qtObjects[(int)a] = new QtObject();
        return a;
    }
    internal static unsafe QtObject qtObject(void* a) {
        if (!qtObjects.TryGetValue((int)a, out QtObject b)) {
            b = qtObjects[(int)a] = new QtObject();
        }
        return b;
    }
    static unsafe void qtDestroy(void* a) {
        qtObjects.Remove((int)a);
    }

    // Events: the type at +0; a paint event's rectangle at +4 left, +8 top, +12 right, +16 bottom.
    internal static unsafe QEvent.Type qEventType(QEvent* a) {
        return *(QEvent.Type*)a;
    }

    // QWidget, QScrollBar, QCheckBox.
    internal static unsafe void qSetEnabled(int a, [MarshalAs(UnmanagedType.U1)] bool enabled) {
        qtObject((void*)a).Enabled = enabled;
    }
    internal static unsafe void qSetValue(int a, int value) {
        qtObject((void*)a).Value = value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qIsChecked(int a) {
        return qtObject((void*)a).Checked;
    }
    internal static unsafe void qSetWindowTitle(QWidget* a, QString* title) {
        qtObject(a).Title = qStringText(title);
    }
    internal static unsafe QString* qWindowTitle(QWidget* a, QString* title) {
        return qStringFromText(title, qtObject(a).Title);
    }

    // Inserts into a list with a current index as QStackedWidget and QComboBox do: an index out
    // of range appends, the first entry becomes current, the current entry keeps its place.
    static int insertEntry<T>(QtObject a, List<T> list, int index, T entry) {
        if (index < 0 || index > list.Count) {
            index = list.Count;
        }
        list.Insert(index, entry);
        if (a.Current == -1 || index <= a.Current) {
            a.Current = a.Current == -1 ? index : a.Current + 1;
        }
        return index;
    }
    static void removeEntry<T>(QtObject a, List<T> list, int index) {
        if (index < 0 || index >= list.Count) {
            return;
        }
        list.RemoveAt(index);
        if (index < a.Current || a.Current == list.Count) {
            a.Current--;
        }
    }

    // QStackedWidget.
    internal static unsafe int qStackInsert(int a, int index, QWidget* page) {
        return insertEntry(qtObject((void*)a), qtObject((void*)a).Pages, index, (int)page);
    }
    internal static unsafe QWidget* qStackWidget(int a, int index) {
        List<int> b = qtObject((void*)a).Pages;
        return index < 0 || index >= b.Count ? null : (QWidget*)b[index];
    }
    internal static unsafe void qStackRemove(int a, QWidget* page) {
        removeEntry(qtObject((void*)a), qtObject((void*)a).Pages, qtObject((void*)a).Pages.IndexOf((int)page));
    }
    internal static unsafe int qStackCount(int a) {
        return qtObject((void*)a).Pages.Count;
    }
    internal static unsafe int qStackCurrentIndex(int a) {
        return qtObject((void*)a).Current;
    }
    internal static unsafe void qStackSetCurrentIndex(int a, int index) {
        if (index >= 0 && index < qStackCount(a)) {
            qtObject((void*)a).Current = index;
        }
    }
    internal static unsafe QWidget* qStackCurrentWidget(int a) {
        return qStackWidget(a, qStackCurrentIndex(a));
    }

    // QComboBox.
    internal static unsafe int qComboInsert(int a, int index, QString* text) {
        return insertEntry(qtObject((void*)a), qtObject((void*)a).Items, index, qStringText(text));
    }
    internal static unsafe void qComboRemove(int a, int index) {
        removeEntry(qtObject((void*)a), qtObject((void*)a).Items, index);
    }
    /// <summary>
    /// An index out of range is ignored here, whereas QComboBox::setCurrentIndex with such an
    /// index, -1 included, leaves no current item.
    /// </summary>
    internal static unsafe void qComboSetCurrentIndex(int a, int index) {
        if (index >= 0 && index < qtObject((void*)a).Items.Count) {
            qtObject((void*)a).Current = index;
        }
    }
    internal static unsafe void qComboSetItemText(int a, int index, QString* text) {
        List<string> b = qtObject((void*)a).Items;
        if (index >= 0 && index < b.Count) {
            b[index] = qStringText(text);
        }
    }

    // Destructors.
    internal static unsafe void qWidgetDestroy(QWidget* a) {
        qtDestroy(a);
    }
    internal static unsafe void qMainWindowDestroy(QWidget* a) {
        qtDestroy(a);
    }
    internal static unsafe void qObjectDestroy(QObject* a) {
        qtDestroy(a);
    }
    internal static unsafe void qPlainTextEditDestroy(QPlainTextEdit* a) {
        qtDestroy(a);
    }
    internal static unsafe void qStyleOptionQ3ListViewItemDestroy(QStyleOptionQ3ListViewItem* a) {
        qStringDestroy((QString*)a);
    }

    // QMetaObject: the stand-in QWidget's own methods are 0 setEnabled(bool) and
    // 1 setWindowTitle(QString); a call returns the id less their number.
    internal static unsafe int qWidgetMetacall(QWidget* a, QMetaObject.Call b, int c, void** d) {
        if (c < 0) {
            return c;
        }
        if (b == QMetaObject.Call.InvokeMetaMethod) {
            if (c == 0) {
                qSetEnabled((int)a, *(bool*)d[1]);
            } else if (c == 1) {
                qSetWindowTitle(a, (QString*)d[1]);
            }
            c -= 2;
        }
        return c;
    }
    internal static unsafe void qConnect(void* sender, int signal, QSlot slot) {
        Dictionary<int, List<QSlot>> a = qtObject(sender).Slots;
        if (!a.ContainsKey(signal)) {
            a[signal] = new List<QSlot>();
        }
        a[signal].Add(slot);
    }
    internal static unsafe void qActivate(void* sender, int signal, void** argv) {
        if (qtObjects.TryGetValue((int)sender, out QtObject a) && a.Slots.TryGetValue(signal, out List<QSlot> b)) {
            foreach (QSlot c in b.ToArray()) {
                c(argv);
            }
        }
    }

    // Resources.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qRegisterResourceData(int version, byte* tree, byte* names, byte* data) {
        // The version argument is ignored and the call always returns true, whereas Qt returns
        // false for a resource format version it does not support.
        if (!qtResources.Contains(((int)tree, (int)names, (int)data))) {
            qtResources.Add(((int)tree, (int)names, (int)data));
        }
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qUnregisterResourceData(int version, byte* tree, byte* names, byte* data) {
        return qtResources.Remove(((int)tree, (int)names, (int)data));
    }

    // QPlainTextEdit, QCompleter, QAbstractScrollArea, font metrics and painting.
    internal static unsafe int qBlockCount(QPlainTextEdit* a) {
        return qtObject(a).Text.Split('\n').Length;
    }
    internal static unsafe void qCompleterSetWidget(int a, QWidget* widget) {
        qtObject((void*)a).Widget = (int)widget;
    }
    internal static unsafe void qPlainTextEditFocusIn(QPlainTextEdit* a, QFocusEvent* e) {
        qtObject(a).Focused = true;
    }
    internal static unsafe void qSetViewportMargins(QAbstractScrollArea* a, int left, int top, int right, int bottom) {
        qtObject(a).Margins = new[] { left, top, right, bottom };
    }
    /// <summary>
    /// Every character gets a fixed advance of 8 whatever the font, where Qt's font metrics give a
    /// width that depends on the font and the character.
    /// </summary>
    internal static unsafe int qFontWidth(QWidget* a, QLatin1Char* c) {
        return fontAdvance;
    }
    /// <summary>
    /// Fixed at 16 here, where Qt takes the height from the widget's font.
    /// </summary>
    internal static unsafe int qFontHeight(QWidget* a) {
        return fontHeight;
    }
    /// <summary>
    /// Nothing is painted and x and y are ignored: the text is only appended to the Drawn list kept
    /// for a, so a test can read back what a paint would have drawn.
    /// </summary>
    internal static unsafe void qDrawText(int a, int x, int y, QString* text) {
        qtObject((void*)a).Drawn.Add(qStringText(text));
    }
    internal static unsafe QSize* qSizeConstruct(QSize* a, int w, int h) {
        *(int*)a = w;
        *(int*)((nint)a + 4) = h;
        return a;
    }

    // QTextCursor (+0 shared: position), QTextCharFormat (+0 shared, +4 type), QPixmap (+0 width,
    // +4 height, +8 shared).
    internal static unsafe void qTextCursorCopy(QTextCursor* a, QTextCursor* other) {
        sharedCopy((int*)a, (int*)other);
    }
    internal static unsafe void qTextCursorDestroy(QTextCursor* a) {
        sharedRelease((int*)a);
    }
    internal static unsafe QTextCursor* qTextCursorAssign(QTextCursor* a, QTextCursor* other) {
        sharedAssign((int*)a, (int*)other);
        return a;
    }
    internal static unsafe void qTextCharFormatCopy(QTextCharFormat* a, QTextCharFormat* other) {
        sharedCopy((int*)a, (int*)other);
        *(int*)((nint)a + 4) = *(int*)((nint)other + 4);
    }
    internal static unsafe void qTextCharFormatDestroy(QTextCharFormat* a) {
        sharedRelease((int*)a);
    }
    internal static unsafe QTextCharFormat* qTextCharFormatAssign(QTextCharFormat* a, QTextCharFormat* other) {
        sharedAssign((int*)a, (int*)other);
        *(int*)((nint)a + 4) = *(int*)((nint)other + 4);
        return a;
    }
    internal static unsafe void qPixmapCopy(QPixmap* a, QPixmap* other) {
        *(long*)a = *(long*)other;
        sharedCopy((int*)((nint)a + 8), (int*)((nint)other + 8));
    }
    internal static unsafe void qPixmapDestroy(QPixmap* a) {
        sharedRelease((int*)((nint)a + 8));
    }
    internal static unsafe QPixmap* qPixmapAssign(QPixmap* a, QPixmap* other) {
        *(long*)a = *(long*)other;
        sharedAssign((int*)((nint)a + 8), (int*)((nint)other + 8));
        return a;
    }
}
