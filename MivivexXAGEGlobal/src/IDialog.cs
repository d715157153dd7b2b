namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// This is the base declaration of the IDialog interface defined by the
    /// Adventure Game Studio API Reference.
    /// <see href="http://adventuregamestudio.co.uk/manual/ags16.htm#ags_s_dialog" />
    /// </summary>
    public interface IDialog
    {
        /// <value>
        /// ID corresponding to their position within the array of all dialogs in the game.
        /// </value>
        int ID { get; }
        /// <value>
        /// This function retrieves the total number of options within the specified dialog.
        /// </value>
        int OptionCount { get; }
        /// <value>
        /// Whether a text parser should be displayed.
        /// </value>
        bool ShowTextParser { get; }

        /// <summary>
        /// This function displays the dialog box and processes the selected dialog options as described in the design-time dialog script.
        /// Dialog will NOT translate automaticly so the user must call ChangeTranslation if needed.
        /// Parameters:
        /// - dialogOptionSayStyle
        ///   - eDialogOptionSayDefault will cause the chosen dialog options to use the inherited setting from the character.
        ///   - eDialogOptionSayAlways will cause the chosen dialog options to always be displayed, and spoken if voicepack exists.
        ///   - eDialogOptionSayNever will prevent the chosen dialog options from being displayed, but they will still be spoken if voicepack exists.
        /// </summary>
        int DisplayOptions(DialogOptionSayStyle dialogOptionSayStyle = DialogOptionSayStyle.eSayUseOptionSetting);
        /// <summary>
        /// This function retrieves the state of the specified dialog option.
        /// </summary>
        /// <returns>The option state.</returns>
        /// <param name="option">Option.</param>
        DialogOptionState GetOptionState(int option);
        /// <summary>
        /// This function returns a string from within the current dialog which corresponds to the option number specified.
        /// </summary>
        /// <param name="option">Option number within its array</param>
        string GetOptionText(int option);
        /// <summary>
        /// Whether the option has been chosen during the conversation, and will return 1 if the option has been chosen, and 0 if the option been enabled and not chosen yet.
        /// </summary>
        /// <returns>Whether or not</returns>
        /// <param name="option">Option number within its array.</param>
        bool HasOptionBeenChosen(int option);
        /// <summary>
        /// Enables or disables the specified dialog option.
        /// The options are the same as defined in the DialogOptionState enum.
        /// eDialogOptionOff removes the option from the list of available options, and the ordering of the remaining options is retained.
        /// The user can still enable the option at a later time using a contextual script, or permanently by using eDialogOptionOffPermanent.
        /// </summary>
        void SetOptionState(int option, DialogOptionState dialogOptionState);
        /// <summary>
        /// This function is similar in operation to DisplayOptions(), except that it does not actually display the dialog text,
        /// nor does it wait for any player input.
        /// The conversation's scripts are run, and if an option is chosen, then you can call the function GetOptionText() to discover
        /// which option the player selected. This function can thus be used to make more flexible conversations
        /// where you want to interpret the responses in novel ways, rather than just just a "pick from n options" system.
        /// </summary>
        void Start();
        /// <summary>
        /// This function brings the user back to the previous dialog.
        /// </summary>
        void Return();
    }
}
