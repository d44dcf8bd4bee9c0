/*
 * Plays the assigned explosion clip once on spawn, and only when sound effects are on, at the
 * configured volume.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosionScript : MonoBehaviour
{
   public AudioClip ExpSound;

   public virtual void Start()
   {
      if (Config.sound.isSE)
      {
         this.audio.clip = this.ExpSound;
         this.audio.PlayOneShot(this.ExpSound, Config.sound.soundVolume);
      }
   }
}
