namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dAunt1, spoken with cAunt: the engine has the player say the chosen option (say in the data) and cAunt
    /// answers; option3 ends the dialog.
    /// </summary>
    public class Dialog_dAunt1 : AutoDialog_dAunt1
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dAunt1.OptionCount; option++)
            {
                dAunt1.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cAunt.Say("I see.");
        }

        public override void option2()
        {
            cAunt.Say("Is that so?");
        }

        public override void option3()
        {
            cAunt.Say("Goodbye.");
            StopDialog();
        }
    }
}
