/*
 * Singleton that returns the current UTC time as a decimal string of milliseconds since the Unix
 * epoch, and sets GameMgr.s_GameInNet to true on each call.
 */
using Ixberex;
using System;
using UnityEngine;

namespace SydaTia.Game
{
    public class NetworkTimer : TMonoSingleton<NetworkTimer>
    {
        string m_ReqUrl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";


        public string GetNetTime()
        {
            return RequestTime();
        }


        private string RequestTime()
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Convert.ToInt64 rounds the fractional milliseconds to the nearest whole number, so
            // 1.5 seconds past the epoch gives "1500".
            string t = Convert.ToInt64(ts.TotalMilliseconds).ToString();
            
            if (!string.IsNullOrEmpty(t))
            {
                GameMgr.s_GameInNet = true;
                Log.i("time:" + t);
                return t;
            }

            return null;
        }
    }
}
