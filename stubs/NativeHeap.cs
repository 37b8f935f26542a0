// Stand-in for the C runtime heap of the 32-bit process (malloc, free, operator new and delete,
// qMalloc and qFree): one region mapped below 4 GiB, so every block fits the 4-byte pointer slots
// that the code reads. As the code turns an int slot back into a pointer with sign extension, the
// region lies below 2 GiB. Freed blocks go on a free list by size and are handed out again.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
    const nint RegionSize = 256 << 20;
    static byte* region, top;
    static readonly Dictionary<uint, Stack<nint>> freeBlocks = new Dictionary<uint, Stack<nint>>();

    [DllImport("libc", SetLastError = true)]
    static extern void* mmap(void* address, nint length, int protection, int flags, int fd, nint offset);

    static void Map()
    {
        // Read/write, private and anonymous; each low hint is tried until the kernel gives one.
        for (long hint = 0x10000000; hint < 0x70000000L && region == null; hint += 0x10000000) {
            void* p = mmap((void*)hint, RegionSize, 3, 0x22, -1, 0);
            if (p == (void*)-1) {
                continue;
            }
            if ((ulong)p + (ulong)RegionSize > 0x80000000UL) {
                throw new OutOfMemoryException("native heap: mapped at 0x" + ((ulong)p).ToString("x") + ", not below 2 GiB");
            }
            region = top = (byte*)p;
        }
        if (region == null) {
            throw new OutOfMemoryException("native heap: no region below 2 GiB");
        }
    }

    /// <summary>
    /// Zeroed block of at least size bytes, 8-byte aligned; the size asked for sits in the 8 bytes
    /// before it.
    /// </summary>
    internal static void* Alloc(uint size)
    {
        lock (freeBlocks) {
            if (region == null) {
                Map();
            }
            uint rounded = (size + 7u) & ~7u;
            byte* block;
            if (freeBlocks.TryGetValue(rounded, out Stack<nint> list) && list.Count > 0) {
                block = (byte*)list.Pop();
            } else {
                if (top + rounded + 8 > region + RegionSize) {
                    throw new OutOfMemoryException("native heap is full");
                }
                block = top + 8;
                top += rounded + 8;
            }
            *(uint*)(block - 8) = size;
            new Span<byte>(block, (int)rounded).Clear();
            return block;
        }
    }

    internal static void Free(void* block)
    {
        if (block == null) {
            return;
        }
        lock (freeBlocks) {
            uint size = (*(uint*)((byte*)block - 8) + 7u) & ~7u;
            if (!freeBlocks.TryGetValue(size, out Stack<nint> list)) {
                freeBlocks[size] = list = new Stack<nint>();
            }
            list.Push((nint)block);
        }
    }
}
