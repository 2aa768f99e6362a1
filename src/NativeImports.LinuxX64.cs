/*
 * Declares the P/Invoke bindings that reach the native Velreza library on x64 Linux by a bare file
 * name. They sit in a private class nested inside the partial Native class. Calls follow a handle
 * chain. velreza_at_address turns an address byte into a handle. The velreza_* getters turn that
 * handle plus a module address into a module or background-sync handle. Each module's get_channel
 * turns a module handle plus a channel address into a channel handle. Three parameterless calls
 * expose an error flag, type and message that need no handle to read.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace SolveVia.Branevio.Velreza
{
    internal static partial class Native
    {
        /// <summary>
        /// Being private and nested, these imports are callable only from code inside Native. None
        /// of the attributes sets CallingConvention, CharSet or SetLastError. Each call therefore
        /// uses the platform default convention, which is System V on x64 Linux, and errno is not
        /// captured after a call. Nothing in the IntPtr type tells the handle levels apart, so
        /// passing a handle to the wrong family compiles; any such mix-up could only be caught on
        /// the native side.
        /// </summary>
        private static class NativeLinuxX64
        {
            private const string LibraryName = "SolveVia.Branevio.Velreza.Native.so";

            /// <summary>
            /// The byte* comes back unmarshalled. Nothing here copies, decodes or frees the bytes,
            /// so the caller reads them in an unsafe context and does not own that memory. The
            /// unsafe modifier requires the project to compile with unsafe code enabled. The
            /// library loads lazily on the first call into it, so a missing .so shows up then as
            /// DllNotFoundException.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_error_type")]
            public static extern unsafe byte* velreza_get_error_type();
                    
            /// <summary>
            /// This follows the same raw-pointer contract as the error-type call. Neither call
            /// takes an argument, so the text they point at is not tied to any handle.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_error_message")]
            public static extern unsafe byte* velreza_get_error_message();
                    
            /// <summary>
            /// The bool return uses default marshalling, which reads a 4-byte native integer and
            /// maps any nonzero value to true. The export must therefore return a 32-bit value
            /// rather than a one-byte C bool.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_error")]
            public static extern bool velreza_error();
                    
            /// <summary>
            /// This is where the handle chain starts. The address byte, 0 to 255, yields the IntPtr
            /// that the velreza_* calls below take as their first argument. An export missing from
            /// the library surfaces as EntryPointNotFoundException on the first call of that
            /// method.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_at_address")]
            public static extern IntPtr velreza_at_address(byte address);
                    
            /// <summary>
            /// Reads an address back from a handle. The byte return type limits the result to 0
            /// through 255.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_address")]
            public static extern byte velreza_get_address(IntPtr handle);
                    
            /// <summary>
            /// Open, close and sync take only the handle and return nothing, so no failure can
            /// appear in a return value. The parameterless error calls above are the way to learn
            /// of one.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_open")]
            public static extern void velreza_open(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_close")]
            public static extern void velreza_close(IntPtr handle);
                    
            /// <summary>
            /// This takes the velreza handle directly. The background_sync_start call further down
            /// instead takes the separate handle from velreza_get_background_sync.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_sync")]
            public static extern void velreza_sync(IntPtr handle);
                    
            /// <summary>
            /// This uses the same 4-byte bool marshalling as velreza_error.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_is_open")]
            public static extern bool velreza_get_is_open(IntPtr handle);
                    
            /// <summary>
            /// A ushort, so the value ranges from 0 to 65535. The unit is fixed natively and not
            /// visible here.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_i2c_iteration_time")]
            public static extern ushort velreza_get_i2c_iteration_time(IntPtr handle);
                    
            /// <summary>
            /// The getter and the setter both use a signed byte, giving a range of -128 to 127. A
            /// caller holding an int must cast it, and an unchecked cast of 200 wraps to -56 (200 -
            /// 256).
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_number_of_usb_frames_to_sync")]
            public static extern sbyte velreza_get_number_of_usb_frames_to_sync(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_set_number_of_usb_frames_to_sync")]
            public static extern void velreza_set_number_of_usb_frames_to_sync(IntPtr handle, sbyte value);
                    
            /// <summary>
            /// The three I2C frequency getter/setter pairs all use ushort. An unchecked (ushort)
            /// cast of 70000 silently passes 4464 (70000 - 65536).
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_i2c1_frequency")]
            public static extern ushort velreza_get_i2c1_frequency(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_set_i2c1_frequency")]
            public static extern void velreza_set_i2c1_frequency(IntPtr handle, ushort value);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_i2c2_frequency")]
            public static extern ushort velreza_get_i2c2_frequency(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_set_i2c2_frequency")]
            public static extern void velreza_set_i2c2_frequency(IntPtr handle, ushort value);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_i2c3_frequency")]
            public static extern ushort velreza_get_i2c3_frequency(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_set_i2c3_frequency")]
            public static extern void velreza_set_i2c3_frequency(IntPtr handle, ushort value);
                    
            /// <summary>
            /// Native.version is returned by value. Its managed layout has to match the native
            /// struct field for field for the values to read correctly.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_firmware_version")]
            public static extern Native.version velreza_get_firmware_version(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_hardware_version")]
            public static extern Native.version velreza_get_hardware_version(IntPtr handle);
                    
            /// <summary>
            /// Both transaction sizes are read-only among these imports. Neither has a setter,
            /// unlike frames-to-sync and the three frequencies.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_usb_out_transaction_size")]
            public static extern ushort velreza_get_usb_out_transaction_size(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_usb_in_transaction_size")]
            public static extern ushort velreza_get_usb_in_transaction_size(IntPtr handle);
                    
            /// <summary>
            /// The getter and setter use a byte, so the settling time is limited to 0 through 255.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_i2c_output_settling_time")]
            public static extern byte velreza_get_i2c_output_settling_time(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_set_i2c_output_settling_time")]
            public static extern void velreza_set_i2c_output_settling_time(IntPtr handle, byte value);
                    
            /// <summary>
            /// The interval and both transaction times are read-only ushort values, with no setter
            /// for any of them.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_usb_interval")]
            public static extern ushort velreza_get_usb_interval(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_usb_out_transaction_time")]
            public static extern ushort velreza_get_usb_out_transaction_time(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_usb_in_transaction_time")]
            public static extern ushort velreza_get_usb_in_transaction_time(IntPtr handle);
                    
            /// <summary>
            /// This is the only ulong in the bindings, and it maps to an unsigned 64-bit native
            /// return.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_number_of_i2c_iterations")]
            public static extern ulong velreza_get_number_of_i2c_iterations(IntPtr handle);
                    
            /// <summary>
            /// The four module counts come back as a 32-bit int, one call per module kind.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_number_of_digital_output_modules")]
            public static extern int velreza_get_number_of_digital_output_modules(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_number_of_analog_output_modules")]
            public static extern int velreza_get_number_of_analog_output_modules(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_number_of_digital_input_modules")]
            public static extern int velreza_get_number_of_digital_input_modules(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_number_of_analog_input_modules")]
            public static extern int velreza_get_number_of_analog_input_modules(IntPtr handle);
                    
            /// <summary>
            /// Takes the handle from velreza_at_address plus a module address. It returns the
            /// module handle that the digital_output_* calls expect.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_digital_output_module")]
            public static extern IntPtr velreza_get_digital_output_module(IntPtr velreza_handle, byte digital_output_module_address);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_analog_output_module")]
            public static extern IntPtr velreza_get_analog_output_module(IntPtr velreza_handle, byte analog_output_module_address);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_digital_input_module")]
            public static extern IntPtr velreza_get_digital_input_module(IntPtr velreza_handle, byte digital_input_module_address);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_analog_input_module")]
            public static extern IntPtr velreza_get_analog_input_module(IntPtr velreza_handle, byte analog_input_module_address);
                    
            /// <summary>
            /// Returns a separate handle for the background_sync_* calls, derived from the same
            /// velreza handle as the modules.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "velreza_get_background_sync")]
            public static extern IntPtr velreza_get_background_sync(IntPtr velreza_handle);
            
            
            /// <summary>
            /// Start, stop and is_running all take the background-sync handle. is_running uses the
            /// usual 4-byte bool return.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_start")]
            public static extern void background_sync_start(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_stop")]
            public static extern void background_sync_stop(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_is_running")]
            public static extern bool background_sync_is_running(IntPtr handle);
                    
            /// <summary>
            /// ThreadPriority is an int-based enum: Lowest 0, BelowNormal 1, Normal 2, AboveNormal
            /// 3, Highest 4. The native side therefore sees a plain 32-bit int, and setting
            /// AboveNormal passes 3. A native value outside 0 to 4 still converts to an unnamed
            /// ThreadPriority instead of failing.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_get_priority")]
            public static extern System.Threading.ThreadPriority background_sync_get_priority(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_set_priority")]
            public static extern void background_sync_set_priority(IntPtr handle, System.Threading.ThreadPriority value);
                    
            /// <summary>
            /// Handlers cross as raw function pointers. If one comes from
            /// Marshal.GetFunctionPointerForDelegate, the delegate must stay referenced on the
            /// managed side until after the matching unsubscribe. The pointer alone does not keep
            /// the delegate from being collected.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_subscribe_exception_thrown")]
            public static extern void background_sync_subscribe_exception_thrown(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_unsubscribe_exception_thrown")]
            public static extern void background_sync_unsubscribe_exception_thrown(IntPtr handle, IntPtr handler);
                    
            /// <summary>
            /// The synced handler follows the same pointer lifetime rule as the exception handler.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_subscribe_synced")]
            public static extern void background_sync_subscribe_synced(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "background_sync_unsubscribe_synced")]
            public static extern void background_sync_unsubscribe_synced(IntPtr handle, IntPtr handler);

            
            /// <summary>
            /// Each module family starts with the same five calls: address, I2C result, failure
            /// acknowledgement, and subscribe and unsubscribe for I2C failure. All of them take the
            /// module handle from the matching velreza_get_*_module call.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_get_address")]
            public static extern byte digital_output_get_address(IntPtr handle);
                    
            /// <summary>
            /// I2cResult is an enum, so it crosses as its underlying integer type. That type's
            /// width has to match what the native export returns.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_get_i2c_result")]
            public static extern I2cResult digital_output_get_i2c_result(IntPtr handle);
                    
            /// <summary>
            /// Takes only the module handle and returns nothing. Whatever effect it has on a later
            /// get_i2c_result is decided natively.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_acknowledge_i2c_failure")]
            public static extern void digital_output_acknowledge_i2c_failure(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_subscribe_i2c_failed")]
            public static extern void digital_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_unsubscribe_i2c_failed")]
            public static extern void digital_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            /// <summary>
            /// The whole-module state is a 16-bit ushort, read or written in one call. Per-channel
            /// bool access is available separately below.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_get_state")]
            public static extern ushort digital_output_get_state(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_set_state")]
            public static extern void digital_output_set_state(IntPtr handle, ushort value);
                    
            /// <summary>
            /// The channel count is an int, and get_channel takes a byte address, the same pattern
            /// as the module level.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_get_number_of_channels")]
            public static extern int digital_output_get_number_of_channels(IntPtr handle);
                    
            /// <summary>
            /// Returns a channel handle for the digital_output_channel_* calls below.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_get_channel")]
            public static extern IntPtr digital_output_get_channel(IntPtr handle, byte channel_address);
            
            
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_channel_get_address")]
            public static extern byte digital_output_channel_get_address(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_channel_get_state")]
            public static extern bool digital_output_channel_get_state(IntPtr handle);
                    
            /// <summary>
            /// The bool argument is also marshalled as a 4-byte integer, so true sends 1 and false
            /// sends 0.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_output_channel_set_state")]
            public static extern void digital_output_channel_set_state(IntPtr handle, bool value);

            
            /// <summary>
            /// Unlike digital output, the analog output module has no module-wide state call.
            /// Values are set only through its channels.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_get_address")]
            public static extern byte analog_output_get_address(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_get_i2c_result")]
            public static extern I2cResult analog_output_get_i2c_result(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_acknowledge_i2c_failure")]
            public static extern void analog_output_acknowledge_i2c_failure(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_subscribe_i2c_failed")]
            public static extern void analog_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_unsubscribe_i2c_failed")]
            public static extern void analog_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_get_number_of_channels")]
            public static extern int analog_output_get_number_of_channels(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_get_channel")]
            public static extern IntPtr analog_output_get_channel(IntPtr handle, byte channel_address);
            
            
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_get_address")]
            public static extern byte analog_output_channel_get_address(IntPtr handle);
                    
            /// <summary>
            /// This call takes no handle, and neither do the minimum and maximum voltage calls.
            /// These limits therefore cannot differ between channels or modules through this API.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_get_maximum_raw_value")]
            public static extern ushort analog_output_channel_get_maximum_raw_value();
                    
            /// <summary>
            /// The raw value crosses as a ushort (0 to 65535) and the voltage as a 32-bit float.
            /// Each has its own getter and setter, and no conversion between them happens on this
            /// side.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_get_raw_value")]
            public static extern ushort analog_output_channel_get_raw_value(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_set_raw_value")]
            public static extern void analog_output_channel_set_raw_value(IntPtr handle, ushort value);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_get_minimum_voltage")]
            public static extern float analog_output_channel_get_minimum_voltage();
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_get_maximum_voltage")]
            public static extern float analog_output_channel_get_maximum_voltage();
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_get_voltage")]
            public static extern float analog_output_channel_get_voltage(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_output_channel_set_voltage")]
            public static extern void analog_output_channel_set_voltage(IntPtr handle, float value);

            
            /// <summary>
            /// The digital input module has a 16-bit state getter but no setter. It also has a
            /// module-level state-changed subscription in addition to the per-channel one.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_get_address")]
            public static extern byte digital_input_get_address(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_get_i2c_result")]
            public static extern I2cResult digital_input_get_i2c_result(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_acknowledge_i2c_failure")]
            public static extern void digital_input_acknowledge_i2c_failure(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_subscribe_i2c_failed")]
            public static extern void digital_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_unsubscribe_i2c_failed")]
            public static extern void digital_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_get_state")]
            public static extern ushort digital_input_get_state(IntPtr handle);

            /// <summary>
            /// This follows the same handler pointer lifetime rule as the other subscriptions.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_subscribe_state_changed")]
            public static extern void digital_input_subscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_unsubscribe_state_changed")]
            public static extern void digital_input_unsubscribe_state_changed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_get_number_of_channels")]
            public static extern int digital_input_get_number_of_channels(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_get_channel")]
            public static extern IntPtr digital_input_get_channel(IntPtr handle, byte channel_address);
            
            
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_channel_get_address")]
            public static extern byte digital_input_channel_get_address(IntPtr handle);
                    
            /// <summary>
            /// The channel state is read-only here, returned as a 4-byte bool.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_channel_get_state")]
            public static extern bool digital_input_channel_get_state(IntPtr handle);

            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_channel_subscribe_state_changed")]
            public static extern void digital_input_channel_subscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "digital_input_channel_unsubscribe_state_changed")]
            public static extern void digital_input_channel_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            
            /// <summary>
            /// The analog input module has no state or state event at module level; all values are
            /// read per channel.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_get_address")]
            public static extern byte analog_input_get_address(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_get_i2c_result")]
            public static extern I2cResult analog_input_get_i2c_result(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_acknowledge_i2c_failure")]
            public static extern void analog_input_acknowledge_i2c_failure(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_subscribe_i2c_failed")]
            public static extern void analog_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_unsubscribe_i2c_failed")]
            public static extern void analog_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_get_number_of_channels")]
            public static extern int analog_input_get_number_of_channels(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_get_channel")]
            public static extern IntPtr analog_input_get_channel(IntPtr handle, byte channel_address);
            
            
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_get_address")]
            public static extern byte analog_input_channel_get_address(IntPtr handle);
                    
            /// <summary>
            /// The raw value (ushort), voltage and current (float) are read-only here, with no
            /// setters.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_get_raw_value")]
            public static extern ushort analog_input_channel_get_raw_value(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_get_voltage")]
            public static extern float analog_input_channel_get_voltage(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_get_current")]
            public static extern float analog_input_channel_get_current(IntPtr handle);
                    
            /// <summary>
            /// There is no matching setter among these imports. The result uses the usual 4-byte
            /// bool marshalling.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_is_enabled")]
            public static extern bool analog_input_channel_is_enabled(IntPtr handle);
                    
            /// <summary>
            /// DataRate is an enum nested in AnalogInputModule and crosses as its underlying
            /// integer. A value not defined in the enum is passed through unchanged rather than
            /// rejected.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_get_data_rate")]
            public static extern AnalogInputModule.DataRate analog_input_channel_get_data_rate(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_set_data_rate")]
            public static extern void analog_input_channel_set_data_rate(IntPtr handle, AnalogInputModule.DataRate value);
                    
            /// <summary>
            /// The number of conversions is a byte on both getter and setter, so 0 through 255.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_get_number_of_conversions")]
            public static extern byte analog_input_channel_get_number_of_conversions(IntPtr handle);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_set_number_of_conversions")]
            public static extern void analog_input_channel_set_number_of_conversions(IntPtr handle, byte value);
                    
            /// <summary>
            /// Each analog input channel offers two events, raw value changed and conversion
            /// completed. Each event has its own subscribe/unsubscribe pair, and both follow the
            /// same pointer lifetime rule.
            /// </summary>
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_subscribe_raw_value_changed")]
            public static extern void analog_input_channel_subscribe_raw_value_changed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_unsubscribe_raw_value_changed")]
            public static extern void analog_input_channel_unsubscribe_raw_value_changed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_subscribe_conversion_completed")]
            public static extern void analog_input_channel_subscribe_conversion_completed(IntPtr handle, IntPtr handler);
                    
            [DllImport("SolveVia.Branevio.Velreza.Native.so", EntryPoint = "analog_input_channel_unsubscribe_conversion_completed")]
            public static extern void analog_input_channel_unsubscribe_conversion_completed(IntPtr handle, IntPtr handler);
        }
    }
}
