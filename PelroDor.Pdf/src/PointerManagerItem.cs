using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Native copies of one or more managed structures; this[i] is the pointer of the i-th.
    /// The managed objects stay referenced, so the delegates they hold are not collected.
    /// </summary>
    public abstract class PointerManagerItem : IDisposable
    {
        private readonly object[] _objects;
        private readonly IntPtr[] _pointers;

        protected PointerManagerItem(params object[] objects)
        {
            _objects = objects;
            _pointers = new IntPtr[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i] == null)
                    continue;
                _pointers[i] = Marshal.AllocHGlobal(Marshal.SizeOf(objects[i]));
                Marshal.StructureToPtr(objects[i], _pointers[i], false);
            }
        }

        /// <summary>
        /// The handle the item is registered under in PointerManager.
        /// </summary>
        public IntPtr Key { get; set; }

        /// <summary>
        /// False for memory the caller frees itself (the system font info).
        /// </summary>
        public bool IsNeedCheckForMemoryLeaks { get; set; } = true;

        public IntPtr this[int index] => _pointers[index];

        public void Dispose()
        {
            for (int i = 0; i < _pointers.Length; i++)
            {
                if (_pointers[i] == IntPtr.Zero)
                    continue;
                Marshal.DestroyStructure(_pointers[i], _objects[i].GetType());
                Marshal.FreeHGlobal(_pointers[i]);
                _pointers[i] = IntPtr.Zero;
            }
        }
    }

    public class PointerManagerItem<T1> : PointerManagerItem
    {
        public PointerManagerItem(T1 obj1)
            : base(obj1)
        {
            Obj1 = obj1;
        }

        public T1 Obj1 { get; }
    }

    public class PointerManagerItem<T1, T2> : PointerManagerItem
    {
        public PointerManagerItem(T1 obj1, T2 obj2)
            : base(obj1, obj2)
        {
            Obj1 = obj1;
            Obj2 = obj2;
        }

        public T1 Obj1 { get; }

        public T2 Obj2 { get; }
    }
}
