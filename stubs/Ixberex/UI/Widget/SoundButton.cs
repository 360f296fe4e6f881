// Working replacement of the Ixberex framework's click-sound button, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// Holds the default click sound; no object carries a SoundButton here, so only the sound is kept.
    /// </summary>
    public static class SoundButton
    {
        public static string defaultClickSound { get; set; }
    }
}
