// Working replacement of the Ixberex framework's list cell base, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the components that a list view cell carries.
    /// </summary>
    public class UListItemView : MonoBehaviour
    {
    }
}
