using System;
using UnityEngine;

// booster flame's collider, switched on and off by FlameEffectScript
[Serializable]
public class BoosterColliderScript : MonoBehaviour
{
}
