/*
 * Keeps player records in PlayerPrefs, each under its own key. Two nested record types, one int
 * and one BigInteger, hold a value that the setter only lets rise. OnComStart builds the records,
 * which reads their stored values. It then subscribes to focus changes so that every record is
 * written back when the app loses focus. The last play time and the rate flag skip the records and
 * go straight to PlayerPrefs on every read and write.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class DatabaseModule : AbstractModule
	{
		/// <summary>
		/// A stored best value kept as a BigInteger. The constructor loads the saved value at once,
		/// and an event fires each time the value rises.
		/// </summary>
		public class HighRecordBigInt
		{
			string m_RecordKey;

			EventID m_EventID;
			BigInteger m_Value;

			public HighRecordBigInt(string key, EventID eventID)
			{
				m_RecordKey = key;

				m_EventID = eventID;

				LoadData ();
			}

			public void LoadData()
			{

				// The string "0" is the default when the key is missing, so a new install starts
				// at zero.
				m_Value = new BigInteger (PlayerPrefs.GetString (m_RecordKey, "0"));
			}

			public BigInteger value
			{
				get
				{
					return m_Value;
				}
				set
				{
					// A value equal to or below the current one is dropped without notice, so the
					// record only grows and its event fires only on a real increase.
					if (m_Value >= value)
					{
						return;
					}

					m_Value = value;

					TSingleton<EventSystem>.S.Send(m_EventID);

				}
			}

			public void FlushData()
			{
				PlayerPrefs.SetString(m_RecordKey, m_Value.ToString());
			}

			/// <summary>
			/// Reset goes around the setter, so it can lower the value and sends no event. Nothing
			/// is saved until FlushData runs.
			/// </summary>
			public void Reset()
			{
				m_Value = 0;
			}
		}



		public class HighRecordInt
		{
			string m_RecordKey;

			EventID m_EventID;
			int m_Value;

			public HighRecordInt(string key, EventID eventID)
			{
				m_RecordKey = key;

				m_EventID = eventID;

				LoadData ();
			}

			public int value
			{
				get
				{
					return m_Value;
				}
				set
				{
					if (m_Value >= value)
					{
						return;
					}

					m_Value = value;

					TSingleton<EventSystem>.S.Send(m_EventID);

				}
			}

			public void LoadData()
			{
				m_Value = PlayerPrefs.GetInt(m_RecordKey, 0);
			}

			public void FlushData()
			{
				PlayerPrefs.SetInt(m_RecordKey, m_Value);
			}

			public void Reset()
			{
				m_Value = 0;
			}
		}

		public HighRecordInt nowLevel { get; set; }

		public HighRecordInt viewVideoCount { get; set;}

		public HighRecordInt maxPerfertNum { get; set; }

		public HighRecordBigInt  desBlockCount { get; set; }
		public HighRecordBigInt perfectMapCount { get; set; }

		private string LASTPLAYTIMEKEY = "m_last_playsda";

		private string HASRATEKEY = "hasRate";
			

		private string m_LastPlayTimeString = string.Empty;
		public string LastPlayTimeString 
		{
			get
			{
				

				// The getter reads PlayerPrefs again on each call, so the cached field always
				// matches the stored value.
				m_LastPlayTimeString = UnityEngine.PlayerPrefs.GetString (LASTPLAYTIMEKEY, string.Empty);

				return m_LastPlayTimeString;
			}
			set
			{
				
				m_LastPlayTimeString = value;

				UnityEngine.PlayerPrefs.SetString (LASTPLAYTIMEKEY, m_LastPlayTimeString);


			}
		}

		private int m_HasRate = 0;
		public int HasRate 
		{
			get
			{
				m_HasRate = UnityEngine.PlayerPrefs.GetInt(HASRATEKEY, 0);
				return m_HasRate;
			}
			set
			{
				m_HasRate = value;
				UnityEngine.PlayerPrefs.SetInt(HASRATEKEY, m_HasRate);
			}
		}

		public override void OnComStart ()
		{
			LoadData ();

			TSingleton<EventSystem>.S.Register (EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
		}

		void OnApplicationFocusChange(int key, params object[] args)
		{
			// The first argument is taken to be the new focus state. Losing focus triggers a save.
			bool focus = (bool)args[0];

			if(focus == false)
			{
				FlushData();
			}

		}

		public void FlushData()
		{
			nowLevel.FlushData ();
			viewVideoCount.FlushData ();

			desBlockCount.FlushData ();

			maxPerfertNum.FlushData ();
			perfectMapCount.FlushData ();

		}

		public void DeleteData()
		{
			nowLevel.Reset ();
			viewVideoCount.Reset ();

			desBlockCount.Reset ();
			perfectMapCount.Reset ();

			maxPerfertNum.Reset ();

			// After Reset sets the value to 0, setting it to 1 passes the setter's rise check, so
			// OnMaxLevelChange fires.
			nowLevel.value = 1;
		}

		void LoadData()
		{
			viewVideoCount = new HighRecordInt ("ViewVideoCount", EventID.NONE);

			maxPerfertNum = new HighRecordInt ("maxPerfertNum", EventID.NONE);
			desBlockCount = new HighRecordBigInt ("desBlockCount", EventID.NONE);
			perfectMapCount = new HighRecordBigInt ("perfectMapCount", EventID.NONE);

			nowLevel = new HighRecordInt ("NowLevel", EventID.OnMaxLevelChange);

			// This raises the level only when the stored value is below 1, for example 0 on a
			// first run. A saved level of 5 stays at 5.
			nowLevel.value = 1;
		}
	}
}
