/*
 * Connects a multi-page wizard built on Qt widgets to managed code, and keeps the module's startup
 * and shutdown bookkeeping. The page helpers reach a multi-page widget's stacked widget and combo
 * box through pointers stored at fixed offsets, and move both together so the combo box follows
 * the shown page. Question lists share their node data by an atomic count: DetachList copies the
 * nodes only when the data is shared, and FreeListData destroys nodes from the end back, then
 * frees the block once the count is 0. The rest tracks load state in static flags and counters and
 * keeps a message in a GC handle for fatal-error reports. It also keeps a locale facet list that
 * is torn down at module exit, and a lock object guarded by a depth count.
 */
#pragma warning disable 0626
#pragma warning disable 0628
#pragma warning disable 0114
using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.VisualC;
using CrtImplementationDetails;

internal partial class Module1
{
  /// <summary>
  /// Casts the list to its shared list data, takes the node pointer at index and reads the string
  /// from that node; there is no range check here, so the caller must pass an index in [0, size).
  /// </summary>
  internal unsafe static QString* GetStringAt(StringList* list, int index)
  {
    qt_noop();
    QString* result = StringNodeValue((StringList.Node*)ListAt((QListData*)list, index));
    return result;
  }

  /// <summary>
  /// Returns the integer at index, or 0 when index is below 0 or at or past the list size; for a
  /// 3-item list, both -1 and 3 give 0, so a stored 0 and an out-of-range index look the same to
  /// the caller.
  /// </summary>
  internal unsafe static int GetIntAt(IntList* list, int index)
  {
    int result;
    if ( index < 0 || index >= ListSize((QListData*)list) )
      {
        result = 0;
      }
    else
      {
        result = *IntNodeValue((IntList.Node*)ListAt((QListData*)list, index));
      }
    return result;
  }

  /// <summary>
  /// Hides the widget; each Update*Page helper below makes this same single call for its own page
  /// type.
  /// </summary>
  internal unsafe static void UpdateWidget(MultiPageWidget* widget)
  {
    HideWidget((QWidget*)widget);
  }

  /// <summary>
  /// Appends by inserting at the current page count, so with 3 pages the new page goes in at index
  /// 3, after the last one.
  /// </summary>
  internal unsafe static void AddPage(MultiPageWidget* widget, QWidget* page)
  {
    InsertPage(widget, GetPageCount(widget), page);
  }

  /// <summary>
  /// The page is looked up before it leaves the stacked widget, because after removal the same
  /// index would name the next page; the combo box item at that index is then dropped so both keep
  /// matching positions.
  /// </summary>
  internal unsafe static void RemovePage(MultiPageWidget* widget, int index)
  {
    // The widget keeps its stacked widget pointer at offset 20 and its combo box pointer at offset
    // 24; every page helper here reads them the same way.
    QWidget* page = StackedWidgetAt((QStackedWidget*)*(int*)((nint)widget + 20), index);
    RemoveStackedWidget((QStackedWidget*)*(int*)((nint)widget + 20), page);
    RemoveComboBoxItem((QComboBox*)*(int*)((nint)widget + 24), index);
  }

  /// <summary>
  /// The count comes from the stacked widget alone; RemovePage and SetCurrentIndex update the combo
  /// box alongside it.
  /// </summary>
  internal unsafe static int GetPageCount(MultiPageWidget* widget)
  {
    int result = StackedWidgetCount((QStackedWidget*)*(int*)((nint)widget + 20));
    return result;
  }

  internal unsafe static int GetCurrentIndex(MultiPageWidget* widget)
  {
    int result = StackedWidgetCurrentIndex((QStackedWidget*)*(int*)((nint)widget + 20));
    return result;
  }

  /// <summary>
  /// Does nothing when index is already current, so choosing the same page twice emits no second
  /// signal; otherwise the stacked widget and then the combo box move before the signal, so
  /// listeners see both at the new index.
  /// </summary>
  internal unsafe static void SetCurrentIndex(MultiPageWidget* widget, int index)
  {
    if ( index != GetCurrentIndex(widget) )
      {
        SetStackedIndex((QStackedWidget*)*(int*)((nint)widget + 20), index);
        SetComboBoxCurrentIndex((QComboBox*)*(int*)((nint)widget + 24), index);
        EmitCurrentIndexChanged(widget, index);
      }
  }

