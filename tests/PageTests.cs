/*
 * Exercises the page, wizard, editor and maths routines of Module1 through raw pointers into
 * buffers from qtNew or Helpers.With, writing fields at fixed byte offsets before each call and
 * reading them back afterwards. Child widgets are reached with Helpers.At on the pointer stored at
 * an offset, and signals with Helpers.Watch, whose Count and Arg are checked after the calls.
 */
using System;
using Xunit;
using static Module1;

public unsafe class PageTests {
    [Fact]
    public void FlagValuesCopyTheirBitsAndZeroFormsClear() {
        int a = 5, b = 0x20;
        // Constructing from another flag value copies its bits, so a becomes 0x20 and the returned
        // pointer reads that value.
        Assert.Equal(0x20, *(int*)constructor((du*)&a, (du*)&b));
        // Constructing from an enum value replaces the 5 with 4 rather than or-ing the bits into
        // it.
        Assert.Equal(4, *(int*)constructor((QFlags_AlignmentFlag*)&a, (Qt.AlignmentFlag)4));
        // A null pointer argument selects the zero form, which clears a to 0.
        Assert.Equal(0, *(int*)constructor((QFlags_AlignmentFlag*)&a, (void**)null));
        Assert.Equal(0x20, toInt((QFlags_KeyboardModifier*)&b));
        QLatin1Char c;
        // The character constructor stores 57 in its first byte and returns the same pointer.
        Assert.Equal(57, *(sbyte*)constructor(&c, 57));
        int x = 1, y = 1;
        // With equal values max returns its first argument, so a tie goes to the left pointer.
        Assert.True(max(&x, &y) == &x);
        // The placement form of new returns the address it is given, whatever size is passed.
        Assert.True(@new(4u, &x) == &x);
    }

    [Fact]
    public void ErrorMessagesAreReadFromTheException() {
        std.logic_error e;
        std.runtime_error r;
        // Each exception keeps its message string 12 bytes into the object, so the text is written
        // there before what reads it.
        stdStringAssign((std.basic_string*)((nint)(&e) + 12), "bad index");
        stdStringAssign((std.basic_string*)((nint)(&r) + 12), "overflow");
        // what returns the stored text for both exception kinds, without copying it into a new
        // message.
        Assert.Equal("bad index", new string(what(&e)));
        Assert.Equal("overflow", new string(what(&r)));
        // Each string assigned above is freed here.
        stdStringFree((std.basic_string*)((nint)(&e) + 12));
        stdStringFree((std.basic_string*)((nint)(&r) + 12));
    }

    [Fact]
    public void WheelEventsAreConsumedAndOthersPassOn() {
        // Each filter is run once with a wheel event and once with one other type.
        foreach (int type in new[] { (int)QEvent.Type.Wheel, 12 }) {
            QEvent e;
            *(int*)&e = type;
            bool wheel = type == (int)QEvent.Type.Wheel;
            // The page and watched object are null, so the result can only come from the type held
            // in the event's first int.
            Assert.Equal(wheel, eventFilter((advancedPage*)null, null, &e));
            Assert.Equal(wheel, eventFilter((combinePage*)null, null, &e));
            Assert.Equal(wheel, eventFilter((FirstPage*)null, null, &e));
            Assert.Equal(wheel, eventFilter((MCEWizard*)null, null, &e));
            Assert.Equal(wheel, eventFilter((MultiPageWidget*)null, null, &e));
            Assert.Equal(wheel, eventFilter((frontPage*)null, null, &e));
            Assert.Equal(wheel, eventFilter((scriptPage*)null, null, &e));
        }
    }

