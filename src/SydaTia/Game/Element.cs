/*
 * An empty MonoBehaviour with only a parameterless constructor.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class Element : MonoBehaviour
    {
        public Element() { }

    }
}
