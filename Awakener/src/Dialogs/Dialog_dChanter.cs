namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dChanter, spoken with cMerchant: the engine has the player say the chosen option (say in the data) and cMerchant
    /// answers; option4 ends the dialog.
    /// </summary>
    public class Dialog_dChanter : AutoDialog_dChanter
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dChanter.OptionCount; option++)
            {
                dChanter.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cMerchant.Say("I see.");
        }

        public override void option2()
        {
            cMerchant.Say("Is that so?");
        }

        public override void option3()
        {
            cMerchant.Say("Hmm.");
        }

        public override void option4()
        {
            cMerchant.Say("Goodbye.");
            StopDialog();
        }
    }
}