  internal unsafe static QWidget* GetPage(MultiPageWidget* widget, int index)
  {
    QWidget* result = StackedWidgetAt((QStackedWidget*)*(int*)((nint)widget + 20), index);
    return result;
  }

  /// <summary>
  /// Renames only the current page: the combo box entry at the current index and the stacked
  /// widget's current page both get newTitle, and the change is emitted after both are set.
  /// </summary>
  internal unsafe static void SetPageTitle(MultiPageWidget* widget, QString* newTitle)
  {
    SetComboBoxItemText((QComboBox*)*(int*)((nint)widget + 24), GetCurrentIndex(widget), newTitle);
    SetWidgetTitle(CurrentStackedWidget((QStackedWidget*)*(int*)((nint)widget + 20)), newTitle);
    EmitPageTitleChanged(widget, newTitle);
  }

  internal unsafe static void UpdateWelcomePage(welcomePage* page)
  {
    HideWidget((QWidget*)page);
  }

  internal unsafe static void UpdateFrontPage(frontPage* page)
  {
    HideWidget((QWidget*)page);
  }

  internal unsafe static void UpdateTextAnswerPage(textAnswerPage* page)
  {
    HideWidget((QWidget*)page);
  }

  internal unsafe static void UpdateCheckAndCalcPage(checkAndCalc* page)
  {
    HideWidget((QWidget*)page);
  }

  /// <summary>
  /// The list widget pointer sits at offset 60 of the page (20 + 40), the same base-plus-field
  /// pattern as the other page offsets.
  /// </summary>
  internal unsafe static void ClearResults(checkAndCalc* page)
  {
    ClearListWidget((QListWidget*)*(int*)((nint)page + 20 + 40));
  }

  internal unsafe static void SetResultsEnabled(checkAndCalc* page, [MarshalAs(UnmanagedType.U1)] bool status)
  {
    SetWidgetEnabled((QWidget*)*(int*)((nint)page + 20 + 24), false);
    SetWidgetEnabled((QWidget*)*(int*)((nint)page + 20 + 28), status);
  }

