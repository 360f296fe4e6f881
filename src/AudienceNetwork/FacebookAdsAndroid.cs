/*
 * Shared ad types: a boolean validation callback plus enums for ad placement and ad size.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    public enum AdPosition
    {
        CUSTOM = 0,
        TOP = 1,
        BOTTOM = 2
    }
    public enum AdSize
    {
        BANNER_HEIGHT_50 = 0,
        BANNER_HEIGHT_90 = 1,
        RECTANGLE_HEIGHT_250 = 2
    }
}
