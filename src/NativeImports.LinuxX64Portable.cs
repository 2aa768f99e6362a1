/*
 * Binds the same native Velreza exports with the same signatures as the bare-name bindings. The
 * difference is that it loads the library from a fixed relative path following the
 * runtimes/linux-x64/native layout that NuGet packages use. Every DllImport here names the
 * LibraryName constant, so the path changes in one place. The handle chain is unchanged:
 * velreza_at_address comes first, then velreza_get_*_module or velreza_get_background_sync, then
 * *_get_channel. The using directives sit inside the namespace and apply only within it.
 */
namespace SolveVia.Branevio.Velreza
{
    using System;
    using System.Collections.Immutable;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal static partial class Native
    {
        // Ref: https://docs.microsoft.com/en-us/dotnet/framework/interop/native-library-loading#kinds-of-dynamic-linking

        // Ref: https://www.mono-project.com/docs/advanced/pinvoke/dllmap/

        // Ref: https://github.com/dotnet/coreclr/blob/master/Documentation/design-docs/native-library-loading.md
        static class NativeLinuxX64Portable
        {
            /// <summary>
            /// It must be a const because attribute arguments have to be compile-time constants.
            /// The path contains directory separators, so the loader does not do a bare-name
            /// search. Loading works only where that folder structure exists under a directory the
            /// runtime probes, and a copy of the .so placed flat beside the assembly would not
            /// match.
            /// </summary>
            private const string LibraryName = @"runtimes/linux-x64/native/SolveVia.Branevio.Velreza.Native.so";

            /// <summary>
            /// The pointer return is unmarshalled: the caller decodes the bytes in unsafe code and
            /// does not free them.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_error_type")]
            public static extern unsafe byte* velreza_get_error_type();

            /// <summary>
            /// This takes no arguments, so the message is read without any handle, just like the
            /// error type.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_error_message")]
            public static extern unsafe byte* velreza_get_error_message();

            /// <summary>
            /// The default bool marshalling reads a 32-bit native value, treating zero as false and
            /// anything else as true.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_error")]
            public static extern bool velreza_error();

            /// <summary>
            /// The returned IntPtr is the board handle passed as the first argument to the
            /// velreza_* calls below. It is also passed to the module and background sync getters.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_at_address")]
            public static extern IntPtr velreza_at_address(byte address);

            /// <summary>
            /// A byte return, so addresses read back fall within 0 to 255.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_address")]
            public static extern byte velreza_get_address(IntPtr handle);

            /// <summary>
            /// Open, close and sync report nothing through their return values; the error calls
            /// above are how a failure becomes visible.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_open")]
            public static extern void velreza_open(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_close")]
            public static extern void velreza_close(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_sync")]
            public static extern void velreza_sync(IntPtr handle);

            /// <summary>
            /// This is another 4-byte bool return.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_is_open")]
            public static extern bool velreza_get_is_open(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_i2c_iteration_time")]
            public static extern ushort velreza_get_i2c_iteration_time(IntPtr handle);

            /// <summary>
            /// The signed byte range of -128 to 127 applies to both the getter and the setter.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_number_of_usb_frames_to_sync")]
            public static extern sbyte velreza_get_number_of_usb_frames_to_sync(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_set_number_of_usb_frames_to_sync")]
            public static extern void velreza_set_number_of_usb_frames_to_sync(IntPtr handle, sbyte value);

            /// <summary>
            /// The frequency pairs take ushort values. Larger ints must be cast, and an unchecked
            /// cast wraps modulo 65536.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_i2c1_frequency")]
            public static extern ushort velreza_get_i2c1_frequency(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_set_i2c1_frequency")]
            public static extern void velreza_set_i2c1_frequency(IntPtr handle, ushort value);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_i2c2_frequency")]
            public static extern ushort velreza_get_i2c2_frequency(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_set_i2c2_frequency")]
            public static extern void velreza_set_i2c2_frequency(IntPtr handle, ushort value);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_i2c3_frequency")]
            public static extern ushort velreza_get_i2c3_frequency(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_set_i2c3_frequency")]
            public static extern void velreza_set_i2c3_frequency(IntPtr handle, ushort value);

            /// <summary>
            /// The version struct returns by value, so its declared layout must line up with the
            /// native one.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_firmware_version")]
            public static extern Native.version velreza_get_firmware_version(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_hardware_version")]
            public static extern Native.version velreza_get_hardware_version(IntPtr handle);

            /// <summary>
            /// Sizes, interval and transaction times are getters only in this class as well.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_usb_out_transaction_size")]
            public static extern ushort velreza_get_usb_out_transaction_size(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_usb_in_transaction_size")]
            public static extern ushort velreza_get_usb_in_transaction_size(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_i2c_output_settling_time")]
            public static extern byte velreza_get_i2c_output_settling_time(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_set_i2c_output_settling_time")]
            public static extern void velreza_set_i2c_output_settling_time(IntPtr handle, byte value);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_usb_interval")]
            public static extern ushort velreza_get_usb_interval(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_usb_out_transaction_time")]
            public static extern ushort velreza_get_usb_out_transaction_time(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_usb_in_transaction_time")]
            public static extern ushort velreza_get_usb_in_transaction_time(IntPtr handle);

            /// <summary>
            /// This unsigned 64-bit counter is the widest return in these bindings.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_number_of_i2c_iterations")]
            public static extern ulong velreza_get_number_of_i2c_iterations(IntPtr handle);

            /// <summary>
            /// The counts are 32-bit ints, while the module getters below take byte addresses.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_number_of_digital_output_modules")]
            public static extern int velreza_get_number_of_digital_output_modules(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_number_of_analog_output_modules")]
            public static extern int velreza_get_number_of_analog_output_modules(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_number_of_digital_input_modules")]
            public static extern int velreza_get_number_of_digital_input_modules(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_number_of_analog_input_modules")]
            public static extern int velreza_get_number_of_analog_input_modules(IntPtr handle);

            /// <summary>
            /// Each module getter pairs the velreza handle with a byte address and returns a handle
            /// for that module family's calls.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_digital_output_module")]
            public static extern IntPtr velreza_get_digital_output_module(IntPtr velreza_handle, byte digital_output_module_address);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_analog_output_module")]
            public static extern IntPtr velreza_get_analog_output_module(IntPtr velreza_handle, byte analog_output_module_address);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_digital_input_module")]
            public static extern IntPtr velreza_get_digital_input_module(IntPtr velreza_handle, byte digital_input_module_address);

            [DllImport(LibraryName, EntryPoint = @"velreza_get_analog_input_module")]
            public static extern IntPtr velreza_get_analog_input_module(IntPtr velreza_handle, byte analog_input_module_address);

            /// <summary>
            /// The returned handle is for the background_sync_* calls, not the velreza_* ones.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"velreza_get_background_sync")]
            public static extern IntPtr velreza_get_background_sync(IntPtr velreza_handle);

            /// <summary>
            /// These take the handle from velreza_get_background_sync, not the velreza handle
            /// itself.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"background_sync_start")]
            public static extern void background_sync_start(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"background_sync_stop")]
            public static extern void background_sync_stop(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"background_sync_is_running")]
            public static extern bool background_sync_is_running(IntPtr handle);

            /// <summary>
            /// This is the only entry point written without the @ prefix. That changes nothing,
            /// since none of the names contain escape characters.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "background_sync_get_priority")]
            public static extern ThreadPriority background_sync_get_priority(IntPtr handle);

            /// <summary>
            /// ThreadPriority crosses as its int value, so Normal is sent as 2.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"background_sync_set_priority")]
            public static extern void background_sync_set_priority(IntPtr handle, ThreadPriority value);

            /// <summary>
            /// The handler is a raw function pointer. Any delegate behind it has to stay referenced
            /// until it is unsubscribed, or the runtime may collect it while native code still
            /// holds the pointer.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"background_sync_subscribe_exception_thrown")]
            public static extern void background_sync_subscribe_exception_thrown(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"background_sync_unsubscribe_exception_thrown")]
            public static extern void background_sync_unsubscribe_exception_thrown(IntPtr handle, IntPtr handler);

            /// <summary>
            /// The synced event follows the same subscribe and unsubscribe pattern and the same
            /// pointer lifetime rule.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"background_sync_subscribe_synced")]
            public static extern void background_sync_subscribe_synced(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"background_sync_unsubscribe_synced")]
            public static extern void background_sync_unsubscribe_synced(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"digital_output_get_address")]
            public static extern byte digital_output_get_address(IntPtr handle);

            /// <summary>
            /// The enum result is marshalled as its underlying integer, whose width must match the
            /// native return.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_output_get_i2c_result")]
            public static extern I2cResult digital_output_get_i2c_result(IntPtr handle);

            /// <summary>
            /// Takes the module handle and returns nothing; any reset it performs happens natively.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_output_acknowledge_i2c_failure")]
            public static extern void digital_output_acknowledge_i2c_failure(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_output_subscribe_i2c_failed")]
            public static extern void digital_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"digital_output_unsubscribe_i2c_failed")]
            public static extern void digital_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// The module state is 16 bits wide, read or written as a whole.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_output_get_state")]
            public static extern ushort digital_output_get_state(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_output_set_state")]
            public static extern void digital_output_set_state(IntPtr handle, ushort value);

            [DllImport(LibraryName, EntryPoint = @"digital_output_get_number_of_channels")]
            public static extern int digital_output_get_number_of_channels(IntPtr handle);

            /// <summary>
            /// Returns a channel handle for the digital_output_channel_* calls that follow.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_output_get_channel")]
            public static extern IntPtr digital_output_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = @"digital_output_channel_get_address")]
            public static extern byte digital_output_channel_get_address(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_output_channel_get_state")]
            public static extern bool digital_output_channel_get_state(IntPtr handle);

            /// <summary>
            /// The bool parameter is sent as a 4-byte integer: 1 for true, 0 for false.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_output_channel_set_state")]
            public static extern void digital_output_channel_set_state(IntPtr handle, bool value);

            [DllImport(LibraryName, EntryPoint = @"analog_output_get_address")]
            public static extern byte analog_output_get_address(IntPtr handle);

            /// <summary>
            /// Analog output modules share the same I2C result, acknowledgement and failure-event
            /// calls as the other module kinds.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_output_get_i2c_result")]
            public static extern I2cResult analog_output_get_i2c_result(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_output_acknowledge_i2c_failure")]
            public static extern void analog_output_acknowledge_i2c_failure(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_output_subscribe_i2c_failed")]
            public static extern void analog_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_output_unsubscribe_i2c_failed")]
            public static extern void analog_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_output_get_number_of_channels")]
            public static extern int analog_output_get_number_of_channels(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_output_get_channel")]
            public static extern IntPtr analog_output_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_get_address")]
            public static extern byte analog_output_channel_get_address(IntPtr handle);

            /// <summary>
            /// This takes no handle, as do both voltage limit calls, so the limits are the same for
            /// every channel.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_get_maximum_raw_value")]
            public static extern ushort analog_output_channel_get_maximum_raw_value();

            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_get_raw_value")]
            public static extern ushort analog_output_channel_get_raw_value(IntPtr handle);

            /// <summary>
            /// The raw value is a ushort. The voltage setter below takes a 32-bit float instead,
            /// and neither is converted on the managed side.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_set_raw_value")]
            public static extern void analog_output_channel_set_raw_value(IntPtr handle, ushort value);

            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_get_minimum_voltage")]
            public static extern float analog_output_channel_get_minimum_voltage();

            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_get_maximum_voltage")]
            public static extern float analog_output_channel_get_maximum_voltage();

            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_get_voltage")]
            public static extern float analog_output_channel_get_voltage(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_output_channel_set_voltage")]
            public static extern void analog_output_channel_set_voltage(IntPtr handle, float value);

            [DllImport(LibraryName, EntryPoint = @"digital_input_get_address")]
            public static extern byte digital_input_get_address(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_input_get_i2c_result")]
            public static extern I2cResult digital_input_get_i2c_result(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_input_acknowledge_i2c_failure")]
            public static extern void digital_input_acknowledge_i2c_failure(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_input_subscribe_i2c_failed")]
            public static extern void digital_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"digital_input_unsubscribe_i2c_failed")]
            public static extern void digital_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// A read-only 16-bit module state, with change notification through the subscription
            /// pair below.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_input_get_state")]
            public static extern ushort digital_input_get_state(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_input_subscribe_state_changed")]
            public static extern void digital_input_subscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"digital_input_unsubscribe_state_changed")]
            public static extern void digital_input_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"digital_input_get_number_of_channels")]
            public static extern int digital_input_get_number_of_channels(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_input_get_channel")]
            public static extern IntPtr digital_input_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = @"digital_input_channel_get_address")]
            public static extern byte digital_input_channel_get_address(IntPtr handle);

            /// <summary>
            /// The channel state is read-only and returned as a 4-byte bool.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"digital_input_channel_get_state")]
            public static extern bool digital_input_channel_get_state(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"digital_input_channel_subscribe_state_changed")]
            public static extern void digital_input_channel_subscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"digital_input_channel_unsubscribe_state_changed")]
            public static extern void digital_input_channel_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// Analog input modules have no module-wide state; readings come only from their
            /// channels.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_input_get_address")]
            public static extern byte analog_input_get_address(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_get_i2c_result")]
            public static extern I2cResult analog_input_get_i2c_result(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_acknowledge_i2c_failure")]
            public static extern void analog_input_acknowledge_i2c_failure(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_subscribe_i2c_failed")]
            public static extern void analog_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_input_unsubscribe_i2c_failed")]
            public static extern void analog_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_input_get_number_of_channels")]
            public static extern int analog_input_get_number_of_channels(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_get_channel")]
            public static extern IntPtr analog_input_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_get_address")]
            public static extern byte analog_input_channel_get_address(IntPtr handle);

            /// <summary>
            /// Raw value, voltage and current are getters only.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_get_raw_value")]
            public static extern ushort analog_input_channel_get_raw_value(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_get_voltage")]
            public static extern float analog_input_channel_get_voltage(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_get_current")]
            public static extern float analog_input_channel_get_current(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_is_enabled")]
            public static extern bool analog_input_channel_is_enabled(IntPtr handle);

            /// <summary>
            /// The DataRate enum is passed as its underlying integer without any range check on
            /// this side.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_get_data_rate")]
            public static extern AnalogInputModule.DataRate analog_input_channel_get_data_rate(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_set_data_rate")]
            public static extern void analog_input_channel_set_data_rate(IntPtr handle, AnalogInputModule.DataRate value);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_get_number_of_conversions")]
            public static extern byte analog_input_channel_get_number_of_conversions(IntPtr handle);

            /// <summary>
            /// The byte argument limits the number of conversions to 0 through 255.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_set_number_of_conversions")]
            public static extern void analog_input_channel_set_number_of_conversions(IntPtr handle, byte value);

            /// <summary>
            /// The raw-value-changed and conversion-completed events each take a raw handler
            /// pointer with the same lifetime rule as the other subscriptions.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_subscribe_raw_value_changed")]
            public static extern void analog_input_channel_subscribe_raw_value_changed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_unsubscribe_raw_value_changed")]
            public static extern void analog_input_channel_unsubscribe_raw_value_changed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_subscribe_conversion_completed")]
            public static extern void analog_input_channel_subscribe_conversion_completed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = @"analog_input_channel_unsubscribe_conversion_completed")]
            public static extern void analog_input_channel_unsubscribe_conversion_completed(IntPtr handle, IntPtr handler);
        }
    }
}
