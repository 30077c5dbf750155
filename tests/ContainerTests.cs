using Xunit;
using static Module1;

public unsafe class ContainerTests {
    static void* Share(void* list, int refOffset) {
        int* a = (int*)@new(4);
        *a = *(int*)list;
        qAtomicRef((QBasicAtomicInt*)(*a + refOffset));
        return a;
    }

    [Fact]
    public void StringListCopiesShareUntilWrittenAndFreeOnce() {
        int baseline = liveBlocks;
        QList_QString* a = H.Strings("x", "y");
        QStringList* b = (QStringList*)@new(4);
        ono(b, (QStringList*)a);
        Assert.Equal(*(int*)a, *(int*)b);
        QString z;
        oxo(b, qStringFromText(&z, "z"));
        qStringDestroy(&z);
        Assert.NotEqual(*(int*)a, *(int*)b);
        Assert.Equal("x,y", H.Texts(a));
        ozq((QStringList*)a, b);
        Assert.Equal("x,y,x,y,z", H.Texts(a));
        Assert.Equal(3, pbb((QList_QString*)b));
        opa((QStringList*)a);
        opa(b);
        delete(a);
        delete(b);
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void ForeachWalksItsOwnCopyAndStopsOnBreak() {
        QList_QString* a = H.Strings("a", "b", "c");
        Assert.True(oyo((QStringList*)a) == null);
        QForeachContainer_QStringList* c = oyp((QForeachContainerBase*)@new(16), oyo((QStringList*)a));
        ono((QStringList*)c, (QStringList*)a);
        *(int*)((nint)c + 4) = 0;
        oyr((QList_QString*)c, (QList_QString.const_iterator*)((nint)c + 8));
        oys((QList_QString*)c, (QList_QString.const_iterator*)((nint)c + 12));
        opa((QStringList*)a);
        string seen = "";
        for (; oyi(c); oyk((QList_QString.const_iterator*)((nint)c + 8))) {
            seen += qStringText(oyj((QList_QString.const_iterator*)((nint)c + 8)));
            if (seen != "ab") {
                *(int*)((nint)c + 4) -= 1;
            }
        }
        Assert.Equal("ab", seen);
        oyb(c);
    }

    [Fact]
    public void PointerAndIntListsDetachBeforeWriteAndGuardTheirIndex() {
        int baseline = liveBlocks;
        QList_customLineEditPtr* a = (QList_customLineEditPtr*)H.List(11, 22);
        QList_customLineEditPtr* b = (QList_customLineEditPtr*)Share(a, 0);
        Assert.Equal(2, oqo(a));
        Assert.True(orm(a, 1) == (customLineEdit*)22 && orm(a, 2) == null && orm(a, -1) == null);
        orr(b);
        customLineEdit* e = (customLineEdit*)33;
        osa(b, (QList_customLineEditPtr.Node*)qListAt((QListData*)b, 0), &e);
        Assert.True(orm(a, 0) == (customLineEdit*)11 && orm(b, 0) == e);
        QList_int* c = (QList_int*)H.List(5, 6);
        QList_int* d = (QList_int*)Share(c, 0);
        owz(d);
        int seven = 7;
        oxg(d, (QList_int.Node*)qListAt((QListData*)d, 1), &seven);
        Assert.Equal(6, pbw(c, 1));
        Assert.Equal(7, pbw(d, 1));
        Assert.Equal(0, pbw(d, 2));
        orx(a);
        orx(b);
        oxd(c);
        oxd(d);
        foreach (void* list in new void*[] { a, b, c, d }) {
            delete(list);
        }
        Assert.Equal(baseline, liveBlocks);
    }

    static questionData* Question(string text) {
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
        QList_questionData* a = (QList_questionData*)H.List((int)Question("q"));
        QList_questionData* b = (QList_questionData*)Share(a, 0);
        pdt(b);
        questionData* c = *(questionData**)qListAt((QListData*)b, 0);
        Assert.True(c != *(questionData**)qListAt((QListData*)a, 0));
        Assert.Equal("q8", qStringText((QString*)((nint)c + 8)));
        Assert.Equal(64, *(int*)((nint)c + 24));
        questionData* r = Question("r");
        pdq(c, r);
        pdz(r, 1u);
        Assert.Equal("r", qStringText((QString*)((nint)c + 36)));
        Assert.Equal(1, oqp(b));
        foreach (QList_questionData* list in new[] { a, b }) {
            if (!qAtomicDeref(*(QBasicAtomicInt**)list)) {
                pdw(list, *(QListData.Data**)list);
            }
            delete(list);
        }
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void SelectionAndStyleListsCopyOnDetachAndFreeEveryItem() {
        int baseline = liveBlocks;
        QTextEdit.ExtraSelection* s = (QTextEdit.ExtraSelection*)@new(12);
        sharedNew((int*)s, 4)[1] = 7;
        sharedNew((int*)((nint)s + 4), 0);
        *(int*)((nint)s + 8) = 3;
        QList_ExtraSelection* a = (QList_ExtraSelection*)H.List((int)s);
        QList_ExtraSelection* b = (QList_ExtraSelection*)Share(a, 0);
        piu(b);
        QTextEdit.ExtraSelection* c = *(QTextEdit.ExtraSelection**)qListAt((QListData*)b, 0);
        Assert.True(c != s && *(int*)c == *(int*)s);
        Assert.Equal(3, *(int*)((nint)c + 8));
        Assert.Equal(2, **(int**)s);
        piy(c, s);
        pis(a);
        pis(b);
        QStyleOptionQ3ListViewItem* o = (QStyleOptionQ3ListViewItem*)@new(4);
        qStringFromText((QString*)o, "row");
        QList_QStyleOptionQ3ListViewItem* d = (QList_QStyleOptionQ3ListViewItem*)H.List((int)o, 0);
        orj(d);
        foreach (void* list in new void*[] { a, b, d }) {
            delete(list);
        }
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void HashCopiesDetachBeforeWriteAndFreeOnce() {
        int baseline = liveBlocks;
        QHash_QString_QString* a = H.Hash("k1", "v1", "k2", "v2");
        QHash_QString_QString* b = (QHash_QString_QString*)Share(a, 8);
        ors(b);
        Assert.NotEqual(*(int*)a, *(int*)b);
        Assert.Equal("k1=v1;k2=v2;", H.HashTexts(*(int*)b));
        int d = *(int*)b;
        ors(b);
        Assert.Equal(d, *(int*)b);
        QHash_QString_QString.const_iterator i, end;
        pbj(b, &i);
        pbk(b, &end);
        Assert.True(pbn(&i, &end));
        QHashNode_QString_QString* n = (QHashNode_QString_QString*)*(int*)&i;
        QString* key = pbl(&i);
        Assert.Equal("k1=v1", qStringText(key) + "=" + qStringText(pbm(&i)));
        Assert.True(osf(n, qHash(key), key));
        Assert.False(osf(n, qHash(key) + 1, key) || osf(n, qHash(key), pbm(&i)));
        Assert.False(pbn(&end, &end));
        otx(a);
        otx(b);
        delete(a);
        delete(b);
        Assert.Equal(baseline, liveBlocks);
    }

    [Fact]
    public void HashForeachReadsKeyAndValue() {
        QHash_QString_QString* a = H.Hash("k", "v");
        QForeachContainer_QHash_QString_QString* c = (QForeachContainer_QHash_QString_QString*)Share(a, 8);
        pbj((QHash_QString_QString*)c, (QHash_QString_QString.const_iterator*)((nint)c + 8));
        Assert.Equal("k", qStringText(pbh(c)));
        Assert.Equal("v", qStringText(pbg(c)));
        ozn(c);
        otx(a);
    }

    static int Set(QString* key) {
        QHashData* a = qHashCreate();
        ovg((QHashDummyNode_ok*)qHashAddNode(a, qHash(key), 12), key);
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
        ouq((ok*)b);
        Assert.NotEqual(data, *(int*)b);
        ok.const_iterator i, end;
        QHashNode_ok* n = ovm((QHashData.Node*)*(int*)pbp((ok*)b, &i));
        Assert.True(ovd(n, qHash(&s), &s) && !ovd(n, qHash(&s), &t));
        Assert.True(*(int*)pbq((ok*)b, &end) == *(int*)b);
        pag(b);
        oxa((ok*)&data);
        int other = Set(&t);
        om* e = (om*)Share(&other, 8);
        ous(e);
        Assert.NotEqual(other, *(int*)e);
        Assert.True(ovf(ovn(qHashFirstNode(*(int*)e)), qHash(&t), &t));
        oxb((om*)&other);
        oxb(e);
        delete(b);
        delete(e);
        qStringDestroy(&s);
        qStringDestroy(&t);
        Assert.Equal(baseline, liveBlocks);
    }
}
