using CrtImplementationDetails;

internal partial class Module1
{
    internal static int ResourceInitResult;

    internal static unsafe int Main()
    {
        LanguageSupport support;
        InitNativeHandle(&support);
        InitializeNative(&support);
        InitResources();
        MCEWizard* wizard = NewWizard();
        ShowWidget((QWidget*)wizard);
        int result = ExecEventLoop();
        qCleanupResources_mcewizard__dest_class__ resources;
        CleanupResources(&resources);
        FreeNativeHandle(&support);
        return result;
    }

    internal static int qInitResources_mcewizard()
    {
        RegisterResourceData("mcewizard");
        return 1;
    }

    internal static int qCleanupResources_mcewizard()
    {
        UnregisterResourceData("mcewizard");
        return 1;
    }

    internal static unsafe MCEWizard* NewWizard()
    {
        MCEWizard* wizard = (MCEWizard*)NewWidget(112);
        *(int*)((nint)wizard + 104) = (int)NewWidget(20);
        *(int*)((nint)wizard + 108) = (int)NewWidget(20);
        return wizard;
    }

    internal static unsafe MultiPageWidget* NewMultiPageWidget()
    {
        MultiPageWidget* widget = (MultiPageWidget*)NewWidget(28);
        *(int*)((nint)widget + 20) = (int)NewWidget(20);
        *(int*)((nint)widget + 24) = (int)NewWidget(20);
        return widget;
    }

    internal static unsafe checkAndCalc* NewCheckAndCalc()
    {
        checkAndCalc* page = (checkAndCalc*)NewWidget(64);
        *(int*)((nint)page + 20 + 24) = (int)NewWidget(20);
        *(int*)((nint)page + 20 + 28) = (int)NewWidget(20);
        *(int*)((nint)page + 20 + 40) = (int)NewWidget(20);
        return page;
    }

    /// <summary>
    /// Four sliders and no saved row positions (-1).
    /// </summary>
    internal static unsafe advancedPage* NewAdvancedPage()
    {
        advancedPage* page = (advancedPage*)NewWidget(92);
        for (int offset = 24; offset <= 36; offset += 4) {
            *(int*)((nint)page + offset) = (int)NewWidget(20);
            *(int*)((nint)page + offset + 52) = -1;
        }
        return page;
    }

    internal static unsafe calculate* NewCalculate()
    {
        return (calculate*)Allocate(52);
    }

    internal static unsafe buttonPresses* NewButtonPresses()
    {
        return (buttonPresses*)NewWidget(24);
    }

    /// <summary>
    /// The page goes into the stack at index and its title into the combo box at the same place.
    /// </summary>
    internal static unsafe void InsertPage(MultiPageWidget* widget, int index, QWidget* page)
    {
        InsertStackedWidget((QStackedWidget*)*(int*)((nint)widget + 20), index, page);
        QString title;
        SetString(&title, Widget.Of(page).Title);
        InsertComboBoxItem((QComboBox*)*(int*)((nint)widget + 24), index, &title);
        DestroyString(&title);
    }

    /// <summary>
    /// Signal 0, currentIndexChanged(int).
    /// </summary>
    internal static unsafe void EmitCurrentIndexChanged(MultiPageWidget* widget, int index)
    {
        void** args = stackalloc void*[] { null, &index };
        ActivateSignal((QObject*)widget, 0, args);
    }

    /// <summary>
    /// Signal 1, pageTitleChanged(QString).
    /// </summary>
    internal static unsafe void EmitPageTitleChanged(MultiPageWidget* widget, QString* title)
    {
        void** args = stackalloc void*[] { null, title };
        ActivateSignal((QObject*)widget, 1, args);
    }

    internal static unsafe QString* StringNodeValue(StringList.Node* node)
    {
        return (QString*)node;
    }

    internal static unsafe int* IntNodeValue(IntList.Node* node)
    {
        return (int*)node;
    }

    internal static unsafe customLineEdit** LineEditNodeValue(LineEditList.Node* node)
    {
        return (customLineEdit**)node;
    }

    /// <summary>
    /// An empty list with its own data.
    /// </summary>
    internal static unsafe StringList* InitList(StringList* list)
    {
        byte* data = (byte*)qMalloc(20);
        *(int*)data = 1;
        data[16] = 1;
        *(int*)list = (int)data;
        return list;
    }

    /// <summary>
    /// The list shares the other's data and drops its own.
    /// </summary>
    internal static unsafe StringList* AssignList(StringList* list, StringList* other)
    {
        if (*(int*)list != *(int*)other) {
            AtomicRef((QBasicAtomicInt*)*(int*)other);
            ReleaseList(list);
            *(int*)list = *(int*)other;
        }
        return list;
    }

