// Stand-in for the C runtime, C++ library and C++/CLI loader types the code names, and for the
// Microsoft.VisualC attributes that the C++/CLI compiler put on native classes.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualC
{
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class DebugInfoInPDBAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class MiscellaneousBitsAttribute : Attribute
    {
        internal int Bits;

        internal MiscellaneousBitsAttribute(int bits)
        {
            Bits = bits;
        }
    }
}

namespace CrtImplementationDetails
{
    /// <summary>
    /// Holds the GCHandle of the load-failure message, a whole 8-byte handle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeHandleBlock { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport { }

    internal struct Progress
    {
        internal enum State { NotStarted, Uninitialized = NotStarted, Started, Finished }
    }

    internal class ThisModule { }

    internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct _Container_base_aux { }

    /// <summary>
    /// Next node at 0, facet at 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Fac_node { }

    internal struct locale
    {
        /// <summary>
        /// Vtable slot at 0, reference count at 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct facet { }
    }

    /// <summary>
    /// Vtable slot at 0, the message string at 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct logic_error { }

    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct runtime_error { }
}

/// <summary>
/// std::string: the pointer to its zero-ended text at 0, its length at 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StdString { }
