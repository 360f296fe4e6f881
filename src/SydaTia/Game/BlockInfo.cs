/*
 * Plain data for levels: BallInfo and BlockInfo records, a design-time list holder, and LevelInfo,
 * which groups them. A BlockInfo holds a block's id, remaining count and grid cell in its
 * single-letter fields, plus a lazily resolved type and a link to the Block object bound to it.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class BallInfo
    {
        public int ballID;
        public int ballCount;
    }

    public class BlockInfo
    {
        public int a; //Block ID
        public int b;   //blockCounct
        public int c;   //blockindex x
        public int d;   //blockindex y

        public string boomEffect;

        /// <summary>
        /// This initializer runs for both constructors, reading LevelControl's ColorIndex at the
        /// moment the record is built.
        /// </summary>
        public int m_colorIndex = TMonoSingleton<LevelControl>.S.ColorIndex;

		public int m_ExistTime = 0; 

        private Block m_BindBlock;
        private int m_BlockType = -1;   //慢慢取，，不要频繁的去取 Block 类型

        public int e = -1;


        public BlockInfo()
        {

        }

        /// <summary>
        /// The type is set directly here, so GetBlockType skips the table lookup. The boomEffect
        /// defaults to "BoomEffect", so BlockInfoHandler.CheckEmpty treats the record as still in
        /// play.
        /// </summary>
        public BlockInfo(int id, int type, int count, int lifeTime = -1)
        {
            this.a = id;
            this.b = count;
            this.m_BlockType = type;
            this.boomEffect = "BoomEffect";

			this.m_ExistTime = 0; 
			
            this.e = lifeTime;
        }

        public Block GetBindBlock()
        {
            return m_BindBlock;
        }
        public void SetBindBlock(Block block)
        {
            m_BindBlock = block;
        }

        /// <summary>
        /// Looks the type up in TDBlockTable on first use and caches it; an id missing from the
        /// table gives type 0. SetBlockID clears the cache, so the type is looked up again.
        /// </summary>
        public int GetBlockType()
        {
            if (m_BlockType < 0)
            {
                TDBlock data = TDBlockTable.GetData(a);
                if (data == null)
                {
                    m_BlockType = 0;
                }
                else
                {
                    m_BlockType = data.blockType;
                }
            }
            return m_BlockType;
        }

        public void SetExistTime(int lifeTime)
        {
            e = lifeTime;
        }

        public int GetExistTime()
        {
            return e;
        }

        public int GetBlockID()
        {
            return a;
        }
        public void SetBlockID(int blockID)
        {
            a = blockID;
            m_BlockType = -1;
        }

        public int GetBlockCount()
        {
            return b;
        }

        public int GetBlockIndexX()
        {
            return c;
        }

        public int GetBlockIndexY()
        {
            return d;
        }

        public void SetBlockType(int type)
        {
            m_BlockType = type;
        }

        public void SetBlockCount(int count)
        {
            b = count;
        }

        /// <summary>
        /// Subtracts and returns the new count, which can go negative: 2 minus 5 is -3.
        /// </summary>
        public int SubBlockCount(int damage)
        {
            b -= damage;
            return b;
        }

        public void SetBlockIndexX(int x)
        {
            c = x;
        }
        public void SetBlockIndexY(int y)
        {
            d = y;
        }
        public void SubBlockIndexY(int y)
        {
            d -= y;
        }

        /// <summary>
        /// Row-major key with a fixed stride of 30, so cell (4, 2) gives 2 * 30 + 4 = 64. Keys stay
        /// distinct only while x is below 30.
        /// </summary>
        public int GetKey()
        {
            return d * 30 + c;
        }

        public static int GetKey(int x, int y)
        {
            return y * 30 + x;
        }
    }

    public class DesignBlockInfoHandler
    {
        public int height;
        public int width;
        public List<BlockInfo> blockInfoList;

        public DesignBlockInfoHandler()
        {

        }

        public DesignBlockInfoHandler(int totalCount)
        {
            blockInfoList = new List<BlockInfo>(totalCount);
        }

        public void AddBlockInfo(BlockInfo info)
        {
            blockInfoList.Add(info);
        }
    }

    public class LevelInfo
    {
        public int levelID;
        public BallInfo ballInfo;
        public DesignBlockInfoHandler blocksInfo;
    }
}
