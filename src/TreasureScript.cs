using System;
using UnityEngine;

[Serializable]
public class TreasureScript : MonoBehaviour
{
   public bool bEnable;
   private float addSpeedStep;
   private float addSpeed;
   private Vector3 forceTarget;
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
       this.originalScale = base.transform.localScale;
    }

    public virtual void Update()
    {
       if (this.bEnable)
       {
          if (this.forceTarget != Vector3.zero)
          {
             this.addSpeed += 3f * Time.deltaTime;

             float num = base.transform.position.x - ((this.forceMoveValueX * Time.deltaTime) * this.addSpeed);
             Vector3 vector = base.transform.position;

             vector.x = num;
             base.transform.position = vector;

             num = base.transform.position.y - ((this.forceMoveValueY * Time.deltaTime) * this.addSpeed);
             vector = base.transform.position;
             vector.y = num;
             base.transform.position = vector;

             num = base.transform.localScale.x - (Time.deltaTime * 1f);
             vector = base.transform.localScale;
             vector.x = num;
             base.transform.localScale = vector;

             num = base.transform.localScale.z - (Time.deltaTime * 1f);
             vector = base.transform.localScale;
             vector.z = num;
             base.transform.localScale = vector;

             if (base.transform.localScale.x < 0.1f)
             {
                num = 0.1f;
                vector = base.transform.localScale;
                vector.x = num;
                base.transform.localScale = vector;
             }
             if (base.transform.localScale.z < 0.1f)
             {
                num = 0.1f;
                vector = base.transform.localScale;
                vector.z = num;
                base.transform.localScale = vector;
             }
             if (Vector3.Distance(base.transform.position, this.forceTarget) < 0.5f)
             {
                this.SetEnable(false);
             }
          }
          else
          {
             this.addSpeed += Time.deltaTime * this.addSpeedStep;
             float num2 = base.transform.position.x - ((GameGlobal.speed * 0.5f) + this.addSpeed) * Time.deltaTime;
             Vector3 vector2 = base.transform.position;
             vector2.x = num2;
             base.transform.position = vector2;
          }
          if ((((base.transform.position.x <= -15f) || (base.transform.position.y < -7.681896f)) || (base.transform.position.y > 10f)))
          {
             this.SetEnable(false);
          }
          int num3 = -1;
          Vector3 vector3 = base.transform.position;
          vector3.z = num3;
          base.transform.position = vector3;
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
          int num = 15;
          Vector3 vector = base.transform.position;
          vector.x = num;
          base.transform.position = vector;
          this.addSpeed = 0f;
          this.forceTarget = Vector3.zero;
       }
       this.renderer.enabled = val;
    }
}
