// Working replacement of the Ixberex framework's start process and its nodes, written from their callers.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// One step of the start process: OnBegin once, then OnExecute each frame until isFinish.
    /// </summary>
    public class ExecuteNode
    {
        public bool isFinish { get; set; }

        public virtual void OnBegin()
        {
        }

        public virtual void OnExecute()
        {
        }
    }

    /// <summary>
    /// Runs its nodes in order. The owner calls Start once, then Update every frame; each Update
    /// begins at most one new node, so a node's work (modules added) settles a frame before the next.
    /// </summary>
    public class AbstractStartProcess
    {
        private List<ExecuteNode> m_Nodes = new List<ExecuteNode>();
        private int m_NextIndex;
        private ExecuteNode m_Current;
        private Action m_OnFinish;
        private bool m_IsRunning;

        protected virtual void InitExechuteContainer()
        {
        }

        protected void Append(ExecuteNode node)
        {
            m_Nodes.Add(node);
        }

        public void Start(Action onFinish)
        {
            InitExechuteContainer();
            m_OnFinish = onFinish;
            m_IsRunning = true;
        }

        public void Update()
        {
            if (!m_IsRunning)
            {
                return;
            }

            if (m_Current == null && m_NextIndex < m_Nodes.Count)
            {
                m_Current = m_Nodes[m_NextIndex++];
                m_Current.OnBegin();
            }

            if (m_Current != null)
            {
                if (!m_Current.isFinish)
                {
                    m_Current.OnExecute();
                }
                if (!m_Current.isFinish)
                {
                    return;
                }
                m_Current = null;
            }

            if (m_NextIndex >= m_Nodes.Count)
            {
                m_IsRunning = false;
                Log.i("StartProcess finished: {0}", GetType().Name);
                m_OnFinish();
            }
        }
    }
}
