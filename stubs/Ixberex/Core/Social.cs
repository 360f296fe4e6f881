// Stand-in for the Ixberex framework's share and store-page service (SocialMgr).
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void Init()
        {
            Log.i("SocialMgr: stand-in, sharing is printed only.");
        }

        public string GetMarketDetailPageURL()
        {
            return "market://details?id=" + Application.identifier;
        }

        /// <summary>
        /// One of the language texts key, key1, key2, ... picked at random; empty when there is none.
        /// </summary>
        public string GetRandomLanguageConfig(string key)
        {
            List<string> texts = new List<string>();
            string text;
            if (TDLanguageTable.TryGet(key, out text))
            {
                texts.Add(text);
            }
            for (int i = 1; TDLanguageTable.TryGet(key + i, out text); ++i)
            {
                texts.Add(text);
            }
            return texts.Count == 0 ? string.Empty : texts[RandomHelper.Range(0, texts.Count)];
        }

        public void ShareTextWithURL(string text, string imagePath, string url)
        {
            Debug.Log(string.Format("[Share] {0} {1} {2}", text, imagePath, url));
        }

        public void OpenMarketRatePage()
        {
            Application.OpenURL(GetMarketDetailPageURL());
        }

        public void RecordOpenRatePanel()
        {
            Log.i("SocialMgr: rate panel opened.");
        }
    }
}
