// UnityScript runtime replacement: UnityScript.Lang.UnityBuiltins (the global functions of
// UnityScript) that the decompiled code calls. Written for this project.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
