// Stand-in for the Qt 4 library, the C runtime and the C++/CLI loader as the programming tool calls
// them. Where the wizard part's stand-in (stubs/*.cs) already does the work under another name, the
// name here forwards to it; the module's start-up state is the one those stand-ins keep.
extern alias W;
using Core = W::Module1;

internal unsafe partial class Module1
{
    internal static ref uint __native_dllmain_reason => ref Core.__native_dllmain_reason;
    internal static ref uint __native_vcclrit_reason => ref Core.__native_vcclrit_reason;
    internal static ref __enative_startup_state __native_startup_state => ref Core.__native_startup_state;
    internal static ref delegate*<void>* __onexitbegin_app_domain => ref Core.__onexitbegin_app_domain;
    internal static ref delegate*<void>* __onexitend_app_domain => ref Core.__onexitend_app_domain;
    internal static ref uint __exit_list_size_app_domain => ref Core.__exit_list_size_app_domain;
    internal static ref delegate*<void>* AtExitBegin => ref Core.ExitListBegin;
    internal static ref delegate*<void>* AtExitEnd => ref Core.ExitListEnd;
    internal static ref uint AtExitListSize => ref Core.ExitListSize;
    internal static ref int ActiveHostCount => ref Core.DomainCount;
    internal static ref int ShutdownRequests => ref Core.ThreadCount;
    internal static ref int ExitGuard => ref Core.ExitGuard;
    internal static ref int InitDepth => ref Core.InitDepth;
    internal static ref void* ManagedHostHandle => ref Core.HeapHandle;
    internal static ref bool IsShuttingDown => ref Core.IsInitialized;
    internal static ref bool ProcessExiting => ref Core.ProcessInitialized;
    internal static ref bool ExitInProgress => ref Core.DomainInitialized;
    internal static ref bool CleanupRequired => ref Core.NativeInitialized;
    internal static ref Hosting.Progress.State DefProgress => ref Core.ThreadState;
    internal static ref Hosting.Progress.State EaProgress => ref Core.ShutdownState;
    internal static ref Hosting.Progress.State EiProgress => ref Core.WorkerState;
    internal static ref Hosting.Progress.State DdvProgress => ref Core.StartupState;
    internal static void _cexit() => Core._cexit();
    internal static void* _encode_pointer(void* pointer) => Core._encode_pointer(pointer);
    internal static void _exit_callback() => Core._exit_callback();
    internal static void _app_exit_callback() => Core._app_exit_callback();
    internal static object GetLockObject() => Core.GetStoredObject();
    internal static void SetLockObject(object value) => Core.StoreObject(value);
    internal static void ReleaseLock() => Core.ClearStoredObject();
    internal static bool NeedsProcessCleanup() => Core.IsProcessScope();
    internal static bool NeedsDomainCleanup() => Core.IsDomainScope();
    internal static void InitializeDefaultDomainCore() => Core.InitializeDefaultDomain();
    internal static void AddUnloadHandler(System.EventHandler handler) => Core.AddApplicationExitHandler(handler);
    internal static void ReportCleanupFailure(System.Exception inner, System.Exception cleanup) => Core.ChainException(inner, cleanup);
    internal static void RaiseLoadFailure(string message, System.Exception inner) => Core.LogFatalError(message, inner);
    /// <summary>
    /// The loader's stages for this module in order: the default domain, native start-up with the exit lists, the unload registration.
    /// </summary>
    internal static void InitializeCore(Hosting.LanguageSupport* self) { InitializeDefaultDomain(self); __native_startup_state=__enative_startup_state.__initializing; _initatexit_m(); _initatexit_app_domain(); __native_startup_state=__enative_startup_state.__initialized; CleanupRequired=ProcessExiting=ExitInProgress=true; RegisterUnloadEvents(self); }
    /// <summary>
    /// The last host has gone: the native exit work runs.
    /// </summary>
    internal static void ReleaseLastHost() { NativeExitCallback(null); }
    internal static bool DerefAtomic(QBasicAtomicInt* atomic) => Core.DerefAtomic(atomic);
    internal static bool AtomicNotEquals(QBasicAtomicInt* atomic, int value) => Core.AtomicNotEquals(atomic, value);
    internal static bool AtomicEquals(QBasicAtomicInt* atomic, int value) => Core.AtomicEquals(atomic, value);
    internal static void* qMalloc(uint size) => Core.qMalloc(size);
    internal static void qFree(void* block) => Core.qFree(block);
    internal static void delete(void* block) => Core.delete(block);
    internal static QString* StringAssign(QString* target, QString* source) => Core.AssignString(target, source);
    internal static void StringDetach(QString* text) => Core.DestroyString(text);
    internal static void ListInit(ListHandle* list) => Core.InitList(list);
    internal static void ListAppendList(ListHandle* list, ListHandle* other) => Core.AppendList(list, other);
    internal static void** ListAtIndex(QListData* list, int i) => Core.ListAt(list, i);
    internal static void** ListBegin(QListData* list) => Core.ListBegin(list);
    internal static void** ListEnd(QListData* list) => Core.ListEnd(list);
    internal static int ListCount(QListData* list) => Core.ListSize(list);
    internal static QListData.Data* ListDataDetach(QListData* list) => Core.ListDataDetach(list);
    internal static void StringListDestroy(QStringList* list) => Core.ReleaseStringList(list);
    /// <summary>
    /// Detaches the list, then puts a copy of the string in a new node at its end.
    /// </summary>
    internal static void ListAppend(ListHandle* list, QString* text) { ListDetach(list); Core.CopyString((QString*)Core.ListGrow((QListData*)list, 1), text); }
    /// <summary>
    /// The combo box's selected index.
    /// </summary>
    internal static int ComboBoxCurrentIndex(QComboBox* combo) => Widget.Of(combo).Current;
    /// <summary>
    /// This only stores the index. Qt's QComboBox also emits currentIndexChanged when the index
    /// changes, so no slot runs here.
    /// </summary>
    internal static void ComboBoxSetCurrentIndex(QComboBox* combo, int index) => Core.SetComboBoxCurrentIndex(combo, index);
    internal static void WidgetSetVisible(QWidget* widget, bool visible) => Widget.Of(widget).Visible=visible;
    /// <summary>
    /// This only stores the text, unlike Qt, whose QLineEdit::setText emits textChanged.
    /// </summary>
    internal static void LineEditSetText(int lineEdit, QString* text) => Widget.Of((void*)lineEdit).Text=Core.StringText(text);
    /// <summary>
    /// This sets the flag even on a non-checkable button and emits nothing. Qt ignores setChecked
    /// on such a button and emits toggled when the state changes.
    /// </summary>
    internal static void AbstractButtonSetChecked(QAbstractButton* button, bool check) => Widget.Of(button).Checked=check;
    /// <summary>
    /// Hands the event's memory back.
    /// </summary>
    internal static void EventDestroy(QEvent* e) => Core.delete(e);
    /// <summary>
    /// In Qt, QDialog, QObject and QThread handle their own signals and slots in qt_metacall and
    /// lower id by their count. Here every id comes back unchanged.
    /// </summary>
    internal static int DialogMetacall(QDialog* self, QMetaObject.Call call, int id, void** args) => Core.InvokeWidgetMetaMethod((QWidget*)self, call, id, args);
    internal static int ObjectMetacall(QObject* self, QMetaObject.Call call, int id, void** args) => Core.InvokeWidgetMetaMethod((QWidget*)self, call, id, args);
    internal static int ThreadMetacall(QThread* self, QMetaObject.Call call, int id, void** args) => Core.InvokeWidgetMetaMethod((QWidget*)self, call, id, args);
}
