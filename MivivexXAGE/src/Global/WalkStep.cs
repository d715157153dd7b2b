using System.Collections.Generic;
using Microsoft.Xna.Framework;
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// One tick of a walk: where the character stands and which way it faces.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WalkStep
    {
        public Vector2 StepPos { get; set; }
        public GObject.direction Direction { get; set; }

        public WalkStep()
        {
        }

        public WalkStep(Vector2 endPoint, GObject.direction newDirection)
        {
            StepPos = endPoint;
            Direction = newDirection;
        }

        /// <summary>
        /// Only a reversal (left to right, up to down and back) needs a turn; a quarter turn is
        /// made at once.
        /// </summary>
        public static bool RequireTurn(GObject.direction startDirection, GObject.direction newDirection)
        {
            return startDirection != newDirection && IsSideways(startDirection) == IsSideways(newDirection);
        }

        /// <summary>
        /// The character turns on the spot through the side facing the end point: from left or
        /// right through up or down, from up or down through left or right.
        /// </summary>
        public static List<WalkStep> GetTurnSteps(Vector2 startPoint, Vector2 endPoint, GObject.direction startDirection, GObject.direction newDirection)
        {
            GObject.direction between;
            if (IsSideways(startDirection))
                between = endPoint.Y < startPoint.Y ? GObject.direction.Up : GObject.direction.Down;
            else
                between = endPoint.X < startPoint.X ? GObject.direction.Left : GObject.direction.Right;

            return new List<WalkStep> { new WalkStep(startPoint, between) };
        }

        private static bool IsSideways(GObject.direction direction)
        {
            return direction == GObject.direction.Left || direction == GObject.direction.Right;
        }
    }
}
