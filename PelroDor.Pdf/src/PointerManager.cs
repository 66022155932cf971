using System;
using System.Collections.Generic;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Keeps the native copies of structures pdfium holds on to (callbacks, file access) alive,
    /// keyed by the handle they belong to, until that handle is released.
    /// </summary>
    internal static class PointerManager
    {
        private static readonly Dictionary<IntPtr, PointerManagerItem> _items = new Dictionary<IntPtr, PointerManagerItem>();

        public static void Add(PointerManagerItem item)
        {
            lock (_items)
            {
                Remove(item.Key);
                _items[item.Key] = item;
            }
        }

        public static void Remove(IntPtr key)
        {
            lock (_items)
            {
                if (_items.TryGetValue(key, out var item))
                {
                    _items.Remove(key);
                    item.Dispose();
                }
            }
        }

        public static PointerManagerItem GetAt(IntPtr key)
        {
            lock (_items)
            {
                return _items.TryGetValue(key, out var item) ? item : null;
            }
        }
    }
}
