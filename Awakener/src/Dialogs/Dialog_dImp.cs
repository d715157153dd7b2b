namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dImp, spoken with cImp: the engine has the player say the chosen option (say in the data) and cImp
    /// answers; option4 ends the dialog.
    /// </summary>
    public class Dialog_dImp : AutoDialog_dImp
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dImp.OptionCount; option++)
            {
                dImp.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cImp.Say("I see.");
        }

        public override void option2()
        {
            cImp.Say("Is that so?");
        }

        public override void option3()
        {
            cImp.Say("Hmm.");
        }

        public override void option4()
        {
            cImp.Say("Goodbye.");
            StopDialog();
        }
    }
}
