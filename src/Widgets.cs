using System;

// Members of the program's classes that the two pieces call: the multi-page widget, signals,
// the code editor's line numbers, resources, and the bodies the pieces show only as calls.
internal partial class Module1 {
    internal static unsafe void insertPage(MultiPageWidget* a, int index, QWidget* page) {
        // The page goes into the stack at +20 and its window title into the combo box at +24, at
        // the same index.
        qStackInsert(*(int*)((nint)a + 20), index, page);
        QString b;
        qWindowTitle(page, &b);
        qComboInsert(*(int*)((nint)a + 24), index, &b);
        qStringDestroy(&b);
    }
    internal static unsafe void currentIndexChanged(MultiPageWidget* a, int index) {
        void** b = stackalloc void*[2] { null, &index };
        qActivate(a, 0, b);
    }
    internal static unsafe void pageTitleChanged(MultiPageWidget* a, QString* title) {
        void** b = stackalloc void*[2] { null, title };
        qActivate(a, 1, b);
    }
    internal static unsafe void pressed(buttonPresses* a) {
        qActivate(a, 0, null);
    }
    internal static unsafe void released(buttonPresses* a) {
        qActivate(a, 1, null);
    }
    internal static unsafe void resultReady(calculate* a, bool status) {
        void** b = stackalloc void*[2] { null, &status };
        qActivate(a, 0, b);
    }
    internal static unsafe void finished(calculate* a) {
        qActivate(a, 1, null);
    }
    internal static unsafe void controlsChanged(combinePage* a) {
        qActivate(a, 0, null);
    }
    internal static unsafe int lineNumberAreaWidth(CodeEditor* a) {
        // A 3-pixel margin plus one '9' for each digit of the highest line number.
        int b = 1;
        int c = qBlockCount((QPlainTextEdit*)a);
        int d = *max(&b, &c);
        int e = 1;
        while (d >= 10) {
            d /= 10;
            e++;
        }
        QLatin1Char f;
        return 3 + qFontWidth((QWidget*)a, constructor(&f, (sbyte)'9')) * e;
    }
    internal static unsafe void lineNumberAreaPaintEvent(CodeEditor* a, QPaintEvent* @event) {
        // Lines are one font height apart from the top; each line that reaches into the event's
        // rectangle (top at +8, bottom at +16) gets its number drawn on the area at +20.
        int b = qFontHeight((QWidget*)a);
        int c = qBlockCount((QPlainTextEdit*)a);
        for (int d = 0, top = 0; d < c && top <= *(int*)((nint)@event + 16); d++, top += b) {
            if (top + b >= *(int*)((nint)@event + 8)) {
                QString e;
                qStringFromText(&e, (d + 1).ToString());
                qDrawText(*(int*)((nint)a + 20), 0, top, &e);
                qStringDestroy(&e);
            }
        }
    }
    // The resource data is not part of these sources, so the tree registered is empty.
    internal static unsafe int qInitResources_mcewizard() {
        qRegisterResourceData(1, null, null, null);
        return 1;
    }
    internal static unsafe int qCleanupResources_mcewizard() {
        qUnregisterResourceData(1, null, null, null);
        return 1;
    }
    internal static unsafe void baseDestructor(advancedPage* a) {
        qWidgetDestroy((QWidget*)a);
    }
    internal static unsafe void chooseFirst(FirstPage* a) {
        *(int*)((nint)a + 20) = 0;
    }
    internal static unsafe void chooseSecond(FirstPage* a) {
        *(int*)((nint)a + 20) = 1;
    }
    internal static void owu(int a) {
        qSetEnabled(a, false);
    }
    internal static void owx(int a) {
        qSetEnabled(a, false);
    }
    internal static void owy(int a) {
        qSetEnabled(a, false);
    }
    // The three stages each check one input: a finite number above 0, or the error byte at +56.
    static unsafe void checkInput(calculate* a, int offset) {
        double b = *(double*)((nint)a + offset);
        if (!(b > 0.0) || double.IsInfinity(b)) {
            *(sbyte*)((nint)a + 56) = 1;
        }
    }
    internal static unsafe void checkFirstInput(calculate* a) {
        checkInput(a, 32);
    }
    internal static unsafe void checkSecondInput(calculate* a) {
        checkInput(a, 40);
    }
    internal static unsafe void checkThirdInput(calculate* a) {
        checkInput(a, 48);
    }
}
