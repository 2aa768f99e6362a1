/*
 * Routes each call on a velreza device, its background sync and its digital and analog output
 * modules to one of six platform-specific binding classes. Every method uses the same ladder of
 * checks: IsLinux first, then IsArm64 or IsX64 on Linux only, then IsPortable, with
 * NotSupportedException when no branch matches. The velreza_get_* methods take a device handle and
 * return further pointers. The other methods take a handle pointer and forward it unchanged, so
 * matching each pointer to the right group of calls is up to the caller. The methods keep no state
 * of their own and read the flags again on every call.
 */
using System;

namespace SolveVia.Branevio.Velreza
{
    static internal partial class Native
    {
        /// <summary>
        /// Returns the count the selected binding reports, unchanged, with no check for a zero
        /// handle or a negative result. For example, on Linux with IsArm64 true and IsPortable
        /// false, the call lands in NativeLinuxArm64. On Windows with IsPortable true, it lands in
        /// NativeWinX64Portable.
        /// </summary>
        public static int velreza_get_number_of_analog_input_modules(IntPtr handle)
        {
            // Linux is tested before Windows, so the Windows branch is reached only when IsLinux
            // is false.
            if (IsLinux)
            {
                // Arm64 is tested before X64, so if both flags were true the Arm64 bindings would
                // be used.
                if (IsArm64)
                {
                    // IsPortable picks between the two binding classes for the same operating
                    // system and architecture, and it is the last test on every path.
                    if (IsPortable)
                    {
                        // Only the handle is forwarded, and the returned int is not checked, so
                        // whatever the binding yields, including a negative value, reaches the
                        // caller as is.
                        return NativeLinuxArm64Portable.velreza_get_number_of_analog_input_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_number_of_analog_input_modules(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_number_of_analog_input_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_number_of_analog_input_modules(handle);
                    }
                }
                else
                {
                    // A Linux process on neither Arm64 nor X64 fails here before any binding is
                    // touched, so the call has no effect on the device.
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                // The Windows branch checks no architecture flag, so every Windows process goes to
                // the WinX64 classes whatever IsArm64 or IsX64 hold.
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_number_of_analog_input_modules(handle);
                }
                else
                {
                    // This non-portable Windows class is taken whenever IsPortable is false on
                    // Windows.
                    return NativeWinX64.velreza_get_number_of_analog_input_modules(handle);
                }
            }
            else
            {
                // Any operating system other than Linux and Windows ends here with the same
                // exception type and message as the unsupported Linux architecture case, so the
                // exception alone does not tell the two cases apart.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Asks the selected binding for the digital output module at a one-byte address, so the
        /// parameter type alone limits addresses to 0 through 255, and no further range check is
        /// made. The returned pointer comes back as the binding gives it, including a zero pointer.
        /// Nothing in this class tests it before it is used as the handle of later calls.
        /// </summary>
        public static IntPtr velreza_get_digital_output_module(IntPtr velreza_handle, System.Byte digital_output_module_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_digital_output_module(velreza_handle, digital_output_module_address);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_digital_output_module(velreza_handle, digital_output_module_address);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_digital_output_module(velreza_handle, digital_output_module_address);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_digital_output_module(velreza_handle, digital_output_module_address);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_digital_output_module(velreza_handle, digital_output_module_address);
                }
                else
                {
                    return NativeWinX64.velreza_get_digital_output_module(velreza_handle, digital_output_module_address);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Performs the same lookup as the digital output case, but for an analog output module
        /// address. Like the other velreza_get_* methods, it takes the device handle rather than a
        /// module or channel handle. The address byte and the returned pointer pass through
        /// untouched, so what an absent module yields is decided by the binding alone.
        /// </summary>
        public static IntPtr velreza_get_analog_output_module(IntPtr velreza_handle, System.Byte analog_output_module_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_analog_output_module(velreza_handle, analog_output_module_address);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_analog_output_module(velreza_handle, analog_output_module_address);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_analog_output_module(velreza_handle, analog_output_module_address);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_analog_output_module(velreza_handle, analog_output_module_address);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_analog_output_module(velreza_handle, analog_output_module_address);
                }
                else
                {
                    return NativeWinX64.velreza_get_analog_output_module(velreza_handle, analog_output_module_address);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the binding's pointer for a digital input module at the given address. The
        /// address is a byte, so a caller holding a wider integer must narrow it before the call.
        /// The pointer comes back unchanged.
        /// </summary>
        public static IntPtr velreza_get_digital_input_module(IntPtr velreza_handle, System.Byte digital_input_module_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_digital_input_module(velreza_handle, digital_input_module_address);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_digital_input_module(velreza_handle, digital_input_module_address);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_digital_input_module(velreza_handle, digital_input_module_address);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_digital_input_module(velreza_handle, digital_input_module_address);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_digital_input_module(velreza_handle, digital_input_module_address);
                }
                else
                {
                    return NativeWinX64.velreza_get_digital_input_module(velreza_handle, digital_input_module_address);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Complements velreza_get_number_of_analog_input_modules: the count comes back as an int
        /// while this lookup takes a byte. A caller that uses an index as the address can therefore
        /// reach at most 256 distinct modules, whatever the count says.
        /// </summary>
        public static IntPtr velreza_get_analog_input_module(IntPtr velreza_handle, System.Byte analog_input_module_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_analog_input_module(velreza_handle, analog_input_module_address);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_analog_input_module(velreza_handle, analog_input_module_address);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_analog_input_module(velreza_handle, analog_input_module_address);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_analog_input_module(velreza_handle, analog_input_module_address);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_analog_input_module(velreza_handle, analog_input_module_address);
                }
                else
                {
                    return NativeWinX64.velreza_get_analog_input_module(velreza_handle, analog_input_module_address);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Fetches the background sync pointer for a device handle and returns whatever pointer the
        /// binding gives. This layer keeps no copy of it, so tracking the pointer across later
        /// calls is up to the caller.
        /// </summary>
        public static IntPtr velreza_get_background_sync(IntPtr velreza_handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_background_sync(velreza_handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_background_sync(velreza_handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_background_sync(velreza_handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_background_sync(velreza_handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_background_sync(velreza_handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_background_sync(velreza_handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Starts background sync through the selected binding. Being void, it reports nothing
        /// back. From this class, background_sync_is_running is the way to observe the result.
        /// </summary>
        public static void background_sync_start(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        // The call's only visible outcome here is that it returns normally. Any
                        // failure inside the binding surfaces however that binding reports it.
                        NativeLinuxArm64Portable.background_sync_start(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_start(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_start(handle);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_start(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_start(handle);
                }
                else
                {
                    NativeWinX64.background_sync_start(handle);
                }
            }
            else
            {
                // No start has been attempted when this throws, so the device is left as it was.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Stops background sync, routed through the same six-way choice as background_sync_start.
        /// The flags are read again on each call, so a start and a stop reach the same binding
        /// class only while the flags keep their values between the two calls.
        /// </summary>
        public static void background_sync_stop(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.background_sync_stop(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_stop(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_stop(handle);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_stop(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_stop(handle);
                }
                else
                {
                    NativeWinX64.background_sync_stop(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the binding's bool unchanged. There is no cached flag here, so each call asks
        /// the binding again, and a caller that polls it pays a full dispatch every time.
        /// </summary>
        public static bool background_sync_is_running(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.background_sync_is_running(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.background_sync_is_running(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.background_sync_is_running(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.background_sync_is_running(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.background_sync_is_running(handle);
                }
                else
                {
                    return NativeWinX64.background_sync_is_running(handle);
                }
            }
            else
            {
                // An unsupported platform gives an exception rather than false, so a false result
                // always comes from a binding.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the priority as System.Threading.ThreadPriority straight from the binding. No
        /// conversion happens in this class, so the enum value seen is exactly the one the binding
        /// returns.
        /// </summary>
        public static System.Threading.ThreadPriority background_sync_get_priority(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.background_sync_get_priority(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.background_sync_get_priority(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.background_sync_get_priority(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.background_sync_get_priority(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.background_sync_get_priority(handle);
                }
                else
                {
                    return NativeWinX64.background_sync_get_priority(handle);
                }
            }
            else
            {
                // No default priority is substituted on an unsupported platform; the caller gets
                // this exception instead.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Passes the ThreadPriority value on with no validation, so an undefined enum value
        /// produced by a cast reaches the binding as is. This class imposes no order between
        /// setting the priority and starting background sync.
        /// </summary>
        public static void background_sync_set_priority(IntPtr handle, System.Threading.ThreadPriority value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.background_sync_set_priority(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_set_priority(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_set_priority(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_set_priority(handle, value);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_set_priority(handle, value);
                }
                else
                {
                    NativeWinX64.background_sync_set_priority(handle, value);
                }
            }
            else
            {
                // The priority is not changed when this throws, because no binding has been
                // called.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Registers a handler pointer for the exception-thrown notification of background sync.
        /// The handler travels as a raw IntPtr, so this method holds no reference to anything
        /// behind it. If the pointer was made from a delegate, the caller must keep that delegate
        /// reachable for as long as it stays subscribed, or the garbage collector may reclaim it.
        /// </summary>
        public static void background_sync_subscribe_exception_thrown(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.background_sync_subscribe_exception_thrown(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_subscribe_exception_thrown(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_subscribe_exception_thrown(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_subscribe_exception_thrown(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_subscribe_exception_thrown(handle, handler);
                }
                else
                {
                    NativeWinX64.background_sync_subscribe_exception_thrown(handle, handler);
                }
            }
            else
            {
                // The handler is not registered when this throws, so there is nothing to
                // unsubscribe later.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Removes a handler registered with background_sync_subscribe_exception_thrown. This
        /// wrapper compares nothing itself and just forwards both pointers. Whether a pointer that
        /// was never subscribed is ignored or rejected is decided by the binding.
        /// </summary>
        public static void background_sync_unsubscribe_exception_thrown(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.background_sync_unsubscribe_exception_thrown(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_unsubscribe_exception_thrown(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_unsubscribe_exception_thrown(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_unsubscribe_exception_thrown(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_unsubscribe_exception_thrown(handle, handler);
                }
                else
                {
                    NativeWinX64.background_sync_unsubscribe_exception_thrown(handle, handler);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Registers a handler the same way as the exception-thrown subscription, but for the
        /// synced notification. The two go through different binding entry points, so subscribing
        /// one handler pointer to both needs two calls.
        /// </summary>
        public static void background_sync_subscribe_synced(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.background_sync_subscribe_synced(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_subscribe_synced(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_subscribe_synced(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_subscribe_synced(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_subscribe_synced(handle, handler);
                }
                else
                {
                    NativeWinX64.background_sync_subscribe_synced(handle, handler);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Undoes background_sync_subscribe_synced. An unsupported platform throws here too, so
        /// teardown code that unsubscribes inside a finally block can itself raise
        /// NotSupportedException.
        /// </summary>
        public static void background_sync_unsubscribe_synced(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.background_sync_unsubscribe_synced(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.background_sync_unsubscribe_synced(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.background_sync_unsubscribe_synced(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.background_sync_unsubscribe_synced(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.background_sync_unsubscribe_synced(handle, handler);
                }
                else
                {
                    NativeWinX64.background_sync_unsubscribe_synced(handle, handler);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Reads the address of a digital output module from its handle. It is returned as a byte,
        /// so it lies in 0 through 255 like the address parameter of
        /// velreza_get_digital_output_module.
        /// </summary>
        public static System.Byte digital_output_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_get_address(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_get_address(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_get_address(handle);
                }
                else
                {
                    return NativeWinX64.digital_output_get_address(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the module's I2cResult as the binding reports it. This class does not inspect
        /// the value, so any reading of it, such as telling a failure from success, is left to the
        /// caller.
        /// </summary>
        public static SolveVia.Branevio.Velreza.I2cResult digital_output_get_i2c_result(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_get_i2c_result(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_get_i2c_result(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_get_i2c_result(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_get_i2c_result(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_get_i2c_result(handle);
                }
                else
                {
                    return NativeWinX64.digital_output_get_i2c_result(handle);
                }
            }
            else
            {
                // An unsupported platform raises here instead of returning any I2cResult value.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Acknowledges a failed I2C transfer on the digital output module. Nothing here checks
        /// that digital_output_get_i2c_result reported a failure first, so the acknowledgement is
        /// forwarded in every state.
        /// </summary>
        public static void digital_output_acknowledge_i2c_failure(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_output_acknowledge_i2c_failure(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.digital_output_acknowledge_i2c_failure(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_output_acknowledge_i2c_failure(handle);
                    }
                    else
                    {
                        NativeLinuxX64.digital_output_acknowledge_i2c_failure(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_output_acknowledge_i2c_failure(handle);
                }
                else
                {
                    NativeWinX64.digital_output_acknowledge_i2c_failure(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Registers a handler for I2C failures on one digital output module. The handle selects
        /// the module, so each module needs its own subscription. As with the background sync
        /// events, only the raw pointer is passed on and no reference to its source is kept.
        /// </summary>
        public static void digital_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_output_subscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.digital_output_subscribe_i2c_failed(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_output_subscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.digital_output_subscribe_i2c_failed(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_output_subscribe_i2c_failed(handle, handler);
                }
                else
                {
                    NativeWinX64.digital_output_subscribe_i2c_failed(handle, handler);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Removes an I2C-failure handler from a digital output module. Subscribe and unsubscribe
        /// each evaluate the platform flags separately, and each has its own throw path.
        /// </summary>
        public static void digital_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_output_unsubscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.digital_output_unsubscribe_i2c_failed(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_output_unsubscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.digital_output_unsubscribe_i2c_failed(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_output_unsubscribe_i2c_failed(handle, handler);
                }
                else
                {
                    NativeWinX64.digital_output_unsubscribe_i2c_failed(handle, handler);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Reads the whole module state as a UInt16, so at most 16 bits of state fit in the
        /// returned value. How those bits relate to digital_output_get_number_of_channels is not
        /// checked in this class.
        /// </summary>
        public static System.UInt16 digital_output_get_state(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_get_state(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_get_state(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_get_state(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_get_state(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_get_state(handle);
                }
                else
                {
                    return NativeWinX64.digital_output_get_state(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Writes the whole module state in one call, unlike the per-channel setter. Any value from
        /// 0 to 65535 passes through unchecked.
        /// </summary>
        public static void digital_output_set_state(IntPtr handle, System.UInt16 value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_output_set_state(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.digital_output_set_state(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_output_set_state(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.digital_output_set_state(handle, value);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_output_set_state(handle, value);
                }
                else
                {
                    NativeWinX64.digital_output_set_state(handle, value);
                }
            }
            else
            {
                // No part of the state has been written when this throws.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the channel count as an int. digital_output_get_channel takes a byte address, so
        /// if addresses are used as indices, counts above 256 cannot all be reached through that
        /// method.
        /// </summary>
        public static int digital_output_get_number_of_channels(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_get_number_of_channels(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_get_number_of_channels(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_get_number_of_channels(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_get_number_of_channels(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_get_number_of_channels(handle);
                }
                else
                {
                    return NativeWinX64.digital_output_get_number_of_channels(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the binding's pointer for one channel of the module at the given byte address.
        /// The address is not compared with the channel count here, so an address past the count is
        /// forwarded as is.
        /// </summary>
        public static IntPtr digital_output_get_channel(IntPtr handle, System.Byte channel_address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_get_channel(handle, channel_address);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_get_channel(handle, channel_address);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_get_channel(handle, channel_address);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_get_channel(handle, channel_address);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_get_channel(handle, channel_address);
                }
                else
                {
                    return NativeWinX64.digital_output_get_channel(handle, channel_address);
                }
            }
            else
            {
                // No pointer comes back in this case, so a zero pointer from this method can only
                // come from a binding.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns a channel's address from its pointer. The byte type bounds it to 0 through 255,
        /// the same range as the address given to digital_output_get_channel.
        /// </summary>
        public static System.Byte digital_output_channel_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_channel_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_channel_get_address(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_channel_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_channel_get_address(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_channel_get_address(handle);
                }
                else
                {
                    return NativeWinX64.digital_output_channel_get_address(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Reads a single channel as a bool from the binding. This class derives nothing from
        /// digital_output_get_state to produce it; each call asks the binding directly.
        /// </summary>
        public static bool digital_output_channel_get_state(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.digital_output_channel_get_state(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.digital_output_channel_get_state(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.digital_output_channel_get_state(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.digital_output_channel_get_state(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.digital_output_channel_get_state(handle);
                }
                else
                {
                    return NativeWinX64.digital_output_channel_get_state(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Switches one channel on or off through the selected binding. This layer holds no copy of
        /// the module's UInt16 state, so it neither updates nor invalidates anything when a single
        /// channel changes.
        /// </summary>
        public static void digital_output_channel_set_state(IntPtr handle, bool value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.digital_output_channel_set_state(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.digital_output_channel_set_state(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.digital_output_channel_set_state(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.digital_output_channel_set_state(handle, value);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.digital_output_channel_set_state(handle, value);
                }
                else
                {
                    NativeWinX64.digital_output_channel_set_state(handle, value);
                }
            }
            else
            {
                // The channel keeps its previous state when this throws, since no binding was
                // reached.
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Reads the address of an analog output module, with the same byte range and pass-through
        /// as digital_output_get_address.
        /// </summary>
        public static System.Byte analog_output_get_address(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.analog_output_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.analog_output_get_address(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.analog_output_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.analog_output_get_address(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.analog_output_get_address(handle);
                }
                else
                {
                    return NativeWinX64.analog_output_get_address(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Returns the I2cResult for an analog output module. The analog and digital output methods
        /// share this result type, so one routine can interpret both.
        /// </summary>
        public static SolveVia.Branevio.Velreza.I2cResult analog_output_get_i2c_result(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.analog_output_get_i2c_result(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.analog_output_get_i2c_result(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.analog_output_get_i2c_result(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.analog_output_get_i2c_result(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.analog_output_get_i2c_result(handle);
                }
                else
                {
                    return NativeWinX64.analog_output_get_i2c_result(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Acknowledges an I2C failure on an analog output module. A digital output module's
        /// failure is acknowledged separately through its own method, even on the same device.
        /// </summary>
        public static void analog_output_acknowledge_i2c_failure(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.analog_output_acknowledge_i2c_failure(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.analog_output_acknowledge_i2c_failure(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_output_acknowledge_i2c_failure(handle);
                    }
                    else
                    {
                        NativeLinuxX64.analog_output_acknowledge_i2c_failure(handle);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.analog_output_acknowledge_i2c_failure(handle);
                }
                else
                {
                    NativeWinX64.analog_output_acknowledge_i2c_failure(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Registers an I2C-failure handler for an analog output module, passing only the raw
        /// pointer. The caller must keep any delegate behind that pointer reachable for as long as
        /// the subscription lasts.
        /// </summary>
        public static void analog_output_subscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.analog_output_subscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.analog_output_subscribe_i2c_failed(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_output_subscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.analog_output_subscribe_i2c_failed(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.analog_output_subscribe_i2c_failed(handle, handler);
                }
                else
                {
                    NativeWinX64.analog_output_subscribe_i2c_failed(handle, handler);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
        /// <summary>
        /// Removes an analog output I2C-failure handler, forwarding both pointers unchanged to the
        /// selected binding.
        /// </summary>
        public static void analog_output_unsubscribe_i2c_failed(IntPtr handle, IntPtr handler)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.analog_output_unsubscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxArm64.analog_output_unsubscribe_i2c_failed(handle, handler);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.analog_output_unsubscribe_i2c_failed(handle, handler);
                    }
                    else
                    {
                        NativeLinuxX64.analog_output_unsubscribe_i2c_failed(handle, handler);
                    }
                }
                else
                {
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    NativeWinX64Portable.analog_output_unsubscribe_i2c_failed(handle, handler);
                }
                else
                {
                    NativeWinX64.analog_output_unsubscribe_i2c_failed(handle, handler);
                }
            }
            else
            {
                // As in every method here, reaching this line means no binding was called, so the
                // unsubscribe has not happened and the handler stays registered.
                throw new NotSupportedException("Platform is not supported");
            }
        }
    }
}
