/*
 * Boots the game through TestGame, drives it with host command strings (click, touch, wait,
 * release, key) and checks either the printed screen text or live scene objects. Most block tests
 * call StartOnEmptyBoard to clear the opening wave, then lay out their own blocks with Place and
 * hit them with ShootAt. Place adds a BlockInfo to the handler, raises OnGenerateNewBlock and
 * syncs, so the returned Block is the one the view bound to that info. ShootAt turns a block's
 * world position into a screen point through the gameplay camera, fires one touch there and waits
 * two seconds for the shot to finish.
 */
using System.Collections.Generic;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Boot, a run from Start to game over, driven by host commands.
    /// </summary>
    public class PlayTests
    {
        [Fact]
        public void BootShowsTheReadyGamePanelAndGrantsCoinsOnce()
        {
            TestGame.Boot();
            string screen = TestGame.Screen();
            Assert.Contains("GamePanel", screen);
            Assert.Contains("LevelLabel \"1\"", screen);
            Assert.Contains("\"$ 50\"", screen);
            Assert.Contains("[StartButton]", screen);
            Assert.Contains("BallCount \"+1\"", screen);
            Assert.Equal("click", SoundButton.defaultClickSound);

            // Quits and boots again on the same data folder; the balance must still read 50, so
            // the starting coins are not granted a second time.
            Engine.SendQuit();
            TestGame.Boot(TestGame.dataDir);
            Assert.Contains("\"$ 50\"", TestGame.Screen());
        }

        [Fact]
        public void StartFadesTheReadyPageAndTheWaveComesDown()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton", "wait 3");
            Assert.DoesNotContain("[StartButton]", TestGame.Screen());
            List<Block> wave = Blocks();
            Assert.NotEmpty(wave);
            // InRange is inclusive, so every block of the first wave must hold a count of 1 or 2.
            Assert.All(wave, b => Assert.InRange(b.GetBlockInfo().b, 1, 2));

            // Records the first block's height; two seconds later it must be lower, so the wave
            // keeps moving down.
            float y = wave[0].transform.position.y;
            TestGame.Run("wait 2");
            Assert.True(wave[0].transform.position.y < y);
        }

        [Fact]
        public void MovedBlocksEndOnTheirCellsWhenSyncedAgainOrPooledMidway()
        {
            StartOnEmptyBoard();
            BlockInfoHandler handler = LevelControl.S.blockControl.blockInfoHandler;
            Block block = Place(1, 1, 3, 5);
            Block other = Place(1, 2, 4, 5);
            // block starts at row 3 and other at row 4; one MoveDown takes them to 2 and 3.
            handler.MoveDown(1);
            SyncMoves(handler);
            TestGame.Run("wait 0.1");
            // Moves other down a second time while the first move is still running (4 to 3 to 2),
            // so after a second both must end on row 2 together.
            other.GetBlockInfo().SubBlockIndexY(1);
            SyncMoves(handler);
            TestGame.Run("wait 1");
            Assert.True(Mathf.Abs(other.transform.position.y - block.transform.position.y) < 0.1f);

            // Starts block moving from row 2 to 1, then recycles it only 0.1 seconds into that
            // move.
            block.GetBlockInfo().SubBlockIndexY(1);
            SyncMoves(handler);
            TestGame.Run("wait 0.1");
            block.Recycle2Cache();
            Block reused = Place(1, 3, 1, 5);
            Block beside = Place(1, 5, 1, 5);
            float x = reused.transform.position.x;
            TestGame.Run("wait 1");
            // The new block must keep its x and sit on the same row as a fresh neighbour at row 1,
            // so no leftover motion carries into it.
            Assert.Equal(x, reused.transform.position.x);
            Assert.Equal(beside.transform.position.y, reused.transform.position.y);
        }

        /// <summary>
        /// Syncs the handler after index changes and then raises OnBlockMoveDown; the tests always
        /// do both, in this order, after moving infos.
        /// </summary>
        private static void SyncMoves(BlockInfoHandler handler)
        {
            handler.Sync();
            TSingleton<EventSystem>.S.Send(EventID.OnBlockMoveDown);
        }

        [Fact]
        public void TouchInsideThePlayAreaAimsAndFiresOutsideDoesNothing()
        {
            TestGame.Boot();
            // A touch low on the screen at y 100 is followed by a release; no simulation may be
            // running afterwards.
            TestGame.Run("click StartButton", "wait 3", "touch 360 100", "wait 0.2", "release");
            Assert.False(LevelControl.S.ballControl.isSimulationing);

            // Holding a touch at y 900 shows the x2 speed, turns on the aim line and sends a ball
            // upward; releasing returns the label to x1.
            TestGame.Run("touch 360 900", "wait 0.05");
            Assert.Contains("SpeedText \"x2\"", TestGame.Screen());
            Assert.True(Object.FindObjectOfType<ShootSigntLine>().gameObject.activeSelf);
            Assert.True(Object.FindObjectOfType<Ball>().GetComponent<Rigidbody2D>().velocity.y > 0);
            TestGame.Run("release");
            Assert.Contains("SpeedText \"x1\"", TestGame.Screen());
        }

        [Fact]
        public void HitsTakeDamageOffAndBrokenBlocksPayCoins()
        {
            StartOnEmptyBoard();
            Block block = Place(1, 2, 3, 2);
            BlockInfo info = block.GetBlockInfo();
            // A count-2 block loses 1 per hit: the first hit leaves 1, the second leaves 0 and
            // must add exactly 3 coins.
            ShootAt(block);
            Assert.Equal(1, info.b);

            BigInteger coins = TestGame.coins;
            ShootAt(block);
            Assert.Equal(0, info.b);
            Assert.Equal(coins + 3, TestGame.coins);
        }

        [Fact]
        public void BossCountsTripleAndPaysMore()
        {
            StartOnEmptyBoard();
            Block boss = Place(8, 2, 4, 1);
            // The boss is placed with count 1 but its info reports 3.
            Assert.Equal(3, boss.GetBlockInfo().b);

            BigInteger coins = TestGame.coins;
            // Shoots at most six times and stops as soon as the boss's info is gone, then expects
            // 4 * 10 = 40 more coins.
            for (int shot = 0; shot < 6 && boss.GetBlockInfo() != null; ++shot)
            {
                ShootAt(boss);
            }
            Assert.Equal(coins + 4 * 10, TestGame.coins);
        }

        [Fact]
        public void AddBallBlockDropsABallForTheNextShot()
        {
            StartOnEmptyBoard();
            // Places a count-9 block at column 0, row 5 before shooting at the id-3 block; once
            // that block is hit the ball count must read 2.
            Place(1, 0, 5, 9);
            ShootAt(Place(3, 2, 3, 1));
            Assert.Equal(2, LevelControl.S.ballControl.ballCount);
        }

        [Fact]
        public void ClearersDamageTheirWholeLineAndStay()
        {
            StartOnEmptyBoard();
            // Row clearer at (2, 3) and a count-9 target at (5, 3) in the same row; the target
            // must lose count and the clearer must still be on the board.
            Block row = Place(4, 2, 3, 1);
            Block inRow = Place(1, 5, 3, 9);
            ShootAt(row);
            Assert.True(inRow.GetBlockInfo().b < 9);
            Assert.NotNull(row.GetBlockInfo());

            Block column = Place(5, 3, 2, 1);
            // A count-50 block at row 3 sits between the column clearer at row 2 and the target at
            // row 5, in the same column; the target must still lose count.
            Place(1, 3, 3, 50);
            Block inColumn = Place(1, 3, 5, 9);
            ShootAt(column);
            Assert.True(inColumn.GetBlockInfo().b < 9);
            Assert.NotNull(column.GetBlockInfo());
        }

        [Fact]
        public void BoomPaysFiveAndHurtsItsNeighbours()
        {
            StartOnEmptyBoard();
            // The count-40 neighbour at (4, 3) sits beside the boom at (3, 3); one hit must leave
            // it at 10 and pay 5 coins.
            Block neighbour = Place(1, 4, 3, 40);
            BigInteger coins = TestGame.coins;
            ShootAt(Place(6, 3, 3, 1));
            Assert.Equal(10, neighbour.GetBlockInfo().b);
            Assert.Equal(coins + 5, TestGame.coins);
        }

        [Fact]
        public void ReflectBlockTurnsBallsAsideAndTakesNoDamage()
        {
            StartOnEmptyBoard();
            ReflectBlock reflect = (ReflectBlock)Place(7, 3, 3, 1);
            // Stops the rotation and fixes the block at x 0.3 and 45 degrees, so a shot straight
            // up at x 360 meets a fixed slope.
            reflect.SetRotateSpeed(0);
            reflect.transform.position = new Vector3(0.3f, reflect.transform.position.y, 0);
            reflect.transform.eulerAngles = new Vector3(0, 0, 45);

            TestGame.Run("touch 360 1000", "wait 0.05", "release", "wait 0.5");
            Vector2 velocity = Object.FindObjectOfType<Ball>().GetComponent<Rigidbody2D>().velocity;
            // Half a second after firing, the ball's horizontal speed must exceed its vertical
            // speed, while the reflect block's count stays 1.
            Assert.True(Mathf.Abs(velocity.x) > Mathf.Abs(velocity.y));
            Assert.Equal(1, reflect.GetBlockInfo().b);
        }

        [Fact]
        public void BallsComeBackAndFinishCallsThemBack()
        {
            StartOnEmptyBoard();
            // The finish button must show while balls are in flight; clicking it must end the
            // simulation and hide the button.
            TestGame.Run("touch 60 500", "wait 0.05", "release", "wait 0.2");
            Assert.Contains("[FinishButton]", TestGame.Screen());
            TestGame.Run("click FinishButton", "wait 1");
            Assert.False(LevelControl.S.ballControl.isSimulationing);
            Assert.DoesNotContain("[FinishButton]", TestGame.Screen());

            // A full shot left to run for 3 seconds must end by itself and leave the ball count
            // label at +1.
            TestGame.Run("touch 360 900", "wait 0.05", "release", "wait 3");
            Assert.False(LevelControl.S.ballControl.isSimulationing);
            Assert.Contains("BallCount \"+1\"", TestGame.Screen());

            // Called back while the finger still fires, the next firing starts from the first ball.
            TestGame.Run("touch 360 900", "wait 0.12", "click FinishButton", "wait 0.15", "release", "wait 3");
            Assert.False(LevelControl.S.ballControl.isSimulationing);
        }

        [Fact]
        public void ClearedBoardsCountMapsUpToTheBossWaveAndALevelUp()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton", "wait 3");
            // Shoots the lowest block until the level slider reads 2/3, and a boss block must then
            // be on the board; clearing on until level 2 shows the level up.
            ClearBoardUntil("LevelSliderText \"2/3\"");
            Assert.Contains(Blocks(), b => b is BlockBoss);

            ClearBoardUntil("LevelLabel \"2\"");
        }

        [Fact]
        public void BlocksReachingTheBottomEndTheRunThroughReviveAndReward()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton");
            // Starts the run without shooting and polls once a second, for up to 60 seconds, until
            // the revive panel appears.
            for (int i = 0; i < 60 && !TestGame.Screen().Contains("RevivePanel"); ++i)
            {
                TestGame.Run("wait 1");
            }
            Assert.Contains("RevivePanel", TestGame.Screen());

            // Skipping the revive shows the reward panel with 200; skipping that returns to the
            // ready page with no active blocks left.
            TestGame.Run("click SkipButton", "wait 1");
            string screen = TestGame.Screen();
            Assert.Contains("RewardPanel", screen);
            Assert.Contains("ReawrdText \"200\"", screen);

            TestGame.Run("click SkipButton", "wait 2");
            Assert.Contains("[StartButton]", TestGame.Screen());
            Assert.Empty(Blocks());
        }

        public static List<Block> Blocks()
        {
            // Keeps only blocks whose objects are active in the hierarchy; the tests treat this
            // list as what is on the board.
            return Object.FindObjectsOfType<Block>().Where(b => b.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>
        /// Puts a block of the table id at a cell, through the view's own binding of new infos.
        /// </summary>
        public static Block Place(int id, int x, int y, int count)
        {
            BlockInfoHandler handler = LevelControl.S.blockControl.blockInfoHandler;
            // The block type is read from the table row for id, so the id must exist in
            // TDBlockTable.
            BlockInfo info = new BlockInfo(id, TDBlockTable.GetData(id).blockType, count);
            info.SetBlockIndexX(x);
            info.SetBlockIndexY(y);
            handler.AddBlockInfo(info);
            // OnGenerateNewBlock is sent after the info is added and before Sync, and the block is
            // then read from the info's binding.
            TSingleton<EventSystem>.S.Send(EventID.OnGenerateNewBlock);
            handler.Sync();
            return info.GetBindBlock();
        }

        private static void ShootAt(Block block)
        {
            // The touch is formatted to whole pixels, and the two-second wait after release lets
            // the shot play out before the test asserts.
            Vector3 screen = GameplayMgr.S.gameplayRoot.gameplayCamera.WorldToScreenPoint(block.transform.position);
            TestGame.Run(string.Format("touch {0:0} {1:0}", screen.x, screen.y), "wait 0.05", "release", "wait 2");
        }

        private static void ClearBoardUntil(string shown)
        {
            // Each round shoots the lowest active block, ordered by ascending y, or waits a second
            // on an empty board; after 30 rounds without the text, the final assert fails.
            for (int shot = 0; shot < 30 && !TestGame.Screen().Contains(shown); ++shot)
            {
                List<Block> blocks = Blocks().OrderBy(b => b.transform.position.y).ToList();
                if (blocks.Count > 0)
                {
                    ShootAt(blocks[0]);
                }
                else
                {
                    TestGame.Run("wait 1");
                }
            }
            Assert.Contains(shown, TestGame.Screen());
        }

        /// <summary>
        /// Starts a run and takes the first wave off the board, so a test lays out its own blocks.
        /// </summary>
        private static void StartOnEmptyBoard()
        {
            TestGame.Boot();
            TestGame.Run("click StartButton", "wait 3");
            // Recycles each active block of the first wave; the run itself stays started.
            foreach (Block block in Blocks())
            {
                block.Recycle2Cache();
            }
        }
    }
}
