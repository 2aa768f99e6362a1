/*
 * Turns native error state into managed exceptions: after each native call, the HandleError
 * overloads check the library's error flag and, if it is set, throw what GetNativeException
 * builds.
 */
using System;
using System.Runtime.InteropServices;

namespace SolveVia.Branevio.Velreza
{
    internal static class Extensions
    {
        public static unsafe Exception GetNativeException()
        {
            var type =
                Marshal.PtrToStringAnsi((IntPtr)Native.velreza_get_error_type());

            var message =
                Marshal.PtrToStringAnsi((IntPtr)Native.velreza_get_error_message());

            // The error type string is resolved as a .NET type name, and that type is constructed
            // with the message as its single argument.
            return (Exception)Activator.CreateInstance(Type.GetType(type), message);
        }

        public static void HandleError(Action<IntPtr> action, IntPtr handle)
        {
            action(handle);

            if (Native.velreza_error())
                throw GetNativeException();
        }

        public static void HandleError<T>(Action<IntPtr, T> action, IntPtr handle, T value)
        {
            action(handle, value);

            if (Native.velreza_error())
                throw GetNativeException();
        }

        public static T HandleError<T>(Func<IntPtr, T> action, IntPtr handle)
        {
            // The result is held until the error flag is checked, so a failed call throws instead
            // of returning a value.
            var r = action(handle);

            if (Native.velreza_error())
                throw GetNativeException();

            return r;
        }
    }
}