    [Fact]
    public void SavedScrollPositionsAreRestoredUnlessUnset() {
        // The numbers after the size are the offsets that Helpers.At reads as child objects later
        // on.
        advancedPage* a = Helpers.With<advancedPage>(88, 28, 32, 36);
        *(sbyte*)((nint)a + 60) = 1;
        // saveIndex stores only while the byte at offset 60 is 1; with 2 the save of 9 is ignored,
        // so 5 is still there.
        saveIndex(a, 5);
        *(sbyte*)((nint)a + 60) = 2;
        saveIndex(a, 9);
        Assert.Equal(5, *(int*)((nint)a + 64));
        saveFirstPosition(a, 10);
        // -1 marks the second position as unset, so restoring it leaves that child at 0 and the
        // result reads 10,0,30.
        saveSecondPosition(a, -1);
        saveThirdPosition(a, 30);
        saveFourthPosition(a, 40);
        restoreFirstPosition(a, 0, 0);
        restoreSecondPosition(a, 0, 0);
        restoreThirdPosition(a, 0, 0);
        restoreFourthPosition(a, 0, 0);
        Assert.Equal("10,0,30", Helpers.At(a, 28).Value + "," + Helpers.At(a, 32).Value + "," + Helpers.At(a, 36).Value);
        scriptPage* s = Helpers.With<scriptPage>(456, 20);
        *(byte*)((nint)s + 440) = 1;
        // scriptPage keeps its switch byte at 440 and the saved index at 444.
        saveIndex(s, 3);
        Assert.Equal(3, *(int*)((nint)s + 444));
        saveFirstPosition(s, 7);
        saveSecondPosition(s, 8);
        restoreFirstPosition(s, 0, 0);
        restoreSecondPosition(s, 0, 0);
        Assert.Equal(7, Helpers.At(s, 20).Value);
        // An unset first position leaves the value already in the child, here 1, untouched by the
        // restore.
        saveFirstPosition(s, -1);
        Helpers.At(s, 20).Value = 1;
        restoreFirstPosition(s, 0, 0);
        Assert.Equal(1, Helpers.At(s, 20).Value);
    }

    [Fact]
    public void ControlsFollowTheirSwitch() {
        combinePage* a = Helpers.With<combinePage>(132, 116, 124, 128);
        Helpers.Seen changed = Helpers.Watch(a, 0);
        Helpers.At(a, 116).Checked = true;
        // With the box at 116 checked, both controls at 124 and 128 are enabled; unchecking
        // disables both, and each call emits signal 0, giving a count of 2.
        updateControls(a, 0);
        Assert.True(Helpers.At(a, 124).Enabled && Helpers.At(a, 128).Enabled);
        Helpers.At(a, 116).Checked = false;
        updateControls(a, 0);
        Assert.False(Helpers.At(a, 124).Enabled || Helpers.At(a, 128).Enabled);
        Assert.Equal(2, changed.Count);
        checkAndCalc* c = Helpers.With<checkAndCalc>(52, 48);
        setButtonEnabled(c, false);
        Assert.False(Helpers.At(c, 48).Enabled);
        scriptPage* s = (scriptPage*)qtNew(456);
        // Every pointer slot from 132 to 360 in steps of 4 gets a disabled child, so
        // enableControls can be checked slot by slot.
        for (int offset = 132; offset <= 360; offset += 4) {
            *(int*)((nint)s + offset) = (int)qtNew(20);
            Helpers.At(s, offset).Enabled = false;
        }
        enableControls(s);
        Assert.True(Helpers.At(s, 132).Enabled && Helpers.At(s, 240).Enabled && Helpers.At(s, 252).Enabled && Helpers.At(s, 360).Enabled);
        // enableControls turns on the slots either side of 244 and 248 but leaves those two off.
        Assert.False(Helpers.At(s, 244).Enabled || Helpers.At(s, 248).Enabled);
    }

    [Fact]
    public void PagesAreAddedSelectedRenamedAndRemoved() {
        MultiPageWidget* a = Helpers.With<MultiPageWidget>(32, 20, 24);
        QWidget* one = (QWidget*)qtNew(20), two = (QWidget*)qtNew(20);
        qtObject(one).Title = "One";
        qtObject(two).Title = "Two";
        // addPage appends, so the second page added is widget 1, while the current index stays 0.
        addPage(a, one);
        addPage(a, two);
        Assert.Equal(2, count(a));
        Assert.True(widget(a, 1) == two);
        Assert.Equal(0, currentIndex(a));
        Helpers.Seen index = Helpers.Watch(a, 0);
        string title = null;
        // Signal 1 carries the new title as its second argument, read from argv[1].
        qConnect(a, 1, argv => title = qStringText((QString*)argv[1]));
        setCurrentIndex(a, 1);
        // Selecting the index already current emits nothing, so two calls give one emission with
        // argument 1.
        setCurrentIndex(a, 1);
        Assert.Equal(1, index.Count);
        Assert.Equal(1, index.Arg);
        Assert.Equal(1, Helpers.At(a, 24).Current);
        QString renamed;
        // setPageTitle renames the current page and its entry in the list at 24, and emits signal
        // 1 with the text.
        setPageTitle(a, qStringFromText(&renamed, "Renamed"));
        Assert.Equal("Renamed", title);
        Assert.Equal("Renamed", qtObject(two).Title);
        Assert.Equal("One,Renamed", string.Join(",", Helpers.At(a, 24).Items));
        // Removing page 0 shifts the remaining page down to index 0 and drops its list entry.
        removePage(a, 0);
        Assert.True(count(a) == 1 && widget(a, 0) == two);
        Assert.Equal("Renamed", string.Join(",", Helpers.At(a, 24).Items));
    }

