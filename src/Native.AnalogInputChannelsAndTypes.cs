/*
 * Routes each analog input channel operation to one of six platform-specific classes, chosen on
 * every call from the IsLinux, IsWindows, IsArm64, IsX64 and IsPortable flags of the partial
 * Native class. Every method repeats the same decision tree: Linux is tested before Windows, on
 * Linux Arm64 before X64, and within each platform IsPortable picks between the Portable and
 * non-Portable class. The channel handle, plus the value or handler for setters and subscriptions,
 * is forwarded unchanged, and results come back unchanged, so these wrappers hold no state and do
 * no conversion or validation. Unsupported platforms throw NotSupportedException before anything
 * is forwarded. A small sequential-layout version struct closes the file.
 */
using System;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    internal static partial class Native
    {
        /// <summary>
        /// Gets the raw converted value from the ADC
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static ushort analog_input_channel_get_raw_value(nint handle)
        {
            // Linux is tested first, so if both IsLinux and IsWindows were true the Linux classes
            // would win; the flags are read on each call rather than cached here.
            if (IsLinux)
            {
                // Arm64 is checked before X64; a Linux process that is neither falls to the
                // NotSupportedException below without reaching any platform class.
                if (IsArm64)
                {
                    // IsPortable only decides which Arm64 class is called; the ushort comes back
                    // as-is, with no scaling or masking here.
                    if (IsPortable)
                        return NativeLinuxArm64Portable.analog_input_channel_get_raw_value(handle);
                    else
                        return NativeLinuxArm64.analog_input_channel_get_raw_value(handle);
                }
                else if (IsX64)
                {
                    // Reaching this branch requires IsArm64 to be false, since the Arm64 test runs
                    // first.
                    if (IsPortable)
                        return NativeLinuxX64Portable.analog_input_channel_get_raw_value(handle);
                    else
                        return NativeLinuxX64.analog_input_channel_get_raw_value(handle);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // The Windows branch checks no architecture flag, so every Windows process goes to
                // one of the two WinX64 classes.
                if (IsPortable)
                    return NativeWinX64Portable.analog_input_channel_get_raw_value(handle);
                else
                    return NativeWinX64.analog_input_channel_get_raw_value(handle);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Gets the voltage value in volts
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static float analog_input_channel_get_voltage(nint handle)
        {
            // Same dispatch as analog_input_channel_get_raw_value; the float voltage is returned
            // untouched, so this wrapper derives nothing from the raw reading.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Both Arm64 classes share this signature, so flipping IsPortable changes the
                    // target but not the result type.
                    if (IsPortable)
                        return NativeLinuxArm64Portable.analog_input_channel_get_voltage(handle);
                    else
                        return NativeLinuxArm64.analog_input_channel_get_voltage(handle);
                }
                else if (IsX64)
                {
                    // Linux X64 path, chosen only after the Arm64 test has failed.
                    if (IsPortable)
                        return NativeLinuxX64Portable.analog_input_channel_get_voltage(handle);
                    else
                        return NativeLinuxX64.analog_input_channel_get_voltage(handle);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Only IsPortable matters on Windows; the architecture flags are not consulted.
                if (IsPortable)
                    return NativeWinX64Portable.analog_input_channel_get_voltage(handle);
                else
                    return NativeWinX64.analog_input_channel_get_voltage(handle);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Gets the current value in amps
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static float analog_input_channel_get_current(nint handle)
        {
            // Current follows the exact tree used for voltage; neither wrapper caches a value, so
            // each call reaches the selected class again.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // The amps value comes straight from whichever Arm64 class IsPortable selects.
                    if (IsPortable)
                        return NativeLinuxArm64Portable.analog_input_channel_get_current(handle);
                    else
                        return NativeLinuxArm64.analog_input_channel_get_current(handle);
                }
                else if (IsX64)
                {
                    // X64 counterpart of the Arm64 branch above.
                    if (IsPortable)
                        return NativeLinuxX64Portable.analog_input_channel_get_current(handle);
                    else
                        return NativeLinuxX64.analog_input_channel_get_current(handle);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Nothing in these wrappers catches exceptions, so a failure inside the called
                // class reaches the caller unchanged.
                if (IsPortable)
                    return NativeWinX64Portable.analog_input_channel_get_current(handle);
                else
                    return NativeWinX64.analog_input_channel_get_current(handle);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Indicates if the analog input channel is enabled or diabled
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static bool analog_input_channel_is_enabled(nint handle)
        {
            // The enabled state is returned as a bool with no translation; any mapping from a
            // native flag happens in the called class.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Same Portable split as the other getters.
                    if (IsPortable)
                        return NativeLinuxArm64Portable.analog_input_channel_is_enabled(handle);
                    else
                        return NativeLinuxArm64.analog_input_channel_is_enabled(handle);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        return NativeLinuxX64Portable.analog_input_channel_is_enabled(handle);
                    else
                        return NativeLinuxX64.analog_input_channel_is_enabled(handle);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                if (IsPortable)
                    return NativeWinX64Portable.analog_input_channel_is_enabled(handle);
                else
                    return NativeWinX64.analog_input_channel_is_enabled(handle);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Gets the rate of data conversion
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static AnalogInputModule.DataRate analog_input_channel_get_data_rate(nint handle)
        {
            // The data rate already arrives typed as AnalogInputModule.DataRate, so the enum is
            // passed through rather than mapped from an integer here.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Arm64 Linux returns the enum from the selected class.
                    if (IsPortable)
                        return NativeLinuxArm64Portable.analog_input_channel_get_data_rate(handle);
                    else
                        return NativeLinuxArm64.analog_input_channel_get_data_rate(handle);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        return NativeLinuxX64Portable.analog_input_channel_get_data_rate(handle);
                    else
                        return NativeLinuxX64.analog_input_channel_get_data_rate(handle);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows returns the same enum type from the WinX64 classes.
                if (IsPortable)
                    return NativeWinX64Portable.analog_input_channel_get_data_rate(handle);
                else
                    return NativeWinX64.analog_input_channel_get_data_rate(handle);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Sets the rate of data to convert
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="value"></param>
        public static void analog_input_channel_set_data_rate(nint handle, AnalogInputModule.DataRate value)
        {
            // The setter uses the same tree without a return; the platform check happens before
            // any forwarding, so on an unsupported platform the exception is thrown and no value
            // is sent.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // The DataRate value is forwarded unchecked, so an enum value outside the
                    // declared members reaches the called class as given.
                    if (IsPortable)
                        NativeLinuxArm64Portable.analog_input_channel_set_data_rate(handle, value);
                    else
                        NativeLinuxArm64.analog_input_channel_set_data_rate(handle, value);
                }
                else if (IsX64)
                {
                    // X64 Linux forwards the same handle and value pair.
                    if (IsPortable)
                        NativeLinuxX64Portable.analog_input_channel_set_data_rate(handle, value);
                    else
                        NativeLinuxX64.analog_input_channel_set_data_rate(handle, value);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows setter path, again chosen by IsPortable alone.
                if (IsPortable)
                    NativeWinX64Portable.analog_input_channel_set_data_rate(handle, value);
                else
                    NativeWinX64.analog_input_channel_set_data_rate(handle, value);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Gets the number of conversions 
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static byte analog_input_channel_get_number_of_conversions(nint handle)
        {
            // The conversion count is a byte, so it can only range from 0 to 255; the getter
            // returns it unchanged.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                        return NativeLinuxArm64Portable.analog_input_channel_get_number_of_conversions(handle);
                    else
                        return NativeLinuxArm64.analog_input_channel_get_number_of_conversions(handle);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        return NativeLinuxX64Portable.analog_input_channel_get_number_of_conversions(handle);
                    else
                        return NativeLinuxX64.analog_input_channel_get_number_of_conversions(handle);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                if (IsPortable)
                    return NativeWinX64Portable.analog_input_channel_get_number_of_conversions(handle);
                else
                    return NativeWinX64.analog_input_channel_get_number_of_conversions(handle);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Sets the number of conversions to take
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="value"></param>
        public static void analog_input_channel_set_number_of_conversions(nint handle, byte value)
        {
            // No range check here: 0 and 255 are forwarded as given, and any limit is enforced, if
            // at all, by the called class.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Handle first, value second, matching the order of the wrapper's own
                    // parameters.
                    if (IsPortable)
                        NativeLinuxArm64Portable.analog_input_channel_set_number_of_conversions(handle, value);
                    else
                        NativeLinuxArm64.analog_input_channel_set_number_of_conversions(handle, value);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        NativeLinuxX64Portable.analog_input_channel_set_number_of_conversions(handle, value);
                    else
                        NativeLinuxX64.analog_input_channel_set_number_of_conversions(handle, value);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows forwards the byte as-is.
                if (IsPortable)
                    NativeWinX64Portable.analog_input_channel_set_number_of_conversions(handle, value);
                else
                    NativeWinX64.analog_input_channel_set_number_of_conversions(handle, value);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Subscribes to the raw value changed event
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="handler"></param>
        public static void analog_input_channel_subscribe_raw_value_changed(nint handle, nint handler)
        {
            // The handler is a pointer-sized value, not a delegate, and this wrapper keeps no
            // record of it, so pairing it with the unsubscribe call depends on the caller passing
            // the same handler value.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Handle and handler are both nint, so swapping them would still compile; the
                    // order here must stay handle then handler.
                    if (IsPortable)
                        NativeLinuxArm64Portable.analog_input_channel_subscribe_raw_value_changed(handle, handler);
                    else
                        NativeLinuxArm64.analog_input_channel_subscribe_raw_value_changed(handle, handler);
                }
                else if (IsX64)
                {
                    // X64 Linux subscription, same argument order.
                    if (IsPortable)
                        NativeLinuxX64Portable.analog_input_channel_subscribe_raw_value_changed(handle, handler);
                    else
                        NativeLinuxX64.analog_input_channel_subscribe_raw_value_changed(handle, handler);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows subscription path.
                if (IsPortable)
                    NativeWinX64Portable.analog_input_channel_subscribe_raw_value_changed(handle, handler);
                else
                    NativeWinX64.analog_input_channel_subscribe_raw_value_changed(handle, handler);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Removes the subscription to the raw value changed event
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="handler"></param>
        public static void analog_input_channel_unsubscribe_raw_value_changed(nint handle, nint handler)
        {
            // The class is chosen anew on each call, so unsubscribe reaches the class used at
            // subscribe only if the platform flags give the same answers both times.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Same handle then handler order as the subscribe call.
                    if (IsPortable)
                        NativeLinuxArm64Portable.analog_input_channel_unsubscribe_raw_value_changed(handle, handler);
                    else
                        NativeLinuxArm64.analog_input_channel_unsubscribe_raw_value_changed(handle, handler);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        NativeLinuxX64Portable.analog_input_channel_unsubscribe_raw_value_changed(handle, handler);
                    else
                        NativeLinuxX64.analog_input_channel_unsubscribe_raw_value_changed(handle, handler);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows unsubscribe path.
                if (IsPortable)
                    NativeWinX64Portable.analog_input_channel_unsubscribe_raw_value_changed(handle, handler);
                else
                    NativeWinX64.analog_input_channel_unsubscribe_raw_value_changed(handle, handler);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Conversion completed subscription uses the same nint handle and handler pair and the
        /// same dispatch as the raw value changed subscription.
        /// </summary>
        public static void analog_input_channel_subscribe_conversion_completed(nint handle, nint handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Both arguments are nint here too, so their order is not checked by the
                    // compiler.
                    if (IsPortable)
                        NativeLinuxArm64Portable.analog_input_channel_subscribe_conversion_completed(handle, handler);
                    else
                        NativeLinuxArm64.analog_input_channel_subscribe_conversion_completed(handle, handler);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        NativeLinuxX64Portable.analog_input_channel_subscribe_conversion_completed(handle, handler);
                    else
                        NativeLinuxX64.analog_input_channel_subscribe_conversion_completed(handle, handler);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows path, chosen by IsPortable alone.
                if (IsPortable)
                    NativeWinX64Portable.analog_input_channel_subscribe_conversion_completed(handle, handler);
                else
                    NativeWinX64.analog_input_channel_subscribe_conversion_completed(handle, handler);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Removes a conversion completed handler; as with the raw value pair, no bookkeeping
        /// happens in this wrapper.
        /// </summary>
        public static void analog_input_channel_unsubscribe_conversion_completed(nint handle, nint handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Mirrors the Arm64 branch of the subscribe method.
                    if (IsPortable)
                        NativeLinuxArm64Portable.analog_input_channel_unsubscribe_conversion_completed(handle, handler);
                    else
                        NativeLinuxArm64.analog_input_channel_unsubscribe_conversion_completed(handle, handler);
                }
                else if (IsX64)
                {
                    if (IsPortable)
                        NativeLinuxX64Portable.analog_input_channel_unsubscribe_conversion_completed(handle, handler);
                    else
                        NativeLinuxX64.analog_input_channel_unsubscribe_conversion_completed(handle, handler);
                }
                else
                    throw new NotSupportedException("Platform is not supported");
            }
            else if (IsWindows)
            {
                // Windows unsubscribe for the conversion completed event.
                if (IsPortable)
                    NativeWinX64Portable.analog_input_channel_unsubscribe_conversion_completed(handle, handler);
                else
                    NativeWinX64.analog_input_channel_unsubscribe_conversion_completed(handle, handler);
            }
            else
                throw new NotSupportedException("Platform is not supported");
        }

        #region Native Library Types

        /// <summary>
        /// Sequential layout keeps the fields in declared order when marshalled, major first then
        /// minor, two bytes in all; reordering the fields changes that layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct version
        {
            /// <summary>
            /// Occupies the first byte of the struct.
            /// </summary>
            public byte major;
            /// <summary>
            /// Occupies the second byte, directly after major.
            /// </summary>
            public byte minor;

            /// <summary>
            /// The parameters share the field names, so each assignment needs this. to reach the
            /// field; for example version(1, 2) stores major = 1 and minor = 2.
            /// </summary>
            public version(byte major, byte minor)
            {
                // Without this., the statement would assign the parameter to itself instead of
                // setting the field.
                this.major = major;
                // Both fields are assigned here, so neither keeps its default value.
                this.minor = minor;
            }
        }

        #endregion
    }
}
