// Stand-in for the Qt 4 classes that only the programming tool names, sized as the code reads them.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QEvent { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct QCloseEvent { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct QDialog { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct QAbstractButton { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct QThread { }
internal struct QDialogButtonBox { internal enum StandardButton { } }
internal struct QEventLoop { internal enum ProcessEventsFlag { } }
