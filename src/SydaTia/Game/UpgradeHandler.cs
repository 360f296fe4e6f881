/*
 * Upgrade handlers each pair a row of the upgrade table with an UpgradeInfo built from that row.
 * UpgradeHandlerMgr creates one handler per row by reflection, from the class name given in the
 * row, and keeps the handlers both in a list and in a map by key. Cost is recomputed from the
 * item's current level on every read of NowCost. The list and map exist only after InitAllHandler,
 * so the other manager methods need it to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class UpgradeHandler
    {
		protected TDUpgrade m_Data;
		protected UpgradeInfo m_Info;

		protected BigInteger m_NowCost;

        public UpgradeHandler()
        {

        }

		public TDUpgrade data{
			get{
				return m_Data;
			}
		}

		public UpgradeInfo info{
			get{
				return m_Info;
			}
		}

		public BigInteger NowCost
		{
			get
			{
				GetCurrentCost(m_Data.addValue);//not use p cause only_price don't have to auto add.
				return m_NowCost;
			}
		}

		public void SetInfo(TDUpgrade data,UpgradeInfo info)
		{
			m_Data = data;
			m_Info = info;
		}

		public virtual void InitAsNewPlayer()
		{
		}

		public virtual void InitValue()
		{
		}

        public virtual void OnUpgradeClick()
        {
        }
			
		/// <summary>
		/// The cost is the info cost times p raised to the level plus one, with the power cut to an
		/// int first; for example, p 1.5 at level 1 gives 2.25, which is cut to 2, so the cost is
		/// twice the base.
		/// </summary>
		public void GetCurrentCost(float p)
		{
			int levelvalue = PlayerInfoMgr.GetUpgradeItemLevelById(m_Info.UpgradeIndex);

			double costPlus = System.Math.Pow(p,levelvalue + 1);
			
			m_NowCost = (BigInteger)(int)costPlus * info.Cost;
		}

		/// <summary>
		/// Only ids 1 and 2 add time; any other id is ignored.
		/// </summary>
		public void AddDurationTime(int id,int sec)
		{
			if(id == 1 || id == 2)
			{
				m_Info.AddDurationTime(sec);
			}
		}

    }

    public class UpgradeHandlerMgr : TSingleton<UpgradeHandlerMgr>
    {
        //List UpgradeHandler
		List<UpgradeHandler> m_UpgradeHandlerList;

		Dictionary<string,UpgradeHandler> m_UpgradeHandlerMap;

		public List<UpgradeHandler> upgradeHandlerList{
			get{
				return m_UpgradeHandlerList;
			}
		}

		public UpgradeHandler GetHandlerByKey(string name)
		{
			UpgradeHandler handler = null;
			// Returns null for an unknown key.
			m_UpgradeHandlerMap.TryGetValue(name,out handler);
			return handler;
		}

        public void InitAllHandler()
		{
			 m_UpgradeHandlerList = new List<UpgradeHandler>();
			 m_UpgradeHandlerMap = new Dictionary<string, UpgradeHandler>();

			var tableDatas = TDUpgradeTable.dataList;

			for (int i = 0; i < tableDatas.Count; i++) 
			{
				var data = tableDatas[i];

				// Rows with no class name, or with a class that cannot be found or created, are
				// skipped, so the list can hold fewer entries than the table.
				var handler = CreateItemHandler(data.handler);

				if(handler == null)
				{
					continue;
				}

				m_UpgradeHandlerList.Add(handler);
					
				// A repeated key makes Add throw after the handler has already been added to the
				// list.
				m_UpgradeHandlerMap.Add(data.key,handler);

				var info = new UpgradeInfo(data);

				handler.SetInfo(data, info);
			}
		}

		public void InitAsNewPlayer()
		{
			for(int i = 0;i < m_UpgradeHandlerList.Count;i++)
			{
				m_UpgradeHandlerList[i].InitAsNewPlayer();
			}
		}

		public void InitValue()
		{
			for(int i = 0;i < m_UpgradeHandlerList.Count;i++)
			{
				m_UpgradeHandlerList[i].InitValue();
			}
		}

		protected UpgradeHandler CreateItemHandler(string className)
		{
			if(string.IsNullOrEmpty(className))
			{
				return null;
			}

			// A bare type name resolves only within the calling assembly or the core library;
			// otherwise the row needs an assembly-qualified name.
			System.Type type = System.Type.GetType(className);

			if (type == null)
			{
				Log.e("Not Find Handler Class:" + className);
				return null;
			}
			try
			{
				// The true flag allows a non-public parameterless constructor. A type that is not
				// an UpgradeHandler gives null, and construction errors are logged and also give
				// null.
				object instance = System.Activator.CreateInstance(type, true);
				return instance as UpgradeHandler;
			}
			catch (System.Exception e)
			{
				Log.e(e);
			}

			return null;
		}

    }



}
