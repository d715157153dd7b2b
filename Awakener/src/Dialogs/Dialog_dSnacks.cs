namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dSnacks, spoken with cSnacks: the engine has the player say the chosen option (say in the data) and cSnacks
    /// answers; option5 ends the dialog.
    /// </summary>
    public class Dialog_dSnacks : AutoDialog_dSnacks
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dSnacks.OptionCount; option++)
            {
                dSnacks.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cSnacks.Say("I see.");
        }

        public override void option2()
        {
            cSnacks.Say("Is that so?");
        }

        public override void option3()
        {
            cSnacks.Say("Hmm.");
        }

        public override void option4()
        {
            cSnacks.Say("Maybe.");
        }

        public override void option5()
        {
            cSnacks.Say("Goodbye.");
            StopDialog();
        }
    }
}
