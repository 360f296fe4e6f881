/*
 * Declares an empty DesignEditor class with no fields or methods.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class DesignEditor
    {
    }
}
