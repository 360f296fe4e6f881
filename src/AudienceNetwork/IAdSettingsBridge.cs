/*
 * Contract for ad settings: registering a test device id and setting a URL prefix.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }
}
