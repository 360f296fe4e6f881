/*
 * Registers the shared sound effects with the resource holder when the module wakes, then loads
 * them all in one blocking call. Five names come from the constant table and three are fixed. The
 * default button sound is also set as the click sound every SoundButton falls back on.
 */
using SydaTia.Game;
using Ixberex;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        public CommonResModule()
        {
        }

        protected override void OnComAwake()
        {
            HolderCommondAudio();
            // LoadSync runs after HolderCommondAudio so that it loads the names queued there.
            TSingleton<ResHolder>.S.loader.LoadSync();
        }

        private void HolderCommondAudio()
        {
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
            SoundButton.defaultClickSound = TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_CLICK_RIGHT));
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_CLICK_WRONG));
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_WIN));
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_FAILED));
			//others
			TSingleton<ResHolder>.S.AddRes("knock");
			TSingleton<ResHolder>.S.AddRes("getscore");
			TSingleton<ResHolder>.S.AddRes("click");
        }
    }
}
