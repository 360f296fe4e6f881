/*
 * Base class for the parts of a level that LevelControl notifies at each lifecycle step. Every
 * hook here is empty, so a subclass overrides only the steps it handles, and assigning
 * levelControl links the component and runs its init hook.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelComponment : MonoBehaviour
    {
        #region Property

        private LevelControl m_LevelControl;

        public LevelControl levelControl
        {
            get { return m_LevelControl; }
            // Every assignment, including a repeated one, runs OnLevelComponmentInit again.
            set
            {
                m_LevelControl = value;
                OnLevelComponmentInit();
            }
        }

        /// <summary>
        /// Reports false until a control is assigned, then follows that control's running flag.
        /// </summary>
        public bool isLevelRunning
        {
            get
            {
                if (m_LevelControl == null)
                {
                    return false;
                }
                return levelControl.isLevelRunning;
            }
        }

        #endregion //Property

        protected virtual void OnLevelComponmentInit()
        {

        }

        public virtual void OnLevelInit()
        {

        }

        public virtual void OnLevelStart()
        {

        }

        public virtual void OnLevelPlaying()
        {

        }

        public virtual void OnLevelDying()
        {

        }

        public virtual void OnLevelRevive()
        {

        }

        public virtual void OnLevelPause()
        {

        }

        public virtual void OnLevelResume()
        {

        }

        public virtual void OnLevelOver()
        {

        }

        public virtual void OnLevelClean()
        {

        }
    }
}
