/*
 * Option states; Sound is 0 and the default, and HowToPlay is 2.
 */
using UnityEngine;

[System.Serializable]
public enum OptionState
{
    Sound,
    Ranking,
    HowToPlay,
}
