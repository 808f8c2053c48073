using System;

using System.Runtime.InteropServices;

namespace M3ComInterface
{
    [ComVisible(true)]
    [Guid("93B2C0CE-B8BD-4e12-9BDB-E53078EC7863")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _M3DEventInterface
    {
        /// <summary>
        /// Dispatch-only: script sinks find DialogEvent by DispId 1, so that id must stay fixed.
        /// </summary>
        [DispId(1)]
        /// <summary>
        /// the dialog name, if rc_ok; a error message, if rc_nok
        /// </summary>
        void DialogEvent(string dialogName, string eventDescription);
    }
}
