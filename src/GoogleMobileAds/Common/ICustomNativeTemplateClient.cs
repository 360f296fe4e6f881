/*
 * Contract for reading a loaded custom native template ad: its template id, asset names, text and
 * image bytes by key, plus click and impression reporting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        // Client getters
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        // Client method
        void PerformClick(string assetName);

        void RecordImpression();
    }
}
