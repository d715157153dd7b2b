using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace PinchZoom
{
    /// <summary>
    /// Pinch-zoom calculation.
    /// </summary>
    public static class PinchZoom
    {

        /// <summary>
        /// Gets the scale factor for the two gesture positions relative to the initial gesture.
        /// </summary>
        /// <returns>The scale factor.</returns>
        /// <param name="position1">Current position of touch 1.</param>
        /// <param name="position2">Current position of touch 2.</param>
        /// <param name="delta1">Movement delta of touch 1.</param>
        /// <param name="delta2">Movement delta of touch 2.</param>
        public static float GetScaleFactor(Vector2 position1, Vector2 position2, 
                                           Vector2 delta1, Vector2 delta2) {
            // These are the touch positions before this move, so d2 is the previous finger spacing
            // and d1 is the current spacing.
            Vector2 p1 = position1 - delta1;
            Vector2 p2 = position2 - delta2;
            
            float d1 = Vector2.Distance(position1, position2);
            float d2 = Vector2.Distance(p1, p2);
            
            // A zero distance means the fingers coincide. Returning 1 avoids a division by zero or
            // a collapse to scale 0.
            if (d2 == 0 || d1 == 0) return 1f;
            
            // For example, fingers 100 px apart that move to 150 px apart give a factor of 1.5.
            return d1 / d2;
        }
        
        /// <summary>
        /// Gets the amount by which an object should be translated to maintain 
        /// focus on the same relative point.
        /// </summary>
        /// <returns>The translation delta.</returns>
        /// <param name="position1">Current position of touch 1.</param>
        /// <param name="position2">Current position of touch 2.</param>
        /// <param name="delta1">Movement delta of touch 1.</param>
        /// <param name="delta2">Movement delta of touch 2.</param>
        /// <param name="objectPos">current position of object being scaled.</param>
        /// <param name="scaleFactor">scale factor for the two touches.</param> 
        public static Vector2 GetTranslationDelta (Vector2 position1, Vector2 position2, 
                                                   Vector2 delta1, Vector2 delta2, 
                                                   Vector2 objectPos, float scaleFactor) { 
            Vector2 p1 = position1 - delta1;
            Vector2 p2 = position2 - delta2;
            
            // Each finger's offset from the object is scaled and re-anchored at that finger's new
            // position. Averaging the two results keeps the pinched point under the fingers.
            Vector2 t1 = position1 + (objectPos - p1) * scaleFactor;
            Vector2 t2 = position2 + (objectPos - p2) * scaleFactor;
            
            Vector2 p = (t1 + t2) / 2;
            
            return p - objectPos;     
        }
        
        /// <summary>
        /// Applies pinch-zoom to an object.
        /// </summary>
        /// <param name="gesture">The two-touch gesture.</param>
        /// <param name="objectPos">Current position of object.</param>
        /// <param name="objectScale">Current scale of object.</param>
        public static void ApplyPinchZoom(GestureSample gesture, ref Vector2 objectPos, ref float objectScale) {
            float scaleFactor = GetScaleFactor(gesture.Position, gesture.Position2, 
                                               gesture.Delta, gesture.Delta2);
            
            Vector2 translationDelta = GetTranslationDelta(gesture.Position, gesture.Position2, 
                                                           gesture.Delta, gesture.Delta2, 
                                                           objectPos, scaleFactor);
            
            // The factor is relative to the previous sample, so it multiplies onto the current
            // scale and builds up over the gesture. Scale has no clamp.
            objectScale = objectScale * scaleFactor;
            objectPos = objectPos + translationDelta;
        }
    }
}
