/*
 * Checks the rules underneath play directly on game classes: money text formatting, the refusal to
 * spend more coins than held, and how the block grid files infos by row. The grid test builds its
 * own BlockInfoHandler and fills it with infos from the local Place helper.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the game rests on, through the game's own classes.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void BigMoneyKeepsOneTruncatedDecimal()
        {
            // Amounts under 1000 print as is; 1299999 becomes 1.2M because the decimal is
            // truncated, not rounded.
            Assert.Equal("999", StringHelper.FormatBigMoney(999));
            Assert.Equal("1.0K", StringHelper.FormatBigMoney(1000));
            Assert.Equal("1.2M", StringHelper.FormatBigMoney(1299999));
            // B is the largest unit, so 1500 billion prints as 1500.0B; a negative amount is
            // printed in full.
            Assert.Equal("1500.0B", StringHelper.FormatBigMoney(new BigInteger(1500000000000)));
            Assert.Equal("-5000", StringHelper.FormatBigMoney(-5000));
        }

        [Fact]
        public void SpendingBeyondTheBalanceIsRefused()
        {
            TestGame.Boot();
            // The boot balance is 50, so spending 51 is refused and leaves it unchanged, while
            // spending exactly 50 leaves 0.
            Assert.False(PlayerInfoMgr.AddDiamondCount(-51));
            Assert.Equal(new BigInteger(50), TestGame.coins);

            Assert.True(PlayerInfoMgr.AddDiamondCount(-50));
            Assert.Equal(new BigInteger(0), TestGame.coins);
        }

        [Fact]
        public void BlockGridMapsRowsOnlyOnceTheyMoveIntoIt()
        {
            TestGame.Boot();
            // The grid is 4 wide and 3 high, so rows run 0 to 2 and above at row 3 starts outside
            // it.
            BlockInfoHandler handler = new BlockInfoHandler(new Vector2Int(4, 3));
            BlockInfo low = Place(1, 1);
            BlockInfo above = Place(3, 3);
            handler.AddBlockInfo(new List<BlockInfo> { low, above });
            handler.Sync();
            Assert.Equal(new[] { low }, handler.GetBlockInfosByY(1));
            Assert.Empty(handler.GetBlockInfosByY(2));

            // After one MoveDown and Sync, above moves from 3 to 2 and shows up in the grid, and
            // low moves from 1 to 0.
            handler.MoveDown(1);
            handler.Sync();
            Assert.Equal(new[] { above }, handler.GetBlockInfosByY(2));
            Assert.Equal(new[] { low }, handler.GetBlockInfosByY(0));
        }

        private static BlockInfo Place(int x, int y)
        {
            BlockInfo info = new BlockInfo(1, BlockType.BLOCK, 5);
            info.SetBlockIndexX(x);
            info.SetBlockIndexY(y);
            return info;
        }
    }
}
