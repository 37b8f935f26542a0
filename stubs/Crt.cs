// Stand-in for the C runtime, the C++ library and the C++/CLI module loader that the code calls:
// math, exit lists, pointer encoding, abort and _cexit, the locale lock and facet release,
// std::string and the standard exceptions, the lock object store and the loader's stages.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using CrtImplementationDetails;

internal unsafe partial class Module1
{
    internal static std._Fac_node* FacetHead;
    internal static int InitDepth;
    internal static void* HeapHandle;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static delegate*<void>* __onexitbegin_app_domain;
    internal static delegate*<void>* __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;
    internal static delegate*<void>* ExitListBegin;
    internal static delegate*<void>* ExitListEnd;
    internal static uint ExitListSize;
    internal static int ThreadCount, DomainCount, ExitGuard;
    internal static bool IsInitialized, SecondaryInitialized, ProcessInitialized, DomainInitialized, NativeInitialized;
    internal static Progress.State ThreadState, ShutdownState, WorkerState, StartupState;
    static readonly nint pointerCookie = (nint)Random.Shared.NextInt64() | 1;
    static readonly object localeLock = new object();

    internal static double acos(double x) => Math.Acos(x);
    internal static double cos(double x) => Math.Cos(x);
    internal static double exp(double x) => Math.Exp(x);
    internal static double fabs(double x) => Math.Abs(x);
    internal static double log(double x) => Math.Log(x);
    internal static double pow(double x, double y) => Math.Pow(x, y);
    internal static double sin(double x) => Math.Sin(x);
    internal static double sqrt(double x) => Math.Sqrt(x);

    internal static void abort()
    {
        Environment.FailFast("abort() was called");
    }

    /// <summary>
    /// The C runtime's tidy-up that does not end the process: its streams are flushed.
    /// </summary>
    internal static void _cexit()
    {
        Console.Out.Flush();
        Console.Error.Flush();
    }

    internal static void* _encode_pointer(void* pointer)
    {
        return (void*)((nint)pointer ^ pointerCookie);
    }

    internal static void* _decode_pointer(void* pointer)
    {
        return (void*)((nint)pointer ^ pointerCookie);
    }

    /// <summary>
    /// Runs an exit list, last registered first, and empties it. Begin and end are kept encoded.
    /// </summary>
    static void RunExitList(delegate*<void>** begin, delegate*<void>** end)
    {
        if (*begin == null) {
            return;
        }
        var first = (delegate*<void>*)_decode_pointer(*begin);
        for (var entry = (delegate*<void>*)_decode_pointer(*end); entry > first; ) {
            entry--;
            ((delegate*<void>)_decode_pointer(*entry))();
        }
        *end = *begin;
    }

    internal static void _exit_callback()
    {
        fixed (delegate*<void>** begin = &ExitListBegin, end = &ExitListEnd) {
            RunExitList(begin, end);
        }
    }

    internal static void _app_exit_callback()
    {
        fixed (delegate*<void>** begin = &__onexitbegin_app_domain, end = &__onexitend_app_domain) {
            RunExitList(begin, end);
        }
    }

