// Stand-in for the Qt 4 library calls the code makes (atomics, qMalloc, lists, hashes, strings,
// pixmaps, widgets, signals, resources, the event loop), under the names its callers use. Widgets
// draw nothing: there is no Qt here. A widget's state is kept in a Widget beside its native block.
using System;
using System.Collections.Generic;

internal sealed class Widget
{
    internal static readonly Dictionary<nint, Widget> All = new Dictionary<nint, Widget>();
    internal bool Visible, Enabled = true, Checked, DeleteScheduled;
    internal string Title = "", Text = "";
    internal int Current = -1, Value;
    internal readonly List<string> Items = new List<string>();
    internal readonly List<nint> Pages = new List<nint>();

    internal static unsafe Widget Of(void* widget)
    {
        return All[(nint)widget];
    }
}

internal partial class Module1
{
    static readonly List<(nint Sender, int Signal, Action<nint> Slot)> connections = new List<(nint, int, Action<nint>)>();
    static readonly HashSet<string> resources = new HashSet<string>();

    /// <summary>
    /// Drops one reference and tells whether any is left.
    /// </summary>
    internal static unsafe bool DerefAtomic(QBasicAtomicInt* atomic)
    {
        return System.Threading.Interlocked.Decrement(ref *(int*)atomic) != 0;
    }

    internal static unsafe void AtomicRef(QBasicAtomicInt* atomic)
    {
        System.Threading.Interlocked.Increment(ref *(int*)atomic);
    }

    /// <summary>
    /// True when the count is not the value given: a count other than 1 means the data is shared.
    /// </summary>
    internal static unsafe bool AtomicNotEquals(QBasicAtomicInt* atomic, int value)
    {
        return System.Threading.Volatile.Read(ref *(int*)atomic) != value;
    }

    /// <summary>
    /// True when the count is the value given.
    /// </summary>
    internal static unsafe bool AtomicEquals(QBasicAtomicInt* atomic, int value)
    {
        return System.Threading.Volatile.Read(ref *(int*)atomic) == value;
    }