    [Fact]
    public void LineNumbersAreSizedAndPaintedForTheLinesInView() {
        CodeEditor* e = Helpers.With<CodeEditor>(28, 24);
        LineNumberArea* area = (LineNumberArea*)qtNew(24);
        *(int*)((nint)e + 20) = (int)area;
        *(int*)((nint)area + 20) = (int)e;
        qtObject(e).Text = "a\nb\nc\nd\ne\nf\ng\nh\ni\nj\nk\nl";
        QSize size;
        sizeHint(area, &size);
        // Twelve lines need two digits, and the width is 3 plus 8 per digit: 3 + 8 * 2 = 19.
        Assert.Equal(3 + 8 * 2, *(int*)&size);
        updateLineNumberAreaWidth(e, 12);
        // updateLineNumberAreaWidth sets the editor's left margin to the same 19.
        Assert.Equal(19, qtObject(e).Margins[0]);
        int* paint = stackalloc int[5] { 12, 0, 20, 100, 50 };
        paintEvent(area, (QPaintEvent*)paint);
        Assert.Equal("2,3,4", string.Join(",", qtObject(area).Drawn));
        focusInEvent(e, null);
        // Focusing the editor hands it to the completer stored at offset 24, and completer returns
        // that same pointer.
        Assert.Equal((int)e, Helpers.At(e, 24).Widget);
        Assert.True(qtObject(e).Focused);
        Assert.True(completer(e) == (QCompleter*)*(int*)((nint)e + 24));
    }

    [Fact]
    public void ACalculationRunsItsStagesAndSignalsOnlyWhenAllPass() {
        calculate* a = Helpers.With<calculate>(60, 8, 20, 24, 28);
        Helpers.Seen result = Helpers.Watch(a, 0), finished = Helpers.Watch(a, 1);
        // The three runs share the first and third values and differ in the second; result and
        // finished each fire only once across them.
        foreach (double second in new[] { 2.0, 0.0, double.PositiveInfinity }) {
            *(double*)((nint)a + 32) = 1.0;
            *(double*)((nint)a + 40) = second;
            *(double*)((nint)a + 48) = 3.0;
            run(a);
        }
        // After the runs the flag byte at 56 is 1, the result argument's low byte is 1, and every
        // control is disabled.
        Assert.Equal(1, *(sbyte*)((nint)a + 56));
        Assert.Equal(1, result.Count);
        Assert.Equal(1, result.Arg & 0xff);
        Assert.Equal(1, finished.Count);
        Assert.False(Helpers.At(a, 8).Enabled || Helpers.At(a, 20).Enabled || Helpers.At(a, 24).Enabled || Helpers.At(a, 28).Enabled);
    }

