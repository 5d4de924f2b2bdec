/*
 * Parses, prints and orders three-part major.minor.mini version numbers.
 */
using UnityEngine;

public class Version
{
    public ushort major;
    public ushort minor;
    public ushort mini; 
    
    public static Version FromString(string ver)
    {
        var ret = new Version();
        try
        {
            string[] vs = ver.Split('.');
            // Input without exactly three parts, such as 1.2, gives 0.0.0. A null string, or a
            // part that is not a number from 0 to 65535, gives null.
            if (vs.Length == 3)
            {
                ret.major = ushort.Parse(vs[0]);
                ret.minor = ushort.Parse(vs[1]);
                ret.mini = ushort.Parse(vs[2]);
            }
        }
        catch (System.Exception e)
        {
            ret = null;
            Log.Error($"Invalid Version string,exception is {e.ToString()} ,version string is {ver}");
        }

        return ret;
    }

    public override string ToString()
    {
        return major + "." + minor + "." + mini;
    }

    public static bool operator <(Version v0,Version v1)
    {
        if (v0.major < v1.major) return true;
        if (v0.major > v1.major) return false;
        
        if (v0.minor < v1.minor) return true;
        if (v0.minor > v1.minor) return false;
        
        return v0.mini < v1.mini;
    }

    public static bool operator >(Version v0, Version v1)
    {
        // Version defines no == operator, so this is a reference check; equal values in separate
        // objects fall through to v1 < v0, which returns false.
        if (v0 == v1) return false;

        return v1 < v0;
    }

}
