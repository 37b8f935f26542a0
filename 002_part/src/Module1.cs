internal partial class Module1
{
    /// <summary>
    /// Empty call placed at the start of the element accessors below.
    /// </summary>
    internal static void qt_noop() { }
    /// <summary>
    /// Stores the character in the first byte of the wrapper and returns the same pointer, so the
    /// call can be used in an expression.
    /// </summary>
    internal static unsafe QLatin1Char* QLatin1CharInit(QLatin1Char* self, sbyte ch) { *(sbyte*)self=ch; return self; }
    /// <summary>
    /// Placement form: allocates nothing and hands back the caller's storage unchanged, so
    /// construction happens in memory the caller already owns.
    /// </summary>
    internal static unsafe void* @new(uint size, void* where) { var result=where; return result; }
    internal static unsafe void delete(void* pointer, void* where) { }
    /// <summary>
    /// The string list is a plain list handle underneath, so all list work is forwarded to the
    /// shared List helpers after a pointer cast.
    /// </summary>
    internal static unsafe QStringList* StringListInit(QStringList* self) { ListInit((ListHandle*)self); return self; }
    internal static unsafe QStringList* StringListAppend(QStringList* self, QString* str) { ListAppend((ListHandle*)self, str); var result=self; return result; }
    /// <summary>
    /// Drops this list's reference; the node data is freed only when ListRelease finds it was the
    /// last reference.
    /// </summary>
    internal static unsafe void StringListRelease(QStringList* self) { ListRelease((ListHandle*)self); }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FS2ProgDialogIsIdle(FS2ProgDialog* self) { bool result; if (*((byte*)self+632)==1) result=false; else result=true; return result;}
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Matrix* MatrixInit(Matrix* self, Matrix* other) { *(int*)self=*(int*)other; return self; }
    internal static unsafe Matrix* MatrixInit(Matrix* self, void** zero) { *(int*)self=0; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Alignment* AlignmentInit(Alignment* self, Alignment* other) { *(int*)self=*(int*)other; return self; }
    internal static unsafe Alignment* AlignmentInit(Alignment* self, void** zero) { *(int*)self=0; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ImageConversionFlags* ImageConversionFlagsInit(ImageConversionFlags* self, ImageConversionFlags* other) { *(int*)self=*(int*)other; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe OpenMode* OpenModeInit(OpenMode* self, OpenMode* other) { *(int*)self=*(int*)other; return self; }
    internal static unsafe OpenMode* OpenModeInit(OpenMode* self, QIODevice.OpenModeFlag flag) { *(int*)self=(int)flag; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe MessageBoxButtons* MessageBoxButtonsInit(MessageBoxButtons* self, MessageBoxButtons* other) { *(int*)self=*(int*)other; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ProcessEventsFlags* ProcessEventsFlagsInit(ProcessEventsFlags* self, ProcessEventsFlags* other) { *(int*)self=*(int*)other; return self; }
    internal static unsafe ProcessEventsFlags* ProcessEventsFlagsInit(ProcessEventsFlags* self, QEventLoop.ProcessEventsFlag flag) { *(int*)self=(int)flag; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ButtonBoxButtons* ButtonBoxButtonsInit(ButtonBoxButtons* self, ButtonBoxButtons* other) { *(int*)self=*(int*)other; return self; }
    internal static unsafe ButtonBoxButtons* ButtonBoxButtonsInit(ButtonBoxButtons* self, QDialogButtonBox.StandardButton flag) { *(int*)self=(int)flag; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe MatchFlags* MatchFlagsInit(MatchFlags* self, MatchFlags* other) { *(int*)self=*(int*)other; return self; }
    internal static unsafe OpenMode* OpenModeInit(OpenMode* self, void** zero) { *(int*)self=0; return self; }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ImageHandle* ImageHandleInit(ImageHandle* self, ImageHandle* other) { *(int*)self=*(int*)other; return self; }
    /// <summary>
    /// A zero data pointer means nothing was ever allocated, so there is nothing to release;
    /// otherwise the block is deallocated only when decrementing its reference count reaches zero.
    /// </summary>
    internal static unsafe void ListRelease(ListHandle* self) { if (*(int*)self!=0 && !DerefAtomic((QBasicAtomicInt*)*(int*)self)) ListDealloc(self, (QListData.Data*)*(int*)self); }
    /// <summary>
    /// Copy-on-write split: the old begin is captured before ListDataDetach gives this handle a
    /// fresh block, the nodes are copied from the old storage into the new one, and then this
    /// handle's reference on the old block is dropped, freeing it if no other list still shares it.
    /// </summary>
    internal static unsafe void ListDetachHelper(ListHandle* self) { QListData.Data* data; var begin=(ListHandle.Node*)ListBegin((QListData*)self); data=ListDataDetach((QListData*)self); ListNodeCopy(self, (ListHandle.Node*)ListBegin((QListData*)self), (ListHandle.Node*)ListEnd((QListData*)self), begin); if (!DerefAtomic((QBasicAtomicInt*)data)) ListDealloc(self, data); }
    /// <summary>
    /// The handle's first int points to a header; payload bytes start 16 bytes after it. This read
    /// accessor does not detach, so it may read storage still shared with other copies.
    /// </summary>
    internal static unsafe sbyte* ByteBufferAt(ByteBuffer* self, int i) { qt_noop(); sbyte* data=(sbyte*)(*(int*)self+16+i); return data; }
    /// <summary>
    /// Only splits off a private copy when the reference count is not 1; a sole owner keeps writing
    /// in place.
    /// </summary>
    internal static unsafe void ListDetach(ListHandle* self) { if (AtomicNotEquals((QBasicAtomicInt*)*(int*)self, 1)) ListDetachHelper(self); }
    /// <summary>
    /// Nodes are 4 bytes each in an array starting 20 bytes into the block; the ints at offsets 8
    /// and 12 give the begin and end indices. For begin 0 and end 3, nodes at data+20 through
    /// data+28 are destroyed, and the block is freed only if its count is 0.
    /// </summary>
    internal static unsafe void ListDealloc(ListHandle* self, QListData.Data* data) { ListNodeDestruct(self, (ListHandle.Node*)((sbyte*)data+20+*(int*)((sbyte*)data+8)*4), (ListHandle.Node*)((sbyte*)data+20+*(int*)((sbyte*)data+12)*4)); if (AtomicEquals((QBasicAtomicInt*)data, 0)) qFree(data); }
    /// <summary>
    /// Walks backward from the end pointer, stepping 4 bytes at a time, so elements are destroyed
    /// in reverse order until the end reaches the start. Equal pointers mean an empty range and do
    /// nothing.
    /// </summary>
    internal static unsafe void ListNodeDestruct(ListHandle* self, ListHandle.Node* from, ListHandle.Node* to) { while (from!=to) { to=(ListHandle.Node*)((sbyte*)to-4); StringDelete((QString*)to, 0); } }
    /// <summary>
    /// Detaches the string's data first; the storage itself is released only when bit 0 of flags is
    /// set.
    /// </summary>
    internal static unsafe void* StringDelete(QString* self, uint flags) { StringDetach(self); if ((flags&1)!=0) delete(self); var result=self; return result;}
    /// <summary>
    /// Copies the stored path at offset 20 into the caller's string; the line edit's current text
    /// is not consulted.
    /// </summary>
    internal static unsafe void FS2PropDialogGetPath(FS2PropDialog* self, QString* fs2path) { StringAssign(fs2path, (QString*)((byte*)self+20)); }
    /// <summary>
    /// Stores the path first and then pushes the stored copy into the line edit, so the field and
    /// the widget show the same value.
    /// </summary>
    internal static unsafe void FS2PropDialogSetPath(FS2PropDialog* self, QString* fs2path) { StringAssign((QString*)((byte*)self+20), fs2path); LineEditSetText(*(int*)((byte*)self+24+4), (QString*)((byte*)self+20)); }
    internal static unsafe ImageHandle* ImageHandleInit(ImageHandle* self, void** zero) { *(int*)self=0; return self; }
    internal static unsafe ButtonBoxButtons* ButtonBoxButtonsInit(ButtonBoxButtons* self, void** zero) { *(int*)self=0; return self; }
    /// <summary>
    /// Returns only byte 37 of the response, which is the low byte of the word read by
    /// IRCableThreadResponseWord.
    /// </summary>
    internal static unsafe byte IRCableThreadResponseCode(IRCableThread* self) { var result=*((byte*)self+37); return result; }
    /// <summary>
    /// Big-endian: byte 36 is the high byte. Bytes 0x12, 0x34 give 0x1234.
    /// </summary>
    internal static unsafe ushort IRCableThreadResponseWord(IRCableThread* self) { var result=(ushort)(*((byte*)self+36)<<8|*((byte*)self+37)); return result; }
    /// <summary>
    /// Four response bytes at offsets 36 to 39, read most significant first: 12 34 56 78 yields
    /// 0x12345678.
    /// </summary>
    internal static unsafe uint IRCableThreadResponseDword(IRCableThread* self) { var result=(uint)(*((byte*)self+36)<<24|*((byte*)self+37)<<16|*((byte*)self+38)<<8|*((byte*)self+39)); return result; }
    internal static unsafe ushort IRCableThreadResponseShort(IRCableThread* self) { var result=(ushort)(*((byte*)self+36)<<8|*((byte*)self+37)); return result; }
    /// <summary>
    /// Int stored 44 bytes into the thread object, returned as is.
    /// </summary>
    internal static unsafe int IRCableThreadResult(IRCableThread* self) { var result=*(int*)((byte*)self+44); return result; }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IrcableCommIsIdle(ircableComm* self) { bool result; if (*((byte*)self+28)==1) result=false; else result=true; return result;}
    internal static unsafe MessageBoxButtons* MessageBoxButtonsInit(MessageBoxButtons* self, QMessageBox.StandardButton flag) { *(int*)self=(int)flag; return self; }
    /// <summary>
    /// Detaches before handing out the pointer, so writes through it cannot affect other buffers
    /// that shared the same storage.
    /// </summary>
    internal static unsafe sbyte* ByteBufferData(ByteBuffer* self) { ByteBufferDetach(self); sbyte* data=(sbyte*)(*(int*)self+16); return data; }
    internal static unsafe void ByteBufferDetach(ByteBuffer* self) { if (AtomicNotEquals((QBasicAtomicInt*)*(int*)self, 1)) ByteBufferDetachHelper(self); }
    /// <summary>
    /// Writes through ByteBufferData, which ensures the buffer is private first; the index is not
    /// range-checked here.
    /// </summary>
    internal static unsafe void ByteBufferSetAt(ByteBuffer* self, int i, sbyte* value) { qt_noop(); var ch=*value; *(sbyte*)(ByteBufferData(self)+i)=ch; }
    /// <summary>
    /// Pointer arithmetic on the same base, so the result is always 17 whatever the buffer holds.
    /// </summary>
    internal static unsafe int ByteBufferHeaderSize(ByteBuffer* self) { var size=(int)((sbyte*)self+17-(sbyte*)self); return size; }
    /// <summary>
    /// Requests header plus alloc minus one bytes. With the 17-byte header and alloc 10, that is 26
    /// bytes, matching the 16-byte payload offset plus 10 payload bytes.
    /// </summary>
    internal static unsafe QVectorData* ByteBufferMalloc(ByteBuffer* self, int alloc) { var data=(QVectorData*)qMalloc((uint)(ByteBufferHeaderSize(self)+(alloc-1))); return data; }
    internal static unsafe void ByteBufferFree(ByteBuffer* self, RawBlock* block) { qFree(block); }
    /// <summary>
    /// Saves the combo box's current index into the int at offset 20 when the dialog is accepted.
    /// </summary>
    internal static unsafe void JtagTckDialogAccept(JtagTckDialog* self) { *(int*)((byte*)self+20)=ComboBoxCurrentIndex((QComboBox*)*(int*)((byte*)self+24+16)); }
    /// <summary>
    /// Reads the live combo box selection, not the value saved by JtagTckDialogAccept, so an edited
    /// but not accepted choice is returned too.
    /// </summary>
    internal static unsafe void JtagTckDialogGetIndex(JtagTckDialog* self, uint* fs2TckIndex) { *fs2TckIndex=(uint)ComboBoxCurrentIndex((QComboBox*)*(int*)((byte*)self+24+16)); }
    /// <summary>
    /// Updates the saved field and the combo box together so they agree.
    /// </summary>
    internal static unsafe void JtagTckDialogSetIndex(JtagTckDialog* self, uint fs2TckIndex) { *(int*)((byte*)self+20)=(int)fs2TckIndex; ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+24+16), *(int*)((byte*)self+20)); }
    internal static unsafe Alignment* AlignmentInit(Alignment* self, Qt.AlignmentFlag flag) { *(int*)self=(int)flag; return self; }
    internal static unsafe ImageConversionFlags* ImageConversionFlagsInit(ImageConversionFlags* self, Qt.ImageConversionFlag flag) { *(int*)self=(int)flag; return self; }
    /// <summary>
    /// Maps index 1, 2 and 3 to 1000, 500 and 300; index 0, negative values and anything above 3
    /// give 0.
    /// </summary>
    internal static uint TckFrequencyFromIndex(int index)
    { uint frequency; switch (index) { case 1: frequency=1000; break; case 2: frequency=500; break; case 3: frequency=300; break; default: frequency=0; break; } return frequency;}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SerialSetupDialogIsSet(SerialSetupDialog* self) { bool result=*((byte*)self+20)!=0; return result;}
    /// <summary>
    /// Rebuilds both combo boxes from saved indices. The first box gets oldProdIndex*2, plus 1 when
    /// oldOpIndex is below 4: product 2 with op 1 gives 5. For an even index below 10 the second
    /// box gets oldOpIndex-5, so product 1 with op 7 gives index 2 and second box 2. At 10 or
    /// above, an even index sets the second box to 0. For odd indexes in either range, op 0 selects
    /// 6, op 2 selects 0, and other ops leave the second box unchanged.
    /// </summary>
    internal static unsafe void RestoreSelection(MidaTec* self, int oldProdIndex, int oldOpIndex)
    { int index=oldProdIndex*2; if (oldOpIndex<4) index++; ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+16), index); if (index<10) { if ((index&1)==0) ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28), oldOpIndex-5); else if (oldOpIndex==0) ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28), 6); else if (oldOpIndex==2) ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28), 0); } else if ((index&1)==0) ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28), 0); else if (oldOpIndex==0) ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28), 6); else if (oldOpIndex==2) ComboBoxSetCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28), 0); }
    internal static unsafe void MainWindowReleaseString(MidaTec* self, QString* @string) { StringDetach(@string); }
    /// <summary>
    /// State is saved before the event object is destroyed.
    /// </summary>
    internal static unsafe void MainWindowCloseEvent(MidaTec* self, QCloseEvent* @event) { MainWindowSaveState(self); EventDestroy((QEvent*)@event); }
    /// <summary>
    /// Value 0 hides the widget at offset 108 of the UI block and any other value shows it. The
    /// operation is then recomputed from the second combo box's current index, so visibility and
    /// operation stay in step.
    /// </summary>
    internal static unsafe void OnFirstOptionChanged(MidaTec* self, int value) { if (value==0) WidgetSetVisible((QWidget*)*(int*)((byte*)self+196+108), false); else WidgetSetVisible((QWidget*)*(int*)((byte*)self+196+108), true); MainWindowUpdateOperation(self, ComboBoxCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28))); }
    internal static unsafe void OnSecondOptionChanged(MidaTec* self, int value) { MainWindowUpdateOperation(self, ComboBoxCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28))); }
    /// <summary>
    /// Both widgets at offsets 88 and 92 are hidden for 0 and shown otherwise, followed by the same
    /// operation refresh as the other option handlers.
    /// </summary>
    internal static unsafe void OnThirdOptionChanged(MidaTec* self, int value) { if (value==0) { WidgetSetVisible((QWidget*)*(int*)((byte*)self+196+92), false); WidgetSetVisible((QWidget*)*(int*)((byte*)self+196+88), false); } else { WidgetSetVisible((QWidget*)*(int*)((byte*)self+196+88), true); WidgetSetVisible((QWidget*)*(int*)((byte*)self+196+92), true); } MainWindowUpdateOperation(self, ComboBoxCurrentIndex((QComboBox*)*(int*)((byte*)self+196+28))); }
    internal static unsafe void MainWindowEmptySlot(MidaTec* self) { }
    internal static unsafe QStringList* StringListAppendList(QStringList* self, QStringList* other) { ListAppendList((ListHandle*)self, (ListHandle*)other); var result=self; return result; }
    internal static unsafe int AlignmentValue(Alignment* self) { var result=*(int*)self; return result; }
    internal static unsafe ByteBuffer* ByteBufferAssign(ByteBuffer* self, ByteBuffer* other) { ByteBufferCopy(self, other); var result=self; return result; }
    /// <summary>
    /// Detaches before returning the element pointer, so the caller can modify the string without
    /// touching other lists that share the data.
    /// </summary>
    internal static unsafe QString* ListAt(ListHandle* self, int i) { qt_noop(); ListDetach(self); QString* item=NodeString((ListHandle.Node*)ListAtIndex((QListData*)self, i)); return item; }
    /// <summary>
    /// A null data pointer is skipped; otherwise the block is freed only when its reference count
    /// drops to zero.
    /// </summary>
    internal static unsafe void ByteBufferRelease(ByteBuffer* self) { if (*(int*)self==0) { } else if (!DerefAtomic((QBasicAtomicInt*)*(int*)self)) ByteBufferFree(self, (RawBlock*)*(int*)self); }
    internal static unsafe byte NewIRCableThreadResponseCode(NewIRCableThread* self) { var result=*((byte*)self+45); return result; }
    /// <summary>
    /// Same big-endian layout as the older thread, moved to offsets 44 and 45.
    /// </summary>
    internal static unsafe ushort NewIRCableThreadResponseWord(NewIRCableThread* self) { var result=(ushort)(*((byte*)self+44)<<8|*((byte*)self+45)); return result; }
    internal static unsafe int NewIRCableThreadResult(NewIRCableThread* self) { var result=*(int*)((byte*)self+1060); return result; }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NewIrcableCommIsIdle(NewIRcableComm* self) { bool result; if (*((byte*)self+32)==1) result=false; else result=true; return result;}
    /// <summary>
    /// Adds big-endian 16-bit words over all bytes except the last two, wrapping modulo 65536, then
    /// writes the sum big-endian into those last two bytes. For len 6 with data 01 02 03 04, the
    /// sum is 0x0406, so bytes 4 and 5 become 04 06.
    /// </summary>
    internal static unsafe void AppendChecksum(NewIRCableThread* self, byte* msgData, int len) { ushort i; ushort sum=0; for (i=0; i<len-2; i+=2) { var high=*(byte*)&msgData[i]; var low=*(byte*)&msgData[i+1]; sum=(ushort)(sum+(high<<8|(ushort)(low&255))); } *(sbyte*)&msgData[i]=(sbyte)((sum&0xFF00)>>8); *(sbyte*)&msgData[i+1]=(sbyte)(sum&0xFF); }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VerifyChecksum(NewIRCableThread* self, byte* msgData, int len) { ushort i; byte high, low; ushort sum=0; for (i=0; i<len-2; i+=2) { high=*(byte*)&msgData[i]; low=*(byte*)&msgData[i+1]; sum=(ushort)(sum+(high<<8|(ushort)(low&255))); } high=*(byte*)&msgData[i]; low=*(byte*)&msgData[i+1]; bool result; result=sum==(ushort)(high<<8|(ushort)(low&255)); return result;}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool OptionsDialogGetFirst(OptionsDialog* self) { bool result; result=true; return result;}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool OptionsDialogGetSecond(OptionsDialog* self) { bool result; result=false; return result;}
    /// <summary>
    /// Checks or unchecks the button at offset 32 of the UI block; the setter for the second option
    /// uses the button at offset 16.
    /// </summary>
    internal static unsafe void OptionsDialogSetFirst(OptionsDialog* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool type) { AbstractButtonSetChecked((QAbstractButton*)*(int*)((byte*)self+20+32), type); }
    internal static unsafe void OptionsDialogSetSecond(OptionsDialog* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool type) { AbstractButtonSetChecked((QAbstractButton*)*(int*)((byte*)self+20+16), type); }
    internal static unsafe void StringListDispose(QStringList* self) { StringListDestroy(self); }
    internal static unsafe void SerialSetupDialogGetPort(SerialSetupDialog* self, QString* comPort) { StringAssign(comPort, (QString*)((byte*)self+24)); }
    internal static unsafe int SerialSetupDialogGetSetting(SerialSetupDialog* self) { var result=*(int*)((byte*)self+28); return result; }
    internal static unsafe MatchFlags* MatchFlagsInit(MatchFlags* self, Qt.MatchFlag flag) { *(int*)self=(int)flag; return self; }
    internal static unsafe int ListSize(ListHandle* self) { var result=ListCount((QListData*)self); return result; }
    internal static unsafe MatchFlags* MatchFlagsInit(MatchFlags* self, void** zero) { *(int*)self=0; return self; }
    internal static unsafe QString* ListAtConst(ListHandle* self, int i) { qt_noop(); QString* item=NodeString((ListHandle.Node*)ListAtIndex((QListData*)self, i)); return item; }
    /// <summary>
    /// A zero handle at offset 8 marks the port as not open; TtyPurge relies on it.
    /// </summary>
    internal static unsafe solrezoTty* TtyInit(solrezoTty* self) { *(int*)((byte*)self+8)=0; return self; }
    internal static unsafe void TtyRelease(solrezoTty* self) { }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TtyPurge(solrezoTty* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bXmit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bRcv)
    { uint flags; bool result=false; flags=0; if (*(int*)((byte*)self+8)!=0) { if (bXmit) flags|=5; if (bRcv) flags|=0xA; int purged; if (PurgeComm((void*)*(int*)((byte*)self+8), flags) != 0) purged=1; else purged=0; result=purged!=0; } bool ok=result; return ok;}
    internal static unsafe MessageBoxButtons* MessageBoxButtonsInit(MessageBoxButtons* self, void** zero) { *(int*)self=0; return self; }
    /// <summary>
    /// Qt meta-call chain: the base dialog consumes its own method ids first and a negative result
    /// means the call is already handled. Ids 0 to 3 dispatch this class's four slots, and
    /// subtracting 4 passes any larger id on. The other Metacall methods below follow the same
    /// scheme with their own slot counts.
    /// </summary>
    internal static unsafe int FS2ProgDialogMetacall(FS2ProgDialog* self, QMetaObject.Call call, int id, void** args) { id=DialogMetacall((QDialog*)self, call, id, args); int result; if (id<0) result=id; else
        { if (call==QMetaObject.Call.InvokeMetaMethod) { switch (id) { case 0: FS2ProgDialogSlot0(self); break; case 1: FS2ProgDialogSlot1(self); break; case 2: FS2ProgDialogSlot2(self); break; case 3: FS2ProgDialogSlot3(self); break; } id-=4; } result=id; } return result;}
    internal static unsafe int FS2PropDialogMetacall(FS2PropDialog* self, QMetaObject.Call call, int id, void** args)
    { id=DialogMetacall((QDialog*)self, call, id, args); int slot, result; if (id<0) result=id; else
        { if (call==QMetaObject.Call.InvokeMetaMethod) { slot=id; switch (slot) { case 0: FS2PropDialogSlot0(self); break; case 1: FS2PropDialogSlot1(self); break; } id-=2; } result=id; } return result;}
    /// <summary>
    /// Only id 0 maps to a slot here; any id is still reduced by one so the numbering stays
    /// consistent for further handling.
    /// </summary>
    internal static unsafe int IrcableCommMetacall(ircableComm* self, QMetaObject.Call call, int id, void** args) { id=ObjectMetacall((QObject*)self, call, id, args); int result; if (id<0) result=id; else
        { if (call==QMetaObject.Call.InvokeMetaMethod) { if (id!=0) { } else IrcableCommSlot0(self); id-=1; } result=id; } return result;}
    /// <summary>
    /// Adds no methods of its own, so the base thread result is returned unchanged.
    /// </summary>
    internal static unsafe int IRCableThreadMetacall(IRCableThread* self, QMetaObject.Call call, int id, void** args) { id=ThreadMetacall((QThread*)self, call, id, args); return id; }
    internal static unsafe int JtagTckDialogMetacall(JtagTckDialog* self, QMetaObject.Call call, int id, void** args)
    { id=DialogMetacall((QDialog*)self, call, id, args); int slot, result; if (id<0) result=id; else { if (call==QMetaObject.Call.InvokeMetaMethod) { slot=id; switch (slot) { case 0: JtagTckDialogAccept(self); break; case 1: JtagTckDialogSlot1(self); break; case 2: JtagTckDialogSlot2(self); break; } id-=3; } result=id; }
        return result;
    }
    internal static unsafe int AboutDialogMetacall(mcepAboutDialog* self, QMetaObject.Call call, int id, void** args) { id=DialogMetacall((QDialog*)self, call, id, args); return id; }
    internal static unsafe int NewIrcableCommMetacall(NewIRcableComm* self, QMetaObject.Call call, int id, void** args) { id=ObjectMetacall((QObject*)self, call, id, args); int result; if (id<0) result=id; else
        { if (call==QMetaObject.Call.InvokeMetaMethod) { if (id!=0) { } else NewIrcableCommSlot0(self); id-=1; } result=id; } return result;}
    internal static unsafe int NewIRCableThreadMetacall(NewIRCableThread* self, QMetaObject.Call call, int id, void** args) { id=ThreadMetacall((QThread*)self, call, id, args); return id; }
    internal static unsafe int OptionsDialogMetacall(OptionsDialog* self, QMetaObject.Call call, int id, void** args) { id=DialogMetacall((QDialog*)self, call, id, args); return id; }
    internal static unsafe int SerialSetupDialogMetacall(SerialSetupDialog* self, QMetaObject.Call call, int id, void** args)
    { id=DialogMetacall((QDialog*)self, call, id, args); int slot, result; if (id<0) result=id; else { if (call==QMetaObject.Call.InvokeMetaMethod) { slot=id; switch (slot) { case 0: SerialSetupDialogSlot0(self); break; case 1: SerialSetupDialogSlot1(self); break; } id-=2; } result=id; } return result;}
    /// <summary>
    /// Keeps the result of resource registration in a static flag.
    /// </summary>
    internal static void InitResources() { ResourcesInitialized=qInitResources_midatec(); }
    internal static unsafe qCleanupResources_midatec__dest_class__* CleanupResourcesInit(qCleanupResources_midatec__dest_class__* self) { var result=self; return result; }
    /// <summary>
    /// Unregisters the resources when the holder object is released.
    /// </summary>
    internal static unsafe void CleanupResourcesRelease(qCleanupResources_midatec__dest_class__* self) { qCleanupResources_midatec(); }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CanInitializeManagedCode() { bool inDllMain; if (__native_dllmain_reason==uint.MaxValue) inDllMain=false; else inDllMain=true; if (!inDllMain) return true; bool inVcclrit; if (__native_vcclrit_reason==uint.MaxValue) inVcclrit=false; else inVcclrit=true; if (inVcclrit) return true; else
        { bool result; if (__native_dllmain_reason==1u || __native_dllmain_reason==0u) result=false; else result=true; return result;} }
    /// <summary>
    /// Returns 0; the KeepAlive call only reads a constant.
    /// </summary>
    internal static unsafe int KeepAliveCallback(void* cookie) { System.GC.KeepAlive(int.MaxValue); return 0; }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldCleanup() { bool result; if ((NeedsProcessCleanup() && (!ProcessExiting))||(NeedsDomainCleanup() && (!ExitInProgress && __native_startup_state==__enative_startup_state.__uninitialized))) result=true; else result=false; return result;}
    internal static void ResetShutdownRequests() { ShutdownRequests=0; }
    internal static void ResetExitGuard() { ExitGuard=0; }
    internal static void ResetShuttingDown() { IsShuttingDown=false; }
    internal static void ResetDefProgress()
    { DefProgress=Hosting.Progress.State.Uninitialized; }
    internal static void ResetEaProgress()
    { EaProgress=Hosting.Progress.State.Uninitialized; }
    internal static void ResetEiProgress()
    { EiProgress=Hosting.Progress.State.Uninitialized; }
    internal static void ResetDdvProgress()
    { DdvProgress=Hosting.Progress.State.Uninitialized; }
    internal static unsafe void InitializeDefaultDomain(Hosting.LanguageSupport* self) { HandleHolderSet((HandleHolder*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n"); InitializeDefaultDomainCore(); }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(Hosting.LanguageSupport* self) { HandleHolderSet((HandleHolder*)self, "The C++ module failed to load during registration for the unload events.\n"); AddUnloadHandler(new System.EventHandler(DomainUnload)); }
    internal static void ExitCallback() { _app_exit_callback(); }
    /// <summary>
    /// The order matters: exit callbacks run first, then the C runtime is shut down only if cleanup
    /// was requested, with the startup state reset so a later start sees it uninitialized. Flags
    /// are cleared last.
    /// </summary>
    internal static unsafe int NativeExitCallback(void* cookie) { _exit_callback(); ProcessExiting=false; if (CleanupRequired) { _cexit(); __native_startup_state=__enative_startup_state.__uninitialized; CleanupRequired=false; } ExitInProgress=false; return 0; }
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void DomainUnload(object source, System.EventArgs arguments)
    { if ((ShutdownRequests!=0)&&(System.Threading.Interlocked.Exchange(ref ExitGuard, 1)==0)) { bool last=System.Threading.Interlocked.Decrement(ref ActiveHostCount)==0; _app_exit_callback(); if (last) ReleaseLastHost(); } }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Cleanup(Hosting.LanguageSupport* self, System.Exception innerException)
    { try { bool last=System.Threading.Interlocked.Decrement(ref ActiveHostCount)==0; ExitCallback(); if (last) ReleaseLastHost(); } catch (System.Exception ex) { ReportCleanupFailure(innerException, ex); } catch
        { ReportCleanupFailure(innerException, null); } }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Initialize(Hosting.LanguageSupport* self)
    { bool counted=false; System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); try { HandleHolderSet((HandleHolder*)self, "The C++ module failed to load.\n"); System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); try { } finally { System.Threading.Interlocked.Increment(ref ActiveHostCount); counted=true; } InitializeCore(self); } catch (System.Exception ex) { if (counted) Cleanup(self, ex); RaiseLoadFailure(HandleHolderGet((HandleHolder*)self), ex); } catch
    { if (counted) Cleanup(self, null); RaiseLoadFailure(HandleHolderGet((HandleHolder*)self), null); } }
    internal static unsafe Hosting.LanguageSupport* LanguageSupportInit(Hosting.LanguageSupport* self) { HandleHolderInit((HandleHolder*)self); var result=self; return result; }
    internal static unsafe void LanguageSupportRelease(Hosting.LanguageSupport* self) { HandleHolderRelease((HandleHolder*)self); }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe HandleHolder* HandleHolderInit(HandleHolder* self) { System.IntPtr handle=(System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null); *(nint*)self=(nint)handle; return self; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void HandleHolderRelease(HandleHolder* self) { System.IntPtr pointer=new System.IntPtr(*(nint*)self); System.Runtime.InteropServices.GCHandle handle=(System.Runtime.InteropServices.GCHandle)pointer; handle.Free(); *(nint*)self=0; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe HandleHolder* HandleHolderSet(HandleHolder* self, string t)
    { System.IntPtr pointer=new System.IntPtr(*(nint*)self); System.Runtime.InteropServices.GCHandle handle=(System.Runtime.InteropServices.GCHandle)pointer; handle.Target=(object)t; return self; }
    internal static unsafe string HandleHolderGet(HandleHolder* self) { System.IntPtr pointer=new System.IntPtr(*(nint*)self); System.Runtime.InteropServices.GCHandle handle=(System.Runtime.InteropServices.GCHandle)pointer; return (string)handle.Target; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetManagedHostHandle() { if (ManagedHostHandle!=null) { System.IntPtr pointer=new System.IntPtr(ManagedHostHandle); return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(pointer); } else return (System.ValueType)null; }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasLock() { bool result; if (GetLockObject()==null) result=false; else result=true; bool hasLock=result; return hasLock; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AddLockRef() { if (!HasLock()) { object lockObject=new object(); ManagedHostHandle=null; SetLockObject(lockObject); InitDepth=0; } int depth=InitDepth; InitDepth=depth+1; }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnterLock() { bool entered=false; if (HasLock()) { System.Threading.Monitor.Enter(GetLockObject()); entered=true; } return entered; }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ExitLock() { bool exited=false; if (HasLock()) { System.Threading.Monitor.Exit(GetLockObject()); exited=true; } return exited; }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitLock() { AddLockRef(); return HasLock(); }
    [System.Diagnostics.DebuggerStepThrough]
    internal static void RemoveLockRef() { int depth=InitDepth; InitDepth=depth-1; if (InitDepth==0) ReleaseLock(); }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m() { const bool expected=true; int result=0; if (InitLock()==expected) { System.IntPtr block=System.Runtime.InteropServices.Marshal.AllocHGlobal(128); AtExitBegin=(delegate*<void>*)
            _encode_pointer(block.ToPointer()); AtExitEnd=AtExitBegin; AtExitListSize=32u; result=1; } return result; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() { const bool expected=true; if (InitLock()==expected) { System.IntPtr block=System.Runtime.InteropServices.Marshal.AllocHGlobal(128); __onexitbegin_app_domain=(delegate*<void>*)
            _encode_pointer(block.ToPointer()); __onexitend_app_domain=__onexitbegin_app_domain; __exit_list_size_app_domain=32u; } return 1; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() { var module=typeof(Hosting.ThisModule).Module; var handle=module.ModuleHandle; return handle; }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    { System.IntPtr pointer; System.RuntimeMethodHandle method; var module=GetThisModuleHandle(); method=module.ResolveMethodHandle((int)methodToken); pointer=method.GetFunctionPointer(); return (delegate*<void*>)pointer.ToPointer(); }
}
