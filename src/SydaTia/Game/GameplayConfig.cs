/*
 * Scene singleton that exposes gameplay tuning values as public fields. Values set on the
 * component in the scene replace the defaults written here, and other code reads them through the
 * singleton.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using Ixberex;

    public class GameplayConfig : TMonoSingleton<GameplayConfig>
    {
        [SerializeField]
        public float blockDownAnimTime = 0.5f;
        [SerializeField]
        public float ballShootOffset = 2;
        [SerializeField]
        public float ballSpeed = 5;

        [SerializeField]
        public float ballResetTime = 0.3f;
        [SerializeField]
        public float ballForceFinishSpeed = 80;
        [SerializeField]
        public float bounsShowTime = 60;
        [SerializeField]
        public Vector3 blockHitScale = new Vector3(0.83f, 0.83f, 0.83f);
        [SerializeField]
        public int blockHitStayFrame = 4;
        [SerializeField]
        public int SuperModeTime = 120;
        [SerializeField]
        public int BoosterModeTime = 120;
        [SerializeField]
        public int GreenLevel = 2;
    }
}
