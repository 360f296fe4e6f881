/*
 * Column variant of the line-clear block. A hit plays the vertical line effect and, for columns 1
 * through gridSize.x - 1, damages the whole column by the player's final ball damage.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ClearLineBlockV : ClearLineBlock
    {

        protected override void OnBallHit(Ball ball)
        {
            CreateEffect();
            if (m_CurrentIndex.x < TMonoSingleton<LevelControl>.S.gridSize.x && m_CurrentIndex.x > 0)
            {
                ReduceTotalColumn(m_CurrentIndex.x);
            }

            TMonoSingleton<AudioMgr>.S.PlaySound("lighting", false);
        }

        private void CreateEffect()
        {
            TMonoSingleton<EffectControl>.S.PlayLineClearEffect(transform.position, false);
        }

        private void ReduceTotalColumn(int x)
        {
            TMonoSingleton<LevelControl>.S.blockControl.ReduceTotalColumn(x, PlayerInfoMgr.GetFinalBallDamage());
        }
    }
}
