/*
 * Owns the world-space text overlays. On init it publishes itself as the static S, builds pools
 * for block count labels and floating score labels, and caches the main camera's shaker. Callers
 * allocate labels bound to a transform or position, all parented under one root, and return them
 * through the recycle methods; score labels recycle themselves when their animation ends. It also
 * places and fills the ball count label, plays extra camera shakes and consumes the back key.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class WorldUIPanel : AbstractPanel
    {
        public static WorldUIPanel S;

        [SerializeField] private BlockTextHandler m_BlockTextPrefab;
        [SerializeField] private ScoreTextHandler m_ScoreTextPrefeb;

        [SerializeField] private BallTextHandler m_BallText;
        [SerializeField] private GradeTextHandler m_GradeText;

        [SerializeField] private Transform m_BlockTextRoot;

        private EZCameraShake.CameraShaker m_Shaker;

        private GameObjectPool m_BlockTextPool;
        private GameObjectPool m_ScoreTextPool;

        protected override void OnUIInit()
        {
            // S is only set once OnUIInit runs; ScoreTextHandler uses it to recycle itself.
            S = this;

            m_BlockTextPool = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("BlockText", m_BlockTextPrefab.gameObject, 30, 5, TSingleton<UIPoolStrategy>.S);
            m_ScoreTextPool = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("BlockScoreText", m_ScoreTextPrefeb.gameObject, 30, 10, TSingleton<UIPoolStrategy>.S);

            // Camera.main must carry a CameraShaker, since ShakeExtraOnce reads its default
            // influences.
            m_Shaker = Camera.main.GetComponent<EZCameraShake.CameraShaker>();
        }

        protected override void OnOpen()
        {
        }

        protected override void OnPanelOpen(params object[] args)
        {
        }

        protected override void OnClose()
        {
        }

        //方法参数：需要绑定的游戏对象Transform，头顶文字的颜色
        public BlockTextHandler AllocateBlockText(Transform target, Color fontColor)
        {
            BlockTextHandler text = m_BlockTextPool.Allocate().GetComponent<BlockTextHandler>();
            // The label tracks the transform as it moves, unlike score labels, which take one
            // fixed position.
            text.followTransform = target;
            text.transform.SetParent(m_BlockTextRoot);
            text.SetColor(fontColor);
            return text;
        }

        public ScoreTextHandler AllocateScoreText(Transform target, int score, int distance, float scale = 1f)
        {
            ScoreTextHandler text = m_ScoreTextPool.Allocate().GetComponent<ScoreTextHandler>();
            text.transform.SetParent(m_BlockTextRoot);
            text.followPosition = target.transform.position;
            text.transform.localScale = Vector3.one * scale;
            text.SetColor(Define.nightScoreColor);

            // Example: score 30 with bonus 3 shows 10x3, while bonus 1 shows plain 30; integer
            // division drops any remainder.
            if(LevelControl.S.GetCoinBouns == 1)
            {
                text.Show(score.ToString(), distance);
            }
            else
            {
                text.Show(string.Format("{0}x{1}", score / LevelControl.S.GetCoinBouns, LevelControl.S.GetCoinBouns), distance);
            }

            return text;
        }


        public void RecycleBlockText(BlockTextHandler text)
        {
            m_BlockTextPool.Recycle(text.gameObject);
        }

        public void RecycleScoreText(ScoreTextHandler text)
        {
            m_ScoreTextPool.Recycle(text.gameObject);
        }

        public void UpdateBallTextLabelPosition(Vector3 target)
        {
            m_BallText.followPosition = target + new Vector3(0.5f, 0, 0);
            // Calls LateUpdate at once instead of waiting for Unity's own call in this frame.
            m_BallText.LateUpdate();
        }

        public void Clear()
        {
            // Only score labels under the root are destroyed; block labels under the same root
            // stay.
            ScoreTextHandler[] texts = m_BlockTextRoot.GetComponentsInChildren<ScoreTextHandler>();
            for(int i = 0;i < texts.Length; ++i)
            {
                UnityEngine.Object.Destroy(texts[i].gameObject);
            }
        }

        public void UpdateBallTextLabel(int count)
        {
            // The count only decides whether to show; the text comes from PlayerInfoMgr's final
            // ball count, and zero or less leaves the label unchanged.
            if (count > 0)
            {
                m_BallText.UpdateText(string.Format("+{0}",PlayerInfoMgr.GetFinalBallCount()));
                m_BallText.gameObject.SetActive(true);
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // The back key is handled here and not passed on.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        public void ShakeExtraOnce(float magn = 0.1f, float rough = 5f, float fadeTime = 0.2f)
        {
            // fadeTime serves as both fade-in and fade-out; the cached shaker's default influences
            // are then copied onto this shake.
            var s = EZCameraShake.CameraShaker.Instance.ShakeOnce(magn, rough, fadeTime, fadeTime);
            s.PositionInfluence = m_Shaker.DefaultPosInfluence;
            s.RotationInfluence = m_Shaker.DefaultRotInfluence;
        }
    }
}
