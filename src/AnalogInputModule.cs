/*
 * Wraps one native analog input module and its channels as managed objects. The constructor
 * resolves the module's native handle under its parent Velreza and hooks a native I2C-failure
 * callback. It then asks the native side how many channels exist and builds one Channel per index,
 * and each Channel fetches its own handle and hooks two more callbacks. Address, raw value,
 * voltage and the other readings are fetched through the native handle on every access rather than
 * cached. Native callbacks come back as the managed events on the module or channel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    public class AnalogInputModule : IIOModule
    {
        /// <summary>
        /// Built by AnalogInputModule's constructor with the channel's index as its address, so
        /// Channels[i] was created for address i.
        /// </summary>
        public class Channel : IIOChannel
        { 
            #region Interop
            /// <summary>
            /// Held in fields because a pointer from Marshal.GetFunctionPointerForDelegate does not
            /// keep its delegate alive; if the delegate were collected, the native side would call
            /// into code that is gone.
            /// </summary>
            PrivateConversionCompletedHandler _onConversionCompleted;
            PrivateRawValueChangedHandler _onRawValueChanged;
            
            internal Channel(AnalogInputModule module, byte address)
            {
                Module = module;
                // Module.Handle is already valid here because the module assigns its Handle before
                // it builds any channels.
                Handle = Native.analog_input_get_channel(Module.Handle, address);
                // Failure is reported through a separate native error flag rather than the
                // returned handle, so the flag must be checked straight after the call and before
                // the handle is used.
                if (Native.velreza_error())
                    throw Extensions.GetNativeException();

                _onConversionCompleted = OnConversionCompleted;
                IntPtr ccPointer = Marshal.GetFunctionPointerForDelegate(_onConversionCompleted);
                // From here on, the native side may call OnConversionCompleted at any time, on
                // whatever thread it uses.
                Extensions.HandleError(
                    (h, hh) => Native.analog_input_channel_subscribe_conversion_completed(h, hh),
                    Handle,
                    ccPointer
                );

                _onRawValueChanged = OnRawValueChanged;
                IntPtr rvcPointer = Marshal.GetFunctionPointerForDelegate(_onRawValueChanged);
                Extensions.HandleError(
                    (h, hh) => Native.analog_input_channel_subscribe_raw_value_changed(h, hh),
                    Handle,
                    rvcPointer
                );
            }
            #endregion
            
            #region Properties
            /// <summary>
            /// Opaque native handle, set once in the constructor and passed to every native call
            /// for this channel.
            /// </summary>
            internal IntPtr Handle { get; }
            
            public AnalogInputModule Module { get; }
            /// <summary>
            /// The explicit implementation lets IIOChannel users see the module as IIOModule, while
            /// the public property keeps the concrete type.
            /// </summary>
            IIOModule IIOChannel.Module => Module;
            
            public byte Address
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_get_address(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            
            public bool IsEnabled
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_is_enabled(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            
            public byte NumberOfConversions
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_get_number_of_conversions(h),
                        
                        //Client pointer
                        Handle
                    );
                
                // The byte goes to the native call unchanged, with no range check on the managed
                // side.
                set =>
                    Extensions.HandleError(
                        //Client pointer target
                        (h, v) => Native.analog_input_channel_set_number_of_conversions(h, v),
                        
                        //Client pointer
                        Handle,
                        
                        //Value
                        value
                    );
            }

            /// <summary>
            /// Internal only; the setter hands the enum value to the native call with no managed
            /// check, so a cast integer outside the declared members is passed on as is.
            /// </summary>
            internal DataRate DataRate
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_get_data_rate(h),
                        
                        //Client pointer
                        Handle
                    );
                
                set =>
                    Extensions.HandleError(
                        //Client pointer target
                        (h, v) => Native.analog_input_channel_set_data_rate(h, v),
                        
                        //Client pointer
                        Handle,
                        
                        //Value
                        value
                    );
            }
            
            public UInt16 RawValue
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_get_raw_value(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            
            public event TypedEventHandler<Channel> ConversionCompleted;
            /// <summary>
            /// Bound to this channel, so the native callback needs no arguments to say which
            /// channel fired; with no subscribers, the null-conditional call does nothing.
            /// </summary>
            private void OnConversionCompleted()
            {
                ConversionCompleted?.Invoke(this);
            }

            /// <summary>
            /// Handlers receive the channel itself and can read RawValue, Voltage or Current from
            /// it inside the handler.
            /// </summary>
            public event TypedEventHandler<Channel> RawValueChanged;
            private void OnRawValueChanged()
            {
                RawValueChanged?.Invoke(this);
            }

            /// <summary>
            /// Voltage and Current come ready-made from the native side; the wrapper does no
            /// scaling of RawValue itself.
            /// </summary>
            public float Voltage
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_get_voltage(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            
            public float Current
            {
                get =>
                    Extensions.HandleError(
                        //Client pointer target
                        h => Native.analog_input_channel_get_current(h),
                        
                        //Client pointer
                        Handle
                    );
            }
            #endregion
            
            /// <summary>
            /// These callbacks take no parameters because each delegate is bound to its own channel
            /// instance.
            /// </summary>
            private delegate void PrivateConversionCompletedHandler();
            private delegate void PrivateRawValueChangedHandler();
        }

        #region Interop
        PrivateI2cFailedHandler _onI2cFailed;
        
        /// <summary>
        /// Header is assigned first, and Handle before any channel is built, since Channel's
        /// constructor reads Module.Handle.
        /// </summary>
        internal AnalogInputModule(Velreza header, byte address)
        {
            Header = header;
            Handle =
                Native.velreza_get_analog_input_module(header.Handle, address);
            
            if (Native.velreza_error())
                throw Extensions.GetNativeException();

            _onI2cFailed = OnI2cFailed;
            // The module-level delegate is kept in _onI2cFailed for the same lifetime reason as
            // the channel callbacks.
            IntPtr functionPointer = Marshal.GetFunctionPointerForDelegate(_onI2cFailed);
            Extensions.HandleError(
                (h, hh) => Native.analog_input_subscribe_i2c_failed(h, hh),
                Handle,
                functionPointer
            );

            // The native count sets the builder's capacity and the loop runs up to Capacity, so a
            // count of 4 yields channels at addresses 0, 1, 2 and 3.
            var channels
                = ImmutableArray.CreateBuilder<Channel>(Native.analog_input_get_number_of_channels(Handle));
            
            for (byte ii = 0; ii < channels.Capacity; ii++)
                channels.Add(new Channel(this, ii));

            // ToImmutableArray copies the builder's items into a fixed array, so Channels cannot
            // change for the module's lifetime.
            Channels = channels.ToImmutableArray();
        }
        #endregion
        
        #region Properties
        internal IntPtr Handle { get; }

        public IReadOnlyList<Channel> Channels { get; }
        
        public Velreza Header { get; }
        
        public Byte Address
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.analog_input_get_address(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        public I2cResult I2cStatus
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.analog_input_get_i2c_result(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        /// <summary>
        /// Bridges IIOModule subscribers onto the typed event by wrapping each handler's Invoke.
        /// Removal matches because a delegate made from the same handler instance's Invoke compares
        /// equal, while a different instance of an equal handler would not.
        /// </summary>
        event TypedEventHandler<IIOModule> IIOModule.I2cFailed
        {
            add => I2cFailed += value.Invoke;
            remove => I2cFailed -= value.Invoke;
        }
        
        public event TypedEventHandler<AnalogInputModule> I2cFailed;
        private void OnI2cFailed()
        {
            I2cFailed?.Invoke(this);
        }
        #endregion
        
        /// <summary>
        /// The wrapper keeps no failure state of its own; I2cStatus is always read back from the
        /// native module.
        /// </summary>
        public void AcknowledgeI2cFailure()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.analog_input_acknowledge_i2c_failure(h),
                
                //Client pointer
                Handle
            );
        }
        
        private delegate void PrivateI2cFailedHandler();

        /// <summary>
        /// The members take the default values 0 to 7 in the listed order, and that number is what
        /// reaches the native calls.
        /// </summary>
        internal enum DataRate
        {
            SPS008,
            SPS016,
            SPS032,
            SPS064,
            SPS128,
            SPS250,
            SPS475,
            SPS860
        }
    }
}
