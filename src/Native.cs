/*
 * Routes every call of a native device API to one of six binding classes, chosen at call time from
 * the operating system, the process architecture and whether a runtimes folder sits in the
 * application's base directory. A static constructor runs before any member is used, records that
 * folder check once in IsPortable, and on Windows with the folder present loads the bundled libusb
 * DLL by full path. Every public method then makes the same decision: Linux splits by Arm64 or
 * X64, Windows does not split by architecture, and each of those splits again into a Portable and
 * a non-Portable class. Anything else throws NotSupportedException before native code is reached.
 * Arguments and results pass through unchanged, and the IntPtr returned by velreza_at_address is
 * the handle that all the per-device methods take.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using SolveVia.Branevio.Velreza;
using Microsoft.Win32;

namespace SolveVia.Branevio.Velreza
{
#pragma warning disable CS0649 // Field is never assigned to, and will always have its default value null
    internal static unsafe partial class Native
    {
        /// <summary>
        /// Only called on Windows, because the static constructor checks IsWindows first;
        /// kernel32.dll does not exist on Linux, and calling this import there would fail to
        /// resolve. With no CharSet given, DllImport marshals the filename string as ANSI.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string filename);

        /// <summary>
        /// The runtime runs this once, before the first access to any static member, so every
        /// dispatcher below already sees IsPortable set. A runtimes folder created after that
        /// moment is not noticed for the rest of the process.
        /// </summary>
        static Native()
        {
            // The folder is looked for in the application's base directory, so the working
            // directory the process is started from does not change the layout.
            IsPortable = System.IO.Directory.Exists(System.IO.Path.Combine(AppContext.BaseDirectory, "runtimes"));

            // Both conditions are needed. Without the runtimes folder there is no bundled DLL at
            // the expected path, and outside Windows the kernel32 import cannot be used.
            if (IsWindows && IsPortable)
            {
                // Loading the DLL by full path before any binding call puts the module into the
                // process, so a later load that names libusb-1.0.dll without a path can resolve to
                // this copy. The folder is fixed to win-x64, which matches the Windows branches
                // below: they send every architecture to the WinX64 classes.
                LoadLibrary(System.IO.Path.Combine(AppContext.BaseDirectory, "runtimes/win-x64/native/libusb-1.0.dll"));
            }
        }

        /// <summary>
        /// As an expression-bodied property this is re-evaluated on every access. Each dispatcher
        /// tests it before IsWindows, and the two cannot both be true in one process.
        /// </summary>
        private static bool IsLinux => RuntimeInformation.IsOSPlatform(OSPlatform.Linux);

        /// <summary>
        /// Inside the Windows branch no architecture property is read, so on Windows this test
        /// alone decides the platform.
        /// </summary>
        private static bool IsWindows => RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

        /// <summary>
        /// This reports the operating system's bitness, not the process's. None of the dispatchers
        /// read it; they select only by IsArm64 and IsX64.
        /// </summary>
        private static bool Is64Bit => Environment.Is64BitOperatingSystem;

        /// <summary>
        /// This tests the process architecture, not the operating system's. For example, a 32-bit
        /// x86 process on 64-bit Linux makes both IsArm64 and IsX64 false, and every Linux branch
        /// then throws.
        /// </summary>
        private static bool IsArm64 => RuntimeInformation.ProcessArchitecture == Architecture.Arm64;

        /// <summary>
        /// Only the Linux branches read this. A Windows process reaches the WinX64 classes whatever
        /// this returns.
        /// </summary>
        private static bool IsX64 => RuntimeInformation.ProcessArchitecture == Architecture.X64;

        /// <summary>
        /// The static constructor sets this once and nothing changes it afterwards.
        /// </summary>
        private static bool IsPortable { get; set; }

        /// <summary>
        /// Takes no handle, so the value behind the pointer is not tied to any one device handle in
        /// managed code. The raw byte pointer is handed back as is, and nothing here copies or
        /// frees the bytes, so reading it needs an unsafe context in the caller.
        /// </summary>
        public static byte* velreza_get_error_type()
        {
            // Linux is tested before Windows. On macOS or any other system both tests are false,
            // and the final else throws before any binding class is touched.
            if (IsLinux)
            {
                // Worked case: an Arm64 process on Linux that had a runtimes folder at startup
                // reaches NativeLinuxArm64Portable. The same process started without the folder
                // reaches NativeLinuxArm64.
                if (IsArm64)
                {
                    // The Portable variant is used when a runtimes folder is present in the
                    // application's base directory at startup.
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_error_type();
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_error_type();
                    }
                }
                else if (IsX64)
                {
                    // The X64 Linux path makes the same Portable choice as Arm64, using the same
                    // IsPortable value fixed by the static constructor.
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_error_type();
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_error_type();
                    }
                }
                else
                {
                    // On Linux this is reached only when the process architecture is neither Arm64
                    // nor X64, for example Arm or X86.
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                // There is no architecture check in this branch. An Arm64 or X86 process on
                // Windows is therefore routed to the WinX64 classes as well.
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_get_error_type();
                }
                else
                {
                    return NativeWinX64.velreza_get_error_type();
                }
            }
            else
            {
                // An unsupported operating system ends here instead of reaching native code.
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The native pointer is returned unchanged, with the same routing as
        /// velreza_get_error_type. Reading it as a string is up to the caller.
        /// </summary>
        public static byte* velreza_get_error_message()
        {
            // The routing order matches every other dispatcher: operating system first, then
            // architecture on Linux only, then the IsPortable flag fixed at startup.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // For a given process this branch always resolves the same way as in
                    // velreza_get_error_type, so the type and the message are read from the same
                    // library variant.
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_error_message();
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_error_message();
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_error_message();
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_error_message();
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
                    return NativeWinX64Portable.velreza_get_error_message();
                }
                else
                {
                    return NativeWinX64.velreza_get_error_message();
                }
            }
            else
            {
                // Thrown before any binding class is touched. On an unsupported platform these
                // error functions cannot report the failure, so callers see only this exception.
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Each call queries the selected library again; no result is cached in managed code.
        /// Because no handle is passed, the flag is not scoped to one device as far as this wrapper
        /// is concerned.
        /// </summary>
        public static bool velreza_error()
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // The Portable class is picked only because the runtimes folder existed when
                    // the static constructor ran, not because of anything about the current call.
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_error();
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_error();
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_error();
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_error();
                    }
                }
                else
                {
                    // A Linux process on an unlisted architecture raises the exception here rather
                    // than returning false, so a false result always comes from native code.
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    return NativeWinX64Portable.velreza_error();
                }
                else
                {
                    return NativeWinX64.velreza_error();
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The byte parameter limits the address to 0 through 255. The value is forwarded
        /// unchanged, and the IntPtr that comes back is the handle that every per-device method
        /// below takes.
        /// </summary>
        public static IntPtr velreza_at_address(byte address)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    // The platform and IsPortable do not change after startup. Every later call in
                    // this process therefore picks the same variant that produced this handle,
                    // which keeps the handle and the library that reads it matched.
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_at_address(address);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_at_address(address);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_at_address(address);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_at_address(address);
                    }
                }
                else
                {
                    // A Linux process that is neither Arm64 nor X64 gets no handle at all; the
                    // exception takes the place of the IntPtr.
                    throw new NotSupportedException("Platform is not supported");
                }
            }
            else if (IsWindows)
            {
                if (IsPortable)
                {
                    // On a portable Windows layout this is the variant whose dependency was loaded
                    // from the runtimes folder by the static constructor.
                    return NativeWinX64Portable.velreza_at_address(address);
                }
                else
                {
                    return NativeWinX64.velreza_at_address(address);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The handle is forwarded unchecked. It should come from velreza_at_address in the same
        /// process so that it belongs to the same library variant.
        /// </summary>
        public static byte velreza_get_address(IntPtr handle)
        {
            // Example round trip: velreza_at_address(0x20) returns a handle, and passing that
            // handle here returns whatever byte the native library holds for it. Managed code
            // keeps no mapping of its own between addresses and handles.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_address(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_address(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_address(handle);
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
                    return NativeWinX64Portable.velreza_get_address(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_address(handle);
                }
            }
            else
            {
                // As in every dispatcher, the handle is not looked at before the platform check,
                // so an unsupported platform throws even for a zero handle.
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// This only forwards the call; the open state is not recorded in managed code. Query
        /// velreza_get_is_open to learn the result.
        /// </summary>
        public static void velreza_open(IntPtr handle)
        {
            // The only exception this method raises itself is NotSupportedException for an
            // unrecognised platform, and that check happens before the handle is forwarded.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_open(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_open(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_open(handle);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_open(handle);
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
                    // No return value comes back from the binding call, so the Windows path gives
                    // no direct sign of success either.
                    NativeWinX64Portable.velreza_open(handle);
                }
                else
                {
                    NativeWinX64.velreza_open(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Like velreza_open, this keeps no managed state, so closing twice or closing an unopened
        /// handle is left to the native library.
        /// </summary>
        public static void velreza_close(IntPtr handle)
        {
            // Closing does not change the IntPtr on the managed side. The same value can still be
            // passed to the getters afterwards, and what they return is then up to the native
            // library.
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_close(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_close(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_close(handle);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_close(handle);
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
                    NativeWinX64Portable.velreza_close(handle);
                }
                else
                {
                    NativeWinX64.velreza_close(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// This wrapper adds no timeout, lock or retry. Calls for one handle made from several
        /// threads reach native code concurrently, and any blocking is the selected library's.
        /// </summary>
        public static void velreza_sync(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_sync(handle);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_sync(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_sync(handle);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_sync(handle);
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
                    NativeWinX64Portable.velreza_sync(handle);
                }
                else
                {
                    NativeWinX64.velreza_sync(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The result reflects the native state at the moment of the call. Because open and close
        /// record nothing in managed code, this getter is the only way here to observe whether the
        /// handle is open.
        /// </summary>
        public static bool velreza_get_is_open(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_is_open(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_is_open(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_is_open(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_is_open(handle);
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
                    return NativeWinX64Portable.velreza_get_is_open(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_is_open(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The ushort return caps the reported value at 65535. No unit is applied in managed code,
        /// so a caller converting it, for example to a TimeSpan, must know the unit the native
        /// library uses.
        /// </summary>
        public static ushort velreza_get_i2c_iteration_time(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_i2c_iteration_time(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_i2c_iteration_time(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_i2c_iteration_time(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_i2c_iteration_time(handle);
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
                    return NativeWinX64Portable.velreza_get_i2c_iteration_time(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_i2c_iteration_time(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// sbyte ranges from -128 to 127, so this getter can report a negative count. The value is
        /// returned without a range check.
        /// </summary>
        public static sbyte velreza_get_number_of_usb_frames_to_sync(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_number_of_usb_frames_to_sync(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_number_of_usb_frames_to_sync(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_number_of_usb_frames_to_sync(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_number_of_usb_frames_to_sync(handle);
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
                    return NativeWinX64Portable.velreza_get_number_of_usb_frames_to_sync(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_number_of_usb_frames_to_sync(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The value is forwarded unchanged: 4 sends 4 and -1 sends -1. Values above 127 cannot be
        /// expressed in the parameter type; for example, an unchecked (sbyte)200 in a caller
        /// becomes -56 before it arrives here.
        /// </summary>
        public static void velreza_set_number_of_usb_frames_to_sync(IntPtr handle, sbyte value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_set_number_of_usb_frames_to_sync(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_set_number_of_usb_frames_to_sync(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_set_number_of_usb_frames_to_sync(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_set_number_of_usb_frames_to_sync(handle, value);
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
                    NativeWinX64Portable.velreza_set_number_of_usb_frames_to_sync(handle, value);
                }
                else
                {
                    NativeWinX64.velreza_set_number_of_usb_frames_to_sync(handle, value);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Each of the three channels, i2c1 to i2c3, has its own getter and setter pair with
        /// identical routing. Managed code does not copy a value set on one channel to the others.
        /// </summary>
        public static ushort velreza_get_i2c1_frequency(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_i2c1_frequency(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_i2c1_frequency(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_i2c1_frequency(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_i2c1_frequency(handle);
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
                    return NativeWinX64Portable.velreza_get_i2c1_frequency(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_i2c1_frequency(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Managed code does no validation: 0 and 65535 are both forwarded. No unit conversion is
        /// applied either, so a value of 400 reaches the native library as 400.
        /// </summary>
        public static void velreza_set_i2c1_frequency(IntPtr handle, ushort value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_set_i2c1_frequency(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_set_i2c1_frequency(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_set_i2c1_frequency(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_set_i2c1_frequency(handle, value);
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
                    NativeWinX64Portable.velreza_set_i2c1_frequency(handle, value);
                }
                else
                {
                    NativeWinX64.velreza_set_i2c1_frequency(handle, value);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// A read after velreza_set_i2c2_frequency goes through the same variant, because the
        /// platform and IsPortable are fixed. Both calls therefore address the same native library.
        /// </summary>
        public static ushort velreza_get_i2c2_frequency(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_i2c2_frequency(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_i2c2_frequency(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_i2c2_frequency(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_i2c2_frequency(handle);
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
                    return NativeWinX64Portable.velreza_get_i2c2_frequency(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_i2c2_frequency(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The handle is not checked for being open before the value is forwarded. Whether a
        /// frequency set on a closed handle takes effect is left to native code.
        /// </summary>
        public static void velreza_set_i2c2_frequency(IntPtr handle, ushort value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_set_i2c2_frequency(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_set_i2c2_frequency(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_set_i2c2_frequency(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_set_i2c2_frequency(handle, value);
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
                    NativeWinX64Portable.velreza_set_i2c2_frequency(handle, value);
                }
                else
                {
                    NativeWinX64.velreza_set_i2c2_frequency(handle, value);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Same pass-through as the other two channels; the ushort result is returned as the native
        /// library gave it.
        /// </summary>
        public static ushort velreza_get_i2c3_frequency(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_i2c3_frequency(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_i2c3_frequency(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_i2c3_frequency(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_i2c3_frequency(handle);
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
                    return NativeWinX64Portable.velreza_get_i2c3_frequency(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_i2c3_frequency(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The last of the three frequency setters. Like the others it returns nothing, so reading
        /// the value back through velreza_get_i2c3_frequency is how a caller sees what was stored.
        /// </summary>
        public static void velreza_set_i2c3_frequency(IntPtr handle, ushort value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_set_i2c3_frequency(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_set_i2c3_frequency(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_set_i2c3_frequency(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_set_i2c3_frequency(handle, value);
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
                    NativeWinX64Portable.velreza_set_i2c3_frequency(handle, value);
                }
                else
                {
                    NativeWinX64.velreza_set_i2c3_frequency(handle, value);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The native value is returned as the managed version type with no conversion, so its
        /// contents are exactly what the selected library produced.
        /// </summary>
        public static version velreza_get_firmware_version(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_firmware_version(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_firmware_version(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_firmware_version(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_firmware_version(handle);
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
                    return NativeWinX64Portable.velreza_get_firmware_version(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_firmware_version(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Same routing and pass-through as the firmware query. The two methods differ only in
        /// which native entry point they call.
        /// </summary>
        public static version velreza_get_hardware_version(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_hardware_version(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_hardware_version(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_hardware_version(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_hardware_version(handle);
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
                    return NativeWinX64Portable.velreza_get_hardware_version(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_hardware_version(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Read-only in this class: there is no matching setter, unlike the frames-to-sync count,
        /// the I2C frequencies and the settling time.
        /// </summary>
        public static ushort velreza_get_usb_out_transaction_size(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_usb_out_transaction_size(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_usb_out_transaction_size(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_usb_out_transaction_size(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_usb_out_transaction_size(handle);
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
                    return NativeWinX64Portable.velreza_get_usb_out_transaction_size(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_usb_out_transaction_size(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Pairs with the OUT size above. Both are ushort, so each is at most 65535.
        /// </summary>
        public static ushort velreza_get_usb_in_transaction_size(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_usb_in_transaction_size(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_usb_in_transaction_size(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_usb_in_transaction_size(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_usb_in_transaction_size(handle);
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
                    return NativeWinX64Portable.velreza_get_usb_in_transaction_size(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_usb_in_transaction_size(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The byte return limits this value to 0 through 255.
        /// </summary>
        public static byte velreza_get_i2c_output_settling_time(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_i2c_output_settling_time(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_i2c_output_settling_time(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_i2c_output_settling_time(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_i2c_output_settling_time(handle);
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
                    return NativeWinX64Portable.velreza_get_i2c_output_settling_time(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_i2c_output_settling_time(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// A value of 0 is forwarded like any other. Any meaning or limits it has are left to
        /// native code, and a caller can confirm the stored value with the getter above.
        /// </summary>
        public static void velreza_set_i2c_output_settling_time(IntPtr handle, byte value)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxArm64Portable.velreza_set_i2c_output_settling_time(handle, value);
                    }
                    else
                    {
                        NativeLinuxArm64.velreza_set_i2c_output_settling_time(handle, value);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        NativeLinuxX64Portable.velreza_set_i2c_output_settling_time(handle, value);
                    }
                    else
                    {
                        NativeLinuxX64.velreza_set_i2c_output_settling_time(handle, value);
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
                    NativeWinX64Portable.velreza_set_i2c_output_settling_time(handle, value);
                }
                else
                {
                    NativeWinX64.velreza_set_i2c_output_settling_time(handle, value);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Also read-only here, so a caller cannot change this through this class.
        /// </summary>
        public static ushort velreza_get_usb_interval(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_usb_interval(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_usb_interval(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_usb_interval(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_usb_interval(handle);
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
                    return NativeWinX64Portable.velreza_get_usb_interval(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_usb_interval(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Returned unchanged as ushort; like the sizes above, it has no setter in this class.
        /// </summary>
        public static ushort velreza_get_usb_out_transaction_time(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_usb_out_transaction_time(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_usb_out_transaction_time(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_usb_out_transaction_time(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_usb_out_transaction_time(handle);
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
                    return NativeWinX64Portable.velreza_get_usb_out_transaction_time(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_usb_out_transaction_time(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Mirrors the OUT transaction time through the IN entry point, with the same 0 to 65535
        /// range.
        /// </summary>
        public static ushort velreza_get_usb_in_transaction_time(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_usb_in_transaction_time(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_usb_in_transaction_time(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_usb_in_transaction_time(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_usb_in_transaction_time(handle);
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
                    return NativeWinX64Portable.velreza_get_usb_in_transaction_time(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_usb_in_transaction_time(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Storing this ulong in a long turns anything above 9,223,372,036,854,775,807 negative.
        /// Subtracting two readings in unchecked ulong arithmetic can also wrap: 5 minus 7 gives
        /// 18,446,744,073,709,551,614.
        /// </summary>
        public static ulong velreza_get_number_of_i2c_iterations(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_number_of_i2c_iterations(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_number_of_i2c_iterations(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_number_of_i2c_iterations(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_number_of_i2c_iterations(handle);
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
                    return NativeWinX64Portable.velreza_get_number_of_i2c_iterations(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_number_of_i2c_iterations(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The int result has no range check. A caller that uses it as a loop bound or array length
        /// gets the native value as is, including a negative one.
        /// </summary>
        public static int velreza_get_number_of_digital_output_modules(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_number_of_digital_output_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_number_of_digital_output_modules(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_number_of_digital_output_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_number_of_digital_output_modules(handle);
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
                    return NativeWinX64Portable.velreza_get_number_of_digital_output_modules(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_number_of_digital_output_modules(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// Counted separately from the digital outputs, through its own native entry point, with
        /// the same int pass-through.
        /// </summary>
        public static int velreza_get_number_of_analog_output_modules(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_number_of_analog_output_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_number_of_analog_output_modules(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_number_of_analog_output_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_number_of_analog_output_modules(handle);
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
                    return NativeWinX64Portable.velreza_get_number_of_analog_output_modules(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_number_of_analog_output_modules(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }

        /// <summary>
        /// The class exposes exactly three module counts: digital output, analog output and digital
        /// input. This method is the last of them and follows the same routing.
        /// </summary>
        public static int velreza_get_number_of_digital_input_modules(IntPtr handle)
        {
            if (IsLinux)
            {
                if (IsArm64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxArm64Portable.velreza_get_number_of_digital_input_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxArm64.velreza_get_number_of_digital_input_modules(handle);
                    }
                }
                else if (IsX64)
                {
                    if (IsPortable)
                    {
                        return NativeLinuxX64Portable.velreza_get_number_of_digital_input_modules(handle);
                    }
                    else
                    {
                        return NativeLinuxX64.velreza_get_number_of_digital_input_modules(handle);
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
                    return NativeWinX64Portable.velreza_get_number_of_digital_input_modules(handle);
                }
                else
                {
                    return NativeWinX64.velreza_get_number_of_digital_input_modules(handle);
                }
            }
            else
            {
                throw new NotSupportedException("Platform is not supported");
            }
        }
    }
#pragma warning restore CS0649 // Field is never assigned to, and will always have its default value null
}
