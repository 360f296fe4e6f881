/*
 * A bomb block that removes its own record from the level list as soon as it is eliminated, then
 * disappears like any other block. A scored elimination also shows the popup, adds 5 diamonds,
 * plays the boom sound, and asks blockControl to reduce blocks within radius 1 of its cell by 30.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BoomBlock : Block
    {

        public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }

        public override void Eliminate(bool addScore, bool showAnim = true)
        {
            TMonoSingleton<LevelControl>.S.blockControl.blockInfoHandler.blockInfoList.Remove(m_BlockInfo);

            for (int i = m_Collider.Length - 1; i > 0; i--)
            {
                m_Collider[i].enabled = false;
            }
            if (showAnim)
            {
                ShowDisappearAnim();
            }
            else
            {
                UnBindTextHandler();
                Recycle2Cache();
            }

            if (addScore)
            {
                ShowFlowScore(1);
                PlayerInfoMgr.AddDiamondCount(5);
                ShowBoomEffect();
                Boom(1);
            }
        }

        private void ShowBoomEffect()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("boom");
        }

        private void Boom(int rad)
        {
            TMonoSingleton<LevelControl>.S.blockControl.ReduceBlocksByRadius(m_CurrentIndex.x, m_CurrentIndex.y, rad, 30);
        }
    }
}
