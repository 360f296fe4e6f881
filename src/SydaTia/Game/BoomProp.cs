namespace SydaTia.Game
{
    using UnityEngine;
    using Ixberex;
    /// <summary>
    ///     爆炸道具
    /// </summary>
    public class BoomProp
    {

    }
}