  internal unsafe static void SetHeading(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetSubtitle(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetBody(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetFooter(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetVisibleFlag(frontPage* page, [MarshalAs(UnmanagedType.U1)] bool d)
  {
  }

  internal unsafe static void SetLabel(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetEnabledFlag(frontPage* page, [MarshalAs(UnmanagedType.U1)] bool d)
  {
  }

  internal unsafe static void SetTooltip(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetCaption(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetHint(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetOrder(frontPage* page, int d)
  {
  }

  internal unsafe static void SetSpacing(frontPage* page, int d)
  {
  }

  internal unsafe static void SetIconText(frontPage* page, QString* d)
  {
  }

  internal unsafe static void SetWelcomeText(welcomePage* page, QString* d)
  {
  }

  /// <summary>
  /// Reads the whole 4-byte flag word as a raw int.
  /// </summary>
  internal unsafe static int ReadFlags(Alignment* handle)
  {
    int result = *(int*)handle;
    return result;
  }

  /// <summary>
  /// Writes the single hint as the whole flag word, so any hints set before are replaced, not
  /// combined; the same pointer is returned for chaining.
  /// </summary>
  internal unsafe static RenderHints* SetFromRenderHint(RenderHints* hint, QPainter.RenderHint f)
  {
    *(int*)hint = (int)f;
    return hint;
  }

  /// <summary>
  /// Zeroes the flag word; d is not read.
  /// </summary>
  internal unsafe static RenderHints* SetToNull(RenderHints* hint, void** d)
  {
    *(int*)hint = 0;
    return hint;
  }

  internal unsafe static void ReleaseTree(questionTree* tree)
  {
    DeleteObjectLater((QObject*)tree);
  }

  /// <summary>
  /// Copies member by member: six strings at offsets 0 to 20 in 4-byte steps, then the 12-byte
  /// pixmap at 24, which spans bytes 24 to 35, so the last string sits at 36; target is returned so
  /// calls can chain.
  /// </summary>
  internal unsafe static questionData* CopyQuestionData(questionData* target, questionData* d)
  {
    Module1.CopyString((QString*)target, (QString*)d);
    Module1.CopyString((QString*)((nint)target + 4), (QString*)((nint)d + 4));
    Module1.CopyString((QString*)((nint)target + 8), (QString*)((nint)d + 8));
    Module1.CopyString((QString*)((nint)target + 12), (QString*)((nint)d + 12));
    Module1.CopyString((QString*)((nint)target + 16), (QString*)((nint)d + 16));
    Module1.CopyString((QString*)((nint)target + 20), (QString*)((nint)d + 20));
    Module1.CopyPixmapData((QPixmap*)((nint)target + 24), (QPixmap*)((nint)d + 24));
    Module1.CopyString((QString*)((nint)target + 36), (QString*)((nint)d + 36));
    return target;
  }

  /// <summary>
  /// Call before writing to the list, so that the list owns data no other holder sees.
  /// </summary>
  internal unsafe static void DetachList(QuestionList* list)
  {
    // The list is detached only when its data is shared, that is when the count is not 1.
    if ( AtomicNotEquals((QBasicAtomicInt*)*(int*)list, 1) )
      {
        DetachListHelper(list);
      }
  }

  /// <summary>
  /// Order matters: the old first node is saved before ListDataDetach swaps in new data, then nodes
  /// are copied from that old begin into the new begin..end range. The old block's count drops only
  /// after that; if it reaches 0, FreeListData destroys the old nodes and frees the block.
  /// </summary>
  internal unsafe static void DetachListHelper(QuestionList* list)
  {
    QuestionList.Node* begin = (QuestionList.Node*)ListBegin((QListData*)list);
    QListData.Data* data = ListDataDetach((QListData*)list);
    CopyListNodes(list, (QuestionList.Node*)ListBegin((QListData*)list), (QuestionList.Node*)ListEnd((QListData*)list), begin);
    if ( !DerefAtomic((QBasicAtomicInt*)data) )
      FreeListData(list, data);
  }

  internal unsafe static void FreeListData(QuestionList* list, QListData.Data* d)
  {
    // Node slots follow a 20-byte header as 4-byte pointers, and the ints at offsets 8 and 12 give
    // the first slot and the end slot; begin 2 and end 5 give from at offset 28 and to at 40, one
    // past the last node at 36.
    QuestionList.Node* from = (QuestionList.Node*)((nint)d + 20 + *(int*)((nint)d + 8) * 4);
    QuestionList.Node* to = (QuestionList.Node*)((nint)d + 20 + *(int*)((nint)d + 12) * 4);
    DestroyNodes(list, from, to);
    // The memory is released only if the count is 0, so a holder that still counts keeps it.
    if ( AtomicEquals((QBasicAtomicInt*)d, 0) )
      {
        qFree((void*)d);
      }
  }

  /// <summary>
  /// Walks back from to, stepping down one 4-byte slot before each read, so the slot at to itself
  /// is never read and the last node goes first; null slots are skipped.
  /// </summary>
  internal unsafe static void DestroyNodes(QuestionList* list, QuestionList.Node* from, QuestionList.Node* to)
  {
    while ( (nint)from != (nint)to )
      {
        to = (QuestionList.Node*)((nint)to - 4);
        questionData* question = (questionData*)*(int*)to;
        if ( question != null )
          {
            DestroyQuestion(question, 1u);
          }
      }
  }

  /// <summary>
  /// Bit 0 of completeObject decides whether the memory is deleted after the fields are torn down;
  /// DestroyNodes passes 1, so each of its questions is fully freed. The pointer is returned either
  /// way.
  /// </summary>
  internal unsafe static void* DestroyQuestion(questionData* question, uint completeObject)
  {
    DestroyQuestionFields(question);
    if ( (completeObject & 1u) != 0u )
      {
        delete((void*)question);
      }
    void* result = (void*)question;
    return result;
  }

  /// <summary>
  /// This and the two meta-call handlers below only forward to the base widget handler and return
  /// the id it leaves.
  /// </summary>
  internal unsafe static int InvokeAboutDialogMetaCall(aboutDialog* dialog, QMetaObject.Call call, int _id, void** args)
  {
    _id = InvokeWidgetMetaMethod((QWidget*)dialog, call, _id, args);
    return _id;
  }

  internal unsafe static int InvokeTextAnswerMetaCall(textAnswerPage* page, QMetaObject.Call call, int _id, void** args)
  {
    _id = InvokeWidgetMetaMethod((QWidget*)page, call, _id, args);
    return _id;
  }

  internal unsafe static int InvokeResultsMetaCall(resultsDialog* dialog, QMetaObject.Call call, int _id, void** args)
  {
    _id = InvokeWidgetMetaMethod((QWidget*)dialog, call, _id, args);
    return _id;
  }

  internal static void InitResources()
  {
    ResourceInitResult = qInitResources_mcewizard();
  }

  internal unsafe static qCleanupResources_mcewizard__dest_class__* GetCleanupTarget(qCleanupResources_mcewizard__dest_class__* target)
  {
    return target;
  }

  internal unsafe static void CleanupResources(qCleanupResources_mcewizard__dest_class__* target)
  {
    qCleanupResources_mcewizard();
  }

  /// <summary>
  /// A reason of uint.MaxValue means no reason was recorded, so any other value, 0 included, counts
  /// as called.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDllMainCalled()
  {
    bool result;
    if ( __native_dllmain_reason == uint.MaxValue )
      {
        result = false;
      }
    else
      {
        result = true;
      }
    return result;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsProcessAttach()
  {
    return __native_dllmain_reason == 1u;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsProcessDetach()
  {
    return __native_dllmain_reason == 0u;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsVcclritCalled()
  {
    bool result;
    if ( __native_vcclrit_reason == uint.MaxValue )
      {
        result = false;
      }
    else
      {
        result = true;
      }
    return result;
  }

  /// <summary>
  /// Returns true in three cases: no DllMain reason recorded, a vcclrit reason recorded, or a
  /// DllMain reason other than 1 or 0, so reason 2 gives true. Only a recorded 0 or 1 with no
  /// vcclrit reason gives false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShouldSkipInitialization()
  {
    bool result;
    if (  __native_dllmain_reason == uint.MaxValue
          || __native_vcclrit_reason != uint.MaxValue
          || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u) )
      {
        result = true;
      }
    else
      {
        result = false;
      }
    return result;
  }

  internal unsafe static int KeepAliveCookie(void* cookie)
  {
    GC.KeepAlive((object)int.MaxValue);
    return 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShouldRunExit()
  {
    bool result;
    // True when process scope lacks ProcessInitialized, or when domain scope lacks
    // DomainInitialized while native startup is still uninitialized; both halves must hold their
    // scope test first.
    if ( (IsProcessScope() && !ProcessInitialized) || (IsDomainScope() && !DomainInitialized && __native_startup_state == __enative_startup_state.__uninitialized) )
      {
        result = true;
      }
    else
      {
        result = false;
      }
    return result;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInitialized2()
  {
    return Module1.SecondaryInitialized;
  }

  /// <summary>
  /// Each reset helper from here puts one static back to its starting value: a zero counter, a
  /// cleared flag, or the NotStarted progress state.
  /// </summary>
  internal static void ResetExitCounter()
  {
    Module1.ThreadCount = 0;
  }

  internal static void ResetExitGuard()
  {
    Module1.ExitGuard = 0;
  }

  internal static void ClearExitFlag()
  {
    Module1.IsInitialized = false;
  }

  internal static void ResetProgressStateA()
  {
    Module1.ThreadState = Progress.State.NotStarted;
  }

  internal static void ResetProgressStateB()
  {
    Module1.ShutdownState = Progress.State.NotStarted;
  }

  internal static void ResetProgressStateC()
  {
    Module1.WorkerState = Progress.State.NotStarted;
  }

  internal static void ResetProgressStateD()
  {
    Module1.StartupState = Progress.State.NotStarted;
  }

  /// <summary>
  /// The message is stored before the step it describes, so it is already in the handle if that
  /// step throws; InitializeNative reads the same handle when it logs a failure.
  /// </summary>
  internal unsafe static void ReportInitFailure(LanguageSupport* support)
  {
    Module1.SetHandleTarget((NativeHandleBlock*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    Module1.InitializeDefaultDomain();
  }

  [DebuggerStepThrough]
  internal unsafe static void ReportUnloadRegistrationFailure(LanguageSupport* support)
  {
    // Same pattern: the message comes first, then OnDomainUnload is registered to run on
    // application exit.
    Module1.SetHandleTarget((NativeHandleBlock*)support, "The C++ module failed to load during registration for the unload events.\n");
    Module1.AddApplicationExitHandler(new EventHandler(Module1.OnDomainUnload));
  }

  internal static void InvokeAppExitCallback()
  {
    _app_exit_callback();
  }

  /// <summary>
  /// Runs the exit callback and clears ProcessInitialized. The C runtime exit and the startup-state
  /// reset happen only if native init had run, and clearing NativeInitialized makes a second call
  /// skip _cexit. The result is 0 on every path.
  /// </summary>
  internal unsafe static int ProcessExit(void* cookie)
  {
    _exit_callback();
    Module1.ProcessInitialized = false;
    if ( Module1.NativeInitialized )
      {
        _cexit();
        __native_startup_state = __enative_startup_state.__uninitialized;
        Module1.NativeInitialized = false;
      }
    Module1.DomainInitialized = false;
    return 0;
  }

  [PrePrepareMethod]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static void OnDomainUnload(object source, EventArgs arguments)
  {
    // The exchange on ExitGuard makes the unload work run at most once, even when several unload
    // events arrive.
    if ( Module1.ThreadCount != 0 && Interlocked.Exchange(ref Module1.ExitGuard, 1) == 0 )
      {
        // The decrement that brings DomainCount from 1 to 0 marks the last domain, and only that
        // one runs CleanupProcess after the app exit callback.
        bool lastDomain = Interlocked.Decrement(ref Module1.DomainCount) == 0;
        _app_exit_callback();
        if ( lastDomain )
          {
            Module1.CleanupProcess();
          }
      }
  }

  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal unsafe static void OnUnloadFailure(LanguageSupport* support, Exception innerException)
  {
    try
      {
        bool lastDomain = Interlocked.Decrement(ref Module1.DomainCount) == 0;
        Module1.InvokeAppExitCallback();
        if ( lastDomain )
          {
            Module1.CleanupProcess();
          }
      }
    catch ( Exception exception )
      {
        Module1.ChainException(innerException, exception);
      }
    catch
      {
        Module1.ChainException(innerException, null);
      }
  }

  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [DebuggerStepThrough]
  internal unsafe static void InitializeNative(LanguageSupport* support)
  {
    // counted records whether DomainCount was raised, so a failure before the increment doesn't
    // lead OnUnloadFailure to decrement it.
    bool counted = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
      {
        Module1.SetHandleTarget((NativeHandleBlock*)support, "The C++ module failed to load.\n");
        RuntimeHelpers.PrepareConstrainedRegions();
        // The increment sits in the finally of an empty try within a prepared constrained region,
        // so it and the set of counted can't be split by an asynchronous abort.
        try
          {
          }
        finally
          {
            Interlocked.Increment(ref Module1.DomainCount);
            counted = true;
          }
        Module1.RunNativeInitialization(support);
      }
    catch ( Exception exception )
      {
        if ( counted )
          {
            Module1.OnUnloadFailure(support, exception);
          }
        // Logs with whatever message was set last on the handle, which names the step that was
        // running when the failure happened.
        Module1.LogFatalError(Module1.GetHandleTarget((NativeHandleBlock*)support), exception);
      }
    catch
      {
        if ( counted )
          {
            Module1.OnUnloadFailure(support, null);
          }
        Module1.LogFatalError(Module1.GetHandleTarget((NativeHandleBlock*)support), (Exception)null);
      }
  }

  internal unsafe static LanguageSupport* InitNativeHandle(LanguageSupport* support)
  {
    Module1.AllocHandle((NativeHandleBlock*)support);
    return support;
  }

  internal unsafe static void FreeNativeHandle(LanguageSupport* support)
  {
    Module1.FreeHandle((NativeHandleBlock*)support);
  }

  [DebuggerStepThrough]
  internal unsafe static NativeHandleBlock* AllocHandle(NativeHandleBlock* block)
  {
    // Allocates a handle with no target and keeps its value in the block's first pointer slot. The
    // other handle helpers read it from there, so AllocHandle must run first and FreeHandle last;
    // FreeHandle nulls the slot after freeing.
    IntPtr handle = (IntPtr)GCHandle.Alloc((object)null);
    *(void**)block = handle.ToPointer();
    return block;
  }

  [DebuggerStepThrough]
  internal unsafe static void FreeHandle(NativeHandleBlock* block)
  {
    GCHandle handle = (GCHandle)new IntPtr(*(void**)block);
    handle.Free();
    *(void**)block = null;
  }

  [DebuggerStepThrough]
  internal unsafe static NativeHandleBlock* SetHandleTarget(NativeHandleBlock* block, string t)
  {
    GCHandle handle = (GCHandle)new IntPtr(*(void**)block);
    // A normal GC handle keeps its target alive, so the message string stays reachable while only
    // the native block refers to it.
    handle.Target = (object)t;
    return block;
  }

  internal unsafe static string GetHandleTarget(NativeHandleBlock* block)
  {
    GCHandle handle = (GCHandle)new IntPtr(*(void**)block);
    return (string)handle.Target;
  }

  internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
  {
    // A nonzero result from registering pf ends the process with abort.
    if ( _atexit_m_appdomain(pf) != 0 )
      abort();
  }

  internal unsafe static std._Fac_node* InitFacetNode(std._Fac_node* node, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
  {
    *(int*)node = (int)_Nextarg;
    *(int*)((nint)node + 4) = (int)_Facptrarg;
    return node;
  }

  /// <summary>
  /// Pops nodes from FacetHead one at a time, reading the next link from a node's first word before
  /// destroying that node, so the list is empty at the end.
  /// </summary>
  internal unsafe static void _Fac_tidy_m()
  {
    std._Fac_node* node;
    int errorMode = 0;
    bool modeSet = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
      {
        RuntimeHelpers.PrepareConstrainedRegions();
        try
          {
          }
        finally
          {
            // SetErrorMode runs in a finally so that modeSet is true exactly when it ran, and the
            // outer finally calls RaiseSignal only in that case.
            Module1.SetErrorMode(errorMode);
            modeSet = true;
          }
        while ( Module1.FacetHead != null )
          {
            node = Module1.FacetHead;
            Module1.FacetHead = (std._Fac_node*)*(int*)Module1.FacetHead;
            Module1.DestroyFacetNode(node, 1u);
          }
      }
    finally
      {
        if ( modeSet )
          {
            Module1.RaiseSignal(errorMode);
          }
      }
  }

  internal unsafe static void* DestroyFacetNode(std._Fac_node* node, uint completeObject)
  {
    Module1.ReleaseFacetNode(node);
    if ( (completeObject & 1u) != 0u )
      {
        delete((void*)node);
      }
    return (void*)node;
  }

  internal unsafe static void AddFacet(std.locale.facet* facet)
  {
    // An empty list registers the tidy routine for module exit, which is the case when the first
    // facet is added.
    if ( Module1.FacetHead == null )
      {
        Module1._AtModuleExit_m(&Module1._Fac_tidy_m);
      }
    // The 8-byte node holds the old head in its first word and the facet in its second, so each
    // new facet is pushed on the front.
    std._Fac_node* node = (std._Fac_node*)Module1.Allocate(8u);
    bool constructed = false;
    std._Fac_node* head;
    try
      {
        if ( node != null )
          {
            *(int*)node = (int)Module1.FacetHead;
            *(int*)((nint)node + 4) = (int)facet;
            head = node;
          }
        else
          {
            head = null;
          }
        constructed = true;
      }
    finally
      {
        // constructed stays false only if the node setup throws, and in that case the node is
        // deleted here.
        if ( !constructed )
          delete((void*)node);
      }
    Module1.FacetHead = head;
  }

  [SpecialName]
  internal unsafe static std.NativeOwner* AssignOwner(std.NativeOwner* owner, std.NativeOwner* d)
  {
    return owner;
  }

  [DebuggerStepThrough]
  internal unsafe static ValueType GetStoredValue()
  {
    ValueType result;
    // Rebuilds the GCHandle from the stored pointer and returns it boxed; the result is null when
    // no handle is stored.
    if ( HeapHandle != null )
      result = (ValueType)GCHandle.FromIntPtr(new IntPtr(HeapHandle));
    else
      result = null;
    return result;
  }

  [DebuggerStepThrough]
  internal unsafe static void SetStoredValue(object value)
  {
    HeapHandle = null;
    StoreObject(value);
  }

  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool HasStoredValue()
  {
    bool result;
    if ( GetStoredObject() == null )
      {
        result = false;
      }
    else
      {
        result = true;
      }
    return result;
  }

  [DebuggerStepThrough]
  internal unsafe static void EnsureStorage()
  {
    // The first call, with nothing stored, stores a fresh lock object and starts InitDepth at 0.
    // Each call then adds 1, so two calls leave InitDepth at 2 and need two ExitLockScope calls
    // before the object is cleared.
    if ( !HasStoredValue() )
      {
        object value = new object();
        HeapHandle = null;
        StoreObject(value);
        InitDepth = 0;
      }
    InitDepth = InitDepth + 1;
  }

  [DebuggerStepThrough]
  internal static void ExitLockScope()
  {
    // Each call undoes one EnsureStorage, and the stored object is cleared only when the depth
    // returns to 0; ExitScopeCounter below does the same steps.
    InitDepth = InitDepth - 1;
    if ( InitDepth == 0 )
      {
        ClearStoredObject();
      }
  }

  [DebuggerStepThrough]
  internal static void EnterLock()
  {
    Monitor.Enter(GetStoredObject());
  }

  [DebuggerStepThrough]
  internal static void ExitLock()
  {
    Monitor.Exit(GetStoredObject());
  }

  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryEnterLock()
  {
    bool result = false;
    // Enters the monitor only when a lock object is stored and returns whether it did, so the
    // caller knows whether TryExitLock must follow.
    if ( HasStoredValue() )
      {
        Monitor.Enter(GetStoredObject());
        result = true;
      }
    return result;
  }

  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryExitLock()
  {
    bool result = false;
    if ( HasStoredValue() )
      {
        Monitor.Exit(GetStoredObject());
        result = true;
      }
    return result;
  }

  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool EnsureInitialized()
  {
    EnsureStorage();
    bool result = HasStoredValue();
    return result;
  }

  [DebuggerStepThrough]
  internal static void ExitScopeCounter()
  {
    InitDepth = InitDepth - 1;
    if ( InitDepth == 0 )
      {
        ClearStoredObject();
      }
  }

  [DebuggerStepThrough]
  internal unsafe static int _initatexit_m()
  {
    int result = 0;
    if ( Module1.EnsureInitialized() )
      {
        // The 128-byte block holds 32 four-byte entries, which is why the size is 32. End equals
        // begin for an empty list, and the begin pointer is stored encoded. The method returns 1
        // only when storage was set up.
        IntPtr block = Marshal.AllocHGlobal(128);
        Module1.ExitListBegin = (delegate*<void>*)_encode_pointer(block.ToPointer());
        Module1.ExitListEnd = Module1.ExitListBegin;
        Module1.ExitListSize = 32u;
        result = 1;
      }
    return result;
  }

  [DebuggerStepThrough]
  internal unsafe static int _initatexit_app_domain()
  {
    if ( Module1.EnsureInitialized() )
      {
        IntPtr block = Marshal.AllocHGlobal(128);
        __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(block.ToPointer());
        __onexitend_app_domain = __onexitbegin_app_domain;
        __exit_list_size_app_domain = 32u;
      }
    // Unlike _initatexit_m, this returns 1 whether or not the list was set up.
    return 1;
  }

  [DebuggerStepThrough]
  internal static ModuleHandle GetThisModuleHandle()
  {
    return typeof(ThisModule).Module.ModuleHandle;
  }

  [DebuggerStepThrough]
  internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
  {
    ModuleHandle module = Module1.GetThisModuleHandle();
    // Treats the pointer's value as a metadata token, resolves it to a method in this module and
    // returns that method's native entry point.
    RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
    IntPtr pointer = method.GetFunctionPointer();
    return (delegate*<void*>)pointer.ToPointer();
  }
}

/// <summary>
/// A 4-byte native value whose assignment goes through CopyFlags; the other 4-byte types below that
/// call CopyFlags in Assign have the same shape.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct Alignment
{
  [SpecialName]
  public unsafe static void Assign(Alignment* target, Alignment* source)
  {
    Module1.CopyFlags(target, source);
  }
}

/// <summary>
/// Assignment goes through AssignString and teardown through DestroyString, so copies and releases
/// of the 4-byte string handle stay paired.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal struct QString
{
  [SpecialName]
  public unsafe static void Assign(QString* target, QString* source)
  {
    Module1.AssignString(target, source);
  }

  [SpecialName]
  public unsafe static void Destroy(QString* target)
  {
    Module1.DestroyString(target);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal struct NativeSlot
{
  [SpecialName]
  public unsafe static void Assign(NativeSlot* target, NativeSlot* source)
  {
    Module1.CopyFlags(target, source);
  }
}

/// <summary>
/// At 12 bytes, this is why CopyQuestionData puts the string after the pixmap at offset 36 rather
/// than 28.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct QPixmap
{
  [SpecialName]
  public unsafe static void Assign(QPixmap* target, QPixmap* source)
  {
    Module1.AssignPixmap(target, source);
  }

  [SpecialName]
  public unsafe static void Destroy(QPixmap* target)
  {
    Module1.DeletePixmap(target);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct ImageConversionFlags
{
  [SpecialName]
  public unsafe static void Assign(ImageConversionFlags* target, ImageConversionFlags* source)
  {
    Module1.CopyFlags(target, source);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct NativeValue
{
  [SpecialName]
  public unsafe static void Assign(NativeValue* target, NativeValue* source)
  {
    Module1.CopyFlags(target, source);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct MessageBoxButtons
{
  [SpecialName]
  public unsafe static void Assign(MessageBoxButtons* target, MessageBoxButtons* source)
  {
    Module1.CopyFlags(target, source);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct MatchFlags
{
  [SpecialName]
  public unsafe static void Assign(MatchFlags* target, MatchFlags* source)
  {
    Module1.CopyFlags(target, source);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct OpenMode
{
  [SpecialName]
  public unsafe static void Assign(OpenMode* target, OpenMode* source)
  {
    Module1.CopyFlags(target, source);
  }
}

namespace std
{
  [DebugInfoInPDB]
  [MiscellaneousBits(64)]
  [NativeCppClass]
  internal struct NativeOwner
  {
    [SpecialName]
    public unsafe static void Assign(NativeOwner* target, NativeOwner* source)
    {
      Module1.AssignOwner(target, source);
    }
  }

  [NativeCppClass]
  [DebugInfoInPDB]
  [MiscellaneousBits(64)]
  internal struct NativeCursor
  {
    [SpecialName]
    public unsafe static void Assign(NativeCursor* target, NativeCursor* source)
    {
      Module1.AssignStdVector(target, source);
    }
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct RenderHints
{
  [SpecialName]
  public unsafe static void Assign(RenderHints* target, RenderHints* source)
  {
    Module1.CopyFlags(target, source);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal struct NativeBlock
{
  [SpecialName]
  public unsafe static void Assign(NativeBlock* target, NativeBlock* source)
  {
    Module1.CopyFlags(target, source);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal partial struct StringHash
{
  /// <summary>
  /// Assigned through AssignCell and released through ReleaseStringHash.
  /// </summary>
  [SpecialName]
  public unsafe static void Assign(StringHash* target, StringHash* source)
  {
    Module1.AssignCell(target, source);
  }

  [SpecialName]
  public unsafe static void Destroy(StringHash* target)
  {
    Module1.ReleaseStringHash(target);
  }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal struct NativeMarker
{
  [SpecialName]
  public unsafe static void Assign(NativeMarker* target, NativeMarker* source)
  {
    Module1.CopyFlags(target, source);
  }
}
