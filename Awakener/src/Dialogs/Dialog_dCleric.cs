namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dCleric, spoken with cCleric: the engine has the player say the chosen option (say in the data) and cCleric
    /// answers; option3 ends the dialog.
    /// </summary>
    public class Dialog_dCleric : AutoDialog_dCleric
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dCleric.OptionCount; option++)
            {
                dCleric.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cCleric.Say("I see.");
        }

        public override void option2()
        {
            cCleric.Say("Is that so?");
        }

        public override void option3()
        {
            cCleric.Say("Goodbye.");
            StopDialog();
        }
    }
}
