/*
 * Count label that subscribes to the diamond-count update event on Awake and unsubscribes on
 * destroy, so the event system keeps no handler for a destroyed label.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class DiamondCountLabel : TextCountChanger
    {
        protected override void Awake()
        {
            base.Awake();
            EventSystem.S.Register(EventID.OnDiamondCountUpdate, OnDiamondCountUpdate);
        }

        protected void OnDestroy()
        {
            EventSystem.S.UnRegister(EventID.OnDiamondCountUpdate, OnDiamondCountUpdate);
        }

        protected void OnDiamondCountUpdate(int key, params object[] args)
        {
        }
    }
}
