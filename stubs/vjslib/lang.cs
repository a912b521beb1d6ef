// Stand-in for the J# runtime (vjslib): the helpers that Visual J# calls for java.lang.Object,
// String and Throwable semantics.
using System.Globalization;
using System.Reflection;

namespace com.ms.vjsharp.lang
{
    public static class ObjectImpl
    {
        private static readonly MethodInfo g_memberwise_clone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Java's Object.clone: a shallow copy of the object.</summary>
        public static object clone(object o)
        {
            return g_memberwise_clone.Invoke(o, null);
        }

        /// <summary>Java's Object.toString: class name, '@', hash code in hex.</summary>
        public static string jloToString(object o)
        {
            return o.GetType().FullName + "@" + o.GetHashCode().ToString("x");
        }
    }

    public static class ThrowableWrapper
    {
        public static java.lang.Throwable wrapThrowable(System.Exception e)
        {
            java.lang.Throwable t = e as java.lang.Throwable;
            return t != null ? t : new java.lang.Throwable(e.GetType().FullName + ": " + e.Message, e);
        }
    }

    public static class StringImpl
    {
        public static bool equals(string s, string other)
        {
            return string.Equals(s, other);
        }

        /// <summary>Java's String.valueOf(float): a whole number keeps ".0", e.g. "2.0", "0.5".</summary>
        public static string valueOf(float f)
        {
            string s = f.ToString("R", CultureInfo.InvariantCulture);
            if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0 && s.IndexOf('N') < 0 && s.IndexOf('I') < 0)
                s += ".0";
            return s;
        }
    }
}
