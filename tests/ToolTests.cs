/*
 * Drives the level editor and the debug panel with key presses and host commands, then reads the
 * editor's saved level file back as JSON. The export test builds its own folder tree and points
 * Application's data path at it for one export command. The data path is put back in a finally
 * block so later tests do not see it.
 */
using System.IO;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The level editor, the debug panel and the level export.
    /// </summary>
    public class ToolTests
    {
        [Fact]
        public void EditorPausesSavesLoadsAndResumes()
        {
            // Clears this static path before booting, so no value set under an earlier test's data
            // folder remains.
            typeof(LevelInfoHelper).GetField("m_PersistentDataPath4Recorder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            TestGame.Boot();
            // After two F1 presses the editor panel must be open with time stopped.
            TestGame.Run("click StartButton", "wait 1", "key F1", "wait 1", "key F1", "wait 1");
            Assert.Contains("EditorPanel", TestGame.Screen());
            Assert.Equal(0, Time.timeScale);

            // Toggle 0 is chosen again last, and the height goes to 2 and back to 3 before saving;
            // the file must still hold both clicked cells and the count 7 typed for the first.
            TestGame.Run("type HeightInput 3", "toggle BlockToggle0 on", "toggle BlockToggle1 on", "toggle BlockToggle0 on", "click CellButton#1", "click CellButton#5",
                "type CountInput#1 7", "type HeightInput 2", "type HeightInput 3", "type BallCountInput 4", "type LevelIDInput 42", "click SaveButton");
            // The editor writes level 42 as JSON to level/level_42.bin under this boot's data
            // folder.
            string saved = File.ReadAllText(Path.Combine(TestGame.dataDir, "level", "level_42.bin"));
            LevelInfo level = Newtonsoft.Json.JsonConvert.DeserializeObject<LevelInfo>(saved);
            Assert.Equal(4, level.ballInfo.ballCount);
            Assert.Equal(2, level.blocksInfo.blockInfoList.Count);
            Assert.Contains(level.blocksInfo.blockInfoList, b => b.a == 1 && b.b == 7 && b.c == 0 && b.d == 1);

            // Reset clears every count field, loading 42 brings back both, and loading the
            // never-saved 43 shows none.
            TestGame.Run("click ResetButton", "wait 0.1");
            Assert.Equal(0, CountInputs());
            TestGame.Run("click LoadButton", "wait 0.1");
            Assert.Equal(2, CountInputs());
            TestGame.Run("type LevelIDInput 43", "click LoadButton", "wait 0.1");
            Assert.Equal(0, CountInputs());

            // A level id that is not a number makes Save show "Invalid Level".
            string output = TestGame.Run("type LevelIDInput abc", "click SaveButton", "wait 0.1", "screen");
            Assert.Contains("\"Invalid Level\"", output);

            TestGame.Run("click CloseButton", "wait 1");
            Assert.Equal(1, Time.timeScale);
        }

        private static int CountInputs()
        {
            // Counts active input fields named CountInput; the editor shows one for each placed
            // cell.
            return Player.Program.ActiveInHierarchyOrder<UnityEngine.UI.InputField>().FindAll(f => f.gameObject.name == "CountInput").Count;
        }

        [Fact]
        public void DebugPanelShowsTheSecondsSinceTheLevelStarted()
        {
            TestGame.Boot();
            TestGame.Run("wait 5", "key F2", "wait 1");
            Assert.Contains("DebugPanel", TestGame.Screen());
            // After five seconds of waiting plus one more, the label may read 5 or 6, so the
            // pattern accepts either digit.
            Assert.Matches("UseTimeLabel \"Time:[56]\"", TestGame.Screen());
        }

        [Fact]
        public void ExportReplacesTheRuntimeLevelsWithTheEditedOnes()
        {
            // A fresh temp tree holds one edited level, level_7, and one runtime level, level_1.
            string root = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Levels"));
            Directory.CreateDirectory(Path.Combine(root, "src", "StreamingAssets", "level"));
            File.WriteAllText(Path.Combine(root, "Levels", "level_7.bin"), "{}");
            File.WriteAllText(Path.Combine(root, "src", "StreamingAssets", "level", "level_1.bin"), "{}");

            // Points Application's private data path at the fake src folder, and the finally block
            // restores it even when the export fails.
            FieldInfo dataPath = typeof(Application).GetField("s_DataPath", BindingFlags.NonPublic | BindingFlags.Static);
            object old = dataPath.GetValue(null);
            dataPath.SetValue(null, Path.Combine(root, "src"));
            try
            {
                TestGame.Run("export");
            }
            finally
            {
                dataPath.SetValue(null, old);
            }

            string[] exported = Directory.GetFiles(Path.Combine(root, "src", "StreamingAssets", "level"));
            // Only level_7.bin may remain in the runtime folder, so level_1.bin must have been
            // removed, not kept alongside.
            Assert.Equal(new[] { "level_7.bin" }, System.Array.ConvertAll(exported, Path.GetFileName));
        }
    }
}
