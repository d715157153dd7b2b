/*
 * Round-trips script items, actions and scripts through a MemoryStream and checks what comes back.
 * Written runs a writer callback, appends "END" and rewinds, so a test can confirm that readers
 * consumed exactly what was written. Paramaters builds, and AssertParamaters checks, the same
 * three items for every type that carries parameters: a nested list, a bool and an int. Narrowing
 * of numeric text in comparisons and the getID summaries need no stream.
 */
using System.Collections.Generic;
using System.IO;
using Mivivex.XAGE.Global;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The script content model without a running game: items, actions and scripts in their binary
    /// form, and the one-line summaries of new steps.
    /// </summary>
    public class ScriptDataTests
    {
        /// <summary>
        /// The trailing "END" is a marker that each test reads last to show the readers stopped in
        /// the right place.
        /// </summary>
        private static BinaryReader Written(System.Action<BinaryWriter> write)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            write(bw);
            bw.Write("END");
            stream.Position = 0;
            return new BinaryReader(stream);
        }

        /// <summary>
        /// The list comes first and carries its own id item, so reading must handle a nested list
        /// before the plain items.
        /// </summary>
        private static List<AItem> Paramaters()
        {
            AItemList list = new AItemList { listID = new AItemBasicString("l") };
            list.items.Add(new AItemBasicInt(1));
            return new List<AItem> { list, new AItemBasicBool(true), new AItemBasicInt(7) };
        }

        private static void AssertParamaters(List<AItem> read)
        {
            Assert.Equal(3, read.Count);
            // The list holds one item, an int of 1.
            Assert.Equal(1, Assert.IsType<AItemBasicInt>(Assert.Single(Assert.IsType<AItemList>(read[0]).items)).iVal);
            Assert.True(Assert.IsType<AItemBasicBool>(read[1]).bVal);
            Assert.Equal(7, Assert.IsType<AItemBasicInt>(read[2]).iVal);
        }

        [Fact]
        public void ByteItemComparesWithNumericTextOutsideAByte()
        {
            // Text is narrowed as the same number held in an int or float item is.
            Assert.True(new AItemBasicByte(44).CompareWith(new AItemBasicString("300"), "=="));
            // -1 wraps to 255 just as 300 becomes 300 - 256 = 44; "2.5" matches 2 for both byte
            // and int, so the fraction is dropped.
            Assert.True(new AItemBasicByte(255).CompareWith(new AItemBasicString("-1"), "=="));
            Assert.True(new AItemBasicByte(2).CompareWith(new AItemBasicString("2.5"), "=="));
            Assert.True(new AItemBasicInt(2).CompareWith(new AItemBasicString("2.5"), "=="));
        }

        [Fact]
        public void ParametersOfScriptCallsAndRunScriptStepsReadBackWithListsAndBools()
        {
            BinaryReader br = Written(bw =>
            {
                new AItemScriptCall(new AItemScript(), Paramaters()).WriteToBinary(bw);
                new ActionRunScript { paramaters = Paramaters() }.WriteToBinary(bw);
                new ActionRunScriptFAF { paramaters = Paramaters() }.WriteToBinary(bw);
                // This code ends the action collection, so LoadFromBinary returns after the two
                // run-script steps and leaves "END" in place.
                bw.Write(GAction.BIC_ExitCollection);
            });

            // CreateFromBinary picks the item's type from the stream, so IsType checks that a
            // script call came back.
            AssertParamaters(Assert.IsType<AItemScriptCall>(AItem.CreateFromBinary(br)).paramaters);
            List<GAction> actions = GAction.LoadFromBinary(br);
            AssertParamaters(Assert.IsType<ActionRunScript>(actions[0]).paramaters);
            AssertParamaters(Assert.IsType<ActionRunScriptFAF>(actions[1]).paramaters);
            Assert.Equal("END", br.ReadString());
        }

        [Fact]
        public void ScriptReadBackTakesVariablesAndAnUnknownFirstActionEndsTheList()
        {
            Script written = new Script("s");
            written.Actions.Add(new ActionPause());
            // After the script, "s2" and 12345 are read as a second script: an id, then an int
            // that the action reader does not know.
            BinaryReader br = Written(bw => { written.WriteToBinary(bw); bw.Write("s2"); bw.Write(12345); });

            Script read = new Script(br);
            // On the read-back script, x gets index 0.
            read.AddVariable(new Variable { id = "x" });
            Assert.Equal(0, read.GetVariableIndex("x"));
            // An unknown parameter name gives -1.
            Assert.Equal(-1, read.GetParamaterIndex("p"));
            Assert.IsType<ActionPause>(Assert.Single(read.Actions));

            // The unknown action code leaves the second script with no actions rather than
            // failing.
            Assert.Empty(new Script(br).Actions);
        }

        [Fact]
        public void NewStepsSummariseUnsetFieldsWithPlaceholders()
        {
            // Unset fields show as <music>, <sound>, <character> or ?, and the numbers are the
            // defaults volume 1, pitch 0 and pan 0.
            Assert.Equal("Play music '<music>' (volume 1, pitch 0, pan 0, looped)", new ActionMusicPlay().getID);
            Assert.Equal("Play sound '<sound>' (volume 1, pitch 0, pan 0)", new ActionSoundPlay().getID);
            Assert.Equal("<character> performs view anim no. <view anim>", new ActionRunViewAnimation().getID);
            Assert.Equal("<character> reaches ? for ? seconds", new ActionReach().getID);
        }
    }
}