    /// <summary>
    /// Each node from..to gets a copy of the string in the node at the same place from source.
    /// </summary>
    internal static unsafe void CopyStringNodes(StringList* list, StringList.Node* from, StringList.Node* to, StringList.Node* source)
    {
        for (; from != to; from++, source++) {
            CopyString((QString*)from, (QString*)source);
        }
    }

    /// <summary>
    /// Appends copies of the other list's strings.
    /// </summary>
    internal static unsafe StringList* AppendList(StringList* list, StringList* other)
    {
        int count = ListSize((QListData*)other);
        if (count != 0) {
            DetachList(list);
            StringList.Node* nodes = (StringList.Node*)ListGrow((QListData*)list, count);
            CopyStringNodes(list, nodes, nodes + count, (StringList.Node*)ListBegin((QListData*)other));
        }
        return list;
    }

    /// <summary>
    /// Each node from..to gets its own copy of the question in the node at the same place from
    /// source.
    /// </summary>
    internal static unsafe void CopyListNodes(QuestionList* list, QuestionList.Node* from, QuestionList.Node* to, QuestionList.Node* source)
    {
        for (; from != to; from++, source++) {
            *(int*)from = (int)CopyQuestionData((questionData*)Allocate(40), (questionData*)*(int*)source);
        }
    }

    internal static unsafe void DestroyQuestionFields(questionData* question)
    {
        DestroyString((QString*)((nint)question + 36));
        DeletePixmap((QPixmap*)((nint)question + 24));
        for (int offset = 20; offset >= 0; offset -= 4) {
            DestroyString((QString*)((nint)question + offset));
        }
    }

    internal static unsafe void DestroyStringHashNode(StringHashNode* node)
    {
        DestroyString((QString*)((nint)node + 12));
        DestroyString((QString*)((nint)node + 8));
    }

    internal static unsafe void DuplicateStringHashNode(void* node, void* copy)
    {
        *(int*)((nint)copy + 4) = *(int*)((nint)node + 4);
        CopyString((QString*)((nint)copy + 8), (QString*)((nint)node + 8));
        CopyString((QString*)((nint)copy + 12), (QString*)((nint)node + 12));
    }

    internal static unsafe void DuplicateDoubleHashNode(void* node, void* copy)
    {
        *(int*)((nint)copy + 4) = *(int*)((nint)node + 4);
        CopyString((QString*)((nint)copy + 8), (QString*)((nint)node + 8));
        *(double*)((nint)copy + 16) = *(double*)((nint)node + 16);
    }

    /// <summary>
    /// Gives the string hash its own copy of the nodes, and frees the old data if this was its last
    /// user.
    /// </summary>
    internal static unsafe void DetachStringHashHelper(StringHash* hash)
    {
        QHashData* data = (QHashData*)*(int*)hash;
        QHashData* copy = HashDetachHelper(data, &DuplicateStringHashNode, 16);
        if (!DerefAtomic((QBasicAtomicInt*)((nint)data + 8))) {
            FreeStringHashData(hash, data);
        }
        *(int*)hash = (int)copy;
    }

    /// <summary>
    /// As DetachStringHashHelper, for the hash of doubles.
    /// </summary>
    internal static unsafe void DetachDoubleHashHelper(DoubleHash* hash)
    {
        QHashData* data = (QHashData*)*(int*)hash;
        QHashData* copy = HashDetachHelper(data, &DuplicateDoubleHashNode, 24);
        if (!DerefAtomic((QBasicAtomicInt*)((nint)data + 8))) {
            FreeDoubleHashData(hash, data);
        }
        *(int*)hash = (int)copy;
    }

    internal static unsafe StringHash* AssignCell(StringHash* target, StringHash* source)
    {
        if (*(int*)target != *(int*)source) {
            AtomicRef((QBasicAtomicInt*)(*(int*)source + 8));
            ReleaseStringHash(target);
            *(int*)target = *(int*)source;
        }
        return target;
    }

    /// <summary>
    /// The class holds no fields, so there is nothing to copy.
    /// </summary>
    internal static unsafe std.NativeCursor* AssignStdVector(std.NativeCursor* target, std.NativeCursor* source)
    {
        return target;
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static void lfi(int value)
    {
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static void lff(int value)
    {
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static unsafe void lep(calculate* calc)
    {
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static unsafe void lej(calculate* calc)
    {
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static unsafe void lek(calculate* calc)
    {
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static unsafe void lna(calculate* calc, bool value)
    {
    }

    // Stage of RunCalculation: its work is not in the first commit.
    internal static unsafe void lnb(calculate* calc)
    {
    }

    // Called by ResetPage: its work is not in the first commit.
    internal static unsafe void lly(advancedPage* page)
    {
    }

    // Called by PressButton: its work is not in the first commit.
    internal static unsafe void lmp(buttonPresses* buttons)
    {
    }

    // Called by ReleaseButton: its work is not in the first commit.
    internal static unsafe void lmq(buttonPresses* buttons)
    {
    }
}
