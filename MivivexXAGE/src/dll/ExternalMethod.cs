/*
 * Holds a call to run later: the public constructor stores a reflected method with its target and
 * arguments for Call to invoke, while subclasses use the protected constructor, which sets only
 * Name, and override Call.
 */
using System.Reflection;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// A method to call later, by default a script method with its arguments.
    /// </summary>
    public class ExternalMethod
    {
        private readonly object target;
        private readonly MethodInfo method;
        private readonly object[] args;

        public string Name { get; private set; }

        protected ExternalMethod(string name)
        {
            Name = name;
        }

        public ExternalMethod(string name, object target, MethodInfo method, object[] args)
        {
            Name = name;
            this.target = target;
            this.method = method;
            this.args = args;
        }

        public virtual void Call()
        {
            // Exceptions thrown by the method come out as themselves, not wrapped in a
            // TargetInvocationException.
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