    [Fact]
    public void CalculationHelpersHandleEdgeValues() {
        // Negative angles wrap up into range, -400 to 320 and -360 to 0, while 370 becomes 10 but
        // 360 stays 360.
        Assert.Equal(new uint[] { 320, 330, 0, 10, 360 }, new[] { normalizeAngle(null, -400), normalizeAngle(null, -30), normalizeAngle(null, -360), normalizeAngle(null, 370), normalizeAngle(null, 360) });
        // Halves round upwards, so -2.5 gives -2 while 2.5 gives 3.
        Assert.Equal(new[] { -3, -2, 3 }, new[] { round(null, -2.7f), round(null, -2.5f), round(null, 2.5f) });
        // Negative exponents give reciprocals: 2 to -3 is 0.125, 0 to -1 is infinity, and 2 to
        // int.MinValue underflows to 0.
        Assert.Equal(new[] { 243, 0.125, double.PositiveInfinity, 0 }, new[] { _Pow_int(3, 5), _Pow_int(2, -3), _Pow_int(0, -1), _Pow_int(2, int.MinValue) });
        Assert.Equal(1024, pow(2, 10));
        Assert.Equal(new[] { 3, double.NegativeInfinity }, new[] { log2(null, 8), log2(null, 0) });
        // A NaN first argument to min yields the other value, while a NaN second argument to max
        // is returned.
        Assert.Equal(1, min(null, double.NaN, 1));
        Assert.True(double.IsNaN(max(null, 1, double.NaN)));
        Assert.Equal(new[] { 1.0, 2.0 }, new[] { min(null, 1, 2), max(null, 1, 2) });
        Assert.Equal((float)Math.PI, acos(-1), 5);
        Assert.Equal(0, acosf(1));
    }

    [Fact]
    public void PressAndReleaseSetTheFlagAndSignal() {
        buttonPresses* a = (buttonPresses*)qtNew(24);
        Helpers.Seen pressed = Helpers.Watch(a, 0), released = Helpers.Watch(a, 1);
        // press sets the int at 20 to 1 and emits signal 0; release clears it and emits signal 1.
        press(a);
        Assert.Equal(1, *(int*)((nint)a + 20));
        Assert.Equal(1, pressed.Count);
        release(a);
        Assert.Equal(0, *(int*)((nint)a + 20));
        Assert.Equal(1, released.Count);
    }

    [Fact]
    public void MetaCallsReachTheBaseFirstThenTheirOwnSlots() {
        FirstPage* a = (FirstPage*)qtNew(24);
        *(int*)((nint)a + 20) = 7;
        // Method 3 sets the field at 20 to 1 and returns -1, and method 2 clears it.
        Assert.Equal(-1, qt_metacall(a, QMetaObject.Call.InvokeMetaMethod, 3, null));
        Assert.Equal(1, *(int*)((nint)a + 20));
        qt_metacall(a, QMetaObject.Call.InvokeMetaMethod, 2, null);
        Assert.Equal(0, *(int*)((nint)a + 20));
        bool off = false;
        void** argv = stackalloc void*[2] { null, &off };
        *(int*)((nint)a + 20) = 7;
        // Method 0 passes argv[1] to the widget's enabled state and leaves the field at 20 alone,
        // returning -2.
        Assert.Equal(-2, qt_metacall(a, QMetaObject.Call.InvokeMetaMethod, 0, argv));
        Assert.False(qtObject(a).Enabled);
        Assert.Equal(7, *(int*)((nint)a + 20));
        // A negative id is passed back as -1 without touching the object.
        Assert.Equal(-1, qt_metacall(a, QMetaObject.Call.InvokeMetaMethod, -1, null));
        Assert.Equal(new[] { 2, 2, 2 }, new[] {
            qt_metacall((aboutDialog*)a, QMetaObject.Call.InvokeMetaMethod, 4, null),
            qt_metacall((textAnswerPage*)a, QMetaObject.Call.InvokeMetaMethod, 4, null),
            qt_metacall((resultsDialog*)a, QMetaObject.Call.InvokeMetaMethod, 4, null) });
    }

    [Fact]
    public void DestructorsReleaseTheWidgetState() {
        int[] a = new int[9];
        for (int i = 0; i < a.Length; i++) {
            // Nine buffers of 88 bytes give each destructor enough room to read its fields.
            a[i] = (int)qtNew(88);
        }
        destructor((MultiPageWidget*)a[0]);
        destructor((frontPage*)a[1]);
        destructor((textAnswerPage*)a[2]);
        destructor((checkAndCalc*)a[3]);
        destructor((LineNumberArea*)a[4]);
        destructor((CodeEditor*)a[5]);
        destructor((MCEWizard*)a[6]);
        destructor((advancedPage*)a[7]);
        destructor((questionTree*)a[8]);
        // Every destroyed object is gone from qtObjects afterwards.
        Assert.All(a, o => Assert.False(qtObjects.ContainsKey(o)));
    }
}
