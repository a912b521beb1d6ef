// Stand-in for the J# runtime (vjslib): the attributes that Visual J# puts on converted code.
namespace com.ms.vjsharp.cor
{
    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed class JavaFlagsAttribute : global::System.Attribute
    {
        public readonly int flags;
        public JavaFlagsAttribute(int flags) { this.flags = flags; }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed class JavaThrownExceptionsAttribute : global::System.Attribute
    {
        public readonly string exceptions;
        public JavaThrownExceptionsAttribute(string exceptions) { this.exceptions = exceptions; }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed class JavaInterfacesAttribute : global::System.Attribute
    {
        public readonly string interfaces;
        public JavaInterfacesAttribute(string interfaces) { this.interfaces = interfaces; }
    }
}
