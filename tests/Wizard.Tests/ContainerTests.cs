/*
 * Checks the wizard part's shared containers by building their raw blocks by hand: lists of ints,
 * strings, questions and objects, Qt 4 style hashes with QString keys, and flag wrappers. Each
 * test shares a block between two handles and then detaches one. It checks that copied items share
 * their strings or reference-counted parts rather than duplicating them. It also checks that
 * releasing the last handle returns the block to the allocator.
 */
using Xunit;

public unsafe class ContainerTests
{
    /// <summary>
    /// Grows the list by one slot and writes the value into it as a 32-bit word.
    /// </summary>
    static void Push(void* list, int value)
    {
        *(int*)Module1.ListGrow((QListData*)list, 1) = value;
    }

    static void PushString(StringList* list, string text)
    {
        Module1.SetString((QString*)Module1.ListGrow((QListData*)list, 1), text);
    }

    /// <summary>
    /// The slot holds the address of shared data whose first word is its reference count.
    /// </summary>
    static int Refs(void* slot)
    {
        return *(int*)*(int*)slot;
    }

    static bool HandedOutAgain(void* block)
    {
        return Module1.qMalloc(*(uint*)((byte*)block - 8)) == block;
    }

    /// <summary>
    /// The 28-byte block gets its bucket array at 4, a reference count of 1 at 8 and the bucket
    /// count at 24. Every bucket starts out pointing back at the block itself, which ends each
    /// chain as in Qt 4's QHash.
    /// </summary>
    static QHashData* NewHash(int buckets)
    {
        var data = (QHashData*)Module1.qMalloc(28);
        int* slots = (int*)Module1.qMalloc((uint)(buckets * 4));
        for (int i = 0; i < buckets; i++) {
            slots[i] = (int)data;
        }
        *(int*)((nint)data + 4) = (int)slots;
        *(int*)((nint)data + 8) = 1;
        *(int*)((nint)data + 24) = buckets;
        return data;
    }

    /// <summary>
    /// Puts the node at the head of its bucket's chain. Its next word takes the old head, which is
    /// the block itself in an empty bucket, and its key string goes at 8.
    /// </summary>
    static byte* AddNode(QHashData* data, int bucket, int size, string key)
    {
        byte* node = (byte*)Module1.qMalloc((uint)size);
        int* slot = (int*)*(int*)((nint)data + 4) + bucket;
        *(int*)node = *slot;
        *slot = (int)node;
        Module1.SetString((QString*)(node + 8), key);
        return node;
    }

    [Fact]
    public void QuestionsAreCopiedOnDetachAndEachListFreesItsOwn()
    {
        var question = (questionData*)Module1.Allocate(40);
        // The question gets strings at 0 to 20 and at 36, and at 32 a block whose first word
        // counts references.
        foreach (int offset in new[] { 0, 4, 8, 12, 16, 20, 36 }) {
            Module1.SetString((QString*)((nint)question + offset), "text" + offset);
        }
        int* pixmap = (int*)Module1.qMalloc(4);
        *pixmap = 1;
        *(int*)((nint)question + 32) = (int)pixmap;
        QuestionList first, second;
        Module1.InitList((StringList*)&first);
        Push(&first, (int)question);
        *(int*)&second = *(int*)&first;
        Module1.AtomicRef((QBasicAtomicInt*)*(int*)&first);

        // second shared first's data, so detaching copies the list and deep-copies the question.
        // The copy is a new block, but it takes another reference on the counted block, raising it
        // from 1 to 2.
        Module1.DetachList(&second);
        Assert.NotEqual(*(int*)&first, *(int*)&second);
        Assert.Equal(1, Module1.GetListCount(&second));
        var copy = (questionData*)*(int*)Module1.ListAt((QListData*)&second, 0);
        Assert.True(copy != question);
        Assert.Equal(2, *pixmap);

        var data = (QListData.Data*)*(int*)&first;
        // false means the count reached zero. FreeListData then deletes the original question,
        // which drops the counted block back to 1, while the copy's strings stay readable.
        Assert.False(Module1.DerefAtomic((QBasicAtomicInt*)data));
        Module1.FreeListData(&first, data);
        Assert.Equal("text0", Module1.StringText((QString*)copy));
        Assert.Equal("text36", Module1.StringText((QString*)((nint)copy + 36)));
        Assert.Equal(1, *pixmap);
        Assert.True(HandedOutAgain(data));
    }

