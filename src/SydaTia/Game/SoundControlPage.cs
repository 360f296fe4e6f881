/*
 * Binds the sound and music toggles to the audio manager's enable flags, with each toggle inverted
 * so that on means muted. A toggle left unassigned is skipped.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SoundControlPage : MonoBehaviour
    {
        [SerializeField] private Toggle m_SoundSwitch;
        [SerializeField] private Toggle m_MusicSwitch;
        

        void Awake() {

			if( m_SoundSwitch != null ) {
				// The initial state is set before the listener is added, so it doesn't trigger a
				// change or play a click.
				m_SoundSwitch.isOn = !AudioMgr.S.isSoundEnable;
				m_SoundSwitch.onValueChanged.AddListener( ( result ) => {
					AudioMgr.S.isSoundEnable = !result;
					AudioMgr.S.PlaySound( SoundButton.defaultClickSound );
				} );
			}

			if( m_MusicSwitch != null ) {
				m_MusicSwitch.isOn = !AudioMgr.S.isMusicEnable;
				m_MusicSwitch.onValueChanged.AddListener( ( result ) => {
					AudioMgr.S.isMusicEnable = !result;
					AudioMgr.S.PlaySound( SoundButton.defaultClickSound );
				} );
			}
        }
    }
}
