/*
 * Gathers marshalling helper objects in a linked list and disposes each one when the context is
 * disposed. This ties the lifetime of converted native memory to a single scope. Entries that do
 * not implement IDisposable are skipped.
 */
using System;
using System.Collections.Generic;

namespace msclr.interop
{
    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();

        void ReleaseManaged()
        {
            IDisposable d;
            Object o = null;
            // Walks the list in insertion order and calls Dispose on each disposable entry,
            // leaving the list itself unchanged.
            LinkedList<Object>.Enumerator it = _clean_up_list.GetEnumerator();
            while (it.MoveNext())
            {
                o = it.Current;
                d = o as IDisposable;
                if (d != null)
                    d.Dispose();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only on an explicit Dispose. The Dispose(false) path does nothing,
            // since the tracked objects handle their own release.
            if (disposing)
                ReleaseManaged();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class MarshalContextMarker
        {
        }
    }
}
