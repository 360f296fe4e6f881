/*
 * Serializable player data. It holds the item store, the gold balance, the ball id and a
 * per-session block count. Every change to it is reported to the shared dirty recorder in
 * PlayerInfoMgr.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class PlayerInfo : IDataClass 
    {        
        //iData
        public ItemPairHandler itemDB;

		public int m_DesBlocksNum;

		private BigInteger m_GoldCount;

		/// <summary>
		/// The string form of the gold balance. AddGoldCount keeps it in step, and the BigInteger
		/// is rebuilt from it.
		/// </summary>
		public string sGoldRecord;

        public PlayerInfo()
        {            
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            m_DesBlocksNum = 0;

            itemDB = new ItemPairHandler();

			// A gold string that is already loaded is kept. Only an empty one falls back to "0".
			if(string.IsNullOrEmpty(sGoldRecord))
			{
				sGoldRecord = "0";
			}

			m_GoldCount = new BigInteger (sGoldRecord);

        }

        public override void OnDataLoadFinish()
        {            
            itemDB.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void ResetData()
        {
            // The old item store is marked clean before a new one replaces it. The recorder is
            // then attached to the new store, and gold is forced back to zero.
            itemDB.ResetDataDirty();
            InitWithEmptyData();
            itemDB.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);

			sGoldRecord = "0";
			m_GoldCount = new BigInteger (sGoldRecord);

        }

		public void AddGoldCount(BigInteger count)
		{
			m_GoldCount = m_GoldCount + count;
			// The string mirror is updated before the data is marked dirty, so the next save
			// stores the new balance.
			sGoldRecord = m_GoldCount.ToString ();

			SetDataDirty ();

			TSingleton<EventSystem>.S.Send<EventID> (EventID.OnDiamondCountUpdate);
		}

		public BigInteger GetGoldCount()
		{
			if(m_GoldCount == null)
			{
				m_GoldCount = new BigInteger (sGoldRecord);
			}
			return m_GoldCount;
		}


		#region -------- PlayerData -----------

		public int ballID;
		public int GetBallID()
		{
			return ballID;
		}
		public void SetBallID(int id)
		{
			ballID = id;

			SetDataDirty ();
		}

		#endregion

		#region -------- Power ------------

		public int GetDesBlockNum()
		{
			return m_DesBlocksNum;
		}

		public void AddDesBlockNum(int count)
		{
			// Only positive counts go to the lifetime record, and that record is saved at once.
			// The local counter takes any sign.
			if(count > 0)
			{
				GameMgr.S.databaseModule.desBlockCount.value += count;
				GameMgr.S.databaseModule.FlushData ();
			}
			
			m_DesBlocksNum += count;
		}
			
		#endregion

		#region ------- Global Item -------

		public int GetItemCount(int itemID)
		{
			return itemDB.GetItemCount(itemID);
		}

		/// <summary>
		/// Listeners on itemEventSystem are keyed by item id, so each subscriber hears only about
		/// its own item.
		/// </summary>
		public void AddItemCount(int itemID, int count)
		{			
			itemDB.AddItemCount(itemID, count);
		 
			//send id change
			PlayerInfoMgr.itemEventSystem.Send<int>(itemID);
		}

		public int GetCurrentLevel()
		{
			return 1;
		}

		#endregion
    }

}
