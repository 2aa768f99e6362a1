/*
 * Exposes the native background synchronisation loop of one Velreza as an object that can be
 * started, stopped and given a thread priority. Its constructor fetches the native handle and
 * registers two callbacks, one for completed syncs and one for errors. The error callback pulls
 * the pending native exception and passes it to ExceptionThrown subscribers instead of throwing
 * it.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace SolveVia.Branevio.Velreza
{
    public class BackgroundSync
    {
        /// <summary>
        /// Errors from the native loop arrive here as event arguments, not as thrown exceptions, so
        /// subscribing is the only way to see them.
        /// </summary>
        public event TypedEventHandler<BackgroundSync, Exception> ExceptionThrown; 

        #region Interop
        /// <summary>
        /// Both delegates stay in fields so their native function pointers remain valid while the
        /// loop may call them.
        /// </summary>
        PrivateExceptionThrownHandler _onExceptionThrown;
        PrivateSyncedHandler _onSynced;
        
        private void OnExceptionThrown() 
        {
            // The exception is fetched once before the event is raised, so every handler gets the
            // same instance; with no subscribers it is fetched and dropped.
            var exception = Extensions.GetNativeException();
            ExceptionThrown?.Invoke(this, exception);
        }
        
        /// <summary>
        /// One instance is created per Velreza, inside its constructor; it registers the synced
        /// callback before the exception callback.
        /// </summary>
        internal BackgroundSync(Velreza header)
        {
            Header = header;
            Handle =
                Native.velreza_get_background_sync(header.Handle);

            if (Native.velreza_error())
                throw Extensions.GetNativeException();

            _onSynced = OnSynced;
            IntPtr sPointer = Marshal.GetFunctionPointerForDelegate(_onSynced);
            Extensions.HandleError(
                (h, hh) => Native.background_sync_subscribe_synced(h, hh),
                Handle,
                sPointer
            );

            _onExceptionThrown = OnExceptionThrown;
            IntPtr etPointer = Marshal.GetFunctionPointerForDelegate(_onExceptionThrown);
            Extensions.HandleError(
                (h, hh) => Native.background_sync_subscribe_exception_thrown(h, hh),
                Handle,
                etPointer
            );
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Has no access modifier and is therefore private, used only by this class's native calls.
        /// </summary>
        IntPtr Handle { get; }
        
        public Velreza Header { get; }
        
        /// <summary>
        /// Uses System.Threading.ThreadPriority; the value is passed through to the native side and
        /// read back from it.
        /// </summary>
        public ThreadPriority Priority
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.background_sync_get_priority(h),
                    
                    //Client pointer
                    Handle
                );
                
            set =>
                Extensions.HandleError(
                    //Client pointer target
                    (h, v) => Native.background_sync_set_priority(h, v),
                    
                    //Client pointer
                    Handle,
                    
                    //Value
                    value
                );
        }
        
        public event TypedEventHandler<BackgroundSync> Synced; 
        /// <summary>
        /// Runs whenever the native loop calls back; handlers receive this BackgroundSync and can
        /// reach the unit through Header.
        /// </summary>
        private void OnSynced()
        {
            Synced?.Invoke(this);
        }

        public bool IsRunning
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.background_sync_is_running(h),
                    
                    //Client pointer
                    Handle
                );
        }
        #endregion
        
        /// <summary>
        /// Start and Stop only forward to the native loop, and IsRunning reports its state as the
        /// native side sees it.
        /// </summary>
        public void Start()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.background_sync_start(h),
                
                //Client pointer
                Handle
            );
        }

        public void Stop()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.background_sync_stop(h),
                
                //Client pointer
                Handle
            );
        }
        
        private delegate void PrivateExceptionThrownHandler();
        private delegate void PrivateSyncedHandler();
    }
}
