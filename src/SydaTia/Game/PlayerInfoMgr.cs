/*
 * Holds the single PlayerInfo record and wraps it in static helpers for the diamond balance and
 * five upgrade items. Each item id is a key in the item store. The Add methods change the stored
 * count, and the Final methods turn a level into a gameplay value. The constructor loads the saved
 * data, gives a first-run start, and turns on auto-save, in that order, because the first-run
 * check reads the loaded data.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class PlayerInfoMgr : DataClassHandler<PlayerInfo>
    {
        public PlayerInfoMgr()
        {
            PlayerInfoMgr.Load();
            CheckFirstInit();
            EnableAutoSave();
        }

		/// <summary>
		/// A negative count is a spend. It is refused, with the balance left as it was, when it
		/// would take the balance below zero. For example, a balance of 30 and a count of -50 give
		/// -20, so the method returns false. A zero or positive count is always added.
		/// </summary>
		public static bool AddDiamondCount(BigInteger count)
		{
			if(count < 0)
			{
				//减法
				BigInteger nowCount = GetDiamondCount();
				if(nowCount + count < 0)
				{
					//钱数不足
					return false;
				}

				m_Data.AddGoldCount (count);

			}
			else
			{
				//加法
				m_Data.AddGoldCount (count);
			}

			return true;
		}

		public static BigInteger GetDiamondCount()
		{
			return m_Data.GetGoldCount ();
		}

        #region ------- OtherData -------
        /// <summary>
        /// A ball id of 0 marks a fresh profile. It gets the first ball in the table and 50
        /// diamonds.
        /// </summary>
        protected void CheckFirstInit()
        {
            //first
            if(m_Data.GetBallID() == 0)
            {
				//init ball
				m_Data.SetBallID(TDBallTable.dataList[0].id);
				AddDiamondCount(50);

            }
        }


        #endregion


        #region ------ global Item ------

		public const int PLAYER_BALL_COUNT = 10001;

		public const int PLAYER_BALL_SPEED_RATELEVEL = 10002;

		public const int PLAYER_BALL_DAMAGELEVEL = 10003;

		public const int PLAYER_BALL_SHOOT_RATELEVEL = 10004;

		public const int PLAYER_SHOOTLINE_MOVESPEED = 10005;

		public const int PLAYER_MAX_BALL = 300;

		/// <summary>
		/// A separate event system whose keys are item ids, not EventIDs.
		/// </summary>
		public static EventSystem itemEventSystem = new EventSystem();

		/// <summary>
		/// PlayerInfo and its item store both report changes to this one recorder.
		/// </summary>
		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		#region ----Player Ball----

		public static void AddBall(int count)
		{
			m_Data.AddItemCount (PLAYER_BALL_COUNT, count);

			TSingleton<EventSystem>.S.Send<EventID> (EventID.OnBallAdd);
		}

		public static int GetBallCount()
		{
			return m_Data.GetItemCount (PLAYER_BALL_COUNT);
		}
		#endregion 


		#region ----Ball Speed----
		public static void AddBallSpeedLevel(int count)
		{
			m_Data.AddItemCount (PLAYER_BALL_SPEED_RATELEVEL, count);

			TSingleton<EventSystem>.S.Send<EventID> (EventID.OnBallSpeedLevelAdd);

		}

		public static int GetBallSpeedLevel()
		{
			return m_Data.GetItemCount (PLAYER_BALL_SPEED_RATELEVEL);
		}
		#endregion 


		#region ----Ball Damage----

		public static void AddBallDamageLevel(int count)
		{
			m_Data.AddItemCount (PLAYER_BALL_DAMAGELEVEL, count);

		}

		public static int GetBallDamageLevel()
		{
			return m_Data.GetItemCount (PLAYER_BALL_DAMAGELEVEL);
		}
		#endregion 

		#region ----Ball Shoot Speed----
		public static void AddBallShootSpeedLevel(int count)
		{
			m_Data.AddItemCount (PLAYER_BALL_SHOOT_RATELEVEL, count);
		}

		public static int GetBallShootSpeedLevel()
		{
			return m_Data.GetItemCount (PLAYER_BALL_SHOOT_RATELEVEL);
		}
		#endregion 

		#region ---- Move ShootLine Speed ----
		public static void AddShootLineMoveSpeedLevel(int count)
		{
			m_Data.AddItemCount (PLAYER_SHOOTLINE_MOVESPEED, count);
		}

		public static int GetShootLineMoveSpeedLevel()
		{
			return m_Data.GetItemCount (PLAYER_SHOOTLINE_MOVESPEED);
		}
		#endregion 

		/// <summary>
		/// Ids not listed here are ignored. Of the five items, only ball count and ball speed also
		/// send a global event.
		/// </summary>
		public static void UpgradeItemById(int id,int count)
		{
			switch(id)
			{
			case PLAYER_BALL_COUNT:
				AddBall (count);
				break;
			case PLAYER_BALL_SPEED_RATELEVEL:
				AddBallSpeedLevel (count);
				break;
			case PLAYER_BALL_DAMAGELEVEL:
				AddBallDamageLevel (count);
				break;
			case PLAYER_BALL_SHOOT_RATELEVEL:
				AddBallShootSpeedLevel (count);
				break;
			case PLAYER_SHOOTLINE_MOVESPEED:
				AddShootLineMoveSpeedLevel (count);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// An unknown id gives level 0.
		/// </summary>
		public static int GetUpgradeItemLevelById(int id)
		{
			switch(id)
			{
			case PLAYER_BALL_COUNT:
				return GetBallCount ();

			case PLAYER_BALL_SPEED_RATELEVEL:
				return GetBallSpeedLevel ();

			case PLAYER_BALL_DAMAGELEVEL:
				return GetBallDamageLevel ();

			case PLAYER_BALL_SHOOT_RATELEVEL:
				return GetBallShootSpeedLevel ();

			case PLAYER_SHOOTLINE_MOVESPEED:
				return GetShootLineMoveSpeedLevel ();
				
			default:
				return 0;
			}
		}

		public static float GetUpgradeItemValueById(int id)
		{
			switch(id)
			{
			case PLAYER_BALL_COUNT:
				return GetFinalBallCount ();

			case PLAYER_BALL_SPEED_RATELEVEL:
				return GetFinalBallSpeedRate ();

			case PLAYER_BALL_DAMAGELEVEL:
				return GetFinalBallDamage ();

			case PLAYER_BALL_SHOOT_RATELEVEL:

				return GetFinalBallShootTime ();

			case PLAYER_SHOOTLINE_MOVESPEED:

				return GetFinalShootLineSpeed ();

			default:
				return 0;
			}
		}

		//final design
		public static float GetFinalBallShootTime()
		{
			// Each shoot-rate level takes 0.001 off the base offset, and the result is kept
			// between 0.003 and the offset. With an offset of 0.05 and level 10, the result is
			// 0.04.
			float shootTime = GameplayConfig.S.ballShootOffset - (GetBallShootSpeedLevel() * 0.001f);

			shootTime = UnityEngine.Mathf.Clamp (shootTime, 0.003f, GameplayConfig.S.ballShootOffset);

			return shootTime;	
		}

		public static float GetFinalBallSpeedRate()
		{
			// Each level adds 1 percent. Level 50 gives 1.5, and any level of 500 or above is
			// capped at 6.
			float speedRate = GetBallSpeedLevel() * 0.01f + 1;

			speedRate = UnityEngine.Mathf.Clamp (speedRate, 1, 6);

			return speedRate;
		}

		public static int GetFinalBallDamage()
		{
			return GetBallDamageLevel() + 1;
		}

		public static int GetFinalBallCount()
		{
			return GetBallCount() + 1;
		}

		public static float GetFinalShootLineSpeed()
		{
			// Level 4 gives 0.01 + 0.02 = 0.03.
			return 0.01f + GetShootLineMoveSpeedLevel() * 0.005f;
		}

		//升级等级
		//供成就系统需要，因为有道具差异 升级后就变了，故需要读取一个总等级
		public static int GetTotalLevel()
		{
			// Sum of the raw counts of all five upgrade items.
			return GetBallCount() + GetBallDamageLevel() + GetBallShootSpeedLevel() +
				GetBallSpeedLevel () + GetShootLineMoveSpeedLevel ();
		}


		#endregion
    }
}
