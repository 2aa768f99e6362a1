/*
 * Forwards each analog-output, digital-input and analog-input operation to one of five native
 * binding classes, chosen on every call from the IsLinux, IsArm64, IsX64, IsPortable and IsWindows
 * flags. Every method has the same shape: Linux is tested before Windows, Arm64 before X64, and
 * the portable class before the plain one, while Windows has x64 classes only and no architecture
 * test. A Linux process that is neither Arm64 nor X64, and any process that is neither Linux nor
 * Windows, gets NotSupportedException. Arguments and results pass through unchanged and nothing is
 * cached, so an IntPtr from a get_channel method flows back in as the handle of the matching
 * channel methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;

namespace SolveVia.Branevio.Velreza
{
    internal static partial class Native
    {
        /// <summary>
        /// Returns the int count from the chosen native class for the device behind handle. The
        /// channel lookup below takes its address as a byte, so only addresses 0 to 255 can be
        /// requested, whatever count comes back here.
        /// </summary>
        public static int analog_output_get_number_of_channels(IntPtr handle)
        {
            // Linux is tested before Windows, so if both flags were set the Linux classes would be
            // used and the Windows branch never reached.
            if (IsLinux)
            {
                // Within Linux, Arm64 is tested first, so with IsArm64 true the X64 branch is
                // skipped even if IsX64 were also true.
                if (IsArm64)
                {
                    // The portable class is preferred whenever IsPortable is set: on Linux Arm64
                    // with IsPortable true the call goes to NativeLinuxArm64Portable, and the
                    // plain NativeLinuxArm64 call on the next line is never made.
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_get_number_of_channels(handle);
                    return NativeLinuxArm64.analog_output_get_number_of_channels(handle);
                }

                // Traced for Linux x64 with IsPortable false: IsLinux passes, IsArm64 fails, IsX64
                // passes, IsPortable fails, so NativeLinuxX64 supplies the count.
                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_get_number_of_channels(handle);
                    return NativeLinuxX64.analog_output_get_number_of_channels(handle);
                }
                // This is reached on Linux when neither IsArm64 nor IsX64 is set. No Linux class
                // is tried, and the caller gets an exception instead of a count.
                throw new NotSupportedException("Platform is not supported");
            }

            // The Windows branch checks no architecture flag, so a Windows process is always
            // routed to the WinX64 classes, whatever IsArm64 or IsX64 hold.
            if (IsWindows)
            {
                // Windows follows the same rule as Linux: the portable class answers when
                // IsPortable is true, otherwise NativeWinX64 does.
                if (IsPortable) return NativeWinX64Portable.analog_output_get_number_of_channels(handle);
                return NativeWinX64.analog_output_get_number_of_channels(handle);
            }
            // This is reached when neither IsLinux nor IsWindows is set. It throws the same
            // exception type and message as the unsupported-Linux-architecture case, so a caller
            // cannot tell the two apart from the exception alone.
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Passes handle and channel_address to the chosen class and returns its IntPtr unchanged;
        /// the analog_output_channel methods take that kind of IntPtr as their handle. Nothing here
        /// compares channel_address with the count from analog_output_get_number_of_channels or
        /// tests the result for IntPtr.Zero.
        /// </summary>
        public static IntPtr analog_output_get_channel(IntPtr handle, byte channel_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // Both arguments reach the portable class exactly as received; the byte
                    // address keeps its 0 to 255 value on every branch.
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_get_channel(handle, channel_address);
                    return NativeLinuxArm64.analog_output_get_channel(handle, channel_address);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_get_channel(handle, channel_address);
                    return NativeLinuxX64.analog_output_get_channel(handle, channel_address);
                }
                // A Linux process on an architecture other than Arm64 or X64 gets no channel
                // pointer at all, only this exception.
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_get_channel(handle, channel_address);
                return NativeWinX64.analog_output_get_channel(handle, channel_address);
            }
            // On any platform other than Linux or Windows the lookup fails before any native class
            // is touched.
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the byte address the native side reports for a channel handle. The wrapper keeps
        /// no table from handles to addresses, so every call goes to the native class again.
        /// </summary>
        public static byte analog_output_channel_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // The handle is not checked here, so any value, including IntPtr.Zero, reaches
                    // the native call as it was given.
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_channel_get_address(handle);
                    return NativeLinuxArm64.analog_output_channel_get_address(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_channel_get_address(handle);
                    return NativeLinuxX64.analog_output_channel_get_address(handle);
                }
                // The Linux fallback throws here, just as in every other method in this class.
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_channel_get_address(handle);
                return NativeWinX64.analog_output_channel_get_address(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Takes no handle, so as far as this wrapper can tell, the maximum raw value is one figure
        /// shared by all analog output channels rather than one per channel. Each call asks the
        /// native class again, because nothing is stored here.
        /// </summary>
        public static ushort analog_output_channel_get_maximum_raw_value()
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // With no arguments, the portable and plain classes differ only in which
                    // binding answers; the call shape is the same on every branch.
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_channel_get_maximum_raw_value();
                    return NativeLinuxArm64.analog_output_channel_get_maximum_raw_value();
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_channel_get_maximum_raw_value();
                    return NativeLinuxX64.analog_output_channel_get_maximum_raw_value();
                }
                // An unsupported Linux architecture throws here, so a caller cannot read even this
                // parameterless value there.
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_channel_get_maximum_raw_value();
                return NativeWinX64.analog_output_channel_get_maximum_raw_value();
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Reads the current raw value of a channel as a ushort, 0 to 65535. It is not compared
        /// here with analog_output_channel_get_maximum_raw_value.
        /// </summary>
        public static ushort analog_output_channel_get_raw_value(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_channel_get_raw_value(handle);
                    return NativeLinuxArm64.analog_output_channel_get_raw_value(handle);
                }

                if (IsX64)
                {
                    // The Linux x64 portable and plain bindings both return ushort, so no
                    // conversion happens on either path.
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_channel_get_raw_value(handle);
                    return NativeLinuxX64.analog_output_channel_get_raw_value(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_channel_get_raw_value(handle);
                // The Windows result is returned as is, like the Linux ones.
                return NativeWinX64.analog_output_channel_get_raw_value(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Writes value for the channel behind handle. The ushort type alone limits it to 0 to
        /// 65535. A value above analog_output_channel_get_maximum_raw_value is not rejected here
        /// and reaches the native call unchanged.
        /// </summary>
        public static void analog_output_channel_set_raw_value(IntPtr handle, ushort value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // Each void branch needs its own return. Without the one after this call,
                        // execution would continue into the plain NativeLinuxArm64 call and write
                        // the value a second time through another binding.
                        NativeLinuxArm64Portable.analog_output_channel_set_raw_value(handle, value);
                        return;
                    }
                    NativeLinuxArm64.analog_output_channel_set_raw_value(handle, value);
                    // Without this return, an Arm64 call would go on to the IsX64 test and, with
                    // IsX64 false, reach the throw after the value had already been written.
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_output_channel_set_raw_value(handle, value);
                        return;
                    }
                    NativeLinuxX64.analog_output_channel_set_raw_value(handle, value);
                    return;
                }
                // Here the exception comes before any write, so on an unsupported Linux
                // architecture the channel is left untouched.
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    // Traced for Windows with IsPortable true: IsLinux fails, IsWindows passes,
                    // IsPortable passes, so NativeWinX64Portable receives handle and value and the
                    // method returns.
                    NativeWinX64Portable.analog_output_channel_set_raw_value(handle, value);
                    return;
                }
                NativeWinX64.analog_output_channel_set_raw_value(handle, value);
                // This return skips the final throw; without it, a successful Windows write would
                // still end in NotSupportedException.
                return;
            }
            // Reached only when neither platform flag is set, and then nothing has been written.
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Like the maximum raw value, the minimum voltage takes no handle, so here it is one value
        /// for every channel. Neither it nor the maximum voltage is consulted by
        /// analog_output_channel_set_voltage, so the voltage range is not enforced in this C#
        /// layer.
        /// </summary>
        public static float analog_output_channel_get_minimum_voltage()
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_channel_get_minimum_voltage();
                    return NativeLinuxArm64.analog_output_channel_get_minimum_voltage();
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_channel_get_minimum_voltage();
                    return NativeLinuxX64.analog_output_channel_get_minimum_voltage();
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_channel_get_minimum_voltage();
                // On Windows the float comes from NativeWinX64 when IsPortable is false, with no
                // rounding or conversion here.
                return NativeWinX64.analog_output_channel_get_minimum_voltage();
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the upper voltage figure as a float straight from the chosen class; it is read
        /// afresh on each call.
        /// </summary>
        public static float analog_output_channel_get_maximum_voltage()
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_channel_get_maximum_voltage();
                    return NativeLinuxArm64.analog_output_channel_get_maximum_voltage();
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_channel_get_maximum_voltage();
                    // The plain Linux x64 binding is used only when IsX64 is true and IsPortable
                    // is false.
                    return NativeLinuxX64.analog_output_channel_get_maximum_voltage();
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_channel_get_maximum_voltage();
                return NativeWinX64.analog_output_channel_get_maximum_voltage();
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Reads a channel's voltage as a float, separately from its raw value. Neither getter
        /// calls the other, so any conversion between raw counts and volts happens outside these
        /// wrappers.
        /// </summary>
        public static float analog_output_channel_get_voltage(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.analog_output_channel_get_voltage(handle);
                    return NativeLinuxArm64.analog_output_channel_get_voltage(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_output_channel_get_voltage(handle);
                    // As in every getter here, the result is returned as soon as one binding has
                    // been chosen, and no later test runs.
                    return NativeLinuxX64.analog_output_channel_get_voltage(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_output_channel_get_voltage(handle);
                return NativeWinX64.analog_output_channel_get_voltage(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Passes a float voltage to the chosen binding. NaN, infinities and values outside the
        /// minimum and maximum voltage are not filtered here.
        /// </summary>
        public static void analog_output_channel_set_voltage(IntPtr handle, float value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // The return right after the portable write keeps the plain
                        // NativeLinuxArm64 binding from also receiving the same voltage.
                        NativeLinuxArm64Portable.analog_output_channel_set_voltage(handle, value);
                        return;
                    }
                    NativeLinuxArm64.analog_output_channel_set_voltage(handle, value);
                    // Without this return, an Arm64 write would fall through to the IsX64 test and
                    // could end at the throw after the voltage had already been sent.
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_output_channel_set_voltage(handle, value);
                        return;
                    }
                    NativeLinuxX64.analog_output_channel_set_voltage(handle, value);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    // The Windows portable path writes once and returns, mirroring the Linux
                    // branches.
                    NativeWinX64Portable.analog_output_channel_set_voltage(handle, value);
                    return;
                }
                NativeWinX64.analog_output_channel_set_voltage(handle, value);
                return;
            }
            // This is thrown before any binding is called, so an unsupported platform never sends
            // a voltage.
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the byte address of a digital input device. Device and channel handles are both
        /// plain IntPtr, so the compiler cannot catch a channel handle passed where a device handle
        /// is expected; it is forwarded on every branch.
        /// </summary>
        public static byte digital_input_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_get_address(handle);
                    return NativeLinuxArm64.digital_input_get_address(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_get_address(handle);
                    return NativeLinuxX64.digital_input_get_address(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                // The Windows branch gives the same byte result type, so callers see one signature
                // whatever the platform.
                if (IsPortable) return NativeWinX64Portable.digital_input_get_address(handle);
                return NativeWinX64.digital_input_get_address(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the I2cResult produced by the chosen binding, without converting or checking it
        /// here.
        /// </summary>
        public static I2cResult digital_input_get_i2c_result(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_get_i2c_result(handle);
                    return NativeLinuxArm64.digital_input_get_i2c_result(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_get_i2c_result(handle);
                    return NativeLinuxX64.digital_input_get_i2c_result(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.digital_input_get_i2c_result(handle);
                // The plain Windows binding is reached only when IsWindows is true and IsPortable
                // is false.
                return NativeWinX64.digital_input_get_i2c_result(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Takes only a handle and returns nothing, so this wrapper gives the caller no sign of
        /// whether there was anything to acknowledge. Any effect can only be observed through other
        /// calls, such as digital_input_get_i2c_result.
        /// </summary>
        public static void digital_input_acknowledge_i2c_failure(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // The portable binding gets the acknowledgement once, and the following
                        // return keeps the plain binding from also receiving it.
                        NativeLinuxArm64Portable.digital_input_acknowledge_i2c_failure(handle);
                        return;
                    }
                    NativeLinuxArm64.digital_input_acknowledge_i2c_failure(handle);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_input_acknowledge_i2c_failure(handle);
                        return;
                    }
                    NativeLinuxX64.digital_input_acknowledge_i2c_failure(handle);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_input_acknowledge_i2c_failure(handle);
                    return;
                }
                NativeWinX64.digital_input_acknowledge_i2c_failure(handle);
                return;
            }
            // No binding is called on this path, so the acknowledgement is simply not delivered
            // before the exception.
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Forwards handler, a raw pointer, unchanged, and holds no reference to anything behind
        /// it. If it comes from Marshal.GetFunctionPointerForDelegate, the caller has to keep that
        /// delegate reachable while it stays subscribed, because nothing here stops it from being
        /// collected.
        /// </summary>
        public static void digital_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // The portable Arm64 binding receives the same handle and handler pair
                        // that was passed in.
                        NativeLinuxArm64Portable.digital_input_subscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.digital_input_subscribe_i2c_failed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_input_subscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.digital_input_subscribe_i2c_failed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_input_subscribe_i2c_failed(handle, handler);
                    return;
                }
                NativeWinX64.digital_input_subscribe_i2c_failed(handle, handler);
                return;
            }
            // On an unsupported platform no subscription is made, so the handler will not be
            // called.
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Forwards the handle and handler pair for removal. The wrapper records no subscriptions,
        /// so it cannot check that the pair was subscribed before, and calling it for an unknown
        /// pair is passed on like any other.
        /// </summary>
        public static void digital_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // Each branch removes through the same binding family that the subscribe
                        // method would have chosen under the same flags, since both methods test
                        // the flags in the same order.
                        NativeLinuxArm64Portable.digital_input_unsubscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.digital_input_unsubscribe_i2c_failed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_input_unsubscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.digital_input_unsubscribe_i2c_failed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_input_unsubscribe_i2c_failed(handle, handler);
                    return;
                }
                NativeWinX64.digital_input_unsubscribe_i2c_failed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns a device-level state as a ushort, while the per-channel getter
        /// digital_input_channel_get_state returns a bool. The value passes through unchanged.
        /// </summary>
        public static ushort digital_input_get_state(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_get_state(handle);
                    return NativeLinuxArm64.digital_input_get_state(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_get_state(handle);
                    return NativeLinuxX64.digital_input_get_state(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                // The Windows result is returned directly, like the Linux ones.
                if (IsPortable) return NativeWinX64Portable.digital_input_get_state(handle);
                return NativeWinX64.digital_input_get_state(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Registers handler for the device behind handle. The pointer is forwarded unchanged, and
        /// nothing here guards against subscribing the same handler twice.
        /// </summary>
        public static void digital_input_subscribe_state_changed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // The return after the portable call keeps one subscription from being
                        // registered through two bindings.
                        NativeLinuxArm64Portable.digital_input_subscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.digital_input_subscribe_state_changed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_input_subscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.digital_input_subscribe_state_changed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_input_subscribe_state_changed(handle, handler);
                    return;
                }
                NativeWinX64.digital_input_subscribe_state_changed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Removes a state-changed handler by the same raw pointer value that was used to
        /// subscribe; a different pointer for the same delegate would be a different value here.
        /// </summary>
        public static void digital_input_unsubscribe_state_changed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_input_unsubscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.digital_input_unsubscribe_state_changed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        // The portable x64 binding is chosen only after IsLinux and IsX64 pass and
                        // IsArm64 has failed.
                        NativeLinuxX64Portable.digital_input_unsubscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.digital_input_unsubscribe_state_changed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_input_unsubscribe_state_changed(handle, handler);
                    return;
                }
                NativeWinX64.digital_input_unsubscribe_state_changed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the digital input channel count as an int. The lookup next to it takes a byte
        /// address, the same split as on the analog output side.
        /// </summary>
        public static int digital_input_get_number_of_channels(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_get_number_of_channels(handle);
                    return NativeLinuxArm64.digital_input_get_number_of_channels(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_get_number_of_channels(handle);
                    return NativeLinuxX64.digital_input_get_number_of_channels(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                // Windows answers from one of the two WinX64 classes, according to IsPortable.
                if (IsPortable) return NativeWinX64Portable.digital_input_get_number_of_channels(handle);
                return NativeWinX64.digital_input_get_number_of_channels(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the native IntPtr for channel_address unchanged. That pointer is what the
        /// digital_input_channel methods take as their handle, and it is not checked against
        /// IntPtr.Zero here.
        /// </summary>
        public static IntPtr digital_input_get_channel(IntPtr handle, byte channel_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_get_channel(handle, channel_address);
                    return NativeLinuxArm64.digital_input_get_channel(handle, channel_address);
                }

                if (IsX64)
                {
                    // Traced for Linux x64 with IsPortable true: IsLinux passes, IsArm64 fails,
                    // IsX64 passes, IsPortable passes, so NativeLinuxX64Portable resolves the
                    // channel.
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_get_channel(handle, channel_address);
                    return NativeLinuxX64.digital_input_get_channel(handle, channel_address);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.digital_input_get_channel(handle, channel_address);
                return NativeWinX64.digital_input_get_channel(handle, channel_address);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Takes a channel handle, not a device handle, and returns the byte address reported for
        /// it, with no lookup or cache on this side.
        /// </summary>
        public static byte digital_input_channel_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_channel_get_address(handle);
                    return NativeLinuxArm64.digital_input_channel_get_address(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_channel_get_address(handle);
                    return NativeLinuxX64.digital_input_channel_get_address(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.digital_input_channel_get_address(handle);
                return NativeWinX64.digital_input_channel_get_address(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns one channel's state as a bool, in contrast to the ushort from
        /// digital_input_get_state. Each call reaches the native class.
        /// </summary>
        public static bool digital_input_channel_get_state(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.digital_input_channel_get_state(handle);
                    return NativeLinuxArm64.digital_input_channel_get_state(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.digital_input_channel_get_state(handle);
                    return NativeLinuxX64.digital_input_channel_get_state(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.digital_input_channel_get_state(handle);
                // The plain Windows binding answers when IsPortable is false.
                return NativeWinX64.digital_input_channel_get_state(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Registers a per-channel state-changed handler. As with the device-level subscription,
        /// the raw pointer is forwarded unchanged and no reference to its target is kept here.
        /// </summary>
        public static void digital_input_channel_subscribe_state_changed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_input_channel_subscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.digital_input_channel_subscribe_state_changed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_input_channel_subscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.digital_input_channel_subscribe_state_changed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    // The Windows portable binding receives the subscription once, and the return
                    // after it skips both the plain binding and the throw.
                    NativeWinX64Portable.digital_input_channel_subscribe_state_changed(handle, handler);
                    return;
                }
                NativeWinX64.digital_input_channel_subscribe_state_changed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Removes a per-channel handler by its pointer value. It goes through the same flag order
        /// as the subscribe method, so the same binding family is used for both.
        /// </summary>
        public static void digital_input_channel_unsubscribe_state_changed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_input_channel_unsubscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.digital_input_channel_unsubscribe_state_changed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_input_channel_unsubscribe_state_changed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.digital_input_channel_unsubscribe_state_changed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_input_channel_unsubscribe_state_changed(handle, handler);
                    return;
                }
                // Without this return, a successful Windows unsubscribe would continue to the
                // NotSupportedException at the end.
                NativeWinX64.digital_input_channel_unsubscribe_state_changed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the byte address of an analog input device, forwarded in the same way as the
        /// digital input address.
        /// </summary>
        public static byte analog_input_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.analog_input_get_address(handle);
                    return NativeLinuxArm64.analog_input_get_address(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_input_get_address(handle);
                    return NativeLinuxX64.analog_input_get_address(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_input_get_address(handle);
                return NativeWinX64.analog_input_get_address(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Returns the analog input's I2cResult unchanged, matching the digital input getter's
        /// result type.
        /// </summary>
        public static I2cResult analog_input_get_i2c_result(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable) return NativeLinuxArm64Portable.analog_input_get_i2c_result(handle);
                    return NativeLinuxArm64.analog_input_get_i2c_result(handle);
                }

                if (IsX64)
                {
                    if (IsPortable) return NativeLinuxX64Portable.analog_input_get_i2c_result(handle);
                    return NativeLinuxX64.analog_input_get_i2c_result(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            if (IsWindows)
            {
                if (IsPortable) return NativeWinX64Portable.analog_input_get_i2c_result(handle);
                return NativeWinX64.analog_input_get_i2c_result(handle);
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Forwards an acknowledgement for the analog input behind handle and reports nothing back
        /// to the caller.
        /// </summary>
        public static void analog_input_acknowledge_i2c_failure(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // The portable Arm64 binding is used and the method returns, so the plain
                        // binding is not called as well.
                        NativeLinuxArm64Portable.analog_input_acknowledge_i2c_failure(handle);
                        return;
                    }
                    NativeLinuxArm64.analog_input_acknowledge_i2c_failure(handle);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_input_acknowledge_i2c_failure(handle);
                        return;
                    }
                    NativeLinuxX64.analog_input_acknowledge_i2c_failure(handle);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.analog_input_acknowledge_i2c_failure(handle);
                    return;
                }
                NativeWinX64.analog_input_acknowledge_i2c_failure(handle);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Forwards handler as a raw pointer and keeps no reference to it. If that pointer wraps a
        /// managed delegate, the delegate's lifetime depends entirely on the caller.
        /// </summary>
        public static void analog_input_subscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.analog_input_subscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.analog_input_subscribe_i2c_failed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_input_subscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.analog_input_subscribe_i2c_failed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.analog_input_subscribe_i2c_failed(handle, handler);
                    return;
                }
                NativeWinX64.analog_input_subscribe_i2c_failed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

        /// <summary>
        /// Removes by pointer value; the wrapper cannot tell whether the pair was ever subscribed.
        /// </summary>
        public static void analog_input_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.analog_input_unsubscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxArm64.analog_input_unsubscribe_i2c_failed(handle, handler);
                    return;
                }
                if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_input_unsubscribe_i2c_failed(handle, handler);
                        return;
                    }
                    NativeLinuxX64.analog_input_unsubscribe_i2c_failed(handle, handler);
                    return;
                }
                throw new NotSupportedException("Platform is not supported");
            }
            if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.analog_input_unsubscribe_i2c_failed(handle, handler);
                    return;
                }
                NativeWinX64.analog_input_unsubscribe_i2c_failed(handle, handler);
                return;
            }
            throw new NotSupportedException("Platform is not supported");
        }

            /// <summary>
            /// Returns the analog input channel count as an int. The lookup below takes a byte
            /// address, so only addresses 0 to 255 can be requested.
            /// </summary>
            public static int analog_input_get_number_of_channels(IntPtr handle)
            {
                if (IsLinux)
                {
                    if (IsArm64)
                    {
                        if (IsPortable) return NativeLinuxArm64Portable.analog_input_get_number_of_channels(handle);
                        return NativeLinuxArm64.analog_input_get_number_of_channels(handle);
                    }

                    if (IsX64)
                    {
                        if (IsPortable) return NativeLinuxX64Portable.analog_input_get_number_of_channels(handle);
                        return NativeLinuxX64.analog_input_get_number_of_channels(handle);
                    }
                    throw new NotSupportedException("Platform is not supported");
                }

                if (IsWindows)
                {
                    if (IsPortable) return NativeWinX64Portable.analog_input_get_number_of_channels(handle);
                    // The plain Windows binding supplies the count when IsPortable is false.
                    return NativeWinX64.analog_input_get_number_of_channels(handle);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            /// <summary>
            /// Returns the native IntPtr for channel_address unchanged. That pointer is what
            /// analog_input_channel_get_address takes as its handle, and neither the address nor
            /// the result is checked here.
            /// </summary>
            public static IntPtr analog_input_get_channel(IntPtr handle, byte channel_address)
            {
                if (IsLinux)
                {
                    if (IsArm64)
                    {
                        if (IsPortable) return NativeLinuxArm64Portable.analog_input_get_channel(handle, channel_address);
                        return NativeLinuxArm64.analog_input_get_channel(handle, channel_address);
                    }

                    if (IsX64)
                    {
                        // The portable Linux x64 binding is chosen only after IsArm64 has failed
                        // and both IsX64 and IsPortable have passed.
                        if (IsPortable) return NativeLinuxX64Portable.analog_input_get_channel(handle, channel_address);
                        return NativeLinuxX64.analog_input_get_channel(handle, channel_address);
                    }
                    throw new NotSupportedException("Platform is not supported");
                }

                if (IsWindows)
                {
                    if (IsPortable) return NativeWinX64Portable.analog_input_get_channel(handle, channel_address);
                    return NativeWinX64.analog_input_get_channel(handle, channel_address);
                }
                throw new NotSupportedException("Platform is not supported");
            }

            /// <summary>
            /// Returns the byte address for an analog input channel handle, as reported by the
            /// chosen binding, with nothing cached here.
            /// </summary>
            public static byte analog_input_channel_get_address(IntPtr handle)
            {
                if (IsLinux)
                {
                    if (IsArm64)
                    {
                        if (IsPortable) return NativeLinuxArm64Portable.analog_input_channel_get_address(handle);
                        return NativeLinuxArm64.analog_input_channel_get_address(handle);
                    }

                    if (IsX64)
                    {
                        if (IsPortable) return NativeLinuxX64Portable.analog_input_channel_get_address(handle);
                        return NativeLinuxX64.analog_input_channel_get_address(handle);
                    }
                    throw new NotSupportedException("Platform is not supported");
                }

                if (IsWindows)
                {
                    if (IsPortable) return NativeWinX64Portable.analog_input_channel_get_address(handle);
                    return NativeWinX64.analog_input_channel_get_address(handle);
                }
                // Reached only when neither platform flag holds, and then no binding is consulted.
                throw new NotSupportedException("Platform is not supported");
            }
    }
}
