/*
 * A row-clear block with no count label. Each ball hit plays a horizontal line effect and a
 * lightning sound. For rows strictly between the bottom and top rows, it asks blockControl to
 * damage the whole row by the player's final ball damage.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ClearLineBlock : Block
    {
        protected override bool CheckNeedBindText()
        {
            return false;
        }

        protected override void OnBallHit(Ball ball)
        {
            CreateEffect();
            if (m_CurrentIndex.y < TMonoSingleton<LevelControl>.S.gridSize.y -1 && m_CurrentIndex.y > 0)
            {
                ReduceTotalRow(m_CurrentIndex.y);
            }

            TMonoSingleton<AudioMgr>.S.PlaySound("lighting", false);
        }

        public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }

        private void CreateEffect()
        {
            TMonoSingleton<EffectControl>.S.PlayLineClearEffect(transform.position, true);
        }

        private void ReduceTotalRow(int y)
        {
            TMonoSingleton<LevelControl>.S.blockControl.ReduceTotalRow(y, PlayerInfoMgr.GetFinalBallDamage());
        }
    }
}
