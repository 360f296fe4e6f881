/*
 * Holds runtime state for one upgrade item built from a TDUpgrade row. Items with a nonzero CD
 * load their cooldown and remaining effect time from PlayerPrefs and tick both down on a Timer
 * post, saving them each tick. ID 1 maps to super mode and ID 2 to double mode, which get start
 * and end events. GamePanel reads the same "duiationtime" keys on open to resend start events.
 */
using Ixberex;
using Ixberex.FrameWork;
using Ixberex.Example;
using UnityEngine;

namespace SydaTia.Game
{
	public class UpgradeInfo
	{
		public int ID;
		public string Name;
		public int Cost;
		public int CD;
		public int UpgradeIndex;
		public string Tips;
        public string Tips2;
	    public string TitleLanguage;
	    public string TipLanguage;
	    public string Tip2Language;

        /// <summary>
        /// Both count down by one per ReduceTime call and are persisted under keys built from ID.
        /// </summary>
        int CDTimer;
        int DurationTime;
		public UpgradeInfo(TDUpgrade upgrade)
		{
			ID = upgrade.id;
			Name = upgrade.key;
			Cost = upgrade.cost;
			CD = upgrade.cd;
			UpgradeIndex = upgrade.upgradeIndex;
            Tips = upgrade.tips;
            Tips2 = upgrade.tips2;
            TitleLanguage = upgrade.titleLanguage;
		    TipLanguage = upgrade.tipsLanguage;
		    Tip2Language = upgrade.tips2Language;
            if(CD != 0)
            {
                //cd
                CDTimer = PlayerPrefs.GetInt(string.Format("lasttime{0}", ID), 0);
                // Posted with interval 1 and count -1. Items whose CD is 0 never get this tick, so
                // their timers stay at 0.
                TMonoSingleton<Timer>.S.Post2Really(ReduceTime, 1, -1);

                //道具持续时间
                DurationTime = PlayerPrefs.GetInt(string.Format("duiationtime{0}", ID), 0);
            }
		}

        void ReduceTime(int tick)
        {
            // Both counters drop by one and are clamped at 0. Once the duration sits at 0, every
            // later tick sends the end event again for IDs 1 and 2.
            CDTimer--;
            DurationTime--;

            if (CDTimer <= 0)
            {
                CDTimer = 0;
            }
            PlayerPrefs.SetInt(string.Format("lasttime{0}", ID), CDTimer);


            if (DurationTime <= 0)
            {
                DurationTime = 0;
                if(ID == 1)
                {
                    TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSuperModeEnd);
                }
                else if (ID == 2)
                {
                    TSingleton<EventSystem>.S.Send<EventID>(EventID.OnDoubleModeEnd);
                }
            }
            PlayerPrefs.SetInt(string.Format("duiationtime{0}", ID), DurationTime);


            // OnRefeshTime is sent on every tick, so listeners can redraw the remaining times.
            TSingleton<EventSystem>.S.Send(EventID.OnRefeshTime);
        }

        public int GetTimerTime()
        {
            return CDTimer;
        }

        public void ResetTimerTime()
        {
            // Restarts the cooldown at the full CD; the new value reaches PlayerPrefs on the next
            // tick.
            CDTimer = CD;
        }

        public int GetDurationTime()
        {
            return DurationTime;
        }

        public void AddDurationTime(int sec)
        {
            // A start event is sent only when no time is left, so adding to a running effect
            // extends it without starting it twice.
            if(DurationTime == 0)
            {
                if (ID == 1)
                {
                    TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSuperModeStart, sec);
                }
                else if (ID == 2)
                {
                    TSingleton<EventSystem>.S.Send<EventID>(EventID.OnDoubleModeStart, sec);
                }
            }
            
            DurationTime += sec;
        }

        public void StartEffect()
        {
            if (ID == 1)
            {
                // A non-empty remote config value overrides the GameplayConfig default. int.Parse
                // throws FormatException on non-numeric text. The start event carries the total
                // duration, including any time already left.
                string value = TDRemoteConfigTable.GetData("time_supermode").value;
                if (string.IsNullOrEmpty(value))
                    DurationTime += TMonoSingleton<GameplayConfig>.S.SuperModeTime;
                else
                    DurationTime += int.Parse(value);

                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSuperModeStart, DurationTime);
            }
            else if (ID == 2)
            {
                string value = TDRemoteConfigTable.GetData("time_boost_long").value;
                if (string.IsNullOrEmpty(value))
                    DurationTime += TMonoSingleton<GameplayConfig>.S.BoosterModeTime;
                else
                    DurationTime += int.Parse(value);

                
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnDoubleModeStart, DurationTime);
            }
		}
	}
}
