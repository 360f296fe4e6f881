/*
 * Level component that spawns add-ball pickups, lets them fall to m_BottomY and keeps them in a
 * list until the level applies or cleans them. ApplyAllProps turns each listed pickup into a new
 * ball and pools it, while OnLevelClean pools them without adding balls. Both empty the list
 * afterward, so each pickup is handled at most once.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;
    using System.Collections.Generic;
    using DG.Tweening;
    
    public class PropControl : LevelComponment
    {
        [SerializeField]
        private Transform m_PropRoot;
        /// <summary>
        /// 掉落速度
        /// </summary>
        [SerializeField]
        private float m_DropSpeed;
        /// <summary>
        /// 底部距离Y轴
        /// </summary>
        [SerializeField]
        private float m_BottomY;
        [SerializeField]
        private Ease m_DropEase;

        private List<AddBallProp> m_PropsList;
        
        protected override void OnLevelComponmentInit()
        {
            // Registers itself on the level control and creates the list; the other methods use
            // m_PropsList, so this must run first.
            levelControl.propControl = this;
            m_PropsList = new List<AddBallProp>();
        }

        public override void OnLevelInit()
        {
        }
        
        public override void OnLevelClean()
        {
            if (m_PropsList.Count == 0)
                return;


            for (int i = m_PropsList.Count-1; i >=0 ; i--)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_PropsList[i].gameObject);
            }
            m_PropsList.Clear();
        }

        /// <summary>
        /// 生成加求道具
        /// 绿球的进化道具
        /// </summary>
        /// <param name="worldPosition"></param>
        public void AddBallAddProp(Vector3 worldPosition)
        {
            GameObject gobj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("AddBallProp");
            AddBallProp addBallProp=gobj.GetComponent<AddBallProp>();

            // SetParent keeps the world transform by default, and the world position is set next,
            // so the pickup appears exactly at worldPosition.
            addBallProp.transform.SetParent(m_PropRoot);
            addBallProp.transform.position = worldPosition;
            // Fall speed scales with the level's speedScale: a drop speed of 4 with speedScale 2
            // gives 8 units per second.
            addBallProp.Move2BottomEdge(m_BottomY, m_DropSpeed * levelControl.speedScale,m_DropEase);
            // The pickup stays in the list after it stops at the bottom, until it is applied or
            // cleaned.
            m_PropsList.Add(addBallProp);
        }

        /// <summary>
        /// Add Ball to player ballcontrol
        /// </summary>
        public void ApplyAllProps()
        {
            if (m_PropsList.Count == 0)
                return;
            
            for (int i = m_PropsList.Count - 1; i >= 0; i--)
            {
                m_PropsList[i].Apply();
            }
            m_PropsList.Clear();
        }
    }
}
