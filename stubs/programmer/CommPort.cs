// Stand-in for a Win32 serial port and its PurgeComm: a port is two queues of bytes, those waiting to
// be sent and those received, found by a small handle. There is no cable here.
using System.Collections.Generic;

internal sealed class CommPort
{
    internal static readonly Dictionary<int, CommPort> Open = new Dictionary<int, CommPort>();
    internal readonly List<byte> Sending = new List<byte>(), Received = new List<byte>();
    internal static int OpenPort() { int handle=Open.Count+1; Open[handle]=new CommPort(); return handle; }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// PURGE_TXABORT (1) and PURGE_TXCLEAR (4) drop what waits to be sent, PURGE_RXABORT (2) and PURGE_RXCLEAR (8) what was received; nonzero on success, 0 for a handle that is not an open port.
    /// </summary>
    internal static int PurgeComm(void* handle, uint flags) { if (!CommPort.Open.TryGetValue((int)handle, out CommPort port)) return 0; if ((flags&5)!=0) port.Sending.Clear(); if ((flags&0xA)!=0) port.Received.Clear(); return 1; }
}