    /// <summary>
    /// Adds a function to the domain's exit list, growing it when full (its size counts 4-byte
    /// entries); 0 on success, -1 when the list was never set up.
    /// </summary>
    internal static int _atexit_m_appdomain(delegate*<void> function)
    {
        if (__onexitbegin_app_domain == null) {
            return -1;
        }
        var begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
        var end = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
        long used = end - begin;
        if (used * sizeof(void*) >= __exit_list_size_app_domain * 4) {
            __exit_list_size_app_domain *= 2;
            begin = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)(__exit_list_size_app_domain * 4)).ToPointer();
            end = begin + used;
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(begin);
        }
        *end = (delegate*<void>)_encode_pointer(function);
        __onexitend_app_domain = (delegate*<void>*)_encode_pointer(end + 1);
        return 0;
    }

    /// <summary>
    /// Takes the locale lock of the kind given (the name is the reader's).
    /// </summary>
    internal static void SetErrorMode(int kind)
    {
        Monitor.Enter(localeLock);
    }

    /// <summary>
    /// Leaves the lock that SetErrorMode took.
    /// </summary>
    internal static void RaiseSignal(int kind)
    {
        Monitor.Exit(localeLock);
    }

    /// <summary>
    /// Drops the node's reference to its facet (count at 4 of the facet) and deletes the facet
    /// when none is left.
    /// </summary>
    internal static void ReleaseFacetNode(std._Fac_node* node)
    {
        int facet = *(int*)((nint)node + 4);
        if (facet != 0 && Interlocked.Decrement(ref *(int*)(facet + 4)) == 0) {
            delete((void*)facet);
        }
    }

    /// <summary>
    /// std::string made from text, its characters in one block of the native heap.
    /// </summary>
    internal static void InitStdString(StdString* target, string text)
    {
        byte* chars = (byte*)Allocate((uint)text.Length + 1);
        for (int i = 0; i < text.Length; i++) {
            chars[i] = (byte)text[i];
        }
        *(int*)target = (int)chars;
        *(int*)((nint)target + 4) = text.Length;
    }

    internal static sbyte* StdStringCStr(StdString* text)
    {
        return (sbyte*)*(int*)text;
    }

    internal static std.logic_error* InitLogicError(std.logic_error* error, string message)
    {
        InitStdString((StdString*)((nint)error + 12), message);
        return error;
    }

    internal static std.runtime_error* InitRuntimeError(std.runtime_error* error, string message)
    {
        InitStdString((StdString*)((nint)error + 12), message);
        return error;
    }

    /// <summary>
    /// The module's lock object, held through a GCHandle in HeapHandle.
    /// </summary>
    internal static void StoreObject(object value)
    {
        HeapHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static object GetStoredObject()
    {
        return HeapHandle == null ? null : GCHandle.FromIntPtr((IntPtr)HeapHandle).Target;
    }

    internal static void ClearStoredObject()
    {
        if (HeapHandle != null) {
            GCHandle.FromIntPtr((IntPtr)HeapHandle).Free();
            HeapHandle = null;
        }
    }

    /// <summary>
    /// The loader's stages in order: the default domain, native start-up with the exit lists, the
    /// unload registration.
    /// </summary>
    internal static void RunNativeInitialization(LanguageSupport* support)
    {
        ReportInitFailure(support);
        __native_startup_state = __enative_startup_state.__initializing;
        _initatexit_m();
        _initatexit_app_domain();
        __native_startup_state = __enative_startup_state.__initialized;
        NativeInitialized = ProcessInitialized = DomainInitialized = true;
        ReportUnloadRegistrationFailure(support);
    }

    /// <summary>
    /// A .NET process runs in its one default domain, which is already there.
    /// </summary>
    internal static void InitializeDefaultDomain()
    {
    }

    /// <summary>
    /// Runs the handler once when the process exits, and counts the registration.
    /// </summary>
    internal static void AddApplicationExitHandler(EventHandler handler)
    {
        AppDomain.CurrentDomain.ProcessExit += handler;
        Interlocked.Increment(ref ThreadCount);
    }

    /// <summary>
    /// The last domain has gone: the native exit work runs.
    /// </summary>
    internal static void CleanupProcess()
    {
        ProcessExit(null);
    }

    internal static bool IsProcessScope()
    {
        return true;
    }

    /// <summary>
    /// The one domain is the process's, so no exit work is the domain's alone.
    /// </summary>
    internal static bool IsDomainScope()
    {
        return false;
    }

    internal static void LogFatalError(string message, Exception inner)
    {
        throw new InvalidOperationException(message, inner);
    }

    internal static void ChainException(Exception inner, Exception cleanup)
    {
        throw new InvalidOperationException("The C++ module failed to clean up after a load failure.", cleanup ?? inner);
    }
}
