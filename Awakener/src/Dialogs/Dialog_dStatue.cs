namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dStatue, spoken with cStatue: the engine has the player say the chosen option (say in the data) and cStatue
    /// answers; option4 ends the dialog.
    /// </summary>
    public class Dialog_dStatue : AutoDialog_dStatue
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dStatue.OptionCount; option++)
            {
                dStatue.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cStatue.Say("I see.");
        }

        public override void option2()
        {
            cStatue.Say("Is that so?");
        }

        public override void option3()
        {
            cStatue.Say("Hmm.");
        }

        public override void option4()
        {
            cStatue.Say("Goodbye.");
            StopDialog();
        }
    }
}
