/*
 * Banner states; None is 0, so it is also the default value.
 */
using UnityEngine;

[System.Serializable]
public enum BannerState
{
    None,
    iAd,
    Admob,
    GameBanner
}
