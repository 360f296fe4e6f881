/*
 * Integer codes for block types, compared against TDBlock.blockType and BlockInfo.GetBlockType;
 * MoveDown returns true for every type.
 */
namespace SydaTia.Game
{
    public class BlockType
    {
        public const int BLOCK = 1;
        public const int BLOCK_TRIANGLE = 2;
        public const int ADD_PROP = 3;      //道具块
        public const int CLEAR_LINE_H = 4;  //横清
        public const int CLEAR_LINE_V = 5;  //纵清
        public const int BOOM = 6;          //爆炸块
        public const int REFLECT = 7;          //折光

        public static bool MoveDown(int type)
        {
            return true;
        }
    }
}
