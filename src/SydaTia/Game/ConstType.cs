/*
 * Keys for game constants such as board size, sounds and reward gold; Max equals the number of
 * keys before it.
 */
namespace SydaTia.Game
{
    public enum ConstType
    {
        MAX_TYPE_COUNT,
        MIN_GENERATE_TIME,

        BOARD_SIZE_X,
        BOARD_SIZE_Y,

        SOUND_DEFAULT_BUTTON,
        SOUND_CLICK_RIGHT,
        SOUND_CLICK_WRONG,
        SOUND_WIN,
        SOUND_FAILED,

        REWARD_GOLD_COUNT,

        Max,
    }
}
