/*
 * Starts the programming tool and builds its windows. Main brings up the language support and the
 * module, registers the "midatec" resources, shows a new main window and runs the event loop. Once
 * the loop returns, it sends the window a close event and tears everything down in reverse order.
 * Each New factory takes a widget block of a fixed size and stores the addresses of new 20-byte
 * child widgets in 32-bit slots at fixed byte offsets, which the window's handlers and the tests
 * read back.
 */
extern alias W;
using Core = W::Module1;

internal partial class Module1
{
    /// <summary>
    /// Set by InitResources; the tests expect it to be 1 after that call.
    /// </summary>
    internal static int ResourcesInitialized;
    /// <summary>
    /// The support block must be initialized before Initialize, and the resources must be
    /// registered before the window is built. After the loop ends, the close event goes to the
    /// window before the resources and then the support are released, and the loop's result becomes
    /// the exit code.
    /// </summary>
    internal static unsafe int Main() { Hosting.LanguageSupport support; LanguageSupportInit(&support); Initialize(&support); InitResources(); var window=NewMidaTec(); Core.ShowWidget((QWidget*)window); int result=Core.ExecEventLoop(); MainWindowCloseEvent(window, (QCloseEvent*)Core.Allocate(12)); qCleanupResources_midatec__dest_class__ resources; CleanupResourcesRelease(&resources); LanguageSupportRelease(&support); return result; }
    internal static int qInitResources_midatec() { Core.RegisterResourceData("midatec"); return 1; }
    internal static int qCleanupResources_midatec() { Core.UnregisterResourceData("midatec"); return 1; }
    /// <summary>
    /// The main window takes 308 bytes, and its children sit at 196 plus 16, 28, 88, 92 and 108.
    /// For example, RestoreSelection sets the current index of the children stored at 212 and 224.
    /// </summary>
    internal static unsafe MidaTec* NewMidaTec() { var self=(MidaTec*)Core.NewWidget(308); foreach (int offset in new[] { 16, 28, 88, 92, 108 }) *(int*)((byte*)self+196+offset)=(int)Core.NewWidget(20); return self; }
    /// <summary>
    /// One child, stored at 40 (24 + 16) of a 44-byte block.
    /// </summary>
    internal static unsafe JtagTckDialog* NewJtagTckDialog() { var self=(JtagTckDialog*)Core.NewWidget(44); *(int*)((byte*)self+24+16)=(int)Core.NewWidget(20); return self; }
    /// <summary>
    /// One child, stored at 28 (24 + 4) of a 32-byte block, the line edit that FS2PropDialogSetPath
    /// fills.
    /// </summary>
    internal static unsafe FS2PropDialog* NewFS2PropDialog() { var self=(FS2PropDialog*)Core.NewWidget(32); *(int*)((byte*)self+24+4)=(int)Core.NewWidget(20); return self; }
    /// <summary>
    /// Two children, at 36 and 52 of a 56-byte block; OptionsDialogSetFirst checks the one at 52
    /// and OptionsDialogSetSecond the one at 36.
    /// </summary>
    internal static unsafe OptionsDialog* NewOptionsDialog() { var self=(OptionsDialog*)Core.NewWidget(56); *(int*)((byte*)self+20+16)=(int)Core.NewWidget(20); *(int*)((byte*)self+20+32)=(int)Core.NewWidget(20); return self; }
    internal static unsafe QString* NodeString(ListHandle.Node* node) => Core.StringNodeValue(node);
    internal static unsafe void ListNodeCopy(ListHandle* self, ListHandle.Node* from, ListHandle.Node* to, ListHandle.Node* source) => Core.CopyStringNodes(self, from, to, source);
    /// <summary>
    /// The buffer shares the other's data and drops its own.
    /// </summary>
    internal static unsafe void ByteBufferCopy(ByteBuffer* self, ByteBuffer* other) { if (*(int*)self!=*(int*)other) { Core.AtomicRef((QBasicAtomicInt*)*(int*)other); ByteBufferRelease(self); *(int*)self=*(int*)other; } }
    /// <summary>
    /// Gives the buffer its own copy of its data with one reference, and frees the old data if this was its last user.
    /// </summary>
    internal static unsafe void ByteBufferDetachHelper(ByteBuffer* self) { var old=(byte*)*(int*)self; int alloc=*(int*)(old+4); var copy=(byte*)ByteBufferMalloc(self, alloc); System.Buffer.MemoryCopy(old, copy, 16+alloc, 16+*(int*)(old+8)); *(int*)copy=1; *(int*)self=(int)copy; if (!DerefAtomic((QBasicAtomicInt*)old)) ByteBufferFree(self, (RawBlock*)old); }
    // The slots below and MainWindowSaveState, MainWindowUpdateOperation: their work is not in the first commit.
    internal static unsafe void FS2ProgDialogSlot0(FS2ProgDialog* self) { }
    internal static unsafe void FS2ProgDialogSlot1(FS2ProgDialog* self) { }
    internal static unsafe void FS2ProgDialogSlot2(FS2ProgDialog* self) { }
    internal static unsafe void FS2ProgDialogSlot3(FS2ProgDialog* self) { }
    internal static unsafe void FS2PropDialogSlot0(FS2PropDialog* self) { }
    internal static unsafe void FS2PropDialogSlot1(FS2PropDialog* self) { }
    internal static unsafe void JtagTckDialogSlot1(JtagTckDialog* self) { }
    internal static unsafe void JtagTckDialogSlot2(JtagTckDialog* self) { }
    internal static unsafe void SerialSetupDialogSlot0(SerialSetupDialog* self) { }
    internal static unsafe void SerialSetupDialogSlot1(SerialSetupDialog* self) { }
    internal static unsafe void IrcableCommSlot0(ircableComm* self) { }
    internal static unsafe void NewIrcableCommSlot0(NewIRcableComm* self) { }
    internal static unsafe void MainWindowSaveState(MidaTec* self) { }
    internal static unsafe void MainWindowUpdateOperation(MidaTec* self, int operation) { }
}
