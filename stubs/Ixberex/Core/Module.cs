// Working replacement of the Ixberex framework's module base, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A component of the game manager: OnComAwake when added, OnComStart before its first update,
    /// OnComUpdate(dt) every frame. Driven by the engine's own Awake/Start/Update.
    /// </summary>
    public class AbstractModule : MonoBehaviour
    {
        private void Awake()
        {
            OnComAwake();
        }

        private void Start()
        {
            OnComStart();
        }

        private void Update()
        {
            OnComUpdate(Time.deltaTime);
        }

        protected virtual void OnComAwake()
        {
        }

        public virtual void OnComStart()
        {
        }

        public virtual void OnComUpdate(float dt)
        {
        }
    }
}
