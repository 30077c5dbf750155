// Stand-in for the Qt 4 and C++ library types the module names (QtCore, QtGui, the C++
// standard library). Layouts are the stand-in's own, sized for the offsets the module reads.
using System.Runtime.InteropServices;

// QtCore.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QString { }          // +0 shared text block: ref, length, UTF-16 chars
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QStringList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QBasicAtomicInt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QListData {
    // +0 reference count, +4 alloc, +8 begin, +12 end, +16 sharable, +20 the 4-byte slots.
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct Data { }
}
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct QHashData {
    // +0 null next (the block is its own end node), +4 buckets, +8 reference count, +12 size,
    // +24 bucket count.
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Node { }  // +0 next, +4 hash
}
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct QLatin1Char { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct QObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QEvent {            // +0 the type
    internal enum Type { Wheel = 31 }
}
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct QPaintEvent { }    // QEvent, then rect left, top, right, bottom
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QFocusEvent { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QForeachContainerBase { }
internal struct QMetaObject {
    internal enum Call { InvokeMetaMethod = 0 }
}
internal static class Qt {
    internal enum AlignmentFlag { }
    internal enum ImageConversionFlag { }
    internal enum KeyboardModifier { }
    internal enum MatchFlag { }
}

// QtGui.
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct QWidget { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct QAbstractScrollArea { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct QPlainTextEdit { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct QCompleter { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct QSize { }           // +0 width, +4 height
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QPixmap { }        // +0 width, +4 height, +8 shared data
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QTextCursor { }     // +0 shared data: ref, position
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct QTextCharFormat { } // +0 shared data, +4 format type
internal struct QTextEdit {
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ExtraSelection { } // cursor +0, format +4
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct QStyleOptionQ3ListViewItem { } // +0 its text
internal struct QMessageBox {
    internal enum StandardButton { }
}
internal struct QIODevice {
    internal enum OpenModeFlag { }
}
internal struct QDialogButtonBox {
    internal enum StandardButton { }
}
internal struct QPainter {
    internal enum RenderHint { }
}

// The C++ standard library.
internal static class std {
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Container_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct fg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct basic_string { }           // +0 NUL-ended characters
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct logic_error { }  // message string at +12
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct runtime_error { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Fac_node { }    // +0 next, +4 facet
    internal static class locale {
        // +0 how it destroys itself (delegate*<facet*, void>), +4 reference count.
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct facet { }
    }
}
