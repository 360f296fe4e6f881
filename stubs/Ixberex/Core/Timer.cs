// Working replacement of the Ixberex framework's timer, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Calls back after a delay, repeat times (-1: forever), in real (unscaled) or scaled time.
    /// The callback gets the number of ticks so far (1, 2, ...). Ids start at 1.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimerItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public float nextTime;
            public int repeat;
            public int tickCount;
            public bool scaled;
            public bool isDone;
        }

        private List<TimerItem> m_Items = new List<TimerItem>();
        private int m_NextID = 1;

        public int Post2Really(Action<int> callback, float seconds, int repeat = 1)
        {
            return Post(callback, seconds, repeat, false);
        }

        public int Post2Scale(Action<int> callback, float seconds)
        {
            return Post(callback, seconds, 1, true);
        }

        public void Cancel(int id)
        {
            for (int i = 0; i < m_Items.Count; ++i)
            {
                if (m_Items[i].id == id)
                {
                    m_Items[i].isDone = true;
                    m_Items.RemoveAt(i);
                    return;
                }
            }
        }

        private int Post(Action<int> callback, float seconds, int repeat, bool scaled)
        {
            if (repeat == 0)
            {
                return -1;
            }
            TimerItem item = new TimerItem();
            item.id = m_NextID++;
            item.callback = callback;
            item.interval = Mathf.Max(0, seconds);
            item.scaled = scaled;
            item.repeat = repeat;
            item.nextTime = (scaled ? Time.time : Time.unscaledTime) + item.interval;
            m_Items.Add(item);
            return item.id;
        }

        private void Update()
        {
            if (m_Items.Count == 0)
            {
                return;
            }
            float realNow = Time.unscaledTime;
            float scaledNow = Time.time;
            TimerItem[] items = m_Items.ToArray();
            for (int i = 0; i < items.Length; ++i)
            {
                TimerItem item = items[i];
                float now = item.scaled ? scaledNow : realNow;
                // A long frame fires every tick that fell inside it; a zero interval fires once per frame.
                while (!item.isDone && now >= item.nextTime)
                {
                    item.tickCount++;
                    item.nextTime += item.interval;
                    if (item.repeat > 0 && item.tickCount >= item.repeat)
                    {
                        item.isDone = true;
                        m_Items.Remove(item);
                    }
                    try
                    {
                        item.callback(item.tickCount);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                    if (item.interval <= 0)
                    {
                        break;
                    }
                }
            }
        }
    }
}
