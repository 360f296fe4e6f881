/*
 * Base behaviour for a pooled grid block that mirrors one BlockInfo record. SetBlockInfo binds the
 * record and resets the hit state, and SyncPosition moves the object to the record's grid cell.
 * Ball collisions subtract damage from the record's count until Eliminate runs. A text handler
 * borrowed from WorldUIPanel shows the count, and AdjustColor tints the sprite from that count
 * through ColorControl. Elimination either plays the record's effect or goes straight to the pool;
 * with addScore it also pays coins and sends OnBlockDestory. OnReset2Cache removes the record from
 * the level list and releases the label and tween, leaving m_BlockInfo null.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class Block : PoolObjectComponent , ICacheType
    {
        [SerializeField]
        protected Collider2D[] m_Collider;

        [SerializeField]
        protected Transform m_RendererRoot;

        [SerializeField]
        protected SpriteRenderer m_Renderer;

        [SerializeField]
        private Vector3 m_WorldOffset;

        /// <summary>
        /// Starts at (-1, -1), so the first SyncPosition with any real cell index sees a change and
        /// places the block.
        /// </summary>
        [SerializeField]
        protected Vector2Int m_CurrentIndex = new Vector2Int(-1, -1);

        protected BlockTextHandler m_TextHandler;
        protected BlockInfo m_BlockInfo;

        /// <summary>
        /// The running move tween, or null when no move is in flight; OnMoveDownFinish clears it
        /// when the tween ends.
        /// </summary>
        protected Tween m_MoveDownTween;

        /// <summary>
        /// Frames left in the hit flash. A surviving hit sets it from blockHitStayFrame,
        /// CheckHitEffect counts it down, and it goes negative once the effect is over.
        /// </summary>
        private int m_EffectFrame;

        /// <summary>
        /// Score shown in the popup and multiplied into the coin payout. It is one more than the
        /// count at bind time, so a count of 9 gives 10.
        /// </summary>
        protected int m_Score;

        public BlockInfo GetBlockInfo()
        {
            return m_BlockInfo;
        }

        /// <summary>
        /// Binds a record to this pooled object, resets the scale and hit flash, and re-enables
        /// colliders. AfterSetBlockInfo runs last, so subclasses can overwrite m_Score from a
        /// changed count.
        /// </summary>
        public void SetBlockInfo(BlockInfo info)
        {
            m_BlockInfo = info;

            m_EffectFrame = 0;

            m_Score = info.b + 1;

            if (m_RendererRoot != null)
            {
                m_RendererRoot.localScale = Vector3.one;
            }

            for (int i = m_Collider.Length -1;i > 0; i--)
            {
                m_Collider[i].enabled = true;
            }

            AfterSetBlockInfo();
        }

        /// <summary>
        /// Hook run at the end of SetBlockInfo; empty in the base class.
        /// </summary>
        public virtual void AfterSetBlockInfo()
        {

        }

        /// <summary>
        /// Outside damage only lowers the count of plain, triangle and bomb types; every other type
        /// ignores it. When the count reaches zero or below, the block is eliminated with score.
        /// </summary>
        public void ReduceCount(int count)
        {
            if (m_BlockInfo == null)
            {
                return;
            }

            if (m_BlockInfo.GetBlockType() == BlockType.BLOCK 
                || m_BlockInfo.GetBlockType() == BlockType.BLOCK_TRIANGLE
                || m_BlockInfo.GetBlockType() == BlockType.BOOM
                )
            {
                int left = m_BlockInfo.GetBlockCount();
                left -= count;
                m_BlockInfo.SetBlockCount(left);

                SyncCountLabel();

                if (left <= 0)
                {
                    Eliminate(true);
                }
            }
        }

        /// <summary>
        /// Binds the label lazily, then moves the block to the record's cell. The move is a tween
        /// over blockDownAnimTime when anim is true and is instant otherwise. Nothing moves when
        /// the index is unchanged.
        /// </summary>
        public void SyncPosition(GridCoordinateSystem grid ,bool anim)
        {
            if (m_BlockInfo == null)
            {
                return;
            }

            if (m_TextHandler == null)
            {
                BindTextHandler();
            }

            // Kill any running move before a new one starts, so two tweens never fight over the
            // position; a repeat call with the same index leaves the running move to finish.
            if (m_MoveDownTween != null && (m_CurrentIndex.y != m_BlockInfo.GetBlockIndexY() || m_CurrentIndex.x != m_BlockInfo.GetBlockIndexX()))
            {
                m_MoveDownTween.Kill();
                m_MoveDownTween = null;
            }

            if (m_CurrentIndex.y != m_BlockInfo.GetBlockIndexY() || m_CurrentIndex.x != m_BlockInfo.GetBlockIndexX() )
            {
                m_CurrentIndex.Set(m_BlockInfo.GetBlockIndexX(), m_BlockInfo.GetBlockIndexY());
                if (anim)
                {
                    m_MoveDownTween = transform.DOLocalMove(
                        grid.GetCellLocalPosition(m_CurrentIndex),
                        TMonoSingleton<GameplayConfig>.S.blockDownAnimTime
                    ).OnComplete(OnMoveDownFinish).OnUpdate(OnMoveDownPlaying);
                }
                else
                {
                    transform.localPosition = grid.GetCellLocalPosition(m_CurrentIndex);
                }
            }
        }

        /// <summary>
        /// Borrows a label from WorldUIPanel at most once. Subclasses whose CheckNeedBindText
        /// returns false never get one, so SyncCountLabel does nothing for them.
        /// </summary>
        protected void BindTextHandler()
        {
            if (m_TextHandler != null)
            {
                return;
            }

            if (!CheckNeedBindText())
            {
                return;
            }

            m_TextHandler = WorldUIPanel.S.AllocateBlockText(transform, Color.white);

            m_TextHandler.worldOffset = m_WorldOffset;
            m_TextHandler.transform.localScale = Vector3.one;
            SyncCountLabel();
            AfterBindTextHandler();
        }

        public virtual void AfterBindTextHandler()
        {

        }

        /// <summary>
        /// Hands the label back to WorldUIPanel and clears the reference, so a second call does
        /// nothing.
        /// </summary>
        protected void UnBindTextHandler()
        {
            if (m_TextHandler == null)
            {
                return;
            }
            WorldUIPanel.S.RecycleBlockText(m_TextHandler);
            m_TextHandler = null;
        }

        /// <summary>
        /// Writes the record's current count to the label and re-tints the sprite. With no label or
        /// no record it returns early, which also skips the tint.
        /// </summary>
        public void SyncCountLabel()
        {
            if (m_TextHandler == null || m_BlockInfo == null)
            {
                return;
            }

            m_TextHandler.UpdateCount( m_BlockInfo.GetBlockCount());
            AdjustColor();
        }

        /// <summary>
        /// The colour depends on the level's ColorIndex and the current count. At a count of zero
        /// or below, the colour is left unchanged.
        /// </summary>
        public void AdjustColor()
        {
            if (m_Renderer != null && m_BlockInfo != null && m_BlockInfo.GetBlockCount() > 0)
            {
                m_Renderer.color = TSingleton<ColorControl>.S.GetBlockColor(TMonoSingleton<LevelControl>.S.ColorIndex, m_BlockInfo.GetBlockCount());
            }
        }

        /// <summary>
        /// Disables colliders, then either plays the disappear path or releases the label and
        /// recycles at once. With addScore the payout is m_Score times the level's coin bonus times
        /// the current level number. For example, score 10 with bonus 2 on level 3 gives 60, which
        /// is added as diamonds and reported to Umeng.
        /// </summary>
        public virtual void Eliminate(bool addScore, bool showAnim = true)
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
                ShowFlowScore(1);
                int coins = m_Score * TMonoSingleton<LevelControl>.S.GetCoinBouns * GameMgr.S.databaseModule.nowLevel.value;
                {
                    Umeng.GA.Bonus(coins, (Umeng.GA.BonusSource)AdDefine.GET_COIN_BLOCK);
                    PlayerInfoMgr.AddDiamondCount(coins);
                    DataClassHandler<PlayerInfo>.data.AddDesBlockNum(1);
                    TSingleton<EventSystem>.S.Send(EventID.OnBlockDestory);
                }
            }
        }



        /// <summary>
        /// Called every frame by BlocksView.Update. After the decrement, while frames remain, each
        /// colour channel shifts by -0.04 times the frames left, and this adds up on the current
        /// colour. For example, 3 frames left adds 0.12 to each channel. At 0 the scale and colour
        /// are restored; the next call makes the counter negative, and after that the method
        /// returns at once.
        /// </summary>
        public void CheckHitEffect()
        {
            if (m_EffectFrame < 0 || m_RendererRoot == null)
            {
                return;
            }

            m_EffectFrame--;

            if (m_EffectFrame >= 0 )
            {
                float deta = -0.04f * m_EffectFrame;
                m_Renderer.color = new Color(m_Renderer.color.r -deta, m_Renderer.color.g - deta, m_Renderer.color.b -deta, 1);
            }

            if (m_EffectFrame == 0)
            {
                m_RendererRoot.localScale = Vector3.one;
                AdjustColor();
            }
        }


        protected void OnMoveDownPlaying()
        {
        }

        /// <summary>
        /// Clearing the reference tells SyncPosition that no move needs killing.
        /// </summary>
        protected void OnMoveDownFinish()
        {
            m_MoveDownTween = null;
        }

        /// <summary>
        /// Solid collisions and trigger overlaps both go to OnBallHit, but only for a block with a
        /// record that is touched by an object carrying a Ball.
        /// </summary>
        protected void OnCollisionEnter2D(Collision2D collision)
        {
            if (m_BlockInfo == null)
            {
                return;
            }
            Ball ball = collision.gameObject.GetComponent<Ball>();
            if (ball == null)
            {
                return;
            }
            OnBallHit(ball);
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (m_BlockInfo == null)
            {
                return;
            }
            Ball ball = collision.gameObject.GetComponent<Ball>();
            if (ball == null)
            {
                return;
            }
            OnBallHit(ball);
        }

        /// <summary>
        /// Pops up m_Score as floating text. The scale and distance let subclasses such as the boss
        /// show a larger popup.
        /// </summary>
        protected void ShowFlowScore(float scale, int distance = 120) {
            WorldUIPanel.S.AllocateScoreText(transform, m_Score, distance, scale);
        }

        /// <summary>
        /// Plays the record's boomEffect at the block when it names one, then releases the label
        /// and recycles. With no record, the effect is skipped but the release and recycle still
        /// run.
        /// </summary>
        protected void ShowDisappearAnim()
        {
            if (m_BlockInfo == null)
            {
                
            }
            else if (!string.IsNullOrEmpty(m_BlockInfo.boomEffect))
            {
                TMonoSingleton<EffectControl>.S.PlayBlockEffect(transform.position, m_BlockInfo.boomEffect);
            }

            UnBindTextHandler();
            Recycle2Cache();
        }

        /// <summary>
        /// Damage is the ball's HitDamage, doubled in SuperMode, so 3 becomes 6; it is subtracted
        /// directly from the record. A surviving block plays a knock sound. It scales to
        /// blockHitScale only if the flash has ended, but every surviving hit restarts the frame
        /// counter, so rapid hits lengthen the flash without rescaling.
        /// </summary>
        protected virtual void OnBallHit(Ball ball)
        {
			int damage = ball.HitDamage;
			if (ball.SuperMode) {
				damage *= 2;
			}
            int left = m_BlockInfo.SubBlockCount(damage);
            SyncCountLabel();

            if (left <= 0)
            {
                Eliminate(true);
            }
            else
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("knock");
                if (m_RendererRoot != null)
                {
                    if (m_EffectFrame <= 0)
                    {
                        m_RendererRoot.localScale = TMonoSingleton<GameplayConfig>.S.blockHitScale;
                    }
                    m_EffectFrame = TMonoSingleton<GameplayConfig>.S.blockHitStayFrame;
                }
            }
        }

        /// <summary>
        /// Default is true, so plain blocks show a count label; label-less subclasses override
        /// this.
        /// </summary>
        protected virtual bool CheckNeedBindText()
        {
            return true;
        }

        /// <summary>
        /// Takes the record out of the level's live list, releases the label, and kills the move
        /// tween. Because m_BlockInfo becomes null, later Recycle2Cache calls return early.
        /// </summary>
        public override void OnReset2Cache()
        {
            TMonoSingleton<LevelControl>.S.blockControl.blockInfoHandler.blockInfoList.Remove(m_BlockInfo);
            UnBindTextHandler();
            m_BlockInfo = null;
            m_MoveDownTween.Kill();
            m_MoveDownTween = null;
        }

        /// <summary>
        /// Returns the object to GameObjectPoolMgr only while a record is bound; a block with no
        /// record is left alone.
        /// </summary>
        public void Recycle2Cache()
        {
            if (m_BlockInfo == null)
            {
                return;
            }
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        /// <summary>
        /// A block whose world y drops below -2.1 is removed without score or animation. If its
        /// record names a boomEffect, OnGameRevive is sent first.
        /// </summary>
        void Update()
        {
            if (this.transform.position.y < -2.1f)
            {
                if (!string.IsNullOrEmpty(m_BlockInfo.boomEffect))
                {
                    TSingleton<EventSystem>.S.Send(EventID.OnGameRevive);
                }
                Eliminate(false, false);
            }
        }
    }
}