    internal static unsafe void* qMalloc(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static unsafe void qFree(void* block)
    {
        NativeHeap.Free(block);
    }

    internal static unsafe void* Allocate(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static unsafe void delete(void* block)
    {
        NativeHeap.Free(block);
    }

    /// <summary>
    /// The first node of the list.
    /// </summary>
    internal static unsafe void** ListBegin(QListData* list)
    {
        nint data = *(int*)list;
        return (void**)(data + 20 + *(int*)(data + 8) * 4);
    }

    /// <summary>
    /// The node past the last one.
    /// </summary>
    internal static unsafe void** ListEnd(QListData* list)
    {
        nint data = *(int*)list;
        return (void**)(data + 20 + *(int*)(data + 12) * 4);
    }

    internal static unsafe void** ListAt(QListData* list, int index)
    {
        nint data = *(int*)list;
        return (void**)(data + 20 + (*(int*)(data + 8) + index) * 4);
    }

    internal static unsafe int ListSize(QListData* list)
    {
        nint data = *(int*)list;
        return *(int*)(data + 12) - *(int*)(data + 8);
    }

    /// <summary>
    /// Gives the list its own copy of the header and node slots, with one reference, and returns
    /// the old data, whose count the caller then drops. The nodes' contents are not copied.
    /// </summary>
    internal static unsafe QListData.Data* ListDataDetach(QListData* list)
    {
        QListData.Data* old = (QListData.Data*)*(int*)list;
        int alloc = *(int*)((nint)old + 4);
        byte* copy = (byte*)qMalloc((uint)(20 + alloc * 4));
        Buffer.MemoryCopy(old, copy, 20 + alloc * 4, 20 + alloc * 4);
        *(int*)copy = 1;
        copy[16] = 1;
        *(int*)list = (int)copy;
        return old;
    }

    /// <summary>
    /// Makes room for count more nodes at the end of a list that holds its data alone, and returns
    /// the first of them.
    /// </summary>
    internal static unsafe void** ListGrow(QListData* list, int count)
    {
        nint data = *(int*)list;
        int begin = *(int*)(data + 8), end = *(int*)(data + 12);
        if (end + count > *(int*)(data + 4)) {
            int alloc = Math.Max(end - begin + count, 2 * (end - begin));
            nint grown = (nint)qMalloc((uint)(20 + alloc * 4));
            Buffer.MemoryCopy((void*)(data + 20 + begin * 4), (void*)(grown + 20), alloc * 4, (end - begin) * 4);
            *(int*)grown = 1;
            *(int*)(grown + 4) = alloc;
            *(int*)(grown + 12) = end - begin;
            *(byte*)(grown + 16) = 1;
            qFree((void*)data);
            *(int*)list = (int)grown;
            data = grown;
        }
        *(int*)(data + 12) += count;
        return (void**)(data + 20 + (*(int*)(data + 12) - count) * 4);
    }

    /// <summary>
    /// The first node of the hash, or the data itself, which ends every chain, when it is empty.
    /// </summary>
    internal static unsafe QHashData.Node* HashFirstNode(QHashData* data)
    {
        int* bucket = (int*)*(int*)((nint)data + 4);
        for (int n = *(int*)((nint)data + 24); n > 0; n--, bucket++) {
            if (*bucket != (int)data) {
                return (QHashData.Node*)*bucket;
            }
        }
        return (QHashData.Node*)data;
    }

    /// <summary>
    /// Frees the buckets and the data of a hash whose nodes are gone.
    /// </summary>
    internal static unsafe void HashDestroyAndFree(QHashData* data)
    {
        qFree((void*)*(int*)((nint)data + 4));
        qFree(data);
    }

    /// <summary>
    /// Hands a node's memory back.
    /// </summary>
    internal static unsafe void HashFreeNode(QHashData* data, void* node)
    {
        qFree(node);
    }

    /// <summary>
    /// A copy of the hash with one reference, each node made by duplicate from the old one.
    /// </summary>
    internal static unsafe QHashData* HashDetachHelper(QHashData* data, delegate*<void*, void*, void> duplicate, int nodeSize)
    {
        nint copy = (nint)qMalloc(28);
        int count = *(int*)((nint)data + 24);
        Buffer.MemoryCopy(data, (void*)copy, 28, 28);
        *(int*)(copy + 8) = 1;
        int* buckets = (int*)qMalloc((uint)(count * 4));
        *(int*)(copy + 4) = (int)buckets;
        for (int i = 0; i < count; i++) {
            int* link = &buckets[i];
            for (nint node = ((int*)*(int*)((nint)data + 4))[i]; node != (nint)data; node = *(int*)node) {
                void* made = qMalloc((uint)nodeSize);
                duplicate((void*)node, made);
                *link = (int)made;
                link = (int*)made;
            }
            *link = (int)copy;
        }
        return (QHashData*)copy;
    }

    /// <summary>
    /// String data: count at 0, length at 4, UTF-16 text from 8; a zero slot is the empty string.
    /// </summary>
    internal static unsafe void SetString(QString* text, string value)
    {
        int* data = (int*)qMalloc((uint)(8 + value.Length * 2));
        data[0] = 1;
        data[1] = value.Length;
        value.AsSpan().CopyTo(new Span<char>(data + 2, value.Length));
        *(int*)text = (int)data;
    }

    internal static unsafe string StringText(QString* text)
    {
        int* data = (int*)*(int*)text;
        return data == null ? "" : new string((char*)(data + 2), 0, data[1]);
    }

    /// <summary>
    /// Makes the string at target, uninitialized, share the text of source.
    /// </summary>
    internal static unsafe void CopyString(QString* target, QString* source)
    {
        if (*(int*)source != 0) {
            AtomicRef((QBasicAtomicInt*)*(int*)source);
        }
        *(int*)target = *(int*)source;
    }

    internal static unsafe QString* AssignString(QString* target, QString* source)
    {
        if (*(int*)target != *(int*)source) {
            QString old = *target;
            CopyString(target, source);
            DestroyString(&old);
        }
        return target;
    }

    internal static unsafe void DestroyString(QString* text)
    {
        if (*(int*)text != 0 && !DerefAtomic((QBasicAtomicInt*)*(int*)text)) {
            qFree((void*)*(int*)text);
        }
    }

    /// <summary>
    /// Whether the two strings hold the same text.
    /// </summary>
    internal static unsafe bool StringEquals(QString* text, QString* other)
    {
        return StringText(text) == StringText(other);
    }

    /// <summary>
    /// Pixmap data, shared by copies: count at 0; a pixmap holds it at 8. The images are not in the
    /// first commit, so every pixmap is blank.
    /// </summary>
    internal static unsafe void CopyPixmapData(QPixmap* target, QPixmap* source)
    {
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        if (*(int*)((nint)source + 8) != 0) {
            AtomicRef((QBasicAtomicInt*)*(int*)((nint)source + 8));
        }
    }

    internal static unsafe QPixmap* AssignPixmap(QPixmap* target, QPixmap* source)
    {
        QPixmap old = *target;
        CopyPixmapData(target, source);
        DeletePixmap(&old);
        return target;
    }

    internal static unsafe void DeletePixmap(QPixmap* pixmap)
    {
        int data = *(int*)((nint)pixmap + 8);
        if (data != 0 && !DerefAtomic((QBasicAtomicInt*)data)) {
            qFree((void*)data);
        }
    }

    /// <summary>
    /// A widget's native block of the size given, with its state beside it.
    /// </summary>
    internal static unsafe QWidget* NewWidget(uint size)
    {
        void* widget = Allocate(size);
        Widget.All[(nint)widget] = new Widget();
        return (QWidget*)widget;
    }

    internal static unsafe void ShowWidget(QWidget* widget)
    {
        Widget.Of(widget).Visible = true;
    }

    internal static unsafe void HideWidget(QWidget* widget)
    {
        Widget.Of(widget).Visible = false;
    }

    internal static unsafe bool IsWidgetVisible(QWidget* widget)
    {
        return Widget.Of(widget).Visible;
    }

    internal static unsafe void SetWidgetEnabled(QWidget* widget, bool enabled)
    {
        Widget.Of(widget).Enabled = enabled;
    }

    internal static unsafe void SetWidgetTitle(QWidget* widget, QString* title)
    {
        Widget.Of(widget).Title = StringText(title);
    }

    internal static unsafe QWidget* StackedWidgetAt(QStackedWidget* stack, int index)
    {
        List<nint> pages = Widget.Of(stack).Pages;
        return index >= 0 && index < pages.Count ? (QWidget*)pages[index] : null;
    }

    /// <summary>
    /// The number of pages.
    /// </summary>
    internal static unsafe int StackedWidgetCount(QStackedWidget* stack)
    {
        return Widget.Of(stack).Pages.Count;
    }

    /// <summary>
    /// The index of the page shown.
    /// </summary>
    internal static unsafe int StackedWidgetCurrentIndex(QStackedWidget* stack)
    {
        return Widget.Of(stack).Current;
    }

    internal static unsafe void SetStackedIndex(QStackedWidget* stack, int index)
    {
        Widget.Of(stack).Current = index;
    }

    internal static unsafe QWidget* CurrentStackedWidget(QStackedWidget* stack)
    {
        return StackedWidgetAt(stack, Widget.Of(stack).Current);
    }

    internal static unsafe void InsertStackedWidget(QStackedWidget* stack, int index, QWidget* page)
    {
        Widget state = Widget.Of(stack);
        state.Pages.Insert(index, (nint)page);
        if (state.Current == -1 || index <= state.Current) {
            state.Current++;
        }
    }

    /// <summary>
    /// Takes the page out of the stack.
    /// </summary>
    internal static unsafe void RemoveStackedWidget(QStackedWidget* stack, QWidget* page)
    {
        Widget state = Widget.Of(stack);
        int index = state.Pages.IndexOf((nint)page);
        if (index >= 0) {
            state.Pages.RemoveAt(index);
            state.Current = Math.Min(state.Current - (index < state.Current ? 1 : 0), state.Pages.Count - 1);
        }
    }

    internal static unsafe void InsertComboBoxItem(QComboBox* combo, int index, QString* text)
    {
        Widget state = Widget.Of(combo);
        state.Items.Insert(index, StringText(text));
        if (state.Current == -1 || index <= state.Current) {
            state.Current++;
        }
    }

    /// <summary>
    /// Takes the item at index out of the combo box.
    /// </summary>
    internal static unsafe void RemoveComboBoxItem(QComboBox* combo, int index)
    {
        Widget state = Widget.Of(combo);
        if (index >= 0 && index < state.Items.Count) {
            state.Items.RemoveAt(index);
            state.Current = Math.Min(state.Current - (index < state.Current ? 1 : 0), state.Items.Count - 1);
        }
    }

    internal static unsafe void SetComboBoxCurrentIndex(QComboBox* combo, int index)
    {
        Widget.Of(combo).Current = index;
    }

    internal static unsafe void SetComboBoxItemText(QComboBox* combo, int index, QString* text)
    {
        Widget.Of(combo).Items[index] = StringText(text);
    }

    internal static unsafe void SetSliderValue(QAbstractSlider* slider, int value)
    {
        Widget.Of(slider).Value = value;
    }

    /// <summary>
    /// Empties the list widget.
    /// </summary>
    internal static unsafe void ClearListWidget(QListWidget* list)
    {
        Widget.Of(list).Items.Clear();
    }

    /// <summary>
    /// The option holds nothing that the stand-in must release.
    /// </summary>
    internal static unsafe void DestroyListViewItemOption(QStyleOptionQ3ListViewItem* item)
    {
    }

    internal static unsafe void DeleteObjectLater(QObject* item)
    {
        Widget.Of(item).DeleteScheduled = true;
    }

    /// <summary>
    /// The stand-in's Qt classes declare no meta-methods or properties of their own, so every id
    /// is left for the class that calls.
    /// </summary>
    internal static unsafe int InvokeWidgetMetaMethod(QWidget* widget, QMetaObject.Call call, int id, void** args)
    {
        return id;
    }

    internal static unsafe void ConnectSignal(QObject* sender, int signal, Action<nint> slot)
    {
        connections.Add(((nint)sender, signal, slot));
    }

    /// <summary>
    /// Calls every slot connected to the signal with its arguments (slot 0 the result, then one a
    /// parameter).
    /// </summary>
    internal static unsafe void ActivateSignal(QObject* sender, int signal, void** args)
    {
        foreach (var connection in connections.ToArray()) {
            if (connection.Sender == (nint)sender && connection.Signal == signal) {
                connection.Slot((nint)args);
            }
        }
    }

    internal static bool RegisterResourceData(string name)
    {
        return resources.Add(name);
    }

    internal static bool UnregisterResourceData(string name)
    {
        return resources.Remove(name);
    }

    internal static bool IsResourceRegistered(string name)
    {
        return resources.Contains(name);
    }

    /// <summary>
    /// There is no display, so the event loop returns at once.
    /// </summary>
    internal static int ExecEventLoop()
    {
        return 0;
    }
}
