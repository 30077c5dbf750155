/*
 * Tests the module's shared Qt containers: string, pointer, int, question and selection lists,
 * string hashes and key sets. Copies are made by raising a reference count, and the tests check
 * that a write or detach first gives the writer its own block and leaves the original's contents
 * alone. Tests that read liveBlocks at the start must see the same value at the end. A list or
 * hash handle is a 4-byte pointer to its data block, so the tests read and write raw offsets.
 */
using Xunit;
using static Module1;

public unsafe class ContainerTests {
    /// <summary>
    /// Makes a second handle on the same data: a new 4-byte handle gets list's block address, and
    /// qAtomicRef raises the count found refOffset bytes into that block (0 for a list block, 8 for
    /// a hash block).
    /// </summary>
    static void* Share(void* list, int refOffset) {
        int* a = (int*)@new(4);
        *a = *(int*)list;
        qAtomicRef((QBasicAtomicInt*)(*a + refOffset));
        return a;
    }

    [Fact]
    public void StringListCopiesShareUntilWrittenAndFreeOnce() {
        // Any block allocated by the test and not released makes the final comparison with this
        // baseline fail.
        int baseline = liveBlocks;
        QList_QString* a = Helpers.Strings("x", "y");
        QStringList* b = (QStringList*)@new(4);
        constructor(b, (QStringList*)a);
        Assert.Equal(*(int*)a, *(int*)b);
        QString z;
        append(b, qStringFromText(&z, "z"));
        // z is destroyed straight after the append, yet "z" is read back below, so the list holds
        // its own reference to the text.
        qStringDestroy(&z);
        Assert.NotEqual(*(int*)a, *(int*)b);
        Assert.Equal("x,y", Helpers.Texts(a));
        // Appending all of b ("x,y,z") to a ("x,y") gives the five items asserted next.
        append((QStringList*)a, b);
        Assert.Equal("x,y,x,y,z", Helpers.Texts(a));
        Assert.Equal(3, count((QList_QString*)b));
        destructor((QStringList*)a);
        destructor(b);
        delete(a);
        delete(b);
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void ForeachWalksItsOwnCopyAndStopsOnBreak() {
        QList_QString* a = Helpers.Strings("a", "b", "c");
        Assert.True(qForeachPointer((QStringList*)a) == null);
        // The 16-byte container is laid out by hand: a copy of the list at +0, a break flag at +4
        // set to 0, and the copy's begin and end iterators at +8 and +12.
        QForeachContainer_QStringList* c = qForeachContainer((QForeachContainerBase*)@new(16), qForeachPointer((QStringList*)a));
        constructor((QStringList*)c, (QStringList*)a);
        *(int*)((nint)c + 4) = 0;
        constBegin((QList_QString*)c, (QList_QString.const_iterator*)((nint)c + 8));
        constEnd((QList_QString*)c, (QList_QString.const_iterator*)((nint)c + 12));
        destructor((QStringList*)a);
        string seen = "";
        for (; condition(c); increment((QList_QString.const_iterator*)((nint)c + 8))) {
            seen += qStringText(item((QList_QString.const_iterator*)((nint)c + 8)));
            // Lowering the flag at +4 stands for the body ending normally; after "b" it is
            // skipped, as a break would be, and the expected "ab" shows the loop then stops before
            // "c".
            if (seen != "ab") {
                *(int*)((nint)c + 4) -= 1;
            }
        }
        Assert.Equal("ab", seen);
        destructor(c);
    }

    [Fact]
    public void PointerAndIntListsDetachBeforeWriteAndGuardTheirIndex() {
        int baseline = liveBlocks;
        QList_customLineEditPtr* a = (QList_customLineEditPtr*)Helpers.List(11, 22);
        QList_customLineEditPtr* b = (QList_customLineEditPtr*)Share(a, 0);
        Assert.Equal(2, size(a));
        // Indexes past either end, 2 and -1, give null rather than reading outside the two slots.
        Assert.True(value(a, 1) == (customLineEdit*)22 && value(a, 2) == null && value(a, -1) == null);
        detach(b);
        customLineEdit* e = (customLineEdit*)33;
        node_construct(b, (QList_customLineEditPtr.Node*)qListAt((QListData*)b, 0), &e);
        Assert.True(value(a, 0) == (customLineEdit*)11 && value(b, 0) == e);
        QList_int* c = (QList_int*)Helpers.List(5, 6);
        QList_int* d = (QList_int*)Share(c, 0);
        detach(d);
        int seven = 7;
        node_construct(d, (QList_int.Node*)qListAt((QListData*)d, 1), &seven);
        Assert.Equal(6, value(c, 1));
        Assert.Equal(7, value(d, 1));
        Assert.Equal(0, value(d, 2));
        destructor(a);
        destructor(b);
        destructor(c);
        destructor(d);
        foreach (void* list in new void*[] { a, b, c, d }) {
            delete(list);
        }
        Assert.Equal(baseline, liveBlocks);
    }

    static questionData* Question(string text) {
        // Builds a 40-byte questionData by hand: strings named text plus their offset at +0 to +20
        // (so "q8" at +8), 64 at +24, a shared block with no extra bytes at +32 and the plain text
        // at +36.
        questionData* a = (questionData*)@new(40);
        for (int i = 0; i <= 20; i += 4) {
            qStringFromText((QString*)((nint)a + i), text + i);
        }
        *(int*)((nint)a + 24) = 64;
        sharedNew((int*)((nint)a + 32), 0);
        qStringFromText((QString*)((nint)a + 36), text);
        return a;
    }

    [Fact]
    public void QuestionListsCopyEachItemOnDetachAndFreeEveryCopy() {
        int baseline = liveBlocks;
        QList_questionData* a = (QList_questionData*)Helpers.List((int)Question("q"));
        QList_questionData* b = (QList_questionData*)Share(a, 0);
        detach(b);
        questionData* c = *(questionData**)qListAt((QListData*)b, 0);
        Assert.True(c != *(questionData**)qListAt((QListData*)a, 0));
        Assert.Equal("q8", qStringText((QString*)((nint)c + 8)));
        Assert.Equal(64, *(int*)((nint)c + 24));
        questionData* r = Question("r");
        // r is destroyed right after assign, yet c still reads "r" at +36, so assign gave c its
        // own reference.
        assign(c, r);
        deletingDestructor(r, 1u);
        Assert.Equal("r", qStringText((QString*)((nint)c + 36)));
        Assert.Equal(1, size(b));
        foreach (QList_questionData* list in new[] { a, b }) {
            // Each list is released by hand: its data block is freed only when qAtomicDeref
            // reports the count gone to zero, and the handle is deleted in every case.
            if (!qAtomicDeref(*(QBasicAtomicInt**)list)) {
                free(list, *(QListData.Data**)list);
            }
            delete(list);
        }
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void SelectionAndStyleListsCopyOnDetachAndFreeEveryItem() {
        int baseline = liveBlocks;
        QTextEdit.ExtraSelection* s = (QTextEdit.ExtraSelection*)@new(12);
        // The selection is 12 bytes: a cursor's shared block at +0 whose second word, 7, is its
        // position, a format's shared block at +4 and the format type 3 at +8.
        sharedNew((int*)s, 4)[1] = 7;
        sharedNew((int*)((nint)s + 4), 0);
        *(int*)((nint)s + 8) = 3;
        QList_ExtraSelection* a = (QList_ExtraSelection*)Helpers.List((int)s);
        QList_ExtraSelection* b = (QList_ExtraSelection*)Share(a, 0);
        detach(b);
        QTextEdit.ExtraSelection* c = *(QTextEdit.ExtraSelection**)qListAt((QListData*)b, 0);
        // The detached copy is a new item block that points at the same cursor data; the count of
        // 2 on s's cursor block shows the copy took a reference.
        Assert.True(c != s && *(int*)c == *(int*)s);
        Assert.Equal(3, *(int*)((nint)c + 8));
        Assert.Equal(2, **(int**)s);
        assign(c, s);
        destructor(a);
        destructor(b);
        QStyleOptionQ3ListViewItem* o = (QStyleOptionQ3ListViewItem*)@new(4);
        qStringFromText((QString*)o, "row");
        QList_QStyleOptionQ3ListViewItem* d = (QList_QStyleOptionQ3ListViewItem*)Helpers.List((int)o, 0);
        destructor(d);
        foreach (void* list in new void*[] { a, b, d }) {
            delete(list);
        }
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void HashCopiesDetachBeforeWriteAndFreeOnce() {
        int baseline = liveBlocks;
        QHash_QString_QString* a = Helpers.Hash("k1", "v1", "k2", "v2");
        QHash_QString_QString* b = (QHash_QString_QString*)Share(a, 8);
        detach(b);
        Assert.NotEqual(*(int*)a, *(int*)b);
        Assert.Equal("k1=v1;k2=v2;", Helpers.HashTexts(*(int*)b));
        int d = *(int*)b;
        detach(b);
        Assert.Equal(d, *(int*)b);
        QHash_QString_QString.const_iterator i, end;
        constBegin(b, &i);
        constEnd(b, &end);
        Assert.True(notEquals(&i, &end));
        QHashNode_QString_QString* n = (QHashNode_QString_QString*)*(int*)&i;
        QString* firstKey = key(&i);
        Assert.Equal("k1=v1", qStringText(firstKey) + "=" + qStringText(value(&i)));
        // same_key matches only when hash and key text both agree: a hash off by one, or the
        // value's text with the right hash, gives false.
        Assert.True(same_key(n, qHash(firstKey), firstKey));
        Assert.False(same_key(n, qHash(firstKey) + 1, firstKey) || same_key(n, qHash(firstKey), value(&i)));
        Assert.False(notEquals(&end, &end));
        destructor(a);
        destructor(b);
        delete(a);
        delete(b);
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void HashForeachReadsKeyAndValue() {
        QHash_QString_QString* a = Helpers.Hash("k", "v");
        QForeachContainer_QHash_QString_QString* c = (QForeachContainer_QHash_QString_QString*)Share(a, 8);
        constBegin((QHash_QString_QString*)c, (QHash_QString_QString.const_iterator*)((nint)c + 8));
        Assert.Equal("k", qStringText(key(c)));
        Assert.Equal("v", qStringText(value(c)));
        destructor(c);
        destructor(a);
    }

    /// <summary>
    /// Builds a one-entry key set: a new hash block with a 12-byte node holding only the key,
    /// returned as the block's address so a local int can act as the set's handle.
    /// </summary>
    static int Set(QString* key) {
        QHashData* a = qHashCreate();
        constructor((QHashDummyNode_ok*)qHashAddNode(a, qHash(key), 12), key);
        return (int)a;
    }

    [Fact]
    public void KeySetsDetachBeforeWriteAndFreeOnce() {
        int baseline = liveBlocks;
        QString s, t;
        qStringFromText(&s, "s");
        qStringFromText(&t, "t");
        int data = Set(&s);
        QForeachContainer_ok* b = (QForeachContainer_ok*)Share(&data, 8);
        detach((ok*)b);
        Assert.NotEqual(data, *(int*)b);
        ok.const_iterator i, end;
        QHashNode_ok* n = concrete_ok((QHashData.Node*)*(int*)constBegin((ok*)b, &i));
        Assert.True(same_key(n, qHash(&s), &s) && !same_key(n, qHash(&s), &t));
        // The end iterator holds the data block's own address, since the block serves as its own
        // end node.
        Assert.True(*(int*)constEnd((ok*)b, &end) == *(int*)b);
        destructor(b);
        destructor((ok*)&data);
        int other = Set(&t);
        om* e = (om*)Share(&other, 8);
        detach(e);
        Assert.NotEqual(other, *(int*)e);
        Assert.True(same_key(concrete_om(qHashFirstNode(*(int*)e)), qHash(&t), &t));
        destructor((om*)&other);
        destructor(e);
        delete(b);
        delete(e);
        qStringDestroy(&s);
        qStringDestroy(&t);
        Assert.Equal(baseline, liveBlocks);
    }
}
