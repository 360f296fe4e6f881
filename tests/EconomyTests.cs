/*
 * Drives the whole game headlessly: each test boots it, feeds text commands through TestGame.Run
 * (clicks on named objects, waits, key presses, focus changes), then checks coins, upgrade state,
 * PlayerPrefs values and the TestGame.Screen text dump. SetTestAdResult forces ad outcomes before
 * a video button is clicked. Tests of saved state quit with Engine.SendQuit and boot again from
 * TestGame.dataDir, so the second launch reads what the first one wrote.
 */
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Panels, upgrades, power-ups, rewards, sound, saved progress and play without ads.
    /// </summary>
    public class EconomyTests
    {
        [Fact]
        public void LevelUpRaisesTheLevelPaysAndAddsSuperMode()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton", "wait 1", "click LevelUpButton", "wait 1");
            string screen = TestGame.Screen();
            Assert.Contains("LevelUpPanel", screen);
            Assert.Contains("LevelLabel \"2\"", screen);

            TestGame.Run("click GetButton", "wait 1");
            // 50 starting coins plus the 1000 level bonus (the "Bonus 1000" the no-ads test sees);
            // collecting also closes the panel and grants Super Mode time.
            Assert.Equal(new BigInteger(1050), TestGame.coins);
            Assert.DoesNotContain("LevelUpPanel", TestGame.Screen());
            Assert.InRange(SuperMode().GetDurationTime(), 9, 10);
        }

        [Fact]
        public void UpgradeBarBuysWithCoinsAtARisingPrice()
        {
            TestGame.Boot();
            TestGame.Run("click TabButton0", "click UpgradeBarButton", "wait 0.1");
            // From 50 coins the first bar upgrade costs 20, leaving 30 and raising the ball count
            // to 2; the next price is 40, more than the 30 left, so the button shows grey.
            Assert.Equal(new BigInteger(30), TestGame.coins);
            Assert.Equal(2, PlayerInfoMgr.GetFinalBallCount());
            string screen = TestGame.Screen();
            Assert.Contains("PriceText \"$ 40\"", screen);
            Assert.Contains("ValueText \"2\"", screen);
            Assert.Contains("[UpgradeBarButton] (grey)", screen);
        }

        [Fact]
        public void AdBoostersRunTheirModesAndCountDown()
        {
            TestGame.Boot();
            TSingleton<AdsMgr>.S.SetTestAdResult(true, true);
            TestGame.Run("click StartButton", "wait 1", "click UpgradeButton#2", "click UpgradeButton#1", "wait 3");
            // 117 is what remains after the wait 3, and the same figure is kept under
            // duiationtime2.
            Assert.Equal(117, SuperMode().GetDurationTime());
            Assert.Equal(2, LevelControl.S.GetCoinBouns);
            Assert.Equal(117, PlayerPrefs.GetInt("duiationtime2", 0));

            // A restart from the same data folder must bring back the coin bonus of 2.
            Engine.SendQuit();
            TestGame.Boot(TestGame.dataDir);
            Assert.Equal(2, LevelControl.S.GetCoinBouns);
        }

        [Fact]
        public void BonusButtonComesAfterPlayAndPays()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton");
            // bounsShowTime is shortened to 2 after the start click, so the following wait 3
            // outlasts it; 2050 is the 50 starting coins plus 2000 from the bonus.
            GameplayConfig.S.bounsShowTime = 2;
            TestGame.Run("wait 3", "click BounsButton", "wait 1", "click GetButton", "wait 1");
            Assert.Equal(new BigInteger(2050), TestGame.coins);
        }

        [Fact]
        public void TimeAwayPaysAtStartAndOnLosingFocus()
        {
            TestGame.Boot(passedMinutes: 10);
            Assert.Contains("TimeRewardPanel", TestGame.Screen());
            TestGame.Run("click GetButton", "wait 1");
            // Ten minutes away gives 2 * 10 * 30 = 600 on top of the 50 starting coins, 650 in
            // all.
            Assert.Equal(new BigInteger(50 + 2 * 10 * 30), TestGame.coins);

            TestGame.Run("click StartButton", "wait 1");
            // With 100 s of duiationtime1 left and the last play time set 7 minutes (420 s) back,
            // losing focus uses up the whole remainder, so it drops to 0 and the reward panel
            // shows.
            PlayerPrefs.SetInt("duiationtime1", 100);
            GameMgr.S.databaseModule.LastPlayTimeString = (System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 7 * 60000L).ToString();
            TestGame.Run("focus false", "wait 1");
            Assert.Contains("TimeRewardPanel", TestGame.Screen());
            Assert.Equal(0, PlayerPrefs.GetInt("duiationtime1", -1));

            TestGame.Run("click GetButton", "wait 1");
            // 300 s minus 3 minutes (180 s) leaves 120, and the range allows a few seconds of run
            // time; taking off 180 a second time would fall below it, so the focus false, true,
            // false sequence must count the time away only once.
            PlayerPrefs.SetInt("duiationtime1", 300);
            GameMgr.S.databaseModule.LastPlayTimeString = (System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3 * 60000L).ToString();
            TestGame.Run("focus false", "focus true", "focus false");
            Assert.InRange(PlayerPrefs.GetInt("duiationtime1", -1), 110, 120);
        }

        [Fact]
        public void RatePanelAfterFiveVideosOnceALaunchOpensTheStoreAndTheBackKeyClosesIt()
        {
            TestGame.Boot();
            // Preset so the video watched through DoubleButton is the one that brings up
            // RatePanel; a second video in the same launch must not bring it back.
            GameMgr.S.databaseModule.viewVideoCount.value = 5;
            TSingleton<AdsMgr>.S.SetTestAdResult(true, true);
            TestGame.Run("click LevelUpButton", "wait 1", "click DoubleButton", "wait 2");
            Assert.Contains("RatePanel", TestGame.Screen());
            TestGame.Run("key Escape", "wait 1");
            Assert.DoesNotContain("RatePanel", TestGame.Screen());

            TestGame.Run("click LevelUpButton", "wait 1", "click DoubleButton", "wait 2");
            Assert.DoesNotContain("RatePanel", TestGame.Screen());

            Engine.SendQuit();
            TestGame.Boot(TestGame.dataDir);
            TSingleton<AdsMgr>.S.SetTestAdResult(true, true);
            TestGame.Run("click LevelUpButton", "wait 1", "click DoubleButton", "wait 2");
            string output = TestGame.Run("click RateButton", "wait 1");
            Assert.Contains("market://", output);
            Assert.Equal(1, GameMgr.S.databaseModule.HasRate);
        }

        [Fact]
        public void SoundButtonSwitchesSoundAndIsRemembered()
        {
            TestGame.Boot();
            TestGame.Run("click SoundButton");
            Assert.False(AudioMgr.S.isSoundEnable);
            Assert.Equal("ui-button-soundoff", SoundSprite());

            Engine.SendQuit();
            TestGame.Boot(TestGame.dataDir);
            Assert.False(AudioMgr.S.isSoundEnable);
            TestGame.Run("click SoundButton");
            Assert.True(AudioMgr.S.isSoundEnable);
            Assert.Equal("ui-button-soundon", SoundSprite());
        }

        private static string SoundSprite()
        {
            return Player.Program.Find<UnityEngine.UI.Button>("SoundButton").GetComponent<UnityEngine.UI.Image>().sprite.name;
        }

        [Fact]
        public void ProgressSurvivesARestart()
        {
            TestGame.Boot();
            // Buys the TabButton1 upgrade and gains one level, so after the restart the coins,
            // level 2, ball damage 2 and some Super Mode time must all come back from saved data.
            TestGame.Run("click TabButton1", "click UpgradeBarButton", "click StartButton", "wait 1", "click LevelUpButton", "wait 1", "click GetButton", "wait 1");
            BigInteger coins = TestGame.coins;

            Engine.SendQuit();
            TestGame.Boot(TestGame.dataDir);
            Assert.Equal(coins, TestGame.coins);
            Assert.Equal(2, GameMgr.S.databaseModule.nowLevel.value);
            Assert.Equal(2, PlayerInfoMgr.GetFinalBallDamage());
            Assert.True(SuperMode().GetDurationTime() > 0);
        }

        [Fact]
        public void WithoutAdsVideoButtonsDoNothingAndTheGameGoesOn()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton", "wait 1", "click LevelUpButton", "wait 1");
            string screen = TestGame.Screen();
            Assert.Contains("LevelUpPanel", screen);
            // With no ad result set after Boot, the DoubleButton video choice is not offered.
            Assert.DoesNotContain("[DoubleButton]", screen);

            Assert.Contains("Bonus 1000", TestGame.Run("click GetButton", "wait 1"));

            // An ad ready when the list last refreshed and gone by the click leaves the level running.
            TSingleton<AdsMgr>.S.SetTestAdResult(true, true);
            TestGame.Run("wait 1");
            TSingleton<AdsMgr>.S.SetTestAdResult(false, false);
            TestGame.Run("click UpgradeButton#1", "wait 1");
            // A time scale of 1 shows that the failed ad left the game running.
            Assert.Equal(1, Time.timeScale);
        }

        private static UpgradeInfo SuperMode()
        {
            return TSingleton<UpgradeHandlerMgr>.S.GetHandlerByKey("Super Mode").info;
        }
    }
}
