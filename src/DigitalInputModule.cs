/*
 * Wraps one native digital input module and its channels. The constructor resolves the module
 * handle, hooks a module-level I2C-failure callback and a module-level state-change callback, and
 * then builds one Channel per native index. Each channel hooks its own state-change callback as
 * well. Subscribers can therefore listen either to the whole module or to single channels, while
 * states are read through the native handles on every access.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    public class DigitalInputModule : IIOModule
    {
        public class Channel : IIOChannel
        {
            #region Interop
            /// <summary>
            /// Kept in a field so the delegate behind the native function pointer is not collected
            /// while the native side may still call it.
            /// </summary>
            PrivateStateChangedHandler _onStateChanged;
            
            /// <summary>
            /// Called from DigitalInputModule's constructor with the channel's index; Module.Handle
            /// must already be set.
            /// </summary>
            internal Channel(DigitalInputModule module, byte address)
            {
                Module = module;
                Handle = Native.digital_input_get_channel(Module.Handle, address);
                // The error flag is checked before the handle is used to subscribe.
                if (Native.velreza_error())
                    throw Extensions.GetNativeException();

                _onStateChanged = OnStateChanged;
                IntPtr scPointer = Marshal.GetFunctionPointerForDelegate(_onStateChanged);
                // From this point, OnStateChanged can run at any time, on whatever thread the
                // native side calls from.
                Extensions.HandleError(
                    (h, hh) => Native.digital_input_channel_subscribe_state_changed(h, hh),
                    Handle,
                    scPointer
                );
            }
            #endregion
            
            #region Properties
            internal IntPtr Handle { get; }
            
            public DigitalInputModule Module { get; }
            IIOModule IIOChannel.Module => Module;
                
            public Byte Address
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.digital_input_channel_get_address(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            
            /// <summary>
            /// Read on every access rather than cached, so a handler for StateChanged sees the
            /// value the native side holds at that moment.
            /// </summary>
            public bool State
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.digital_input_channel_get_state(h),
                        
                        //Client pointer
                        Handle
                    );
            }

            public event TypedEventHandler<Channel> StateChanged;
            /// <summary>
            /// The callback carries no arguments, so the delegate's bound channel is how a handler
            /// knows which input changed.
            /// </summary>
            private void OnStateChanged()
            {
                StateChanged?.Invoke(this);
            }
            #endregion
            
            private delegate void PrivateStateChangedHandler();
        }

        #region Interop
        /// <summary>
        /// Two module-level delegates, each kept alive in its own field like the channel ones.
        /// </summary>
        PrivateStateChangedHandler _onStateChanged;
        PrivateI2cFailedHandler _onI2cFailed;

        internal DigitalInputModule(Velreza header, byte address)
        {
            Header = header;
            Handle =
                Native.velreza_get_digital_input_module(header.Handle, address);

            if (Native.velreza_error())
                throw Extensions.GetNativeException();

            // The I2C-failure callback is hooked first, then the module state callback, and only
            // then are the channels built.
            _onI2cFailed = OnI2cFailed;
            IntPtr icPointer = Marshal.GetFunctionPointerForDelegate(_onI2cFailed);
            Extensions.HandleError(
                (h, hh) => Native.digital_input_subscribe_i2c_failed(h, hh),
                Handle,
                icPointer
            );

            _onStateChanged = OnStateChanged;
            IntPtr scPointer = Marshal.GetFunctionPointerForDelegate(_onStateChanged);
            Extensions.HandleError(
                (h, hh) => Native.digital_input_subscribe_state_changed(h, hh),
                Handle,
                scPointer
            );

            // The builder's capacity comes from the native count, and the loop fills it with
            // addresses 0 up to count minus 1.
            var channels
                = ImmutableArray.CreateBuilder<Channel>(Native.digital_input_get_number_of_channels(Handle));
            
            for (byte ii = 0; ii < channels.Capacity; ii++)
                channels.Add(new Channel(this, ii));

            Channels = channels.ToImmutableArray();
        }
        #endregion
        
        #region Properties
        internal IntPtr Handle { get; }

        public IReadOnlyList<Channel> Channels { get; }
        
        /// <summary>
        /// The whole-module state comes back as one 16-bit value from the native side.
        /// </summary>
        public UInt16 State
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.digital_input_get_state(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        /// <summary>
        /// Declared as Action&lt;DigitalInputModule&gt;, unlike the TypedEventHandler events used
        /// elsewhere, so handlers take only the module.
        /// </summary>
        public event Action<DigitalInputModule> StateChanged;
        private void OnStateChanged()
        {
            StateChanged?.Invoke(this);
        }
        
        public Velreza Header { get; }
        
        public Byte Address
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.digital_input_get_address(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        public I2cResult I2cStatus
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.digital_input_get_i2c_result(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        /// <summary>
        /// IIOModule handlers are wrapped through Invoke; passing the same instance to remove
        /// matches the wrapper added earlier.
        /// </summary>
        event TypedEventHandler<IIOModule> IIOModule.I2cFailed
        {
            add => I2cFailed += value.Invoke;
            remove => I2cFailed -= value.Invoke;
        }
        
        public event TypedEventHandler<DigitalInputModule> I2cFailed;
        private void OnI2cFailed()
        {
            I2cFailed?.Invoke(this);
        }
        #endregion

        /// <summary>
        /// Forwards to the native module; the failure state is always read back through I2cStatus.
        /// </summary>
        public void AcknowledgeI2cFailure()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.digital_input_acknowledge_i2c_failure(h),
                
                //Client pointer
                Handle
            );
        }

        /// <summary>
        /// Parameterless to match the native callbacks; the bound instance identifies the module.
        /// </summary>
        private delegate void PrivateStateChangedHandler();
        private delegate void PrivateI2cFailedHandler();
    }
}
