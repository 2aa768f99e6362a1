/*
 * Declares the managed entry points into the Windows x64 build of the native library. Each extern
 * maps one exported native function, named explicitly through EntryPoint, to a static method, and
 * the marshaler converts each argument and result. Calls return opaque IntPtr handles: the device
 * handle leads to module handles and a background-sync handle, and module handles lead to channel
 * handles. Getters and setters take those handles back. Error state is read through parameterless
 * functions rather than return codes. Event hooks pass native function pointers for subscribe and
 * unsubscribe.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace SolveVia.Branevio.Velreza
{
    internal static partial class Native
    {
        /// <summary>
        /// The class is private and nested inside Native, so only code in Native can call these
        /// externs directly. The DLL is resolved lazily on the first call, not when the class is
        /// loaded, and a missing DLL or export surfaces as DllNotFoundException or
        /// EntryPointNotFoundException at that call.
        /// </summary>
        private static class NativeWinX64
        {
            /// <summary>
            /// Its value is the same file name as the literal in every DllImport attribute below,
            /// so renaming the library means changing both this constant and each attribute string.
            /// </summary>
            private const string LibraryName = "SolveVia.Branevio.Velreza.Native.dll";

            /// <summary>
            /// Returning a raw byte pointer instead of string means the marshaler neither copies
            /// nor frees the buffer, so the native side keeps ownership of that memory. The method
            /// must be called from an unsafe context, which requires unsafe code to be enabled for
            /// the project.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_error_type")]
            public static extern unsafe byte* velreza_get_error_type();

            /// <summary>
            /// Like the error type, this hands back a raw pointer into native memory; any
            /// conversion to a managed string must happen before the native side changes or
            /// releases that buffer.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_error_message")]
            public static extern unsafe byte* velreza_get_error_message();

            /// <summary>
            /// It takes no handle, so the error it reports is kept on the native side and not per
            /// device object. DllImport leaves SetLastError at false, so Marshal.GetLastWin32Error
            /// says nothing about these calls; native failures are read through this function and
            /// the two above.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_error")]
            public static extern bool velreza_error();

            /// <summary>
            /// The address argument is a byte, so only values 0 to 255 can be passed. The returned
            /// IntPtr is the same type that every other velreza_ function takes as its handle.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_at_address")]
            public static extern IntPtr velreza_at_address(byte address);

            /// <summary>
            /// Returns the byte address tied to a device handle, the same type that
            /// velreza_at_address accepts.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_address")]
            public static extern byte velreza_get_address(IntPtr handle);

            /// <summary>
            /// The function returns void, so it gives no result of its own; a failure can only be
            /// seen through the error functions declared at the top of this class.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_open")]
            public static extern void velreza_open(IntPtr handle);

            /// <summary>
            /// Like open, it reports no status, so callers that need to detect failure must query
            /// the error functions afterwards.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_close")]
            public static extern void velreza_close(IntPtr handle);

            /// <summary>
            /// A void call with no status; any failure during the transfer is visible only through
            /// the error functions.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_sync")]
            public static extern void velreza_sync(IntPtr handle);

            /// <summary>
            /// With default marshaling, a bool return is read as a 4-byte Win32 BOOL in which any
            /// nonzero value means true. The same rule applies to every bool parameter and return
            /// in this class.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_is_open")]
            public static extern bool velreza_get_is_open(IntPtr handle);

            /// <summary>
            /// The result is an unsigned 16-bit value, so it ranges from 0 to 65535 in whatever
            /// unit the native side uses.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_i2c_iteration_time")]
            public static extern ushort velreza_get_i2c_iteration_time(IntPtr handle);

            /// <summary>
            /// The sbyte type makes this a signed 8-bit value, from -128 to 127, so negative values
            /// can come back from the native side.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_number_of_usb_frames_to_sync")]
            public static extern sbyte velreza_get_number_of_usb_frames_to_sync(IntPtr handle);

            /// <summary>
            /// The value is passed as sbyte, so callers cannot hand over anything above 127. A
            /// managed int outside -128 to 127 must be range-checked or cast before the call, and
            /// an unchecked cast wraps, for example 200 becomes -56.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_set_number_of_usb_frames_to_sync")]
            public static extern void velreza_set_number_of_usb_frames_to_sync(IntPtr handle, sbyte value);

            /// <summary>
            /// Each of the three I2C frequency pairs uses ushort in both directions, so a frequency
            /// round-trips unchanged only within 0 to 65535.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_i2c1_frequency")]
            public static extern ushort velreza_get_i2c1_frequency(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_set_i2c1_frequency")]
            public static extern void velreza_set_i2c1_frequency(IntPtr handle, ushort value);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_i2c2_frequency")]
            public static extern ushort velreza_get_i2c2_frequency(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_set_i2c2_frequency")]
            public static extern void velreza_set_i2c2_frequency(IntPtr handle, ushort value);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_i2c3_frequency")]
            public static extern ushort velreza_get_i2c3_frequency(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_set_i2c3_frequency")]
            public static extern void velreza_set_i2c3_frequency(IntPtr handle, ushort value);

            /// <summary>
            /// The version struct is returned by value, so its managed layout has to match the
            /// native return type field for field. Any change to version's fields changes what this
            /// call and the hardware-version call read.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_firmware_version")]
            public static extern version velreza_get_firmware_version(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_hardware_version")]
            public static extern version velreza_get_hardware_version(IntPtr handle);

            /// <summary>
            /// The USB transaction size and time getters below are read-only here; no setter is
            /// declared for any of them.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_usb_out_transaction_size")]
            public static extern ushort velreza_get_usb_out_transaction_size(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_usb_in_transaction_size")]
            public static extern ushort velreza_get_usb_in_transaction_size(IntPtr handle);

            /// <summary>
            /// The settling time is a single byte both ways, so it ranges from 0 to 255.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_i2c_output_settling_time")]
            public static extern byte velreza_get_i2c_output_settling_time(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_set_i2c_output_settling_time")]
            public static extern void velreza_set_i2c_output_settling_time(IntPtr handle, byte value);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_usb_interval")]
            public static extern ushort velreza_get_usb_interval(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_usb_out_transaction_time")]
            public static extern ushort velreza_get_usb_out_transaction_time(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_usb_in_transaction_time")]
            public static extern ushort velreza_get_usb_in_transaction_time(IntPtr handle);

            /// <summary>
            /// A 64-bit unsigned count, so it can exceed what int or long hold once it passes 2^63.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_number_of_i2c_iterations")]
            public static extern ulong velreza_get_number_of_i2c_iterations(IntPtr handle);

            /// <summary>
            /// The four module counts below return int while module addresses are bytes, so a count
            /// cannot be used directly as an address without a range check.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_number_of_digital_output_modules")]
            public static extern int velreza_get_number_of_digital_output_modules(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_number_of_analog_output_modules")]
            public static extern int velreza_get_number_of_analog_output_modules(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_number_of_digital_input_modules")]
            public static extern int velreza_get_number_of_digital_input_modules(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_number_of_analog_input_modules")]
            public static extern int velreza_get_number_of_analog_input_modules(IntPtr handle);

            /// <summary>
            /// This takes the device handle plus a byte module address and returns a module handle.
            /// The digital_output_ functions further down take that module handle, not the device
            /// handle, and the analog and input getters below follow the same pattern.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_digital_output_module")]
            public static extern IntPtr velreza_get_digital_output_module(IntPtr velreza_handle, byte digital_output_module_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_analog_output_module")]
            public static extern IntPtr velreza_get_analog_output_module(IntPtr velreza_handle, byte analog_output_module_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_digital_input_module")]
            public static extern IntPtr velreza_get_digital_input_module(IntPtr velreza_handle, byte digital_input_module_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_analog_input_module")]
            public static extern IntPtr velreza_get_analog_input_module(IntPtr velreza_handle, byte analog_input_module_address);

            /// <summary>
            /// Returns a separate handle, and the background_sync_ functions take this one rather
            /// than the device handle.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "velreza_get_background_sync")]
            public static extern IntPtr velreza_get_background_sync(IntPtr velreza_handle);

            /// <summary>
            /// Start and stop return void, so whether the operation took effect is read back
            /// through background_sync_is_running.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_start")]
            public static extern void background_sync_start(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_stop")]
            public static extern void background_sync_stop(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_is_running")]
            public static extern bool background_sync_is_running(IntPtr handle);

            /// <summary>
            /// The enum is marshaled as its underlying int. The native side must therefore use the
            /// same numbers as System.Threading.ThreadPriority, Lowest 0 through Highest 4, or
            /// values will map to the wrong priority.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_get_priority")]
            public static extern ThreadPriority background_sync_get_priority(IntPtr handle);

            /// <summary>
            /// Any ThreadPriority value, including one cast from an out-of-range int, is passed
            /// straight through as its integer with no managed validation.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_set_priority")]
            public static extern void background_sync_set_priority(IntPtr handle, ThreadPriority value);

            /// <summary>
            /// The handler is a raw native function pointer. If it comes from
            /// Marshal.GetFunctionPointerForDelegate, the delegate must stay reachable for as long
            /// as the native side can call it, or the garbage collector may free it and the
            /// callback will jump into invalid memory.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_subscribe_exception_thrown")]
            public static extern void background_sync_subscribe_exception_thrown(IntPtr handle, IntPtr handler);

            /// <summary>
            /// It takes the same kind of function pointer as the subscribe call. The managed
            /// delegate behind that pointer should not be released until this call has returned.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_unsubscribe_exception_thrown")]
            public static extern void background_sync_unsubscribe_exception_thrown(IntPtr handle, IntPtr handler);

            /// <summary>
            /// The same lifetime rule as the exception hook applies: the delegate behind this
            /// pointer has to outlive the subscription.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_subscribe_synced")]
            public static extern void background_sync_subscribe_synced(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "background_sync_unsubscribe_synced")]
            public static extern void background_sync_unsubscribe_synced(IntPtr handle, IntPtr handler);

            /// <summary>
            /// Each module kind has its own address, I2C result, acknowledge and I2C-failed
            /// subscribe functions, all taking the module handle that the matching
            /// velreza_get_*_module call returned.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_get_address")]
            public static extern byte digital_output_get_address(IntPtr handle);

            /// <summary>
            /// I2cResult is an enum marshaled as its underlying integer type, so its numeric values
            /// must match those the native side returns. The analog and input variants below rely
            /// on this too.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_get_i2c_result")]
            public static extern I2cResult digital_output_get_i2c_result(IntPtr handle);

            /// <summary>
            /// Returns void and takes only the module handle, so it reports no outcome; the effect
            /// can be checked afterwards by reading the I2C result again.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_acknowledge_i2c_failure")]
            public static extern void digital_output_acknowledge_i2c_failure(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_subscribe_i2c_failed")]
            public static extern void digital_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_unsubscribe_i2c_failed")]
            public static extern void digital_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// The whole module state travels as one unsigned 16-bit value, in contrast to the
            /// per-channel bool accessors below.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_get_state")]
            public static extern ushort digital_output_get_state(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_set_state")]
            public static extern void digital_output_set_state(IntPtr handle, ushort value);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_get_number_of_channels")]
            public static extern int digital_output_get_number_of_channels(IntPtr handle);

            /// <summary>
            /// The byte channel address gives a channel handle that the digital_output_channel_
            /// functions take. The valid range is whatever the channel count reports.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_get_channel")]
            public static extern IntPtr digital_output_get_channel(IntPtr handle, byte channel_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_channel_get_address")]
            public static extern byte digital_output_channel_get_address(IntPtr handle);

            /// <summary>
            /// Read per channel through the channel handle, as a 4-byte BOOL under the default
            /// marshaling.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_channel_get_state")]
            public static extern bool digital_output_channel_get_state(IntPtr handle);

            /// <summary>
            /// The bool argument is marshaled as a 4-byte BOOL, with true sent as 1 and false as 0.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_output_channel_set_state")]
            public static extern void digital_output_channel_set_state(IntPtr handle, bool value);

            /// <summary>
            /// The analog output functions follow the same handle pattern as digital output: a
            /// module handle from velreza_get_analog_output_module, then channel handles from
            /// analog_output_get_channel.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_get_address")]
            public static extern byte analog_output_get_address(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_get_i2c_result")]
            public static extern I2cResult analog_output_get_i2c_result(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_acknowledge_i2c_failure")]
            public static extern void analog_output_acknowledge_i2c_failure(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_subscribe_i2c_failed")]
            public static extern void analog_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_unsubscribe_i2c_failed")]
            public static extern void analog_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_get_number_of_channels")]
            public static extern int analog_output_get_number_of_channels(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_get_channel")]
            public static extern IntPtr analog_output_get_channel(IntPtr handle, byte channel_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_get_address")]
            public static extern byte analog_output_channel_get_address(IntPtr handle);

            /// <summary>
            /// It takes no handle, so the native side returns one maximum raw value shared by every
            /// analog output channel, not a per-channel limit.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_get_maximum_raw_value")]
            public static extern ushort analog_output_channel_get_maximum_raw_value();

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_get_raw_value")]
            public static extern ushort analog_output_channel_get_raw_value(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_set_raw_value")]
            public static extern void analog_output_channel_set_raw_value(IntPtr handle, ushort value);

            /// <summary>
            /// Like the maximum raw value, both voltage limits are declared without a handle, so
            /// they are the same for every channel. Any range checking of a requested voltage
            /// happens outside this declaration.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_get_minimum_voltage")]
            public static extern float analog_output_channel_get_minimum_voltage();

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_get_maximum_voltage")]
            public static extern float analog_output_channel_get_maximum_voltage();

            /// <summary>
            /// A channel's output can be read or written either as a ushort raw value or as a float
            /// voltage. Both go through the same channel handle.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_get_voltage")]
            public static extern float analog_output_channel_get_voltage(IntPtr handle);

            /// <summary>
            /// The float is passed as a 32-bit IEEE value, and no range check against the minimum
            /// or maximum voltage happens on the managed side.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_output_channel_set_voltage")]
            public static extern void analog_output_channel_set_voltage(IntPtr handle, float value);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_get_address")]
            public static extern byte digital_input_get_address(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_get_i2c_result")]
            public static extern I2cResult digital_input_get_i2c_result(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_acknowledge_i2c_failure")]
            public static extern void digital_input_acknowledge_i2c_failure(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_subscribe_i2c_failed")]
            public static extern void digital_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_unsubscribe_i2c_failed")]
            public static extern void digital_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// Digital input exposes only a getter for the 16-bit module state, with no setter, and
            /// changes are delivered through the state-changed hooks below.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_get_state")]
            public static extern ushort digital_input_get_state(IntPtr handle);

            /// <summary>
            /// The module-level hook passes a native function pointer, so the delegate-lifetime
            /// rule from the background-sync hooks applies here as well.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_subscribe_state_changed")]
            public static extern void digital_input_subscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_unsubscribe_state_changed")]
            public static extern void digital_input_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_get_number_of_channels")]
            public static extern int digital_input_get_number_of_channels(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_get_channel")]
            public static extern IntPtr digital_input_get_channel(IntPtr handle, byte channel_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_channel_get_address")]
            public static extern byte digital_input_channel_get_address(IntPtr handle);

            /// <summary>
            /// Reading a single channel goes through its own channel handle from
            /// digital_input_get_channel and comes back as a 4-byte BOOL.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_channel_get_state")]
            public static extern bool digital_input_channel_get_state(IntPtr handle);

            /// <summary>
            /// A per-channel hook separate from the module-level one. Each subscription holds its
            /// own function pointer, and each must stay valid until it is unsubscribed.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_channel_subscribe_state_changed")]
            public static extern void digital_input_channel_subscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "digital_input_channel_unsubscribe_state_changed")]
            public static extern void digital_input_channel_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_get_address")]
            public static extern byte analog_input_get_address(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_get_i2c_result")]
            public static extern I2cResult analog_input_get_i2c_result(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_acknowledge_i2c_failure")]
            public static extern void analog_input_acknowledge_i2c_failure(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_subscribe_i2c_failed")]
            public static extern void analog_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_unsubscribe_i2c_failed")]
            public static extern void analog_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_get_number_of_channels")]
            public static extern int analog_input_get_number_of_channels(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_get_channel")]
            public static extern IntPtr analog_input_get_channel(IntPtr handle, byte channel_address);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_get_address")]
            public static extern byte analog_input_channel_get_address(IntPtr handle);

            /// <summary>
            /// One analog input channel handle offers a raw ushort reading plus float voltage and
            /// current views.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_get_raw_value")]
            public static extern ushort analog_input_channel_get_raw_value(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_get_voltage")]
            public static extern float analog_input_channel_get_voltage(IntPtr handle);

            /// <summary>
            /// The 32-bit float result is returned by value; this declaration implies no unit
            /// conversion on the managed side.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_get_current")]
            public static extern float analog_input_channel_get_current(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_is_enabled")]
            public static extern bool analog_input_channel_is_enabled(IntPtr handle);

            /// <summary>
            /// DataRate is an enum nested in AnalogInputModule and is marshaled as its underlying
            /// integer, so its numeric values must match the native ones exactly.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_get_data_rate")]
            public static extern AnalogInputModule.DataRate analog_input_channel_get_data_rate(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_set_data_rate")]
            public static extern void analog_input_channel_set_data_rate(IntPtr handle, AnalogInputModule.DataRate value);

            /// <summary>
            /// The conversion count is a single byte in both directions, so it ranges from 0 to
            /// 255.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_get_number_of_conversions")]
            public static extern byte analog_input_channel_get_number_of_conversions(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_set_number_of_conversions")]
            public static extern void analog_input_channel_set_number_of_conversions(IntPtr handle, byte value);

            /// <summary>
            /// The raw-value-changed hook has a separate pointer from the conversion-completed hook
            /// below, and each delegate must stay alive for its own subscription.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_subscribe_raw_value_changed")]
            public static extern void analog_input_channel_subscribe_raw_value_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_unsubscribe_raw_value_changed")]
            public static extern void analog_input_channel_unsubscribe_raw_value_changed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// This second analog input channel event passes its own function pointer, under the
            /// same lifetime rule as every other subscribe call in this class.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_subscribe_conversion_completed")]
            public static extern void analog_input_channel_subscribe_conversion_completed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// This is the last entry point. Like every other unsubscribe function here, it returns
            /// void, so it reports no outcome.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.dll", EntryPoint = "analog_input_channel_unsubscribe_conversion_completed")]
            public static extern void analog_input_channel_unsubscribe_conversion_completed(IntPtr handle, IntPtr handler);
        }
    }
}
