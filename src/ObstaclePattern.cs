/*
 * Obstacle movement patterns; Normal is 0, so it is the default value.
 */
using UnityEngine;

[System.Serializable]
public enum ObstaclePattern
{
    Normal,
    Sin,
    Cos,
    Target,
}
