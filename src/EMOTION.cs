/*
 * Emotion names; Good is 0 and the default, and Gogo is 8.
 */
using UnityEngine;

[System.Serializable]
public enum EMOTION 
{
    Good,
    Great,
    Oops,
    Perfect,
    Shucks,
    What,
    Wow,
    Yumyum,
    Gogo,
}
