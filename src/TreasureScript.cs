/*
 * Moves a reusable treasure pickup left across the screen, and parks it at x = 15 with its
 * renderer hidden when disabled. A black-hole trigger switches it to a pull that speeds it toward
 * the hole while shrinking it, and it is disabled on arrival. Leaving the play bounds also
 * disables it. SetEnable switches between the two states and restores the scale saved in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class TreasureScript : MonoBehaviour
{
   public bool bEnable;
   private float addSpeedStep;
   private float addSpeed;
   private Vector3 forceTarget;
   /// <summary>
   /// Offset from the pull point taken when the pull starts and never updated, so the pull speed
   /// scales with the starting distance.
   /// </summary>
   private float forceMoveValueX;
   private float forceMoveValueY;
   private Vector3 originalScale;

    public TreasureScript()
    {
       this.forceTarget = Vector3.zero;
    }

    public virtual void Start()
    {
       this.renderer.enabled = false;
       // Saved before any shrinking so that SetEnable(false) can restore the full size.
       this.originalScale = base.transform.localScale;
    }

    public virtual void Update()
    {
       if (this.bEnable)
       {
          if (this.forceTarget != Vector3.zero)
          {
             this.addSpeed += 3f * Time.deltaTime;

             Vector3 position = base.transform.position;

             // Subtracting the starting offset moves the treasure toward the target: from (5, 2)
             // toward (1, 0) the offsets are 4 and 2, so at addSpeed 0.3 it first covers 1.2 and
             // 0.6 units per second.
             position.x -= (this.forceMoveValueX * Time.deltaTime) * this.addSpeed;
             base.transform.position = position;

             position = base.transform.position;
             position.y -= (this.forceMoveValueY * Time.deltaTime) * this.addSpeed;
             base.transform.position = position;

             Vector3 scale = base.transform.localScale;
             // Width and depth shrink by one unit per second and are clamped at 0.1; height is
             // left unchanged.
             scale.x -= Time.deltaTime;
             base.transform.localScale = scale;

             scale = base.transform.localScale;
             scale.z -= Time.deltaTime;
             base.transform.localScale = scale;

             if (base.transform.localScale.x < 0.1f)
             {
                scale = base.transform.localScale;
                scale.x = 0.1f;
                base.transform.localScale = scale;
             }
             if (base.transform.localScale.z < 0.1f)
             {
                scale = base.transform.localScale;
                scale.z = 0.1f;
                base.transform.localScale = scale;
             }
             if (Vector3.Distance(base.transform.position, this.forceTarget) < 0.5f)
             {
                this.SetEnable(false);
             }
          }
          else
          {
             this.addSpeed += Time.deltaTime * this.addSpeedStep;
             Vector3 position = base.transform.position;
             position.x -= ((GameGlobal.speed * 0.5f) + this.addSpeed) * Time.deltaTime;
             base.transform.position = position;
          }
          // At x <= -15, or with y below about -7.68 or above 10, the treasure is recycled.
          if (base.transform.position.x <= -15f || base.transform.position.y < -7.681896f || base.transform.position.y > 10f)
          {
             this.SetEnable(false);
          }
          Vector3 zPos = base.transform.position;
          // Depth is pinned to -1 on every enabled frame.
          zPos.z = -1f;
          base.transform.position = zPos;
       }
    }

   public virtual void OnTriggerEnter(Collider other)
   {
       if (other.gameObject.tag == "BlackHole")
           this.SetForceTarget(other.transform.position);
   }

    public virtual void SetForceTarget(Vector3 pos)
    {
       this.forceTarget = pos;
       this.forceMoveValueX = base.transform.position.x - this.forceTarget.x;
       this.forceMoveValueY = base.transform.position.y - this.forceTarget.y;
       this.addSpeed = 0.3f;
    }

    public virtual void SetSpeedStep(float value)
    {
       this.addSpeedStep = value;
    }

    public virtual void SetEnable(bool val)
    {
       this.bEnable = val;
       if (!val)
       {
          base.transform.localScale = this.originalScale;
          Vector3 position = base.transform.position;
          position.x = 15f;
          base.transform.position = position;
          this.addSpeed = 0f;
          // Clearing forceTarget makes the next enable start with normal scrolling.
          this.forceTarget = Vector3.zero;
       }
       this.renderer.enabled = val;
    }
}
