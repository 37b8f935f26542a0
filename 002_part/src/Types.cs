using System.Runtime.InteropServices;

/// <summary>The main window; its form at 196 holds the product combo box at +16, the operation combo box at +28 and the option widgets at +88, +92 and +108.</summary>
[StructLayout(LayoutKind.Sequential, Size = 308)] internal struct MidaTec { }
/// <summary>The clock index at 20; the form at 24 holds the clock combo box at +16.</summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct JtagTckDialog { }
/// <summary>The path at 20; the form at 24 holds the path line edit at +4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct FS2PropDialog { }
/// <summary>The busy flag at 632.</summary>
[StructLayout(LayoutKind.Sequential, Size = 636)] internal struct FS2ProgDialog { }
/// <summary>The set flag at 20, the port at 24, the setting at 28.</summary>
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct SerialSetupDialog { }
/// <summary>The form at 20 holds the second option's button at +16 and the first option's at +32.</summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct OptionsDialog { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct mcepAboutDialog { }
/// <summary>The busy flag at 28.</summary>
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ircableComm { }
/// <summary>The busy flag at 32.</summary>
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct NewIRcableComm { }
/// <summary>The response bytes at 36 to 39, the result at 44.</summary>
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct IRCableThread { }
/// <summary>The response bytes at 44 and 45, the result at 1060.</summary>
[StructLayout(LayoutKind.Sequential, Size = 1064)] internal struct NewIRCableThread { }
/// <summary>The port handle at 8.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct solrezoTty { }
/// <summary>A vector of bytes: its data is vector data, elements from 16.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ByteBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 17)] internal struct RawBlock { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Matrix { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ImageHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ProcessEventsFlags { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ButtonBoxButtons { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct qCleanupResources_midatec__dest_class__ { }
