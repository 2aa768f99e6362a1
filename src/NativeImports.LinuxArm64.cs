/*
 * Maps the native library's flat C entry points onto managed signatures for a Linux Arm64 process,
 * as a private nested class of the partial Native class. Handles form a chain. velreza_at_address
 * turns a byte address into a device handle. The velreza_get_*_module functions turn that handle
 * plus a byte address into a module handle, and each module's get_channel turns a module handle
 * plus a byte address into a channel handle. Every other function takes the handle of its own
 * level. Events are wired by passing a native function pointer to a subscribe function and the
 * same pointer to its unsubscribe partner.
 */
using System;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    internal static partial class Native
    {
        /// <summary>
        /// Private and nested, so only code inside Native can call these imports. None sets
        /// SetLastError, so errno from a failed call is never captured for
        /// Marshal.GetLastWin32Error. Failures are read through the velreza_error functions below
        /// instead.
        /// </summary>
        private static class NativeLinuxArm64
        {
            /// <summary>
            /// The runtime passes this exact name, suffix included, to the loader on the first call
            /// to any import below. A missing file therefore raises DllNotFoundException at that
            /// first call, not when Native is first used.
            /// </summary>
            private const string LibraryName = "SolveVia.Branevio.Velreza.Native.so";

            /// <summary>
            /// Every import names its EntryPoint explicitly with the same spelling as the method,
            /// so renaming a managed method leaves the resolved symbol unchanged. A symbol absent
            /// from the library throws EntryPointNotFoundException on that method's first call. The
            /// returned byte pointer is handed over raw: the marshaler neither copies nor frees the
            /// bytes, so reading them and keeping track of their lifetime are left to the caller.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_error_type")]
            public static extern unsafe byte * velreza_get_error_type();
            /// <summary>
            /// Follows the same raw-pointer contract as the error type: nothing is copied, and the
            /// bytes are readable only as long as the native side keeps them.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_error_message")]
            public static extern unsafe byte * velreza_get_error_message();
            /// <summary>
            /// With no MarshalAs attribute, a bool return crosses as a four-byte integer, zero
            /// meaning false and anything else true. The same marshaling applies to every bool
            /// return and parameter below.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_error")]
            public static extern bool velreza_error();
            /// <summary>
            /// The byte parameter limits device addresses to 0 through 255. The returned IntPtr is
            /// the device handle taken by the velreza_ functions that follow.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_at_address")]
            public static extern IntPtr velreza_at_address(byte address);
            /// <summary>
            /// Reads back a device handle's address in the same 0 to 255 range that
            /// velreza_at_address accepts.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_address")]
            public static extern byte velreza_get_address(IntPtr handle);

            /// <summary>
            /// Open, close and sync return void, so their failures show up through velreza_error
            /// rather than through a return value.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_open")]
            public static extern void velreza_open(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_close")]
            public static extern void velreza_close(IntPtr handle);
            /// <summary>
            /// Sync takes only the device handle. The background sync object further down is
            /// reached through its own handle instead.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_sync")]
            public static extern void velreza_sync(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = "velreza_get_is_open")]
            public static extern bool velreza_get_is_open(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_i2c_iteration_time")]
            public static extern ushort velreza_get_i2c_iteration_time(IntPtr handle);
            /// <summary>
            /// sbyte is a signed 8-bit value, so this getter and its setter cover -128 to 127.
            /// Callers holding an int must cast, and an unchecked cast wraps: 200 becomes 200 - 256
            /// = -56.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_number_of_usb_frames_to_sync")]
            public static extern sbyte velreza_get_number_of_usb_frames_to_sync(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_set_number_of_usb_frames_to_sync")]
            public static extern void velreza_set_number_of_usb_frames_to_sync(IntPtr handle, sbyte value);
            /// <summary>
            /// Each of the three I2C buses has its own getter and setter pair on the same device
            /// handle. Each value is a 16-bit unsigned number, 0 to 65535.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_i2c1_frequency")]
            public static extern ushort velreza_get_i2c1_frequency(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_set_i2c1_frequency")]
            public static extern void velreza_set_i2c1_frequency(IntPtr handle, ushort value);
            [DllImport(LibraryName, EntryPoint = "velreza_get_i2c2_frequency")]
            public static extern ushort velreza_get_i2c2_frequency(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_set_i2c2_frequency")]
            public static extern void velreza_set_i2c2_frequency(IntPtr handle, ushort value);
            [DllImport(LibraryName, EntryPoint = "velreza_get_i2c3_frequency")]
            public static extern ushort velreza_get_i2c3_frequency(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_set_i2c3_frequency")]
            public static extern void velreza_set_i2c3_frequency(IntPtr handle, ushort value);
            /// <summary>
            /// version is returned by value, so its managed layout must match the native return
            /// type field for field. The hardware version getter that follows depends on the same
            /// layout.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_firmware_version")]
            public static extern version velreza_get_firmware_version(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_hardware_version")]
            public static extern version velreza_get_hardware_version(IntPtr handle);
            /// <summary>
            /// Transaction sizes, the USB interval and the transaction times are read-only here,
            /// since no setter is imported for any of them.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_usb_out_transaction_size")]
            public static extern ushort velreza_get_usb_out_transaction_size(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_usb_in_transaction_size")]
            public static extern ushort velreza_get_usb_in_transaction_size(IntPtr handle);
            /// <summary>
            /// Settling time is a single byte, 0 to 255, in both the getter and the setter.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_i2c_output_settling_time")]
            public static extern byte velreza_get_i2c_output_settling_time(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_set_i2c_output_settling_time")]
            public static extern void velreza_set_i2c_output_settling_time(IntPtr handle, byte value);
            [DllImport(LibraryName, EntryPoint = "velreza_get_usb_interval")]
            public static extern ushort velreza_get_usb_interval(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_usb_out_transaction_time")]
            public static extern ushort velreza_get_usb_out_transaction_time(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_usb_in_transaction_time")]
            public static extern ushort velreza_get_usb_in_transaction_time(IntPtr handle);
            /// <summary>
            /// The iteration count is 64-bit unsigned, so it never reads as negative on the managed
            /// side.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_number_of_i2c_iterations")]
            public static extern ulong velreza_get_number_of_i2c_iterations(IntPtr handle);

            /// <summary>
            /// Module counts come back as a 32-bit int, with one function for each of the four
            /// module kinds.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_number_of_digital_output_modules")]
            public static extern int velreza_get_number_of_digital_output_modules(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_number_of_analog_output_modules")]
            public static extern int velreza_get_number_of_analog_output_modules(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_number_of_digital_input_modules")]
            public static extern int velreza_get_number_of_digital_input_modules(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "velreza_get_number_of_analog_input_modules")]
            public static extern int velreza_get_number_of_analog_input_modules(IntPtr handle);
            /// <summary>
            /// Each getter combines the device handle with a byte module address and returns a
            /// module handle of that kind, which the module functions further down take. All
            /// handles are plain IntPtr, so these signatures do not stop one kind's handle from
            /// being passed to another kind's functions.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_digital_output_module")]
            public static extern IntPtr velreza_get_digital_output_module(IntPtr velreza_handle, byte digital_output_module_address);
            [DllImport(LibraryName, EntryPoint = "velreza_get_analog_output_module")]
            public static extern IntPtr velreza_get_analog_output_module(IntPtr velreza_handle, byte analog_output_module_address);
            [DllImport(LibraryName, EntryPoint = "velreza_get_digital_input_module")]
            public static extern IntPtr velreza_get_digital_input_module(IntPtr velreza_handle, byte digital_input_module_address);
            [DllImport(LibraryName, EntryPoint = "velreza_get_analog_input_module")]
            public static extern IntPtr velreza_get_analog_input_module(IntPtr velreza_handle, byte analog_input_module_address);
            /// <summary>
            /// Returns a separate handle for the background sync object, distinct from the device
            /// handle it was obtained from.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "velreza_get_background_sync")]
            public static extern IntPtr velreza_get_background_sync(IntPtr velreza_handle);

            /// <summary>
            /// Takes the handle returned by velreza_get_background_sync, not the header handle
            /// itself.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "background_sync_start")]
            public static extern void background_sync_start(IntPtr handle);
            /// <summary>
            /// Stop takes the same background sync handle that start was given.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "background_sync_stop")]
            public static extern void background_sync_stop(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = "background_sync_is_running")]
            public static extern bool background_sync_is_running(IntPtr handle);
            /// <summary>
            /// ThreadPriority crosses as its underlying int, so the native side must use the same
            /// numbering, Lowest 0 through Highest 4. The setter below relies on the same
            /// numbering.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "background_sync_get_priority")]
            public static extern System.Threading.ThreadPriority background_sync_get_priority(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "background_sync_set_priority")]
            public static extern void background_sync_set_priority(IntPtr handle, System.Threading.ThreadPriority value);
            /// <summary>
            /// The handler is a raw function pointer. If it comes from
            /// Marshal.GetFunctionPointerForDelegate, the delegate must stay referenced until it is
            /// unsubscribed, or the garbage collector can reclaim it while native code still holds
            /// the pointer. Unsubscribing needs the same pointer value that was subscribed.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "background_sync_subscribe_exception_thrown")]
            public static extern void background_sync_subscribe_exception_thrown(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "background_sync_unsubscribe_exception_thrown")]
            public static extern void background_sync_unsubscribe_exception_thrown(IntPtr handle, IntPtr handler);
            /// <summary>
            /// Follows the same handler rules as exception_thrown: keep the source delegate alive
            /// and pass the identical pointer to unsubscribe.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "background_sync_subscribe_synced")]
            public static extern void background_sync_subscribe_synced(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "background_sync_unsubscribe_synced")]
            public static extern void background_sync_unsubscribe_synced(IntPtr handle, IntPtr handler);

            /// <summary>
            /// Digital output module functions take the handle returned by
            /// velreza_get_digital_output_module.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_output_get_address")]
            public static extern byte digital_output_get_address(IntPtr handle);
            /// <summary>
            /// I2cResult is returned by value, so its managed definition must match the native
            /// return type in size and layout. The same holds for the other three module kinds'
            /// result getters.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_output_get_i2c_result")]
            public static extern I2cResult digital_output_get_i2c_result(IntPtr handle);
            /// <summary>
            /// Acknowledging is per module. The analog output, digital input and analog input
            /// modules each repeat this same set of result getter, acknowledge, and i2c_failed
            /// subscribe and unsubscribe.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_output_acknowledge_i2c_failure")]
            public static extern void digital_output_acknowledge_i2c_failure(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_output_subscribe_i2c_failed")]
            public static extern void digital_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "digital_output_unsubscribe_i2c_failed")]
            public static extern void digital_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// The module state is a single 16-bit value, read and written as a whole. Per-channel
            /// state goes through the channel handles below instead.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_output_get_state")]
            public static extern ushort digital_output_get_state(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_output_set_state")]
            public static extern void digital_output_set_state(IntPtr handle, ushort value);

            [DllImport(LibraryName, EntryPoint = "digital_output_get_number_of_channels")]
            public static extern int digital_output_get_number_of_channels(IntPtr handle);
            /// <summary>
            /// A channel handle comes from a module handle plus a byte channel address, and the
            /// digital_output_channel_ functions take it.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_output_get_channel")]
            public static extern IntPtr digital_output_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = "digital_output_channel_get_address")]
            public static extern byte digital_output_channel_get_address(IntPtr handle);

            /// <summary>
            /// A channel state is one bool, marshaled as four bytes like the other bool values.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_output_channel_get_state")]
            public static extern bool digital_output_channel_get_state(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_output_channel_set_state")]
            public static extern void digital_output_channel_set_state(IntPtr handle, bool value);

            /// <summary>
            /// Analog output module functions take the handle returned by
            /// velreza_get_analog_output_module.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_output_get_address")]
            public static extern byte analog_output_get_address(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_output_get_i2c_result")]
            public static extern I2cResult analog_output_get_i2c_result(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_output_acknowledge_i2c_failure")]
            public static extern void analog_output_acknowledge_i2c_failure(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_output_subscribe_i2c_failed")]
            public static extern void analog_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "analog_output_unsubscribe_i2c_failed")]
            public static extern void analog_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = "analog_output_get_number_of_channels")]
            public static extern int analog_output_get_number_of_channels(IntPtr handle);
            /// <summary>
            /// Works the same way as the digital getter: module handle plus byte channel address
            /// in, channel handle out.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_output_get_channel")]
            public static extern IntPtr analog_output_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = "analog_output_channel_get_address")]
            public static extern byte analog_output_channel_get_address(IntPtr handle);

            /// <summary>
            /// Unlike the other channel getters this takes no handle, so it yields one value shared
            /// by every analog output channel rather than one per channel.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_get_maximum_raw_value")]
            public static extern ushort analog_output_channel_get_maximum_raw_value();
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_get_raw_value")]
            public static extern ushort analog_output_channel_get_raw_value(IntPtr handle);
            /// <summary>
            /// The ushort type alone admits 0 to 65535. The native-reported maximum from the
            /// handle-less getter above is the value to compare against.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_set_raw_value")]
            public static extern void analog_output_channel_set_raw_value(IntPtr handle, ushort value);

            /// <summary>
            /// Minimum and maximum voltage also take no handle, giving a single voltage range for
            /// all analog output channels.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_get_minimum_voltage")]
            public static extern float analog_output_channel_get_minimum_voltage();
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_get_maximum_voltage")]
            public static extern float analog_output_channel_get_maximum_voltage();
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_get_voltage")]
            public static extern float analog_output_channel_get_voltage(IntPtr handle);
            /// <summary>
            /// Voltage and raw value are two separate setters on the same channel handle. The float
            /// crosses as a 32-bit IEEE value with no conversion.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_output_channel_set_voltage")]
            public static extern void analog_output_channel_set_voltage(IntPtr handle, float value);

            /// <summary>
            /// Digital input module functions take the handle returned by
            /// velreza_get_digital_input_module.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_input_get_address")]
            public static extern byte digital_input_get_address(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_input_get_i2c_result")]
            public static extern I2cResult digital_input_get_i2c_result(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_input_acknowledge_i2c_failure")]
            public static extern void digital_input_acknowledge_i2c_failure(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_input_subscribe_i2c_failed")]
            public static extern void digital_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "digital_input_unsubscribe_i2c_failed")]
            public static extern void digital_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// Digital input state is read-only here. The module exposes a getter and a
            /// state_changed subscription but no setter.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_input_get_state")]
            public static extern ushort digital_input_get_state(IntPtr handle);
            /// <summary>
            /// Follows the same function-pointer rules as the other subscriptions, and
            /// unsubscribing needs the identical pointer.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_input_subscribe_state_changed")]
            public static extern void digital_input_subscribe_state_changed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "digital_input_unsubscribe_state_changed")]
            public static extern void digital_input_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = "digital_input_get_number_of_channels")]
            public static extern int digital_input_get_number_of_channels(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "digital_input_get_channel")]
            public static extern IntPtr digital_input_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = "digital_input_channel_get_address")]
            public static extern byte digital_input_channel_get_address(IntPtr handle);

            [DllImport(LibraryName, EntryPoint = "digital_input_channel_get_state")]
            public static extern bool digital_input_channel_get_state(IntPtr handle);
            /// <summary>
            /// Channels have their own state_changed subscription, separate from the module-level
            /// one above and subject to the same handler rules.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "digital_input_channel_subscribe_state_changed")]
            public static extern void digital_input_channel_subscribe_state_changed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "digital_input_channel_unsubscribe_state_changed")]
            public static extern void digital_input_channel_unsubscribe_state_changed(IntPtr handle, IntPtr handler);

            /// <summary>
            /// Analog input module functions take the handle returned by
            /// velreza_get_analog_input_module.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_input_get_address")]
            public static extern byte analog_input_get_address(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_get_i2c_result")]
            public static extern I2cResult analog_input_get_i2c_result(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_acknowledge_i2c_failure")]
            public static extern void analog_input_acknowledge_i2c_failure(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_subscribe_i2c_failed")]
            public static extern void analog_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "analog_input_unsubscribe_i2c_failed")]
            public static extern void analog_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);

            [DllImport(LibraryName, EntryPoint = "analog_input_get_number_of_channels")]
            public static extern int analog_input_get_number_of_channels(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_get_channel")]
            public static extern IntPtr analog_input_get_channel(IntPtr handle, byte channel_address);

            [DllImport(LibraryName, EntryPoint = "analog_input_channel_get_address")]
            public static extern byte analog_input_channel_get_address(IntPtr handle);

            /// <summary>
            /// An analog input channel offers raw value, voltage and current as separate read-only
            /// getters on the same handle.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_get_raw_value")]
            public static extern ushort analog_input_channel_get_raw_value(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_get_voltage")]
            public static extern float analog_input_channel_get_voltage(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_get_current")]
            public static extern float analog_input_channel_get_current(IntPtr handle);
            /// <summary>
            /// Enabled state can only be read, since no setter is imported for it.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_is_enabled")]
            public static extern bool analog_input_channel_is_enabled(IntPtr handle);
            /// <summary>
            /// DataRate is a nested enum of AnalogInputModule and crosses as its underlying integer
            /// type, so its member values must match the native numbering for both the getter and
            /// the setter.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_get_data_rate")]
            public static extern AnalogInputModule.DataRate analog_input_channel_get_data_rate(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_set_data_rate")]
            public static extern void analog_input_channel_set_data_rate(IntPtr handle, AnalogInputModule.DataRate value);
            /// <summary>
            /// The number of conversions is a byte, 0 to 255, read and written per channel.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_get_number_of_conversions")]
            public static extern byte analog_input_channel_get_number_of_conversions(IntPtr handle);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_set_number_of_conversions")]
            public static extern void analog_input_channel_set_number_of_conversions(IntPtr handle, byte value);
            /// <summary>
            /// raw_value_changed and conversion_completed each have a subscribe and unsubscribe
            /// pair. They follow the same handler lifetime and same-pointer rules as the other
            /// event functions.
            /// </summary>
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_subscribe_raw_value_changed")]
            public static extern void analog_input_channel_subscribe_raw_value_changed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_unsubscribe_raw_value_changed")]
            public static extern void analog_input_channel_unsubscribe_raw_value_changed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_subscribe_conversion_completed")]
            public static extern void analog_input_channel_subscribe_conversion_completed(IntPtr handle, IntPtr handler);
            [DllImport(LibraryName, EntryPoint = "analog_input_channel_unsubscribe_conversion_completed")]
            public static extern void analog_input_channel_unsubscribe_conversion_completed(IntPtr handle, IntPtr handler);
        }
    }
}
