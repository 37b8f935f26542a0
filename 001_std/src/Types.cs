using System.Runtime.InteropServices;

/// <summary>
/// The wizard's main window: the back button at 104 and the next button at 108.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct MCEWizard { }

/// <summary>
/// The stacked widget at 20 and the combo box that names its pages at 24.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct MultiPageWidget { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct welcomePage { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct frontPage { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct textAnswerPage { }

/// <summary>
/// The form at 20: the check button at 44, the results button at 48, the results list at 60.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct checkAndCalc { }

/// <summary>
/// Sliders at 24 to 36, the index flag at 68, the index at 72, saved row positions at 76 to 88.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 92)]
internal struct advancedPage { }

/// <summary>
/// The stage arguments at 8 and 20 and the failure flag at 48.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
internal struct calculate { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct answerHandler { }

/// <summary>
/// The pressed state at 20.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct buttonPresses { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct customLineEdit { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct questionTree { }

/// <summary>
/// Six strings at 0 to 20, a pixmap at 24, one more string at 36.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct questionData { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct aboutDialog { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct resultsDialog { }

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct qCleanupResources_mcewizard__dest_class__ { }

/// <summary>
/// A list of strings; each node holds its string in place.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringList
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Node { }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IntList
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Node { }
}

/// <summary>
/// A list of questions; each node points at its own questionData.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QuestionList
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Node { }
}

/// <summary>
/// A list of line edits.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct LineEditList
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Node { }
}

/// <summary>
/// A list of list-view item options.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ItemOptionList
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Node { }
}

/// <summary>
/// A node of the string hash: next 0, hash 4, key 8, value 12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct StringHashNode { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct kx { }

/// <summary>
/// A node of the double hash: next 0, hash 4, key 8, value 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct DoubleHashNode { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct mz { }

/// <summary>
/// A hash of strings to doubles.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DoubleHash
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct iterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct const_iterator { }
}

internal partial struct StringHash
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct iterator { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct const_iterator { }
}

/// <summary>
/// Walks a string hash: the hash at 0, the current node at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct StringHashWalker { }

/// <summary>
/// Walks a double hash: the hash at 0, the current node at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct DoubleHashWalker { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dg { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dh { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct di { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dj { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dk { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dl { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dm { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dn { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct dq { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct er { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct es { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct et { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jb { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jd { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct je { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jf { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jg { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jh { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ji { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jj { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jk { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jl { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jo { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jp { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jq { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jr { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct js { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ju { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jv { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct jw { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kf { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kg { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kh { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kk { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kl { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ko { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kp { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct kq { }
