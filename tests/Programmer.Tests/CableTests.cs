/*
 * Tests the programming tool's cable code on bare blocks from the wizard part's allocator, writing
 * each field the code reads at its offset. It covers the message checksum, the big-endian readers
 * of a cable thread's response, the busy byte and meta-call routing of both comm kinds, and the
 * purge of a tty's serial queues. The offsets written here must match the layouts those readers
 * use, or the tests read the wrong bytes.
 */
extern alias W;
using Xunit;
using Core = W::Module1;
using Call = W::QMetaObject.Call;

public unsafe class CableTests
{
    [Fact]
    public void ChecksumIsAppendedAndVerified()
    {
        // The checksum goes in the last two bytes. The expected 4 and 6 fit a sum of the
        // big-endian words: 0x0102 + 0x0304 = 0x0406.
        byte* message = stackalloc byte[] { 1, 2, 3, 4, 0, 0 };
        Module1.AppendChecksum(null, message, 6);
        Assert.Equal((4, 6), (message[4], message[5]));
        Assert.True(Module1.VerifyChecksum(null, message, 6));
        // Changing one covered byte must make the stored checksum fail.
        message[1] = 9;
        Assert.False(Module1.VerifyChecksum(null, message, 6));
        // 0xFFFF + 0x0002 = 0x10001, and the expected bytes 0 and 1 show that the carry past 16
        // bits is dropped.
        byte* wrapping = stackalloc byte[] { 0xFF, 0xFF, 0, 2, 0, 0 };
        Module1.AppendChecksum(null, wrapping, 6);
        Assert.Equal((0, 1), (wrapping[4], wrapping[5]));
    }

    [Fact]
    public void ResponsesReadBigEndian()
    {
        // On a little-endian machine this store puts bytes 01 02 03 04 at offsets 36 to 39. The
        // expected word 0x0102 and dword 0x01020304 read them high byte first, and the code 0x02
        // is the byte at 37. The result is the int at 44.
        var thread = (IRCableThread*)Core.Allocate(48);
        *(uint*)((nint)thread + 36) = 0x04030201;
        *(int*)((nint)thread + 44) = -5;
        Assert.Equal((0x02, 0x0102, 0x01020304u, 0x0102, -5), (Module1.IRCableThreadResponseCode(thread), Module1.IRCableThreadResponseWord(thread), Module1.IRCableThreadResponseDword(thread), Module1.IRCableThreadResponseShort(thread), Module1.IRCableThreadResult(thread)));
        // The newer thread keeps its response at 44 and its result at 1060. Bytes 12 34 read as
        // the word 0x1234, and the code 0x34 is the second byte.
        var newer = (NewIRCableThread*)Core.Allocate(1064);
        *(ushort*)((nint)newer + 44) = 0x3412;
        *(int*)((nint)newer + 1060) = 7;
        Assert.Equal((0x34, 0x1234, 7), (Module1.NewIRCableThreadResponseCode(newer), Module1.NewIRCableThreadResponseWord(newer), Module1.NewIRCableThreadResult(newer)));
        // An id of 2 comes back unchanged from both threads' meta-calls.
        Assert.Equal((2, 2), (Module1.IRCableThreadMetacall(thread, Call.InvokeMetaMethod, 2, null), Module1.NewIRCableThreadMetacall(newer, Call.InvokeMetaMethod, 2, null)));
    }

    [Fact]
    public void CommsAreIdleUnlessBusyAndRouteTheirSlot()
    {
        var comm = (ircableComm*)Core.Allocate(32);
        var newer = (NewIRcableComm*)Core.Allocate(36);
        // A fresh block is expected to read idle. Setting the byte at 28 (32 for the newer comm)
        // to 1 marks each as busy.
        Assert.True(Module1.IrcableCommIsIdle(comm) && Module1.NewIrcableCommIsIdle(newer));
        *(byte*)((nint)comm + 28) = 1;
        *(byte*)((nint)newer + 32) = 1;
        Assert.False(Module1.IrcableCommIsIdle(comm) || Module1.NewIrcableCommIsIdle(newer));
        // Id 0 is the comm's own meta-method and gives -1 once handled. Id 3 comes back as 2,
        // lowered by that one method.
        Assert.Equal((-1, 2), (Module1.IrcableCommMetacall(comm, Call.InvokeMetaMethod, 0, null), Module1.IrcableCommMetacall(comm, Call.InvokeMetaMethod, 3, null)));
        Assert.Equal(-1, Module1.NewIrcableCommMetacall(newer, Call.InvokeMetaMethod, 0, null));
    }

    [Fact]
    public void PurgeClearsOnlyTheSideAsked()
    {
        var tty = (solrezoTty*)Core.Allocate(12);
        *(int*)((nint)tty + 8) = 99;
        Module1.TtyInit(tty);
        // After TtyInit the handle slot at 8 names no open port, so PurgeComm gives 0 and the
        // purge reports false.
        Assert.False(Module1.TtyPurge(tty, true, true));
        int handle = CommPort.OpenPort();
        CommPort port = CommPort.Open[handle];
        port.Sending.Add(1);
        port.Received.Add(2);
        *(int*)((nint)tty + 8) = handle;
        // The first flag clears only the bytes waiting to be sent and the second only those
        // received, as the counts after each call show.
        Assert.True(Module1.TtyPurge(tty, true, false));
        Assert.Equal((0, 1), (port.Sending.Count, port.Received.Count));
        port.Sending.Add(3);
        Assert.True(Module1.TtyPurge(tty, false, true));
        Assert.Equal((1, 0), (port.Sending.Count, port.Received.Count));
        Module1.TtyRelease(tty);
    }
}
