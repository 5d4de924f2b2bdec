// Plain stand-in for the player's loading of the native libraries TorbenixRenderer and __Internal: both resolve to libtorbenix.so (built from torbenix.c) beside the game assembly.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

static class NativeLibraries
{
    [ModuleInitializer]
    internal static void Register()
    {
        NativeLibrary.SetDllImportResolver(typeof(NativeLibraries).Assembly, Resolve);
    }

    static IntPtr Resolve(string name, Assembly assembly, DllImportSearchPath? searchPath)
    {
        if (name != "TorbenixRenderer" && name != "__Internal")
            return IntPtr.Zero;
        return NativeLibrary.Load(Path.Combine(Path.GetDirectoryName(assembly.Location), "libtorbenix.so"));
    }
}
