// Working replacement of the Ixberex framework's count label base, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of a label that shows a count; its subclass extends Awake.
    /// </summary>
    public class TextCountChanger : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
