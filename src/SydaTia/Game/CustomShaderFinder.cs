/*
 * An empty MonoBehaviour that adds no data or behavior to its object.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class CustomShaderFinder : MonoBehaviour
    {
    }
}
