using System.Collections.Generic;
using System.Text;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the jobs rest on, through the game's own classes.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TableRowsSkipUnlistedColumnsAndUnknownIdsGiveNull()
        {
            TDLevelTable.Parse(Encoding.UTF8.GetBytes("Id\tNote\tBallCount\n7\tfree text\t3\n9\t\t\n"));

            Assert.Equal(3, TDLevelTable.GetData(7).ballCount);
            Assert.Equal(0, TDLevelTable.GetData(9).ballCount);
            Assert.Null(TDLevelTable.GetData(8));
        }

        [Fact]
        public void BigMoneyKeepsOneTruncatedDecimal()
        {
            Assert.Equal("999", StringHelper.FormatBigMoney(999));
            Assert.Equal("1.0K", StringHelper.FormatBigMoney(1000));
            Assert.Equal("1.2M", StringHelper.FormatBigMoney(1299999));
            Assert.Equal("1500.0B", StringHelper.FormatBigMoney(new BigInteger(1500000000000)));
            Assert.Equal("-5000", StringHelper.FormatBigMoney(-5000));
        }

        [Fact]
        public void HighRecordOnlyRisesAndIsKeptOnFlush()
        {
            TestGame.Boot();
            DatabaseModule.HighRecordInt record = new DatabaseModule.HighRecordInt("test_record", EventID.NONE);
            record.value = 5;
            record.value = 3;
            Assert.Equal(5, record.value);

            record.FlushData();
            Assert.Equal(5, new DatabaseModule.HighRecordInt("test_record", EventID.NONE).value);
        }

        [Fact]
        public void SpendingBeyondTheBalanceIsRefused()
        {
            TestGame.Boot();
            Assert.False(PlayerInfoMgr.AddDiamondCount(-51));
            Assert.Equal(new BigInteger(50), TestGame.coins);

            Assert.True(PlayerInfoMgr.AddDiamondCount(-50));
            Assert.Equal(new BigInteger(0), TestGame.coins);
        }

        [Fact]
        public void BlockGridSyncsMovesDownAndAnswersQueries()
        {
            TestGame.Boot();
            BlockInfoHandler handler = new BlockInfoHandler(new Vector2Int(4, 3));
            Assert.True(handler.CheckEmpty());

            BlockInfo a = Place(0, 2);
            BlockInfo b = Place(1, 1);
            BlockInfo c = Place(3, 3);
            handler.AddBlockInfo(new List<BlockInfo> { a, b, c });
            handler.Sync();
            Assert.Equal(new[] { a }, handler.GetBlockInfosByY(2));
            Assert.Empty(handler.GetBlockInfosByY(0));

            handler.MoveDown(1);
            handler.Sync();
            Assert.Equal(new[] { c }, handler.GetBlockInfosByY(2));
            Assert.Equal(new[] { b }, handler.GetBlockInfosByY(0));
            Assert.Equal(new[] { a }, handler.GetBlockInfosByX(0));
            Assert.Equal(2, handler.GetBlockInfosByRadius(0, 0, 1).Count);
        }

        private static BlockInfo Place(int x, int y)
        {
            BlockInfo info = new BlockInfo(1, BlockType.BLOCK, 5);
            info.SetBlockIndexX(x);
            info.SetBlockIndexY(y);
            return info;
        }

        [Fact]
        public void LevelEndsOnlyThroughItsGuardedTransitions()
        {
            TestGame.Boot();
            int overCount = 0;
            TSingleton<EventSystem>.S.Register(EventID.OnLevelOver, (key, args) => overCount++);
            GameplayMgr.S.ForceOverLevel();
            Assert.Equal(1, overCount);
            GameplayMgr.S.ForceOverLevel();
            Assert.Equal(1, overCount);

            TestGame.Boot();
            overCount = 0;
            TSingleton<EventSystem>.S.Register(EventID.OnLevelOver, (key, args) => overCount++);
            GameplayMgr.S.OverLevel();
            Assert.Equal(0, overCount);
            GameplayMgr.S.OnGameOver(0);
            GameplayMgr.S.ForceOverLevel();
            Assert.Equal(0, overCount);
            GameplayMgr.S.OverLevel();
            Assert.Equal(1, overCount);
        }
    }
}
