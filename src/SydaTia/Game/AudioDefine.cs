/*
 * String constants for sound names (click, lighting, takeback, boom, knock, getscore), so callers
 * share one spelling for each.
 */
namespace SydaTia.Game
{
    public class AudioDefine
    {
        public const string SOUND_CLICK = "click";
        public const string SOUND_LIGHTING = "lighting";
        public const string SOUND_TAKEBACK = "takeback";
        public const string SOUND_BOOM = "boom";
        public const string SOUND_KNOCK = "knock";
        public const string SOUND_GETSCORE = "getscore";
    }
}