    [Fact]
    public void QuestionTreeIsDeletedLater()
    {
        QWidget* tree = Module1.NewWidget(20);
        Module1.ReleaseTree((questionTree*)tree);
        // The tree is only marked for later deletion, not freed at once.
        Assert.True(Widget.Of(tree).DeleteScheduled);
    }

    [Fact]
    public void StringListsShareDetachConcatenateAndFree()
    {
        StringList list, other;
        Module1.InitStringList((QStringList*)&list);
        Assert.Equal(0, Module1.GetListSize(&list));
        PushString(&list, "a");
        PushString(&list, "b");
        Assert.Equal("b", Module1.StringText(Module1.GetStringAt(&list, 1)));
        Module1.InitStringList((QStringList*)&other);
        Module1.AssignStringList((QStringList*)&other, (QStringList*)&list);
        Assert.Equal(*(int*)&list, *(int*)&other);
        Assert.Equal(2, Refs(&list));

        Module1.DetachList(&other);
        Assert.NotEqual(*(int*)&list, *(int*)&other);
        Assert.Equal(1, Refs(&list));
        Module1.ConcatStringList((QStringList*)&other, (QStringList*)&list);
        // other held "a" and "b" after the detach, so appending list's two items gives four, with
        // "a" at index 2.
        Assert.Equal(4, Module1.GetListSize(&other));
        Assert.Equal("a", Module1.StringText(Module1.GetStringAt(&other, 2)));
        QString* a = Module1.GetStringAt(&other, 0);
        // Three uses of "a" share one string block: list's item, other's detached copy and the
        // appended one. Its count is therefore 3, and releasing list drops it to 2.
        Assert.Equal(3, Refs(a));

        var data = (void*)*(int*)&list;
        Module1.ReleaseList(&list);
        Assert.Equal(2, Refs(a));
        Assert.True(HandedOutAgain(data));
    }

    [Fact]
    public void IndexedReadsOutsideTheListGiveNothing()
    {
        IntList ints;
        LineEditList edits;
        Module1.InitList((StringList*)&ints);
        Module1.InitList((StringList*)&edits);
        Push(&ints, 5);
        Push(&edits, 0x1234);
        // Indexes past the end or below zero give 0, or null for the pointer list.
        Assert.Equal(new[] { 5, 0, 0 }, new[] { Module1.GetIntAt(&ints, 0), Module1.GetIntAt(&ints, 1), Module1.GetIntAt(&ints, -1) });
        Assert.True(Module1.GetCustomLineEditAt(&edits, 0) == (customLineEdit*)0x1234);
        Assert.True(Module1.GetCustomLineEditAt(&edits, 1) == null);
        Assert.True(Module1.GetCustomLineEditAt(&edits, -1) == null);
    }

