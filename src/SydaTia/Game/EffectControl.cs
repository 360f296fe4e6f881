/*
 * Scene singleton that owns pooled particle effects for the level. InitPool loads two effect
 * prefabs and registers them with the GameObject pool, and it must run before any Play method
 * allocates from those pools. Play methods take an object from the pool, reparent it under the
 * effect root and place it; Clear sends every direct child of that root back to the pool.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using Ixberex;

    public class EffectControl : TMonoSingleton<EffectControl>
    {
        [SerializeField]
        Transform m_EffectRoot;
        [SerializeField]
        Transform m_TopEffectRoot;
        public Transform effectRoot
        {
            get
            {
                return m_EffectRoot;
            }
        }
        public Transform topEffectRoot
        {
            get
            {
                return m_TopEffectRoot;
            }
        }

        /// <summary>
        /// Kept as a field after InitPool, so this object keeps holding the loader allocated there.
        /// </summary>
        ResLoader m_ResLoader;
        public void InitPool()
        {
            m_ResLoader = ResLoader.Allocate("EffectControl");
            GameObject go1 = m_ResLoader.LoadSync("BoomEffect") as GameObject;
            // The name given here is the key later passed to Allocate, so PlayBlockEffect's
            // effectname must match a registered name such as "BoomEffect".
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("BoomEffect", go1, 50, 5);
            GameObject go2 = m_ResLoader.LoadSync("LightingEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("LightingEffect", go2, 100, 10);
        }

        public void PlayBlockEffect(Vector3 position, string effectname)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(effectname);
            PlayParticleSystem(go, position, m_EffectRoot);
        }

        /// <summary>
        /// 一行消除的时候，播放效果
        /// </summary>
        /// <param name="position"></param>
        public void PlayLineClearEffect(Vector3 position, bool isVertical)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("LightingEffect");

            // true keeps the world transform while reparenting; the position is then set
            // explicitly.
            go.transform.SetParent(m_EffectRoot,true);
            go.transform.position = position;
            // Rotation is set on both branches because a pooled object may still carry the
            // rotation from its last use.
            if (isVertical)
            {
                go.transform.rotation = Quaternion.Euler(0,0,90);
            }
            else
            {
                go.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }

        /// <summary>
        /// 播放一个粒子效果
        /// </summary>
        /// <param name="p"></param>
        /// <param name="position"></param>
        /// <param name="root"></param>
        protected void PlayParticleSystem(GameObject p, Vector3 position,Transform root)
        {
            var ps = p.GetComponent<ParticleSystem>();
            // Clearing drops particles left over from the object's previous pooled use before it
            // is moved.
            ps.Clear();
            ps.transform.SetParent(root,true);
            ps.transform.position = position;
            ps.Stop();
            var mainModule = ps.main;
            // The start color is element 0 of the color set for the level's current ColorIndex, so
            // effects follow the level's color theme.
            mainModule.startColor = TSingleton<ColorControl>.S.GetColor(TMonoSingleton<LevelControl>.S.ColorIndex,0);

            ps.Play();
        }

        /// <summary>
        /// 清掉战斗效果
        /// </summary>
        public void Clear()
        {
            // Only direct children of the effect root are recycled, counting backwards because each
            // recycle removes a child.
            for (int i = m_EffectRoot.childCount - 1; i >= 0; i--)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_EffectRoot.GetChild(i).gameObject);
            }
        }

        public void InitEffectControl()
        {
            Log.i("InitEffectControl.");
        }
    }
}
