using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// The animation an object is playing and where it is in it.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class CurrentDisplay
    {
        public CustomAnim Anim { get; set; }
        public int StepPosition { get; set; }
        public bool Loop { get; set; }
        public bool Backwards { get; set; }
        public float AdditionalFrameDelay { get; set; }

        /// <summary>
        /// Loop number of Anim in the view it was set from, or -1 when the view has no such loop.
        /// </summary>
        public int LoopNo { get; set; }

        /// <summary>
        /// Sets the animation; the step position and play settings are left to the caller.
        /// </summary>
        public void SetCurrentViewAndAnim(GView view, CustomAnim customAnim)
        {
            Anim = customAnim;
            LoopNo = -1;
            if (view == null || customAnim == null)
                return;

            foreach (ViewAnim viewAnim in view.ViewAnims)
            {
                if (viewAnim.customAnimID == customAnim.id)
                {
                    LoopNo = viewAnim.LoopNo;
                    return;
                }
            }
        }
    }
}
