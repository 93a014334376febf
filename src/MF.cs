/*
 * Abstract base for structs handed to native calls. StructPointer refreshes the unmanaged copy
 * through CreatePtrToStruct before returning it, Update copies it back, and the finalizer frees
 * the buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaTix
{
    public abstract class MF
    {
        protected IntPtr m_ptrToStruct;

        internal abstract void Update();

        internal abstract void CreatePtrToStruct();

        ~MF()
        {
            Marshal.FreeCoTaskMem(m_ptrToStruct);
        }

        internal IntPtr StructPointer
        {
            get
            {
                CreatePtrToStruct();
                return m_ptrToStruct;
            }
        }
    }
}