    [Fact]
    public void StringHashIteratesDetachesAndFrees()
    {
        QHashData* data = NewHash(2);
        byte* node = AddNode(data, 1, 16, "key");
        Module1.SetString((QString*)(node + 12), "value");
        StringHash hash, other;
        *(int*)&hash = (int)data;
        *(int*)&other = (int)NewHash(1);
        StringHash.const_iterator begin, end;
        Module1.BeginStringHash(&other, &begin);
        Module1.EndStringHash(&other, &end);
        // For the empty hash, begin and end are the same, yet StringHashIteratorEquals gives false
        // there and true for the hash holding a node, so its result tells whether the two
        // iterators differ.
        Assert.False(Module1.StringHashIteratorEquals(&begin, &end));
        Module1.BeginStringHash(&hash, &begin);
        Module1.EndStringHash(&hash, &end);
        Assert.True(Module1.StringHashIteratorEquals(&begin, &end));
        Assert.Equal("key", Module1.StringText(Module1.GetStringHashKeyAt(&begin)));
        Assert.Equal("value", Module1.StringText(Module1.GetStringHashValueAt(&begin)));
        // A walker is three words: the hash data, a zero, and the current node, from which the key
        // at 8 and the value at 12 are read.
        int* walker = stackalloc int[3] { (int)data, 0, (int)node };
        Assert.Equal("value", Module1.StringText(Module1.GetStringHashValue((StringHashWalker*)walker)));
        Assert.Equal("key", Module1.StringText(Module1.GetStringHashKey((StringHashWalker*)walker)));

        // other now shares hash's data, so detaching hash copies the node, and the key string
        // gains a second reference.
        Module1.AssignCell(&other, &hash);
        Module1.DetachStringHash(&hash);
        Assert.NotEqual((int)data, *(int*)&hash);
        Module1.BeginStringHash(&hash, &begin);
        Assert.Equal("value", Module1.StringText(Module1.GetStringHashValueAt(&begin)));
        Assert.Equal(2, Refs(node + 8));
        // Releasing other drops the last reference to the old data, freeing it and its node, so
        // the copied key is back to one reference.
        Module1.ReleaseStringHashWrapper((StringHashWalker*)&other);
        Assert.Equal(1, Refs(Module1.GetStringHashKeyAt(&begin)));
        Assert.True(HandedOutAgain(data));
    }

    [Fact]
    public void DoubleHashIteratesDetachesAndFrees()
    {
        QHashData* data = NewHash(1);
        // A 24-byte node keeps its double value at 16.
        byte* node = AddNode(data, 0, 24, "pi");
        *(double*)(node + 16) = 3.25;
        DoubleHash hash, shared;
        *(int*)&hash = *(int*)&shared = (int)data;
        *(int*)((nint)data + 8) = 2;
        DoubleHash.const_iterator begin, end;
        // The count was set to 2 by hand because hash and shared hold the same data.
        Module1.BeginDoubleHash(&hash, &begin);
        Module1.EndDoubleHash(&hash, &end);
        Assert.True(Module1.DoubleHashIteratorEquals(&begin, &end));
        Assert.Equal("pi", Module1.StringText(Module1.GetDoubleHashKeyAt(&begin)));
        int* walker = stackalloc int[3] { (int)data, 0, (int)node };
        Assert.Equal(3.25, *Module1.GetDoubleHashValue((DoubleHashWalker*)walker));
        Assert.Equal("pi", Module1.StringText(Module1.GetDoubleHashKey((DoubleHashWalker*)walker)));

        Module1.DetachDoubleHash(&hash);
        Assert.NotEqual((int)data, *(int*)&hash);
        Module1.BeginDoubleHash(&hash, &begin);
        Assert.Equal(3.25, *Module1.GetDoubleHashValueAt(&begin));
        Module1.ReleaseDoubleHashWrapper((DoubleHashWalker*)&shared);
        Assert.Equal(1, Refs(Module1.GetDoubleHashKeyAt(&begin)));
        Assert.True(HandedOutAgain(data));
    }

    [Fact]
    public void ObjectListDeletesItsItemsAtTheLastReference()
    {
        ItemOptionList list;
        Module1.InitList((StringList*)&list);
        void* item = Module1.Allocate(4);
        Push(&list, (int)item);
        Push(&list, 0);
        // Releasing the last reference deletes the item block, while a zero entry also sits in the
        // list.
        Module1.ReleaseObjectList(&list);
        Assert.True(HandedOutAgain(item));
    }

    [Fact]
    public void FlagsAreCopiedSetAndCleared()
    {
        Alignment handle, copy;
        Module1.SetFromAlignment(&handle, (Qt.AlignmentFlag)0x84);
        Module1.CopyFlags(&copy, &handle);
        Assert.Equal(0x84, Module1.ReadFlags(&copy));
        // Passing null resets the flags to 0.
        Module1.SetToNull(&copy, null);
        Assert.Equal(0, Module1.ReadFlags(&copy));
    }
}
