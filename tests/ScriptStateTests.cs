/*
 * Checks that saved script state survives CSharpScript.Serialize and Deserialize. Each room and
 * dialog script object set on a fresh CSharpScript must come back with its own exact type, and
 * Room_GLOBAL's flags and number must keep their values.
 */
using System.IO;
using Awakener;
using Xunit;

namespace Tests
{
    public class ScriptStateTests
    {
        [Fact]
        public void SavedScriptStateRestoresEveryScriptObjectAndTheGlobalVariables()
        {
            // The parameterless constructor (the one XmlSerializer uses) needs no engine; the
            // fields are filled with the same objects the engine-bound constructor creates.
            CSharpScript script = new CSharpScript();
            // Every flag is set true and assassinmessage to 3, none of them a default, so a field
            // lost on the way would read back as false or 0.
            script.room_GLOBAL = new Room_GLOBAL
            {
                guardtalking = true, girltalking = true, chipsalted = true, pigeonfed = true,
                assassinmessage = 3, clotheswanted = true, impmana = true, password = true,
                assassintalk = true, saltychip = true, guardloser = true
            };
            script.room_CM_Inventory = new Room_CM_Inventory();
            script.room_CM_HotSpotLabel = new Room_CM_HotSpotLabel();
            script.room_Town = new Room_Town();
            script.room_Intro = new Room_Intro();
            script.room_Outro = new Room_Outro();
            script.dialog_dGuard = new Dialog_dGuard();
            script.dialog_dSnacks = new Dialog_dSnacks();
            script.dialog_dAunt1 = new Dialog_dAunt1();
            script.dialog_dAunt2 = new Dialog_dAunt2();
            script.dialog_dAssassin = new Dialog_dAssassin();
            script.dialog_dChanter = new Dialog_dChanter();
            script.dialog_dCleric = new Dialog_dCleric();
            script.dialog_dStatue = new Dialog_dStatue();
            script.dialog_dPoron = new Dialog_dPoron();
            script.dialog_dImp = new Dialog_dImp();

            // Rewound so Deserialize reads the stream from its start.
            MemoryStream stream = CSharpScript.Serialize(script);
            stream.Position = 0;
            CSharpScript restored = CSharpScript.Deserialize(stream);

            // IsType needs the exact type, so an object restored as a base class would fail here.
            Room_GLOBAL global = Assert.IsType<Room_GLOBAL>(restored.room_GLOBAL);
            Assert.True(global.guardtalking && global.girltalking && global.chipsalted && global.pigeonfed);
            Assert.True(global.clotheswanted && global.impmana && global.password && global.assassintalk);
            Assert.True(global.saltychip && global.guardloser);
            Assert.Equal(3, global.assassinmessage);
            // Each script object is checked on its own, so one dropped or restored with the wrong
            // type fails the test.
            Assert.IsType<Room_CM_Inventory>(restored.room_CM_Inventory);
            Assert.IsType<Room_CM_HotSpotLabel>(restored.room_CM_HotSpotLabel);
            Assert.IsType<Room_Town>(restored.room_Town);
            Assert.IsType<Room_Intro>(restored.room_Intro);
            Assert.IsType<Room_Outro>(restored.room_Outro);
            Assert.IsType<Dialog_dGuard>(restored.dialog_dGuard);
            Assert.IsType<Dialog_dSnacks>(restored.dialog_dSnacks);
            Assert.IsType<Dialog_dAunt1>(restored.dialog_dAunt1);
            Assert.IsType<Dialog_dAunt2>(restored.dialog_dAunt2);
            Assert.IsType<Dialog_dAssassin>(restored.dialog_dAssassin);
            Assert.IsType<Dialog_dChanter>(restored.dialog_dChanter);
            Assert.IsType<Dialog_dCleric>(restored.dialog_dCleric);
            Assert.IsType<Dialog_dStatue>(restored.dialog_dStatue);
            Assert.IsType<Dialog_dPoron>(restored.dialog_dPoron);
            Assert.IsType<Dialog_dImp>(restored.dialog_dImp);
        }
    }
}
