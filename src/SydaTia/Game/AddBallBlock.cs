/*
 * A grid block that, on any ball hit, asks the level's prop control to spawn an add-ball prop at
 * its world position, then returns itself to the object pool with no score and no count label.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class AddBallBlock : Block
    {

        public override void Eliminate(bool addScore, bool showAnim = true)
        {
            AddBallAddProp();

            Recycle2Cache();
        }

        protected override bool CheckNeedBindText()
        {
            return false;
        }

        protected override void OnBallHit(Ball ball)
        {
            Eliminate(false);
        }

        protected void AddBallAddProp()
        {
            if (m_BlockInfo != null)
            {
                TMonoSingleton<LevelControl>.S.propControl.AddBallAddProp(transform.position);
            }
        }

        public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }

    }
}
