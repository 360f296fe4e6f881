namespace Data
{
    /// <summary>
    /// Block kinds of the random line generator, as block table type codes.
    /// </summary>
    public static class BlockType
    {
        public const int Normal = SydaTia.Game.BlockType.BLOCK;
        public const int Badly = SydaTia.Game.BlockType.BLOCK_TRIANGLE;
        public const int Cock = SydaTia.Game.BlockType.REFLECT;
        public const int Coin = SydaTia.Game.BlockType.ADD_PROP;
    }
}
