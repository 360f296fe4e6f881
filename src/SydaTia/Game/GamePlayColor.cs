/*
 * Fades a set of sprite renderers toward the background color of the current level's color index.
 * The target is read in Start and again on each color-change event, and Update blends toward it
 * every frame instead of snapping.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class GamePlayColor : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer[] m_Renders;

        private Color m_EndColor;

        private void Awake()
        {
            TSingleton<EventSystem>.S.Register((int)EventID.OnColorChange, OnColorChange);
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnColorChange, OnColorChange);
        }

        // Use this for initialization
        void Start()
        {
            ChangeColor(TMonoSingleton<LevelControl>.S.ColorIndex);
        }

        private void OnColorChange(int key, params object[] args)
        {
            ChangeColor(TMonoSingleton<LevelControl>.S.ColorIndex);
        }

        private void ChangeColor(int index)
        {
            m_EndColor = TSingleton<ColorControl>.S.GetBgColor(index);
        }

        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < m_Renders.Length; i++)
            {
                // Moves 10% of the remaining gap each frame: a channel going from 0 to 1 reads
                // 0.1, 0.19, 0.271, so the speed depends on frame rate.
                m_Renders[i].color = Color.Lerp(m_Renders[i].color, m_EndColor, 0.1f);
            }
        }
    }
}
