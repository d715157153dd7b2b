namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dGuard, spoken with cGuard: the engine has the player say the chosen option (say in the data) and cGuard
    /// answers; option3 ends the dialog.
    /// </summary>
    public class Dialog_dGuard : AutoDialog_dGuard
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dGuard.OptionCount; option++)
            {
                dGuard.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cGuard.Say("I see.");
        }

        public override void option2()
        {
            cGuard.Say("Is that so?");
        }

        public override void option3()
        {
            cGuard.Say("Goodbye.");
            StopDialog();
        }
    }
}
