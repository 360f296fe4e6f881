/*
 * A boss block whose count is multiplied after binding: times 3 up to GameplayConfig.GreenLevel
 * and times 50 beyond it, with m_Score recomputed from the raised count. It shows a label scaled
 * 1.4 times. A scored elimination shows a larger popup and uses a level factor of level / 3 + 10
 * in place of the plain level number.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BlockBoss : Block
    {

        public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }

        public override void AfterSetBlockInfo()
        {
            if (GameMgr.S.databaseModule.nowLevel.value <= TMonoSingleton<GameplayConfig>.S.GreenLevel)
            {
                m_BlockInfo.b *= 3;
            }
            else
            {
                m_BlockInfo.b *= 50;
            }
            m_Score = m_BlockInfo.b + 1;
        }

        public override void AfterBindTextHandler()
        {
            m_TextHandler.transform.localScale = Vector3.one * 1.4f;
        }

        public override void Eliminate(bool addScore, bool showAnim = true)
        {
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
                TMonoSingleton<AudioMgr>.S.PlaySound("getscore");
                ShowFlowScore(4, 220);
                // This is integer division. On level 7 the factor is 7 / 3 + 10 = 12, so score 31
                // with a bonus of 1 pays 372.
                int coins = m_Score * TMonoSingleton<LevelControl>.S.GetCoinBouns * (GameMgr.S.databaseModule.nowLevel.value / 3 + 10);
                {
                    Umeng.GA.Bonus(coins, (Umeng.GA.BonusSource)AdDefine.GET_COIN_BLOCK);
                    PlayerInfoMgr.AddDiamondCount(coins);
                    DataClassHandler<PlayerInfo>.data.AddDesBlockNum(1);
                    TSingleton<EventSystem>.S.Send(EventID.OnBlockDestory);
                }
            }
        }

    }
}
