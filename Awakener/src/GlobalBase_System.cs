namespace Awakener
{
    using Mivivex.XAGE.Global;

    public partial class GlobalBase : ScriptTypes
    {
    }

    /// <summary>
    /// Holds the System wrapper as a nested type: a namespace-level Awakener.System would hide the
    /// System namespace in every file of namespace Awakener, and a type nested in GlobalBase itself
    /// would clash with its System property.
    /// </summary>
    public class ScriptTypes
    {
        /// <summary>
        /// The scripts' system object over the engine's ISystem.
        /// </summary>
        public class System
        {
            private readonly ISystem system;

            public System(ISystem system)
            {
                this.system = system;
            }
        }
    }
}
