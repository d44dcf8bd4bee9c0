/*
 * Slides the effect left every frame at half the global game speed.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusItemEffectParticleScript : MonoBehaviour
{
    public virtual void Update()
    {
       base.transform.Translate(-Vector3.right * (GameGlobal.speed * 0.5f * Time.deltaTime));
    }
}
