/*
 * Supplies low-level helpers for a 32-bit Qt program. They assign one-word flag values, tear down
 * and detach reference-counted lists and hashes, walk hashes with iterators, wrap float math, and
 * set fields on a few widget objects. Each list and hash holds a pointer at offset 0 to a shared
 * data block. The block's count decides whether to detach (count not 1) or to tear down (last
 * reference dropped). Tear-down destroys each element before the block itself is released.
 * Pointers are read and written as 32-bit ints throughout, so the offsets used here assume 4-byte
 * pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Has an empty body; the hash walker getters call it before reading through their iterator.
    /// </summary>
    internal static void qt_noop()
    {
    }

    /// <summary>
    /// Stores one signed byte into the first byte of target and returns target, so a call can stand
    /// where an assignment's result is used.
    /// </summary>
    internal static unsafe QLatin1Char* WriteChar(QLatin1Char* target, sbyte value)
    {
        *(sbyte*)target = value;
        return target;
    }

    /// <summary>
    /// Builds nothing and ignores size, returning place unchanged, so an object is set up in memory
    /// the caller already owns.
    /// </summary>
    internal static unsafe void* PlaceNew(uint size, void* place)
    {
        void* result = place;
        return result;
    }

    /// <summary>
    /// Has an empty body, matching PlaceNew: memory handed in through place stays with the caller.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Copies no data from source; only target is returned.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base_aux* AssignContainerBase(std._Container_base_aux* target, std._Container_base_aux* source)
    {
        return target;
    }

    internal static unsafe sbyte* GetLogicErrorText(std.logic_error* error)
    {
        // The message string sits 12 bytes into the error object, and the pointer to its
        // characters is what callers get back.
        sbyte* text = StdStringCStr((StdString*)((nint)error + 12));
        return text;
    }

    internal static unsafe sbyte* GetRuntimeErrorText(std.runtime_error* error)
    {
        // Uses the same layout as GetLogicErrorText: the message string sits 12 bytes into the
        // error.
        sbyte* text = StdStringCStr((StdString*)((nint)error + 12));
        return text;
    }

    [SpecialName]
    internal static unsafe QStringList* AssignStringList(QStringList* target, QStringList* other)
    {
        // Assigns the list through the StringList view of the same memory and returns target, so
        // assignments can chain.
        AssignList((StringList*)target, (StringList*)other);
        return target;
    }

    /// <summary>
    /// Every CopyFlags overload here has the same body: it copies one 32-bit word from source to
    /// target and returns target so the call works like an assignment.
    /// </summary>
    [SpecialName]
    internal static unsafe dh* CopyFlags(dh* target, dh* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe NativeValue* CopyFlags(NativeValue* target, NativeValue* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    /// <summary>
    /// Never reads the zero argument; target's word is set to 0 whatever is passed, as in every
    /// SetToNull overload.
    /// </summary>
    internal static unsafe NativeValue* SetToNull(NativeValue* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    [SpecialName]
    internal static unsafe Alignment* CopyFlags(Alignment* target, Alignment* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    /// <summary>
    /// Makes the enum value the whole flag word, so bits already in target are replaced rather than
    /// combined.
    /// </summary>
    internal static unsafe Alignment* SetFromAlignment(Alignment* target, Qt.AlignmentFlag flag)
    {
        *(int*)target = (int)flag;
        return target;
    }

    internal static unsafe Alignment* SetToNull(Alignment* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    [SpecialName]
    internal static unsafe ImageConversionFlags* CopyFlags(ImageConversionFlags* target, ImageConversionFlags* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    /// <summary>
    /// Like SetFromAlignment, this overwrites the word with the single conversion flag.
    /// </summary>
    internal static unsafe ImageConversionFlags* SetFromConversionFlag(ImageConversionFlags* target, Qt.ImageConversionFlag flag)
    {
        *(int*)target = (int)flag;
        return target;
    }

    [SpecialName]
    internal static unsafe NativeSlot* CopyFlags(NativeSlot* target, NativeSlot* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe MessageBoxButtons* CopyFlags(MessageBoxButtons* target, MessageBoxButtons* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dg* CopyFlags(dg* target, dg* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe di* CopyFlags(di* target, di* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dj* CopyFlags(dj* target, dj* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dk* CopyFlags(dk* target, dk* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dl* CopyFlags(dl* target, dl* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dm* CopyFlags(dm* target, dm* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dn* CopyFlags(dn* target, dn* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe MatchFlags* CopyFlags(MatchFlags* target, MatchFlags* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe dq* CopyFlags(dq* target, dq* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe OpenMode* CopyFlags(OpenMode* target, OpenMode* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe er* CopyFlags(er* target, er* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe es* CopyFlags(es* target, es* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe et* CopyFlags(et* target, et* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    /// <summary>
    /// Skips a list with no data block (a zero word at offset 0); otherwise the block is torn down
    /// only when DerefAtomic on its count returns false.
    /// </summary>
    internal static unsafe void ReleaseList(StringList* list)
    {
        if (*(int*)list != 0 && !DerefAtomic((QBasicAtomicInt*)*(int*)list)) {
            FreeListData(list, (QListData.Data*)*(int*)list);
        }
    }

    internal static unsafe void DetachListHelper(StringList* list)
    {
        QListData.Data* data;
        // Reads the old block's begin before detaching, because ListDataDetach repoints the list
        // at a new block and every later ListBegin call sees the copy instead.
        StringList.Node* source = (StringList.Node*)ListBegin((QListData*)list);
        data = ListDataDetach((QListData*)list);
        // Copies nodes from the old block into the new block's range, from its begin up to its
        // end.
        CopyStringNodes(list, (StringList.Node*)ListBegin((QListData*)list), (StringList.Node*)ListEnd((QListData*)list), source);
        // Drops this list's reference on the old block; if that was the last one, the block's
        // strings and memory are released here.
        if (!DerefAtomic((QBasicAtomicInt*)data)) {
            FreeListData(list, data);
        }
    }

    /// <summary>
    /// Destroys the strings between the begin and end indices (offsets 8 and 12) in the node array
    /// that starts at byte 20, four bytes per node, and frees the block only if the reference count
    /// is zero.
    /// </summary>
    internal static unsafe void FreeListData(StringList* list, QListData.Data* data)
    {
        // The begin and end indices pick the live nodes. With begin 2 and end 5, the range runs
        // from data+28 up to data+40, three nodes.
        DestroyListNodes(list, (StringList.Node*)((nint)data + 20 + *(int*)((nint)data + 8) * 4), (StringList.Node*)((nint)data + 20 + *(int*)((nint)data + 12) * 4));
        if (AtomicEquals((QBasicAtomicInt*)data, 0)) {
            qFree((void*)data);
        }
    }

    internal static unsafe void DestroyListNodes(StringList* list, StringList.Node* from, StringList.Node* to)
    {
        // Destroys from the back: to steps down 4 bytes each pass until it meets from, so an empty
        // range (from equal to to) destroys nothing.
        while ((nint)from != (nint)to) {
            to = (StringList.Node*)((nint)to - 4);
            DestroyString((QString*)to, 0u);
        }
    }

    internal static unsafe void* DestroyString(QString* text, uint flags)
    {
        DestroyString(text);
        // Bit 0 of flags asks for the memory to be deleted once the string is destroyed. The list
        // teardown passes 0 because its nodes live inside the shared block.
        if ((flags & 1u) != 0u) {
            delete((void*)text);
        }
        return (void*)text;
    }

    internal static unsafe void ReleaseStringList(QStringList* list)
    {
        // Releases a QStringList through its StringList view of the same memory.
        ReleaseList((StringList*)list);
    }

    internal static unsafe void ResetPage(advancedPage* page)
    {
        lly(page);
    }

    internal static unsafe void SetCurrentIndex(advancedPage* page, int index)
    {
        // Stores the index at offset 72 only when the byte at offset 68 equals 1; any other value
        // leaves it unchanged.
        if (*(byte*)((nint)page + 68) == 1) {
            *(int*)((nint)page + 72) = index;
        }
    }

    /// <summary>
    /// The four row positions sit in consecutive words at offsets 76, 80, 84 and 88, and the
    /// matching Apply methods read them back.
    /// </summary>
    internal static unsafe void SetFirstRowPos(advancedPage* page, int pos)
    {
        *(int*)((nint)page + 76) = pos;
    }

    internal static unsafe void SetSecondRowPos(advancedPage* page, int pos)
    {
        *(int*)((nint)page + 80) = pos;
    }

    internal static unsafe void SetThirdRowPos(advancedPage* page, int pos)
    {
        *(int*)((nint)page + 84) = pos;
    }

    internal static unsafe void SetFourthRowPos(advancedPage* page, int pos)
    {
        *(int*)((nint)page + 88) = pos;
    }

    internal static unsafe void ApplyFirstRange(advancedPage* page, int min, int max)
    {
        // Each Apply method pairs a slider pointer (offsets 24, 28, 32, 36) with its stored row
        // position. The slider value is set only when the slider is non-null and the position is
        // not -1.
        if (*(int*)((nint)page + 24) != 0 && *(int*)((nint)page + 76) != -1) {
            SetSliderValue((QAbstractSlider*)*(int*)((nint)page + 24), *(int*)((nint)page + 76));
        }
    }

    internal static unsafe void ApplySecondRange(advancedPage* page, int min, int max)
    {
        if (*(int*)((nint)page + 28) != 0 && *(int*)((nint)page + 80) != -1) {
            SetSliderValue((QAbstractSlider*)*(int*)((nint)page + 28), *(int*)((nint)page + 80));
        }
    }

    internal static unsafe void ApplyThirdRange(advancedPage* page, int min, int max)
    {
        if (*(int*)((nint)page + 32) != 0 && *(int*)((nint)page + 84) != -1) {
            SetSliderValue((QAbstractSlider*)*(int*)((nint)page + 32), *(int*)((nint)page + 84));
        }
    }

    internal static unsafe void ApplyFourthRange(advancedPage* page, int min, int max)
    {
        if (*(int*)((nint)page + 36) != 0 && *(int*)((nint)page + 88) != -1) {
            SetSliderValue((QAbstractSlider*)*(int*)((nint)page + 36), *(int*)((nint)page + 88));
        }
    }

    internal static unsafe MatchFlags* SetFromMatchFlag(MatchFlags* target, Qt.MatchFlag flag)
    {
        *(int*)target = (int)flag;
        return target;
    }

    internal static unsafe jd* SetToNull(jd* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jf* SetToNull(jf* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jg* SetToNull(jg* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jh* SetToNull(jh* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe ji* SetToNull(ji* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jj* SetToNull(jj* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jk* SetToNull(jk* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jl* SetToNull(jl* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe jo* SetToNull(jo* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    [SpecialName]
    internal static unsafe RenderHints* CopyFlags(RenderHints* target, RenderHints* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe NativeBlock* CopyFlags(NativeBlock* target, NativeBlock* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    internal static unsafe int GetPointerListCount(LineEditList* list)
    {
        int count = ListSize((QListData*)list);
        return count;
    }

    internal static unsafe int GetListCount(QuestionList* list)
    {
        int count = ListSize((QListData*)list);
        return count;
    }

    internal static unsafe MatchFlags* SetToNull(MatchFlags* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    [SpecialName]
    internal static unsafe jb* CopyFlags(jb* target, jb* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jd* CopyFlags(jd* target, jd* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe je* CopyFlags(je* target, je* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jf* CopyFlags(jf* target, jf* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jg* CopyFlags(jg* target, jg* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jh* CopyFlags(jh* target, jh* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe ji* CopyFlags(ji* target, ji* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jj* CopyFlags(jj* target, jj* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jk* CopyFlags(jk* target, jk* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jl* CopyFlags(jl* target, jl* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jo* CopyFlags(jo* target, jo* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jp* CopyFlags(jp* target, jp* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jq* CopyFlags(jq* target, jq* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jr* CopyFlags(jr* target, jr* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe js* CopyFlags(js* target, js* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe NativeMarker* CopyFlags(NativeMarker* target, NativeMarker* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe ju* CopyFlags(ju* target, ju* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jv* CopyFlags(jv* target, jv* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe jw* CopyFlags(jw* target, jw* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kf* CopyFlags(kf* target, kf* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kg* CopyFlags(kg* target, kg* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kh* CopyFlags(kh* target, kh* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kk* CopyFlags(kk* target, kk* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kl* CopyFlags(kl* target, kl* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe ko* CopyFlags(ko* target, ko* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kp* CopyFlags(kp* target, kp* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    [SpecialName]
    internal static unsafe kq* CopyFlags(kq* target, kq* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    internal static unsafe void ReleaseObjectList(ItemOptionList* list)
    {
        // Follows the same rule as ReleaseList: a zero data word is skipped, and teardown happens
        // only when DerefAtomic returns false.
        if (*(int*)list != 0 && !DerefAtomic((QBasicAtomicInt*)*(int*)list)) {
            FreeObjectListData(list, (QListData.Data*)*(int*)list);
        }
    }

    internal static unsafe customLineEdit* GetCustomLineEditAt(LineEditList* list, int index)
    {
        customLineEdit* result;
        // Gives null for out-of-range indices instead of reading past the list: with three
        // entries, index 3 or -1 returns null.
        if (index < 0 || index >= ListSize((QListData*)list)) {
            result = null;
        } else {
            // Reads the node's 32-bit word back as the line edit pointer.
            result = (customLineEdit*)*(int*)LineEditNodeValue((LineEditList.Node*)ListAt((QListData*)list, index));
        }
        return result;
    }

    internal static unsafe void DetachPointerList(LineEditList* list)
    {
        // The list is detached only when its data is shared, that is when the count is not 1.
        if (AtomicNotEquals((QBasicAtomicInt*)*(int*)list, 1)) {
            DetachPointerListHelper(list);
        }
    }

    internal static unsafe void DetachStringHash(StringHash* hash)
    {
        // Unlike the lists, the hash keeps its shared count 8 bytes into its data block, not at
        // the start. A count other than 1 means the data is shared and must be detached first.
        if (AtomicNotEquals((QBasicAtomicInt*)(*(int*)hash + 8), 1)) {
            DetachStringHashHelper(hash);
        }
    }

    /// <summary>
    /// The iterator is nothing more than the node address in its first word.
    /// </summary>
    internal static unsafe StringHash.iterator* InitStringHashIterator(StringHash.iterator* iterator, void* node)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe void FreeObjectListData(ItemOptionList* list, QListData.Data* data)
    {
        // Uses the same index arithmetic as FreeListData, but these nodes hold item pointers that
        // DestroyObjectNodes deletes.
        DestroyObjectNodes(list, (ItemOptionList.Node*)((nint)data + 20 + *(int*)((nint)data + 8) * 4), (ItemOptionList.Node*)((nint)data + 20 + *(int*)((nint)data + 12) * 4));
        if (AtomicEquals((QBasicAtomicInt*)data, 0)) {
            qFree((void*)data);
        }
    }

    internal static unsafe void ReleasePointerList(LineEditList* list)
    {
        if (*(int*)list != 0 && !DerefAtomic((QBasicAtomicInt*)*(int*)list)) {
            FreePointerListData(list, (QListData.Data*)*(int*)list);
        }
    }

    internal static unsafe void DetachPointerListHelper(LineEditList* list)
    {
        QListData.Data* data;
        // Keeps the same order as DetachListHelper: the old begin is captured before
        // ListDataDetach moves the list to a new block.
        LineEditList.Node* source = (LineEditList.Node*)ListBegin((QListData*)list);
        data = ListDataDetach((QListData*)list);
        CopyPointerNodes(list, (LineEditList.Node*)ListBegin((QListData*)list), (LineEditList.Node*)ListEnd((QListData*)list), source);
        if (!DerefAtomic((QBasicAtomicInt*)data)) {
            FreePointerListData(list, data);
        }
    }

    /// <summary>
    /// Stores the pointer value itself in the node, one 32-bit word.
    /// </summary>
    internal static unsafe void AssignPointerNode(LineEditList* list, LineEditList.Node* node, customLineEdit** value)
    {
        *(int*)node = *(int*)value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MatchStringHashNode(StringHashNode* node, uint hash, QString* key)
    {
        int matched;
        // Compares the stored hash at offset 4 first, so the string comparison against the key at
        // offset 8 runs only when the hashes agree.
        if ((int)hash == *(int*)((nint)node + 4) && StringEquals(key, (QString*)((nint)node + 8))) {
            matched = 1;
        } else {
            matched = 0;
        }
        bool result = matched != 0;
        return result;
    }

    internal static unsafe kx* AssignHashKey(kx* node, QString* key)
    {
        // The key string lives 8 bytes into the node, after the next pointer and the stored hash.
        AssignString((QString*)((nint)node + 8), key);
        return node;
    }

    internal static unsafe void DestroyObjectNodes(ItemOptionList* list, ItemOptionList.Node* from, ItemOptionList.Node* to)
    {
        while ((nint)from != (nint)to) {
            // Steps back one 4-byte node before reading, so the end position itself is never read.
            to = (ItemOptionList.Node*)((nint)to - 4);
            QStyleOptionQ3ListViewItem* item = (QStyleOptionQ3ListViewItem*)*(int*)to;
            void* e;
            // Skips null entries; the others are destroyed and deleted, because flags 1 asks
            // DeleteListViewItem to free the memory too.
            if (item != null) {
                e = DeleteListViewItem(item, 1u);
            } else {
                e = null;
            }
        }
    }

    internal static unsafe void FreePointerListData(LineEditList* list, QListData.Data* data)
    {
        DestroyPointerNodes(list, (LineEditList.Node*)((nint)data + 20 + *(int*)((nint)data + 8) * 4), (LineEditList.Node*)((nint)data + 20 + *(int*)((nint)data + 12) * 4));
        if (AtomicEquals((QBasicAtomicInt*)data, 0)) {
            qFree((void*)data);
        }
    }

    internal static unsafe void CopyPointerNodes(LineEditList* list, LineEditList.Node* from, LineEditList.Node* to, LineEditList.Node* src)
    {
    }

    internal static unsafe void FreeStringHashData(StringHash* hash, QHashData* data)
    {
        StringHashNode* node;
        int remaining;
        StringHashNode** bucket;
        StringHashNode* next;
        // The data block's own address is the sentinel that closes every bucket chain, so each
        // chain walk stops when it comes back to it.
        StringHashNode* end = (StringHashNode*)data;
        // Offset 4 of the data block holds the bucket array and offset 24 the bucket count.
        bucket = (StringHashNode**)*(int*)((nint)data + 4);
        remaining = *(int*)((nint)data + 24);
        while (true) {
            // The post-decrement test runs the body once per bucket: with 3 buckets, n is 3, 2, 1,
            // and the fourth test sees 0 and stops.
            int n = remaining;
            remaining -= 1;
            if (n == 0) {
                break;
            }
            node = (StringHashNode*)*(int*)bucket;
            bucket = (StringHashNode**)((nint)bucket + 4);
            while ((nint)node != (nint)end) {
                // Reads the next pointer before the node is removed, since removal hands the
                // node's memory back to the hash.
                next = (StringHashNode*)*(int*)node;
                RemoveStringHashNode(hash, node);
                node = next;
            }
        }
        // Passes the data block to HashDestroyAndFree only after all chains have been emptied.
        HashDestroyAndFree(data);
    }

    internal static unsafe void* DeleteListViewItem(QStyleOptionQ3ListViewItem* item, uint flags)
    {
        DestroyListViewItemOption(item);
        // Handles flags as DestroyString does: bit 0 also deletes the memory after the option is
        // destroyed.
        if ((flags & 1u) != 0u) {
            delete((void*)item);
        }
        return (void*)item;
    }

    internal static unsafe StringHashNode* ToStringHashNode(QHashData.Node* node)
    {
        StringHashNode* result = (StringHashNode*)node;
        return result;
    }

    internal static unsafe void DestroyPointerNodes(LineEditList* list, LineEditList.Node* from, LineEditList.Node* to)
    {
    }

    internal static unsafe void RemoveStringHashNode(StringHash* hash, StringHashNode* node)
    {
        // Passes 0 so the node is only destroyed in place; its memory goes back through
        // HashFreeNode on the hash's data block.
        DeleteStringHashNode(node, 0u);
        HashFreeNode((QHashData*)*(int*)hash, (void*)node);
    }

    internal static unsafe void* DeleteStringHashNode(StringHashNode* node, uint flags)
    {
        DestroyStringHashNode(node);
        if ((flags & 1u) != 0u) {
            delete((void*)node);
        }
        return (void*)node;
    }

    internal static unsafe int RoundToInt(answerHandler* handler, float value)
    {
        // Adds 0.5 in double and truncates, so 2.5 becomes 3 and 2.4 becomes 2.
        int result = (int)(value + 0.5);
        return result;
    }

    internal static unsafe MessageBoxButtons* SetFromStandardButton(MessageBoxButtons* target, QMessageBox.StandardButton button)
    {
        *(int*)target = (int)button;
        return target;
    }

    internal static unsafe void ReleaseStringHash(StringHash* hash)
    {
        // The count 8 bytes into the data block decides whether the whole hash is torn down.
        if (!DerefAtomic((QBasicAtomicInt*)(*(int*)hash + 8))) {
            FreeStringHashData(hash, (QHashData*)*(int*)hash);
        }
    }

    internal static unsafe MessageBoxButtons* SetToNull(MessageBoxButtons* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    /// <summary>
    /// Sets the pressed state at offset 20 to 1 before lmp runs, so that call sees the new state.
    /// </summary>
    internal static unsafe void PressButton(buttonPresses* buttons)
    {
        *(int*)((nint)buttons + 20) = 1;
        lmp(buttons);
    }

    /// <summary>
    /// Clears the pressed state to 0 before lmq runs.
    /// </summary>
    internal static unsafe void ReleaseButton(buttonPresses* buttons)
    {
        *(int*)((nint)buttons + 20) = 0;
        lmq(buttons);
    }

    internal static float acosf(float _X)
    {
        // Widens the float to double, computes there and narrows the result back to float.
        float c = (float)acos((double)_X);
        return c;
    }

    internal static float ExponentF(float _X)
    {
        // A result beyond float range becomes infinity when narrowed: exp(100) is about 2.7e43,
        // above the float maximum.
        float c = (float)exp((double)_X);
        return c;
    }

    internal static float NaturalLogF(float _X)
    {
        float c = (float)log((double)_X);
        return c;
    }

    internal static float SquareRootF(float _X)
    {
        float c = (float)sqrt((double)_X);
        return c;
    }

    internal static double PowerInt(double _X, int _Y)
    {
        double c = PowerBySquaring(_X, _Y);
        return c;
    }

    /// <summary>
    /// ArcCosine, Exponent, NaturalLog and SquareRoot each forward to the matching float wrapper
    /// above.
    /// </summary>
    internal static float ArcCosine(float _X)
    {
        float c = acosf(_X);
        return c;
    }

    internal static float Exponent(float _X)
    {
        float c = ExponentF(_X);
        return c;
    }

    internal static float NaturalLog(float _X)
    {
        float c = NaturalLogF(_X);
        return c;
    }

    internal static float SquareRoot(float _X)
    {
        float c = SquareRootF(_X);
        return c;
    }

    /// <summary>
    /// Raises x to an integer power by squaring: the bits of the exponent's magnitude choose which
    /// squares of x multiply into the result.
    /// </summary>
    internal static double PowerBySquaring(double _X, int _Y)
    {
        uint c;
        // Uses the magnitude of a negative exponent and inverts the result at the end.
        if (_Y >= 0) {
            c = (uint)_Y;
        } else {
            c = (uint)(-_Y);
        }
        double d = 1.0;
        while (true) {
            // For x=3, y=5 (binary 101): the first bit gives d=3 and x becomes 9, the second bit
            // is 0 and x becomes 81, the third gives d=243 and the loop stops.
            if ((c & 1u) != 0u) {
                d = d * _X;
            }
            c >>= 1;
            // Breaks before squaring, so x is not squared once more after the last bit is used.
            if (c == 0u) {
                break;
            }
            _X = _X * _X;
        }
        double f;
        if (_Y < 0) {
            // x=2, y=-2 gives d=4 and a result of 0.25; y=0 leaves d at 1, so any x gives 1.
            f = 1.0 / d;
        } else {
            f = d;
        }
        return f;
    }

    internal static unsafe void DetachList(StringList* list)
    {
        if (AtomicNotEquals((QBasicAtomicInt*)*(int*)list, 1)) {
            DetachListHelper(list);
        }
    }

    internal static unsafe void DetachDoubleHash(DoubleHash* hash)
    {
        if (AtomicNotEquals((QBasicAtomicInt*)(*(int*)hash + 8), 1)) {
            DetachDoubleHashHelper(hash);
        }
    }

    internal static unsafe DoubleHash.iterator* InitDoubleHashIterator(DoubleHash.iterator* iterator, void* node)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MatchDoubleHashNode(DoubleHashNode* node, uint hash, QString* key)
    {
        int matched;
        // Uses the same check as MatchStringHashNode: the hash word at offset 4 first, then the
        // key string at offset 8.
        if ((int)hash == *(int*)((nint)node + 4) && StringEquals(key, (QString*)((nint)node + 8))) {
            matched = 1;
        } else {
            matched = 0;
        }
        bool result = matched != 0;
        return result;
    }

    internal static unsafe mz* AssignDoubleHashKey(mz* node, QString* key)
    {
        AssignString((QString*)((nint)node + 8), key);
        return node;
    }

    /// <summary>
    /// Same walk as FreeStringHashData, for the hash whose nodes carry a string key and a
    /// double.
    /// </summary>
    internal static unsafe void FreeDoubleHashData(DoubleHash* hash, QHashData* data)
    {
        DoubleHashNode* node;
        int remaining;
        DoubleHashNode** bucket;
        DoubleHashNode* next;
        DoubleHashNode* end = (DoubleHashNode*)data;
        bucket = (DoubleHashNode**)*(int*)((nint)data + 4);
        remaining = *(int*)((nint)data + 24);
        while (true) {
            int n = remaining;
            remaining -= 1;
            if (n == 0) {
                break;
            }
            node = (DoubleHashNode*)*(int*)bucket;
            bucket = (DoubleHashNode**)((nint)bucket + 4);
            while ((nint)node != (nint)end) {
                next = (DoubleHashNode*)*(int*)node;
                RemoveDoubleHashNode(hash, node);
                node = next;
            }
        }
        HashDestroyAndFree(data);
    }

    internal static unsafe DoubleHashNode* ToDoubleHashNode(QHashData.Node* node)
    {
        DoubleHashNode* result = (DoubleHashNode*)node;
        return result;
    }

    internal static unsafe void RemoveDoubleHashNode(DoubleHash* hash, DoubleHashNode* node)
    {
        DeleteDoubleHashNode(node, 0u);
        HashFreeNode((QHashData*)*(int*)hash, (void*)node);
    }

    internal static unsafe void* DeleteDoubleHashNode(DoubleHashNode* node, uint flags)
    {
        // Only the key string at offset 8 needs destroying; the double value has nothing to
        // release.
        ReleaseDoubleHashNodeKey(node);
        if ((flags & 1u) != 0u) {
            delete((void*)node);
        }
        return (void*)node;
    }

    internal static unsafe void ReleaseDoubleHashNodeKey(DoubleHashNode* node)
    {
        DestroyString((QString*)((nint)node + 8));
    }

    internal static unsafe QStringList* InitStringList(QStringList* list)
    {
        InitList((StringList*)list);
        return list;
    }

    internal static float fabsf(float _X)
    {
        float c = (float)fabs((double)_X);
        return c;
    }

    internal static float CosineF(float _X)
    {
        float c = (float)cos((double)_X);
        return c;
    }

    internal static float PowerF(float _X, float _Y)
    {
        // Widens both float arguments to double for pow and narrows the result back.
        float c = (float)pow((double)_X, (double)_Y);
        return c;
    }

    internal static float SineF(float _X)
    {
        float c = (float)sin((double)_X);
        return c;
    }

    internal static double Absolute(double _X)
    {
        // The double version calls fabs directly, with no narrowing.
        double c = fabs(_X);
        return c;
    }

    /// <summary>
    /// AbsoluteValue, Cosine, PowerFloat and Sine forward to the float wrappers above.
    /// </summary>
    internal static float AbsoluteValue(float _X)
    {
        float c = fabsf(_X);
        return c;
    }

    internal static float Cosine(float _X)
    {
        float c = CosineF(_X);
        return c;
    }

    internal static float PowerFloat(float _X, float _Y)
    {
        float c = PowerF(_X, _Y);
        return c;
    }

    internal static float Sine(float _X)
    {
        float c = SineF(_X);
        return c;
    }

    /// <summary>
    /// Clears the byte at offset 48 first so a value left from an earlier run cannot stop this one.
    /// Each later stage runs only while that byte is still 0.
    /// </summary>
    internal static unsafe void RunCalculation(calculate* calc)
    {
        *(sbyte*)((nint)calc + 48) = 0;
        // Passes lfi and lff the words at offsets 20 and 8 before lep receives the whole object.
        lfi(*(int*)((nint)calc + 20));
        lff(*(int*)((nint)calc + 8));
        lep(calc);
        if (*(byte*)((nint)calc + 48) == 0) {
            lej(calc);
        }
        if (*(byte*)((nint)calc + 48) == 0) {
            lek(calc);
        }
        if (*(byte*)((nint)calc + 48) == 0) {
            // The last stage, lna with true followed by lnb, is skipped as one unit once the byte
            // at offset 48 is nonzero.
            lna(calc, true);
            lnb(calc);
        }
    }

    internal static unsafe double Minimum(calculate* calc, double one, double two)
    {
        double d;
        // Equal values, or any comparison involving NaN, fall through to two; Maximum behaves the
        // same way.
        if (one < two) {
            d = one;
        } else {
            d = two;
        }
        return d;
    }

    internal static unsafe double Maximum(calculate* calc, double one, double two)
    {
        double d;
        if (one > two) {
            d = one;
        } else {
            d = two;
        }
        return d;
    }

    internal static unsafe double Log2(calculate* calc, double input)
    {
        // Builds the base-2 log from natural logs: input 8 gives log 8 / log 2, which is 3 up to
        // rounding.
        double d = log(input) / log(2.0);
        return d;
    }

    internal static unsafe uint NormalizeAngle(calculate* calc, int rawAngle)
    {
        uint d;
        // Maps -90 to 270 and 450 to 90; values from 0 through 360 are returned as they are.
        if (rawAngle < 0) {
            d = (uint)(rawAngle + 360);
        } else if (rawAngle > 360) {
            d = (uint)(rawAngle % 360);
        } else {
            d = (uint)rawAngle;
        }
        return d;
    }

    internal static unsafe void DetachIntList(IntList* list)
    {
        if (AtomicNotEquals((QBasicAtomicInt*)*(int*)list, 1)) {
            DetachIntListHelper(list);
        }
    }

    internal static unsafe void ReleaseDoubleHash(DoubleHash* hash)
    {
        if (!DerefAtomic((QBasicAtomicInt*)(*(int*)hash + 8))) {
            FreeDoubleHashData(hash, (QHashData*)*(int*)hash);
        }
    }

    internal static unsafe void ReleaseIntList(IntList* list)
    {
        // Follows the same rule as ReleaseList: a zero data word is skipped, and teardown happens
        // only when DerefAtomic returns false.
        if (*(int*)list != 0 && !DerefAtomic((QBasicAtomicInt*)*(int*)list)) {
            FreeIntListData(list, (QListData.Data*)*(int*)list);
        }
    }

    internal static unsafe void DetachIntListHelper(IntList* list)
    {
        QListData.Data* data;
        // Captured before the detach, as in DetachListHelper.
        IntList.Node* source = (IntList.Node*)ListBegin((QListData*)list);
        data = ListDataDetach((QListData*)list);
        CopyIntNodes(list, (IntList.Node*)ListBegin((QListData*)list), (IntList.Node*)ListEnd((QListData*)list), source);
        if (!DerefAtomic((QBasicAtomicInt*)data)) {
            FreeIntListData(list, data);
        }
    }

    /// <summary>
    /// Stores the int value directly in the node's word.
    /// </summary>
    internal static unsafe void AssignIntNode(IntList* list, IntList.Node* node, int* value)
    {
        *(int*)node = *value;
    }

    internal static unsafe void FreeIntListData(IntList* list, QListData.Data* data)
    {
        DestroyIntNodes(list, (IntList.Node*)((nint)data + 20 + *(int*)((nint)data + 8) * 4), (IntList.Node*)((nint)data + 20 + *(int*)((nint)data + 12) * 4));
        if (AtomicEquals((QBasicAtomicInt*)data, 0)) {
            qFree((void*)data);
        }
    }

    internal static unsafe void CopyIntNodes(IntList* list, IntList.Node* from, IntList.Node* to, IntList.Node* src)
    {
    }

    internal static unsafe void DestroyIntNodes(IntList* list, IntList.Node* from, IntList.Node* to)
    {
    }

    internal static unsafe void ReleaseStringHashWrapper(StringHashWalker* wrapper)
    {
        // The walker begins with the hash itself, so releasing it releases that hash.
        ReleaseStringHash((StringHash*)wrapper);
    }

    internal static unsafe QStringList* ConcatStringList(QStringList* list, QStringList* other)
    {
        // Appends other to list and returns list, the way += returns its left side.
        AppendList((StringList*)list, (StringList*)other);
        QStringList* result = list;
        return result;
    }

    internal static unsafe void ReleaseDoubleHashWrapper(DoubleHashWalker* wrapper)
    {
        ReleaseDoubleHash((DoubleHash*)wrapper);
    }

    internal static unsafe void ResetWizard(MCEWizard* wizard)
    {
        IsWidgetVisible((QWidget*)wizard);
    }

    internal static unsafe void SetWizardPage(MCEWizard* wizard, int value)
    {
        // Value 2 disables the widget at offset 104 and enables the one at 108. Value 1 does the
        // reverse, and any other value enables both.
        if (value == 2) {
            SetWidgetEnabled((QWidget*)*(int*)((nint)wizard + 104), false);
            SetWidgetEnabled((QWidget*)*(int*)((nint)wizard + 108), true);
        } else if (value == 1) {
            SetWidgetEnabled((QWidget*)*(int*)((nint)wizard + 104), true);
            SetWidgetEnabled((QWidget*)*(int*)((nint)wizard + 108), false);
        } else {
            SetWidgetEnabled((QWidget*)*(int*)((nint)wizard + 104), true);
            SetWidgetEnabled((QWidget*)*(int*)((nint)wizard + 108), true);
        }
    }

    internal static unsafe void wheelEvent(QWheelEvent* e)
    {
    }

    internal static unsafe OpenMode* AssignOpenMode(OpenMode* target, QIODevice.OpenModeFlag flag)
    {
        *(int*)target = (int)flag;
        return target;
    }

    internal static unsafe int GetListSize(StringList* list)
    {
        int count = ListSize((QListData*)list);
        return count;
    }

    internal static unsafe int GetListCount(StringList* list)
    {
        int count = ListSize((QListData*)list);
        return count;
    }

    internal static unsafe NativeMarker* SetToNull(NativeMarker* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe QString* GetStringHashValue(StringHashWalker* wrapper)
    {
        qt_noop();
        // The walker's iterator sits 8 bytes in, and the value is read through it, so the walker
        // must be on a real node rather than at the end.
        QString* result = GetStringHashValueAt((StringHash.const_iterator*)((nint)wrapper + 8));
        return result;
    }

    internal static unsafe QString* GetStringHashKey(StringHashWalker* wrapper)
    {
        qt_noop();
        QString* result = GetStringHashKeyAt((StringHash.const_iterator*)((nint)wrapper + 8));
        return result;
    }

    internal static unsafe double* GetDoubleHashValue(DoubleHashWalker* wrapper)
    {
        qt_noop();
        double* result = GetDoubleHashValueAt((DoubleHash.const_iterator*)((nint)wrapper + 8));
        return result;
    }

    internal static unsafe QString* GetDoubleHashKey(DoubleHashWalker* wrapper)
    {
        qt_noop();
        QString* result = GetDoubleHashKeyAt((DoubleHash.const_iterator*)((nint)wrapper + 8));
        return result;
    }

    internal static unsafe OpenMode* SetToNull(OpenMode* target, void** zero)
    {
        *(int*)target = 0;
        return target;
    }

    internal static unsafe StringHash.const_iterator* BeginStringHash(StringHash* hash, StringHash.const_iterator* iterator)
    {
        // Begin starts at the node that HashFirstNode returns for the data block.
        SetStringHashIteratorNode(iterator, (void*)HashFirstNode((QHashData*)*(int*)hash));
        StringHash.const_iterator* result = iterator;
        return result;
    }

    internal static unsafe StringHash.const_iterator* EndStringHash(StringHash* hash, StringHash.const_iterator* iterator)
    {
        // End stores the data block address itself, the same sentinel that closes each bucket
        // chain, so comparing an iterator against it detects the end.
        SetStringHashIteratorNode(iterator, (void*)*(int*)hash);
        StringHash.const_iterator* result = iterator;
        return result;
    }

    internal static unsafe QString* GetStringHashKeyAt(StringHash.const_iterator* iterator)
    {
        // Reads the key at offset 8 of the node, after the next pointer at 0 and the hash at 4;
        // the string value follows at offset 12.
        QString* result = (QString*)((nint)ToStringHashNode((QHashData.Node*)*(int*)iterator) + 8);
        return result;
    }

    internal static unsafe QString* GetStringHashValueAt(StringHash.const_iterator* iterator)
    {
        QString* result = (QString*)((nint)ToStringHashNode((QHashData.Node*)*(int*)iterator) + 12);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringHashIteratorEquals(StringHash.const_iterator* iterator, StringHash.const_iterator* other)
    {
        int differs;
        if (*(int*)iterator != *(int*)other) {
            differs = 1;
        } else {
            differs = 0;
        }
        bool result = differs != 0;
        return result;
    }

    internal static unsafe DoubleHash.const_iterator* BeginDoubleHash(DoubleHash* hash, DoubleHash.const_iterator* iterator)
    {
        SetDoubleHashIteratorNode(iterator, (void*)HashFirstNode((QHashData*)*(int*)hash));
        DoubleHash.const_iterator* result = iterator;
        return result;
    }

    internal static unsafe DoubleHash.const_iterator* EndDoubleHash(DoubleHash* hash, DoubleHash.const_iterator* iterator)
    {
        SetDoubleHashIteratorNode(iterator, (void*)*(int*)hash);
        DoubleHash.const_iterator* result = iterator;
        return result;
    }

    internal static unsafe QString* GetDoubleHashKeyAt(DoubleHash.const_iterator* iterator)
    {
        QString* result = (QString*)((nint)ToDoubleHashNode((QHashData.Node*)*(int*)iterator) + 8);
        return result;
    }

    internal static unsafe double* GetDoubleHashValueAt(DoubleHash.const_iterator* iterator)
    {
        // Reads the double value at offset 16, not 12 as the string hash's value is.
        double* result = (double*)((nint)ToDoubleHashNode((QHashData.Node*)*(int*)iterator) + 16);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DoubleHashIteratorEquals(DoubleHash.const_iterator* iterator, DoubleHash.const_iterator* other)
    {
        int differs;
        if (*(int*)iterator != *(int*)other) {
            differs = 1;
        } else {
            differs = 0;
        }
        bool result = differs != 0;
        return result;
    }

    internal static unsafe StringHash.const_iterator* SetStringHashIteratorNode(StringHash.const_iterator* iterator, void* node)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe DoubleHash.const_iterator* SetDoubleHashIteratorNode(DoubleHash.const_iterator* iterator, void* node)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }
}
