// Stand-in for the J# runtime (vjslib): the java.lang classes that the game calls.
// Inside this namespace "System" names java.lang.System, so the framework is reached as global::System.
namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { }

        public virtual void printStackTrace()
        {
            // Prints only the type and message, unlike Java, which also prints the stack trace.
            global::System.Console.Error.WriteLine(ToString());
        }

        public override string ToString()
        {
            return Message == null ? GetType().FullName : GetType().FullName + ": " + Message;
        }

        public new virtual object MemberwiseClone()
        {
            return base.MemberwiseClone();
        }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public interface Runnable
    {
        void run();
    }

    public class Thread
    {
        private readonly Runnable m_runnable;

        public Thread(Runnable runnable) { m_runnable = runnable; }

        public virtual void start()
        {
            global::System.Threading.Thread t = new global::System.Threading.Thread(m_runnable.run);
            // Background threads do not keep the process alive, unlike Java, where threads started
            // from the main thread are not daemons by default.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>Gives up the processor; a millisecond's sleep keeps busy-wait loops from
        /// holding a core.</summary>
        public static void yield()
        {
            global::System.Threading.Thread.Sleep(1);
        }
    }

    public static class System
    {
        public static readonly java.io.PrintStream @out = new java.io.PrintStream(global::System.Console.Out);
        public static readonly java.io.PrintStream err = new java.io.PrintStream(global::System.Console.Error);

        public static long currentTimeMillis()
        {
            // Counts milliseconds from DateTime's year 1, unlike Java, which counts from 1970;
            // differences between two calls still give elapsed milliseconds.
            return global::System.DateTime.UtcNow.Ticks / global::System.TimeSpan.TicksPerMillisecond;
        }
    }

    public static class Math
    {
        public static int abs(int a) { return a < 0 ? -a : a; }
    }

    public sealed class StringBuffer
    {
        private readonly global::System.Text.StringBuilder m_sb = new global::System.Text.StringBuilder();

        public StringBuffer append(string s) { m_sb.Append(s); return this; }
        public StringBuffer append(char c) { m_sb.Append(c); return this; }
        public StringBuffer append(int i) { m_sb.Append(i); return this; }
        public void setLength(int length) { m_sb.Length = length; }
        public override string ToString() { return m_sb.ToString(); }
    }

    public sealed class Class
    {
        private readonly global::System.Type m_type;

        private Class(global::System.Type type) { m_type = type; }

        public static Class FromType(global::System.Type type) { return new Class(type); }

        /// <summary>The assembly's embedded resource of that name (a leading '/' dropped), or null.</summary>
        public java.io.InputStream getResourceAsStream(string name)
        {
            global::System.IO.Stream s = m_type.Assembly.GetManifestResourceStream(name.TrimStart('/'));
            return s == null ? null : new java.io.InputStream(s);
        }
    }
}
