/*
 * Derives from TSingleton and offers Vibrate, which calls Unity's Handheld.Vibrate to vibrate the
 * device.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Ixberex
{
    public class UtilityMgr : TSingleton<UtilityMgr>
    {
        public UtilityMgr()
        {
            
        }

        public void Vibrate()
        {
            Handheld.Vibrate();
        }
    }
}
