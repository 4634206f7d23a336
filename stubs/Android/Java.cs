// Stand-in for the Java.Lang and Java.Interop bindings of Mono.Android: Java.Lang.Object (base of the
// page bridge), Java.Lang.String (how page arguments arrive), Throwable/Exception (System exceptions
// here), and [Export], which names a bridge method for the page's script.
namespace Java.Lang
{
    public class Object
    {
    }

    public sealed class String : Object
    {
        private readonly string _value;

        public String(string value) => _value = value;

        public override string ToString() => _value;
    }

    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }
}

namespace Java.Interop
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class ExportAttribute : System.Attribute
    {
        public ExportAttribute(string name) => Name = name;

        public string Name { get; }
    }
}
