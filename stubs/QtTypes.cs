// Stand-in for the Qt 4 classes the code names: sized structs with the 32-bit layouts that the
// code reads. Qt itself is not here; the widgets' state lives in Widget (Qt.cs).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct QLatin1Char { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QStringList { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBasicAtomicInt { }

/// <summary>
/// List data: ref 0, alloc 4, begin 8, end 12, sharable 16, 4-byte nodes from 20.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QListData
{
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct Data { }
}

/// <summary>
/// Hash data: first 0, buckets 4, ref 8, size 12, node size 16, bucket count 24; a node is next 0,
/// hash 4, key 8, value 12 or 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct QHashData
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct Node { }
}

/// <summary>
/// Vector data: ref 0, alloc 4, size 8, elements from 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct QVectorData { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct QObject { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct QWidget { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct QStackedWidget { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct QComboBox { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct QListWidget { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct QAbstractSlider { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct QWheelEvent { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QStyleOptionQ3ListViewItem { }

internal struct QMetaObject
{
    internal enum Call { InvokeMetaMethod }
}

internal static class Qt
{
    internal enum AlignmentFlag { }
    internal enum MatchFlag { }
    internal enum ImageConversionFlag { }
}

internal struct QPainter
{
    internal enum RenderHint { }
}

internal struct QMessageBox
{
    internal enum StandardButton { }
}

internal struct QIODevice
{
    internal enum OpenModeFlag { }
}
