/*
 * Holds a named timer and its remaining time in a form protobuf-net can serialize.
 */
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GTimer
    {
        public string id;
        public float timeRemaining;

        public GTimer()
        {
        }

        /// <summary>
        /// Sets only the id; timeRemaining stays at zero.
        /// </summary>
        public GTimer(string timerID)
        {
            id = timerID;
        }

        public override string ToString()
        {
            return "Timer: " + id + "(" + timeRemaining.ToString() + ")";
        }
    }
}
