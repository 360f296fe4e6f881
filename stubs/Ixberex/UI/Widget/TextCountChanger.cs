// Working replacement of the Ixberex framework's count label base, written from its callers.
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Base of a label that shows a count: it finds its Text on Awake.
    /// </summary>
    public class TextCountChanger : MonoBehaviour
    {
        protected Text m_Label;

        protected virtual void Awake()
        {
            m_Label = GetComponent<Text>();
        }
    }
}
