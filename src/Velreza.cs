/*
 * Represents one addressable Velreza unit and owns the tree of module wrappers beneath it. A
 * static constructor fills Instances once, and each private constructor resolves the unit's native
 * handle. It then asks how many digital output, digital input, analog output and analog input
 * modules exist, builds wrappers for them in that order, and finishes with the BackgroundSync.
 * Open, Close and Sync act on the native unit. The remaining properties read or write native
 * settings through the same handle on every access.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace SolveVia.Branevio.Velreza
{
    public class Velreza
    {
        #region ByAddress
        /// <summary>
        /// Creates one wrapper for each of addresses 0 to 7 when the type is first used. If any
        /// native lookup throws here, the type initializer fails, and every later use of Velreza
        /// throws TypeInitializationException.
        /// </summary>
        static Velreza()
        {
            var instances = ImmutableArray.CreateBuilder<Velreza>(8);
            // Each instance gets its loop index as its address, so Instances[5].Address is 5.
            for (Byte ii = 0; ii < instances.Capacity; ii++)
                instances.Add(new Velreza(ii));
            
            // The copied array is fixed, so the set of units never changes after type
            // initialisation.
            Instances = instances.ToImmutableArray();
        }

        public static IReadOnlyList<Velreza> Instances { get; }
        #endregion

        #region Interop
        /// <summary>
        /// Private, so outside this class the Velreza objects in Instances are the only ones
        /// available.
        /// </summary>
        private Velreza(Byte address)
        {
            Address = address;
            // Handle must be set before any module is built, because the module constructors read
            // header.Handle.
            Handle = Native.velreza_at_address(address);
            // The lookup reports failure through the error flag, which is checked before the
            // handle is used.
            if (Native.velreza_error())
                throw Extensions.GetNativeException();
            
            // Counts come from the native unit, so the wrappers match what it reports; a count of
            // 0 gives an empty list.
            var digitalOutputModules = ImmutableArray.CreateBuilder<DigitalOutputModule>(
                Native.velreza_get_number_of_digital_output_modules(Handle)
            );
            
            for (Byte ii = 0; ii < digitalOutputModules.Capacity; ii++)
                digitalOutputModules.Add(new DigitalOutputModule(this, ii));

            DigitalOutputModules = digitalOutputModules.ToImmutableArray();

            var digitalInputModules = ImmutableArray.CreateBuilder<DigitalInputModule>(
                Native.velreza_get_number_of_digital_input_modules(Handle)
            );
            
            for (Byte ii = 0; ii < digitalInputModules.Capacity; ii++)
                digitalInputModules.Add(new DigitalInputModule(this, ii));

            DigitalInputModules = digitalInputModules.ToImmutableArray();

            var analogOutputModules = ImmutableArray.CreateBuilder<AnalogOutputModule>(
                Native.velreza_get_number_of_analog_output_modules(Handle)
            );
            
            for (Byte ii = 0; ii < analogOutputModules.Capacity; ii++)
                analogOutputModules.Add(new AnalogOutputModule(this, ii));

            AnalogOutputModules = analogOutputModules.ToImmutableArray();
            
            var analogInputModules = ImmutableArray.CreateBuilder<AnalogInputModule>(
                Native.velreza_get_number_of_analog_input_modules(Handle)
            );

            for (Byte ii = 0; ii < analogInputModules.Capacity; ii++)
                analogInputModules.Add(new AnalogInputModule(this, ii));

            AnalogInputModules = analogInputModules.ToImmutableArray();

            // Created after all four module lists, as the last step of construction.
            BackgroundSync = new BackgroundSync(this);
        }
        #endregion
        
        #region Properties
        internal IntPtr Handle { get; }

        /// <summary>
        /// Cached from the constructor argument, unlike the module Address properties, which are
        /// read from native each time.
        /// </summary>
        public Byte Address { get; }
        
        /// <summary>
        /// Reported by the native side each time and not tracked by the wrapper, so Open and Close
        /// do not change any managed field.
        /// </summary>
        public bool IsOpen
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_is_open(h),
                    
                    //Client pointer
                    Handle
                );
        }
        #endregion
        
        public void Open()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.velreza_open(h),
                
                //Client pointer
                Handle
            );
        }

        public void Close()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.velreza_close(h),
                
                //Client pointer
                Handle
            );
        }

        /// <summary>
        /// A one-off synchronisation made through this call on the calling thread, apart from
        /// BackgroundSync's own loop.
        /// </summary>
        public void Sync()
        {
            Extensions.HandleError(
                //Client pointer target
                h => Native.velreza_sync(h),
                
                //Client pointer
                Handle
            );
        }

        public BackgroundSync BackgroundSync { get; }
        
        #region Advanced Properties
        
        /// <summary>
        /// Internal tuning of the I2C bus frequencies; values pass through in the native call's own
        /// units, with no managed check.
        /// </summary>
        internal UInt16 I2c1Frequency
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_i2c1_frequency(h),
                    
                    //Client pointer
                    Handle
                );
            set =>
                Extensions.HandleError(
                    //Client pointer target
                    (h, v) => Native.velreza_set_i2c1_frequency(h, v),
                    
                    //Client pointer
                    Handle,
                    
                    //Value
                    value
                );
        }
        
        internal UInt16 I2c2Frequency
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_i2c2_frequency(h),
                    
                    //Client pointer
                    Handle
                );
            set =>
                Extensions.HandleError(
                    //Client pointer target
                    (h, v) => Native.velreza_set_i2c2_frequency(h, v),
                    
                    //Client pointer
                    Handle,
                    
                    //Value
                    value
                );
        }

        internal UInt16 I2c3Frequency
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_i2c3_frequency(h),
                    
                    //Client pointer
                    Handle
                );
            set =>
                Extensions.HandleError(
                    //Client pointer target
                    (h, v) => Native.velreza_set_i2c3_frequency(h, v),
                    
                    //Client pointer
                    Handle,
                    
                    //Value
                    value
                );
        }

        /// <summary>
        /// Read-only figures from the native side; the wrapper only forwards them.
        /// </summary>
        public UInt16 I2cIterationTime
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_i2c_iteration_time(h),
                    
                    //Client pointer
                    Handle
                );
        }

        /// <summary>
        /// A 64-bit counter read fresh on every access.
        /// </summary>
        public UInt64 NumberOfI2cIterations
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_number_of_i2c_iterations(h),
                    
                    //Client pointer
                    Handle
                );
        }

        internal UInt16 UsbOutTransactionSize
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_usb_out_transaction_size(h),
                    
                    //Client pointer
                    Handle
                );
        }

        internal UInt16 UsbInTransactionSize
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_usb_in_transaction_size(h),
                    
                    //Client pointer
                    Handle
                );
        }

        public UInt16 UsbInterval
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_usb_interval(h),
                    
                    //Client pointer
                    Handle
                );
        }

        internal UInt16 UsbOutTransactionTime
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_usb_out_transaction_time(h),
                    
                    //Client pointer
                    Handle
                );
        }

        internal UInt16 UsbInTransactionTime
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_usb_in_transaction_time(h),
                    
                    //Client pointer
                    Handle
                );
        }
        
        /// <summary>
        /// Signed, so negative values can be written, and the setter passes them on to the native
        /// call unchecked.
        /// </summary>
        public SByte NumberOfUsbFramesToSync
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_number_of_usb_frames_to_sync(h),
                    
                    //Client pointer
                    Handle
                );
            set =>
                Extensions.HandleError(
                    //Client pointer target
                    (h, v) => Native.velreza_set_number_of_usb_frames_to_sync(h, v),
                    
                    //Client pointer
                    Handle,
                    
                    //Value
                    value
                );
        }

        /// <summary>
        /// Read and written through the native handle, with no range check on the managed side.
        /// </summary>
        public Byte I2cOutputSettlingTime
        {
            get =>
                Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_i2c_output_settling_time(h),
                    
                    //Client pointer
                    Handle
                );
            set =>
                Extensions.HandleError(
                    //Client pointer target
                    (h, v) => Native.velreza_set_i2c_output_settling_time(h, v),
                    
                    //Client pointer
                    Handle,
                    
                    //Value
                    value
                );
        }

        public Version FirmwareVersion
        {
            get
            {
                var v = Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_firmware_version(h),
                    
                    //Client pointer
                    Handle
                );
                
                // The two-part Version leaves Build and Revision at -1, so major 2 and minor 1
                // print as 2.1; if either part were negative, the constructor would throw
                // ArgumentOutOfRangeException.
                return new Version(v.major, v.minor);
            }
        }

        public Version HardwareVersion
        {
            get
            {
                var v = Extensions.HandleError(
                    //Client pointer target
                    h => Native.velreza_get_hardware_version(h),
                    
                    //Client pointer
                    Handle
                );
                
                // Built the same way as FirmwareVersion, from the native major and minor parts.
                return new Version(v.major, v.minor);
            }
        }
        #endregion
        
        /// <summary>
        /// Assigned once in the constructor and fixed afterwards, with index i holding the module
        /// built for address i.
        /// </summary>
        public IReadOnlyList<DigitalOutputModule> DigitalOutputModules { get; }
        public IReadOnlyList<AnalogOutputModule> AnalogOutputModules { get; }
        
        public IReadOnlyList<DigitalInputModule> DigitalInputModules { get; }
        public IReadOnlyList<AnalogInputModule> AnalogInputModules { get; }
    }
}
