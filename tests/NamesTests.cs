/*
 * Checks engine helpers that need no running game. These are float and double rounding in each
 * direction, and the on, off and off-forever states of conversation options addressed by their
 * position.
 */
using System.Runtime.CompilerServices;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Xunit;

namespace Tests
{
    public class RoundDirectionTests
    {
        // FloatToInt and DoubleToInt read no state, so the engine is made without its constructor
        // (which needs the running game and its device).
        private static readonly Game1 engine = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));

        /// <summary>
        /// Down takes -1.5 to -2 and up takes it to -1. Nearest gives 2 for 2.5 and 4 for 3.5, so
        /// halves go to the even neighbour. A value outside the enum, here 9, is expected to give
        /// -1.
        /// </summary>
        [Theory]
        [InlineData(RoundDirection.eRoundDown, -1.5, -2)]
        [InlineData(RoundDirection.eRoundUp, -1.5, -1)]
        [InlineData(RoundDirection.eRoundNearest, 2.5, 2)]
        [InlineData(RoundDirection.eRoundNearest, 3.5, 4)]
        [InlineData((RoundDirection)9, 3.5, -1)]
        public void EachDirectionRoundsItsWay(RoundDirection direction, double value, int expected)
        {
            // Each case runs through both forms; -1.5, 2.5 and 3.5 are exact in float, so the cast
            // changes nothing.
            Assert.Equal(expected, engine.FloatToInt((float)value, direction));
            Assert.Equal(expected, engine.DoubleToInt(value, direction));
        }

        [Fact]
        public void NoDirectionRoundsDown()
        {
            // -2 is toward negative infinity, not toward zero, which would give -1.
            Assert.Equal(-2, engine.FloatToInt(-1.5f));
            Assert.Equal(-2, engine.DoubleToInt(-1.5));
        }
    }

    public class ConversationOptionStateTests
    {
        /// <summary>
        /// Positions count from 1, so the single option added here sits at position 1.
        /// </summary>
        private static Conversation WithOneOption()
        {
            Conversation conversation = new Conversation();
            conversation.AddDialogueOption(new COption("o1"));
            return conversation;
        }

        [Fact]
        public void OptionsTurnOffAndOnAgain()
        {
            Conversation conversation = WithOneOption();
            Assert.Equal(DialogOptionState.eOptionOn, conversation.GetOptionState(1));

            conversation.SetOptionState(1, DialogOptionState.eOptionOff);
            Assert.Equal(DialogOptionState.eOptionOff, conversation.GetOptionState(1));
            // An option that is off no longer counts as visible, so the one-option conversation
            // shows none.
            Assert.Equal(0, conversation.GetNumberOfVisibleOptions());

            conversation.SetOptionState(1, DialogOptionState.eOptionOn);
            Assert.Equal(DialogOptionState.eOptionOn, conversation.GetOptionState(1));
        }

        [Fact]
        public void OffForeverStaysOffWhenTurnedOn()
        {
            Conversation conversation = WithOneOption();
            conversation.SetOptionState(1, DialogOptionState.eOptionOffForever);
            conversation.SetOptionState(1, DialogOptionState.eOptionOn);

            Assert.Equal(DialogOptionState.eOptionOffForever, conversation.GetOptionState(1));
        }

        [Fact]
        public void PositionsOutsideTheListReadOffAndIgnoreChanges()
        {
            Conversation conversation = WithOneOption();
            // Position 2 is one past the end of the one-option list.
            conversation.SetOptionState(2, DialogOptionState.eOptionOffForever);

            // Position 0 is outside the list too, since positions start at 1. Both out-of-range
            // reads give off, and option 1 still reads on after the change at 2.
            Assert.Equal(DialogOptionState.eOptionOff, conversation.GetOptionState(0));
            Assert.Equal(DialogOptionState.eOptionOff, conversation.GetOptionState(2));
            Assert.Equal(DialogOptionState.eOptionOn, conversation.GetOptionState(1));
        }
    }
}
