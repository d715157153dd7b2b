namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// dPoron, spoken with cPoron: the engine has the player say the chosen option (say in the data) and cPoron
    /// answers; option3 ends the dialog.
    /// </summary>
    public class Dialog_dPoron : AutoDialog_dPoron
    {
        /// <summary>
        /// Turns every option on; the engine shows them when this returns.
        /// </summary>
        public override void optionS()
        {
            for (int option = 1; option <= dPoron.OptionCount; option++)
            {
                dPoron.SetOptionState(option, eOptionOn);
            }
        }

        public override void option1()
        {
            cPoron.Say("I see.");
        }

        public override void option2()
        {
            cPoron.Say("Is that so?");
        }

        public override void option3()
        {
            cPoron.Say("Goodbye.");
            StopDialog();
        }
    }
}
