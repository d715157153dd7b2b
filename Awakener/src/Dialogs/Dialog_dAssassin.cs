namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dAssassin, spoken with cAssassin: the engine has the player say the chosen option (say in the data) and cAssassin
    /// answers; option3 ends the dialog.
    /// </summary>
    public class Dialog_dAssassin : AutoDialog_dAssassin
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dAssassin.OptionCount; option++)
            {
                dAssassin.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cAssassin.Say("I see.");
        }

        public override void option2()
        {
            cAssassin.Say("Is that so?");
        }

        public override void option3()
        {
            cAssassin.Say("Goodbye.");
            StopDialog();
        }
    }
}
