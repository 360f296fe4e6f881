// Working replacement of the Ixberex framework's saved data classes (data class, handler, dirty recorder, item pairs), written from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Remembers that saved data changed since the last save.
    /// </summary>
    public class DataDirtyRecorder
    {
        public bool isDirty { get; private set; }

        public void SetDirty()
        {
            isDirty = true;
        }

        public void ClearDirty()
        {
            isDirty = false;
        }
    }

    /// <summary>
    /// Base of a saved data class; its changes are reported to a dirty recorder (its own unless one is set).
    /// </summary>
    public abstract class IDataClass
    {
        private DataDirtyRecorder m_DirtyRecorder = new DataDirtyRecorder();

        public virtual void InitWithEmptyData()
        {
        }

        public virtual void OnDataLoadFinish()
        {
        }

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_DirtyRecorder = recorder;
        }

        public void SetDataDirty()
        {
            m_DirtyRecorder.SetDirty();
        }

        internal DataDirtyRecorder dirtyRecorder
        {
            get { return m_DirtyRecorder; }
        }
    }

    /// <summary>
    /// Holds the one saved instance of T, kept as JSON in persistentDataPath/&lt;T&gt;.json.
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        protected static T m_Data;

        public static T data
        {
            get { return m_Data; }
        }

        private static string dataFilePath
        {
            get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
        }

        /// <summary>
        /// Reads the saved file, or starts empty data when there is none; then OnDataLoadFinish.
        /// </summary>
        public static void Load()
        {
            m_Data = null;
            string path = dataFilePath;
            if (File.Exists(path))
            {
                try
                {
                    m_Data = SerializeHelper.DeserializeJson<T>(path, false);
                }
                catch (Exception e)
                {
                    Log.e(string.Format("DataClassHandler: can't read {0}, starting with empty data: {1}", path, e.Message));
                }
            }
            if (m_Data == null)
            {
                m_Data = new T();
                m_Data.InitWithEmptyData();
            }
            m_Data.OnDataLoadFinish();
        }

        public static void Save()
        {
            if (m_Data == null)
            {
                return;
            }
            SerializeHelper.SerializeJson(dataFilePath, m_Data, false);
            m_Data.dirtyRecorder.ClearDirty();
        }

        /// <summary>
        /// Saves every real-time second when the data changed, and always when the app loses focus
        /// or quits.
        /// </summary>
        protected void EnableAutoSave()
        {
            TMonoSingleton<Timer>.S.Post2Really(OnAutoSaveTick, 1, -1);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationStateChange);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationQuit, OnApplicationStateChange);
        }

        private void OnAutoSaveTick(int tick)
        {
            if (m_Data != null && m_Data.dirtyRecorder.isDirty)
            {
                Save();
            }
        }

        private void OnApplicationStateChange(int key, params object[] args)
        {
            bool leaving = key == (int)EngineEventID.OnApplicationQuit
                || (key == (int)EngineEventID.OnApplicationFocusChange && args.Length > 0 && !(bool)args[0]);
            if (leaving)
            {
                Save();
            }
        }
    }

    /// <summary>
    /// Saved item counts by item id.
    /// </summary>
    public class ItemPairHandler
    {
        [Serializable]
        public class ItemPair
        {
            public int id;
            public int count;
        }

        public List<ItemPair> itemList = new List<ItemPair>();

        private DataDirtyRecorder m_DirtyRecorder;

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_DirtyRecorder = recorder;
        }

        public int GetItemCount(int id)
        {
            ItemPair pair = Find(id);
            return pair == null ? 0 : pair.count;
        }

        public void AddItemCount(int id, int count)
        {
            ItemPair pair = Find(id);
            if (pair == null)
            {
                pair = new ItemPair();
                pair.id = id;
                itemList.Add(pair);
            }
            pair.count += count;
            SetDirty();
        }

        /// <summary>
        /// Drops every item and marks the data changed.
        /// </summary>
        public void ResetDataDirty()
        {
            itemList.Clear();
            SetDirty();
        }

        private ItemPair Find(int id)
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                if (itemList[i].id == id)
                {
                    return itemList[i];
                }
            }
            return null;
        }

        private void SetDirty()
        {
            if (m_DirtyRecorder != null)
            {
                m_DirtyRecorder.SetDirty();
            }
        }
    }
}
