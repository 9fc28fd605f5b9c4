/*
 * Declares the Windows Script Host shortcut interface so managed code can read a shortcut's path,
 * set its icon and target, and write it out with Save.
 */
namespace IWshRuntimeLibrary {
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier makes this an embedded interop type, matched to the COM interface by its
    /// Guid; DefaultMember makes FullName the default property.
    /// </summary>
    [ComImport, DefaultMember("FullName"), TypeIdentifier, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    public interface IWshShortcut {
        [DispId(0)]
        string FullName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }

        /// <summary>
        /// 1003 and 0x3eb are the same dispatch ID.
        /// </summary>
        [DispId(1003)]
        string IconLocation {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3eb)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3eb)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x3ed)]
        string TargetPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3ed)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3ed)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Property changes stay in memory until Save writes the shortcut.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x7d1)]
        void Save();
    }
}
