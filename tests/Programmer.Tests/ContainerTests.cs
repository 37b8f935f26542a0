/*
 * Checks the programming tool's implicitly shared containers and flag wrappers. String lists and
 * byte buffers share their data on copy, take a private copy on the first write, and hand the
 * block back to the allocator when the last reference goes. A block counts as freed when qMalloc,
 * asked for a block of the same size, returns the same address.
 */
extern alias W;
using Xunit;
using Core = W::Module1;
using QString = W::QString;
using QStringList = W::QStringList;
using StringList = W::StringList;

public unsafe class ContainerTests
{
    /// <summary>
    /// Reads the block's size from the word 8 bytes before it and treats getting the same address
    /// back from qMalloc as proof that the block was freed.
    /// </summary>
    static bool HandedOutAgain(void* block)
    {
        return Core.qMalloc(*(uint*)((byte*)block - 8)) == block;
    }

    static string At(StringList* list, int i)
    {
        return Core.StringText(Module1.ListAtConst(list, i));
    }

    [Fact]
    public void StringListsAppendDetachOnWriteAndFree()
    {
        QStringList list, other, shared;
        QString x, y, z;
        Core.SetString(&x, "x");
        Core.SetString(&y, "y");
        Core.SetString(&z, "z");
        Module1.StringListAppend(Module1.StringListInit(&list), &x);
        Module1.StringListAppend(&list, &y);
        Module1.StringListAppendList(Module1.StringListInit(&other), &list);
        Assert.Equal((2, "y"), (Module1.ListSize((StringList*)&other), At((StringList*)&other, 1)));

        *(int*)&shared = *(int*)&list;
        // Copying the handle by hand takes no reference, so this raises the count to two; the
        // write below then has to detach.
        Core.AtomicRef(*(W::QBasicAtomicInt**)&list);
        Assert.Equal("x", At((StringList*)&shared, 0));
        Assert.Equal(*(int*)&list, *(int*)&shared);
        // Writing through ListAt detaches shared from list, so each gets its own data block.
        Module1.StringAssign(Module1.ListAt((StringList*)&shared, 0), &z);
        Assert.NotEqual(*(int*)&list, *(int*)&shared);
        Assert.Equal(("x", "z"), (At((StringList*)&list, 0), At((StringList*)&shared, 0)));

        var data = (void*)*(int*)&list;
        Module1.StringListRelease(&list);
        Assert.True(HandedOutAgain(data));
        data = (void*)*(int*)&other;
        Module1.StringListDispose(&other);
        Assert.True(HandedOutAgain(data));
    }

    [Fact]
    public void ByteBuffersShareDetachOnWriteAndFree()
    {
        ByteBuffer buffer, other;
        var data = (byte*)Module1.ByteBufferMalloc(&buffer, 10);
        // 26 is the 16 header bytes plus the 10 requested. The header holds the reference count at
        // 0, the allocated size at 4 and the used length at 8, as the lines below set them.
        Assert.Equal(26u, *(uint*)(data - 8));
        *(int*)data = 1;
        *(int*)(data + 4) = 10;
        *(int*)(data + 8) = 3;
        data[16] = (byte)'a';
        data[17] = (byte)'b';
        *(int*)&buffer = (int)data;
        var old = (byte*)Module1.ByteBufferMalloc(&other, 1);
        *(int*)old = 1;
        *(int*)&other = (int)old;
        // Assigning makes other share buffer's data and frees other's old block, whose count was
        // 1.
        Module1.ByteBufferAssign(&other, &buffer);
        Assert.Equal((int)data, *(int*)&other);
        Assert.True(HandedOutAgain(old));

        sbyte z = (sbyte)'z';
        // With two users, writing index 0 detaches other first, so buffer keeps 'a' at 0 while
        // other has 'z' at 0 and still 'b' at 1.
        Module1.ByteBufferSetAt(&other, 0, &z);
        Assert.NotEqual((int)data, *(int*)&other);
        Assert.Equal(('a', 'b', 'z'), ((char)*Module1.ByteBufferAt(&buffer, 0), (char)*Module1.ByteBufferAt(&other, 1), (char)*Module1.ByteBufferData(&other)));
        Assert.True(Module1.ByteBufferData(&buffer) == (sbyte*)(data + 16));
        Module1.ByteBufferRelease(&buffer);
        Assert.True(HandedOutAgain(data));
    }

    [Fact]
    public void FlagInitsStoreTheirValue()
    {
        ProcessEventsFlags timer, copy;
        Module1.ProcessEventsFlagsInit(&timer, (QEventLoop.ProcessEventsFlag)3);
        Module1.ProcessEventsFlagsInit(&copy, &timer);
        ButtonBoxButtons pair;
        Module1.ButtonBoxButtonsInit(&pair, (QDialogButtonBox.StandardButton)0x400);
        Assert.Equal((3, 0x400), (*(int*)&copy, *(int*)&pair));
        // A null argument leaves the flags at 0.
        Module1.ButtonBoxButtonsInit(&pair, (void**)null);
        Assert.Equal(0, *(int*)&pair);
    }
}
