/*
 * In Awake, reads TMonoSingleton<ApplicationMgr>.S and logs its type name. In Start, destroys its
 * own GameObject.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class AppLoader : MonoBehaviour
    {
        public AppLoader()
        {
        }

        private void Awake()
        {
            Ixberex.Log.i("Init[{0}]", Ixberex.TMonoSingleton<ApplicationMgr>.S.GetType().Name);
        }

        private void Start()
        {
            Destroy(gameObject);
        }
    }
}
