/*
 * Gives gameplay code read-only access to the camera assigned in the inspector.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class GameplayRoot : MonoBehaviour
    {
        [SerializeField]
        Camera m_GameplayCamera;
    
        public Camera gameplayCamera
        { 
            get 
            {
                return m_GameplayCamera;
            }
        }    
    }
}
