/*
 * Shared gameplay constants: layer numbers named for ball, blocks and edge, block and reward
 * limits, reward trigger values, the endless level id and the score per block. It also holds
 * static colours that callers can read or change.
 */
using DG.Tweening.Plugins;
using Ixberex;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class Define
    {
        public const int LAYER_BALL = 11;
        public const int LAYER_BLOCKS = 12;
        public const int LAYER_EDGE = 13;
        public const float BLOCK_MAX_COUNT = 50;
        public const int BLOCK_MAX_RANGE = 51;
        public const int REWARD_MAX_RANGE = 6;
        public const float REWARD_TRIGGER_FIRST = 120f;
        public const float REWARD_TRIGGER_OFFSET = 230f;
        public const int LEVEL_ENDLESS_ID = 1000001;
        public const int BLOCK_SCORE = 5;
        
        public static Color nightColor = Color.white;
        /// <summary>
        /// Colour channels are RGBA floats in the 0–1 range.
        /// </summary>
        public static Color iceBlockTextColor = new Color(0.086f,0.255f,0.486f,1);
        public static Color nightScoreColor = Color.white;

        private static int s_BLOCK_GROUP_COUNT = -1;
        private static int s_REWARD_DESIGN_COUNT = -1;
    }
}
