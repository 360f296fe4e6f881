// Working replacement of the DOTween tween engine's UI module (fades), written from the game's calls.
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        // Fades an Image or a Text.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    Color c = target.color;
                    c.a = ValuePlugins.Lerp(from, endValue, p);
                    target.color = c;
                };
            });
        }
    }
}
