/*
 * Loads the prefab for every row of the block table, plus one extra prefab named "AddBallProp",
 * and registers a pool for each with the shared object pool manager.
 */
using UnityEngine;
using System.Collections.Generic;

using Ixberex;
namespace SydaTia.Game
{
    public class BlockFactory : TSingleton<BlockFactory>
    {

        ResLoader m_ResLoader;

        public void InitPool()
        {
            m_ResLoader = ResLoader.Allocate("BlockFactory");
            List<TDBlock> allBlockTypes = TDBlockTable.dataList;
            for(int i = 0; i < allBlockTypes.Count; ++i)
            {
                AddPool(allBlockTypes[i].prefabName, false);
            }

            AddPool("AddBallProp", false);
        }

        private void AddPool(string name,bool isSkill=true)
        {
            // The load goes through the loader that InitPool creates, so AddPool works only after
            // InitPool has set m_ResLoader; the prefab name is used both as the load key and as
            // the pool key.
            GameObject prefab = m_ResLoader.LoadSync(name) as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool(name, prefab, 1000, 1) ;
        }
    }
}
