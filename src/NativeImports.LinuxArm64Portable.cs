/*
 * Declares the platform-invoke entry points of the native library stored under the linux-arm64
 * runtime folder, inside a private nested class so only the enclosing Native class can call them.
 * The native side hands out opaque IntPtr handles in a tree: velreza_at_address gives a device
 * handle, the module getters turn a device handle plus a module address into a module handle, and
 * the channel getters turn a module handle plus a channel address into a channel handle. Most
 * other calls take one of these handles first. Handlers for the subscribe and unsubscribe pairs
 * cross the boundary as raw pointers, and three parameterless functions report error state.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
namespace SolveVia.Branevio.Velreza
{
	internal static partial class Native
	{
		/// <summary>
		/// Holds only extern declarations with no managed logic, so each member's signature must
		/// match the exported native function exactly, or the call corrupts the stack or misreads
		/// values.
		/// </summary>
		private static class NativeLinuxArm64Portable
		{
			/// <summary>
			/// The path is relative, so whether the library loads depends on where the runtime's
			/// native library probing resolves it from, such as the application or assembly
			/// directory.
			/// </summary>
			private const string LibraryName = "runtimes/linux-arm64/native/SolveVia.Branevio.Velreza.Native.so";
			/// <summary>
			/// Returns a raw byte pointer with no length, so callers need an unsafe context to read
			/// it.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern unsafe byte* velreza_get_error_type();
			[DllImport(LibraryName)]
			internal static extern unsafe byte* velreza_get_error_message();
			/// <summary>
			/// With default marshaling, a bool return is read as a 4-byte integer where any nonzero
			/// value becomes true; every bool-returning import below follows the same rule.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern bool velreza_error();
			/// <summary>
			/// Returns an opaque handle for the header at this address. All velreza_* functions
			/// take that handle as their first argument.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern IntPtr velreza_at_address(byte address);
			/// <summary>
			/// Reports the address as a byte, the same 0 to 255 range that velreza_at_address
			/// accepts.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern byte velreza_get_address(IntPtr handle);
			/// <summary>
			/// Pairs with velreza_close; velreza_get_is_open reports which of the two was called
			/// last on this handle.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern void velreza_open(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_close(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_sync(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern bool velreza_get_is_open(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_i2c_iteration_time(IntPtr handle);
			/// <summary>
			/// The getter and setter both use sbyte, so the value crosses as a signed 8-bit number
			/// from -128 to 127, and the managed side must narrow any wider value before calling.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern sbyte velreza_get_number_of_usb_frames_to_sync(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_set_number_of_usb_frames_to_sync(IntPtr handle, sbyte value);
			/// <summary>
			/// Each of the three I2C frequency pairs uses ushort, limiting the value to 0 to 65535
			/// in whatever unit the native side uses.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_i2c1_frequency(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_set_i2c1_frequency(IntPtr handle, ushort value);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_i2c2_frequency(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_set_i2c2_frequency(IntPtr handle, ushort value);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_i2c3_frequency(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_set_i2c3_frequency(IntPtr handle, ushort value);
			/// <summary>
			/// Returns the Native.version struct by value, so its managed field layout must match
			/// the native struct byte for byte.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern Native.version velreza_get_firmware_version(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern Native.version velreza_get_hardware_version(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_usb_out_transaction_size(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_usb_in_transaction_size(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern byte velreza_get_i2c_output_settling_time(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void velreza_set_i2c_output_settling_time(IntPtr handle, byte value);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_usb_interval(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_usb_out_transaction_time(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern ushort velreza_get_usb_in_transaction_time(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern ulong velreza_get_number_of_i2c_iterations(IntPtr handle);
			/// <summary>
			/// Module counts come back as int, while module addresses passed to the getters below
			/// are bytes.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern int velreza_get_number_of_digital_output_modules(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern int velreza_get_number_of_analog_output_modules(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern int velreza_get_number_of_digital_input_modules(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern int velreza_get_number_of_analog_input_modules(IntPtr handle);
			/// <summary>
			/// Takes the device handle plus a module address and returns a separate module handle,
			/// which the digital_output_* functions below take as their first argument.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern IntPtr velreza_get_digital_output_module(IntPtr velreza_handle, byte digital_output_module_address);
			[DllImport(LibraryName)]
			internal static extern IntPtr velreza_get_analog_output_module(IntPtr velreza_handle, byte analog_output_module_address);
			[DllImport(LibraryName)]
			internal static extern IntPtr velreza_get_digital_input_module(IntPtr velreza_handle, byte digital_input_module_address);
			[DllImport(LibraryName)]
			internal static extern IntPtr velreza_get_analog_input_module(IntPtr velreza_handle, byte analog_input_module_address);
			/// <summary>
			/// Returns a handle for background syncing; the background_sync_* functions take this
			/// handle, not the device handle.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern IntPtr velreza_get_background_sync(IntPtr velreza_handle);
			[DllImport(LibraryName)]
			internal static extern void background_sync_start(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void background_sync_stop(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern bool background_sync_is_running(IntPtr handle);
			/// <summary>
			/// ThreadPriority crosses as its underlying integer, so the native side must use the
			/// same numbering as the .NET enum for values to line up.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern ThreadPriority background_sync_get_priority(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void background_sync_set_priority(IntPtr handle, ThreadPriority value);
			/// <summary>
			/// If the handler pointer comes from a managed delegate, that delegate must stay
			/// reachable until it is unsubscribed, because the garbage collector does not track the
			/// pointer held on the native side.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern void background_sync_subscribe_exception_thrown(IntPtr handle, IntPtr handler);
			/// <summary>
			/// Takes the handler pointer again, so the caller has to keep the exact value it passed
			/// when subscribing.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern void background_sync_unsubscribe_exception_thrown(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void background_sync_subscribe_synced(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void background_sync_unsubscribe_synced(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern byte digital_output_get_address(IntPtr handle);
			/// <summary>
			/// I2cResult crosses as its underlying integer, so the managed enum values must match
			/// the native ones.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern I2cResult digital_output_get_i2c_result(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void digital_output_acknowledge_i2c_failure(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void digital_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void digital_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
			/// <summary>
			/// Module state is a single ushort of 16 bits, while digital_output_channel_get_state
			/// reads a single channel as a bool.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern ushort digital_output_get_state(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void digital_output_set_state(IntPtr handle, ushort value);
			[DllImport(LibraryName)]
			internal static extern int digital_output_get_number_of_channels(IntPtr handle);
			/// <summary>
			/// Returns a channel handle derived from the module handle and a byte channel address;
			/// the digital_output_channel_* functions take that handle.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern IntPtr digital_output_get_channel(IntPtr handle, byte channel_address);
			[DllImport(LibraryName)]
			internal static extern byte digital_output_channel_get_address(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern bool digital_output_channel_get_state(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void digital_output_channel_set_state(IntPtr handle, bool value);
			[DllImport(LibraryName)]
			internal static extern byte analog_output_get_address(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern I2cResult analog_output_get_i2c_result(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_output_acknowledge_i2c_failure(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void analog_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern int analog_output_get_number_of_channels(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern IntPtr analog_output_get_channel(IntPtr handle, byte channel_address);
			[DllImport(LibraryName)]
			internal static extern byte analog_output_channel_get_address(IntPtr handle);
			/// <summary>
			/// Takes no handle, so the maximum raw value is one value shared by all analog output
			/// channels.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern ushort analog_output_channel_get_maximum_raw_value();
			/// <summary>
			/// Raw values are ushort, while the voltage accessors below use float, giving two ways
			/// to read and write a channel.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern ushort analog_output_channel_get_raw_value(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_output_channel_set_raw_value(IntPtr handle, ushort value);
			/// <summary>
			/// Like the maximum raw value, the voltage bounds take no handle and so apply to all
			/// analog output channels alike.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern float analog_output_channel_get_minimum_voltage();
			[DllImport(LibraryName)]
			internal static extern float analog_output_channel_get_maximum_voltage();
			[DllImport(LibraryName)]
			internal static extern float analog_output_channel_get_voltage(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_output_channel_set_voltage(IntPtr handle, float value);
			[DllImport(LibraryName)]
			internal static extern byte digital_input_get_address(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern I2cResult digital_input_get_i2c_result(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void digital_input_acknowledge_i2c_failure(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void digital_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void digital_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern ushort digital_input_get_state(IntPtr handle);
			/// <summary>
			/// State-change subscription exists both here for the whole module and on each channel
			/// through digital_input_channel_subscribe_state_changed.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern void digital_input_subscribe_state_changed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void digital_input_unsubscribe_state_changed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern int digital_input_get_number_of_channels(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern IntPtr digital_input_get_channel(IntPtr handle, byte channel_address);
			[DllImport(LibraryName)]
			internal static extern byte digital_input_channel_get_address(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern bool digital_input_channel_get_state(IntPtr handle);
			/// <summary>
			/// Subscribes on a channel handle, not a module handle; the handler pointer follows the
			/// same lifetime rule as the other subscriptions.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern void digital_input_channel_subscribe_state_changed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void digital_input_channel_unsubscribe_state_changed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern byte analog_input_get_address(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern I2cResult analog_input_get_i2c_result(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_input_acknowledge_i2c_failure(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void analog_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern int analog_input_get_number_of_channels(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern IntPtr analog_input_get_channel(IntPtr handle, byte channel_address);
			[DllImport(LibraryName)]
			internal static extern byte analog_input_channel_get_address(IntPtr handle);
			/// <summary>
			/// An analog input channel exposes its reading as a ushort raw value and as float
			/// voltage and current, all read from the same channel handle.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern ushort analog_input_channel_get_raw_value(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern float analog_input_channel_get_voltage(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern float analog_input_channel_get_current(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern bool analog_input_channel_is_enabled(IntPtr handle);
			/// <summary>
			/// DataRate is the enum nested in AnalogInputModule and crosses as its underlying
			/// integer, so its values must match the native enum.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern AnalogInputModule.DataRate analog_input_channel_get_data_rate(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_input_channel_set_data_rate(IntPtr handle, AnalogInputModule.DataRate value);
			/// <summary>
			/// The conversion count is a byte, so the setter accepts at most 255 and the caller
			/// must narrow larger values itself.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern byte analog_input_channel_get_number_of_conversions(IntPtr handle);
			[DllImport(LibraryName)]
			internal static extern void analog_input_channel_set_number_of_conversions(IntPtr handle, byte value);
			/// <summary>
			/// Raw value changes and completed conversions are separate subscriptions on the same
			/// channel handle, each with its own unsubscribe call.
			/// </summary>
			[DllImport(LibraryName)]
			internal static extern void analog_input_channel_subscribe_raw_value_changed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void analog_input_channel_unsubscribe_raw_value_changed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void analog_input_channel_subscribe_conversion_completed(IntPtr handle, IntPtr handler);
			[DllImport(LibraryName)]
			internal static extern void analog_input_channel_unsubscribe_conversion_completed(IntPtr handle, IntPtr handler);
		}
	}
}
