/*
 * Runs one reusable obstacle that scrolls left along a movement pattern chosen by its type, and is
 * parked off-screen instead of destroyed. SetEnable is the single switch between the two states.
 * Disabling moves the obstacle to x = 20, clears any pull and, after a short wait, restores full
 * health and turns the component off. Enabling rerolls the scale and the movement. Damage, a
 * black-hole pull or passing x = -15 all lead back to the disabled state, the first two through an
 * explosion method that spawns an effect. SetType must come before SetEnable(true), because the
 * movement and texture are picked from the type at that moment.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ObstacleScript : MonoBehaviour
{
   /// <summary>
   /// Starts at 100 and goes back to 100 whenever the obstacle is parked; SetDamage explodes the
   /// obstacle on the hit that takes it to zero or below.
   /// </summary>
   public float obstacleHP;
   public Transform obstacleModel;
   public Transform explosionPrefab;
   public Transform explosionWithSoundPrefab;
   public bool bEnable;
   public int score;
   private ObstacleSelfRotateScript selfRotate;
   private BonusRespawnScript bonusRespawn;
   /// <summary>
   /// Added to addSpeed every second, so straight and wave movers keep gaining speed for as long as
   /// they stay enabled.
   /// </summary>
   private float addSpeedStep;
   private float addSpeed;
   private GameGuiScript gameGUI;
   private ParticleEmitter emitter;
   private ParticleEmitter emitter2;
   /// <summary>
   /// World position the obstacle is pulled toward; Vector3.zero doubles as "no pull", so Update
   /// takes the normal branch while it is zero.
   /// </summary>
   private Vector3 forceTarget;
   private float yPosMoveTime;
   private float yPosMoveSpeed;
   private float yPosMoveValue;
   private bool bSinMove;
   private bool bCosMove;
   private bool bTargetingMove;
   /// <summary>
   /// Offset vector that pull and targeting movement translate along, captured once rather than
   /// updated each frame.
   /// </summary>
   private Vector3 targetPos;
   private int type;
   private RocketControlScript player;
   /// <summary>
   /// Collects frame time so the off-screen check runs about every 0.033 s rather than every frame.
   /// </summary>
   private float disableCheckCoolTime;

    public ObstacleScript()
    {
       this.forceTarget = Vector3.zero;
    }

   public virtual void Start()
    {
       this.gameGUI = (GameGuiScript) UnityEngine.Object.FindObjectOfType(typeof(GameGuiScript));
       float rndScale = UnityEngine.Random.Range(1f, 1.5f);
       base.transform.localScale = new Vector3(rndScale, rndScale, rndScale);
       this.bonusRespawn = (BonusRespawnScript) UnityEngine.Object.FindObjectOfType(typeof(BonusRespawnScript));
       this.obstacleModel = base.transform.Find("turtle");
       this.selfRotate = (ObstacleSelfRotateScript) this.obstacleModel.GetComponent(typeof(ObstacleSelfRotateScript));
       this.player = (RocketControlScript) UnityEngine.Object.FindObjectOfType(typeof(RocketControlScript));
       // SetEnable uses selfRotate, so it can only run after the assignments above; the obstacle
       // starts parked and hidden.
       base.StartCoroutine(this.SetEnable(false));
       this.obstacleHP = 100f;
    }

   public virtual void Update()
    {
       if (this.bEnable)
       {
          if (this.forceTarget != Vector3.zero)
          {
             // The pull grows 3 per second on top of the 0.3 set by SetForceTarget, so after one
             // second the obstacle covers 3.3 times its starting offset per second.
             this.addSpeed += 3f * Time.deltaTime;
             base.transform.Translate((this.targetPos * Time.deltaTime) * this.addSpeed);
             // Arriving within 0.5 units of the pull point destroys the obstacle with sound and
             // awards no score.
             if (Vector3.Distance(base.transform.position, this.forceTarget) < 0.5f)
             {
                this.ExplosionObstacleWithSoundAndNoScore();
             }
          }
          else
          {
             this.addSpeed += Time.deltaTime * this.addSpeedStep;
             if (this.bSinMove)
             {
                this.yPosMoveTime += Time.deltaTime;
                // Horizontal speed is half the global speed plus the accumulated extra; the
                // vertical rate is sin(t*speed)*value, so with speed 4 and value 8 the obstacle
                // bobs at up to 8 units per second.
                base.transform.Translate(new Vector3(((-(GameGlobal.speed * 0.5f) - this.addSpeed) * Time.deltaTime), (Mathf.Sin(this.yPosMoveTime * this.yPosMoveSpeed) * this.yPosMoveValue) * Time.deltaTime, 0f));
             }
             else if (this.bCosMove)
             {
                this.yPosMoveTime += Time.deltaTime;
                base.transform.Translate(new Vector3(((-(GameGlobal.speed * 0.5f) - this.addSpeed) * Time.deltaTime), (Mathf.Cos(this.yPosMoveTime * this.yPosMoveSpeed) * this.yPosMoveValue) * Time.deltaTime, 0f));
             }
             else if (this.bTargetingMove)
             {
                // Targeting moves along the offset to the player taken at enable time, at 5% of
                // addSpeed, which starts at 0.01 and grows by addSpeedStep per second.
                base.transform.Translate((this.targetPos * Time.deltaTime) * (this.addSpeed * 0.05f));
             }
             else
             {
                // Type 0 and any unrecognised type fall through to a straight leftward drift.
                base.transform.Translate(new Vector3(((-(GameGlobal.speed * 0.5f) - this.addSpeed) * Time.deltaTime), 0f, 0f));
             }
          }
          this.disableCheckCoolTime += Time.deltaTime;
          if (this.disableCheckCoolTime > 0.033f)
          {
             this.disableCheckCoolTime = 0f;
             // Past x = -15 the obstacle has left the play area and is recycled with no score and
             // no effect.
             if (base.transform.position.x <= -15f)
             {
                base.StartCoroutine(this.SetEnable(false));
             }
          }
       }
    }

   public virtual void SetForceTarget(Vector3 pos)
   {
      this.forceTarget = pos;
      this.targetPos = this.forceTarget - base.transform.position;
      this.addSpeed = 0.3f;
   }

    public virtual void SetSpeedStep(float value)
    {
       this.addSpeedStep = value;
    }

   public virtual void SetDamage(float val)
   {
      // The guard makes only the first hit that crosses zero explode: three hits of 40 give 60, 20
      // and -20, and later hits do nothing until health is reset.
      if (this.obstacleHP > 0f)
      {
         this.obstacleHP -= val;
         if (this.obstacleHP <= 0f)
         {
            this.ExplosionObstacleWithSound();
         }
      }
   }

    public virtual void ExplosionObstacle()
    {
       UnityEngine.Object.Instantiate(this.explosionPrefab, base.transform.position, Quaternion.identity);
       // The popup gets the product cast to int, while AddScore gets the product itself.
       this.gameGUI.SetObstacleScore(((int) (this.score * GameGlobal.scoreMultiply)), base.transform.position);
       this.gameGUI.AddScore(this.score * GameGlobal.scoreMultiply);
       base.StartCoroutine(this.SetEnable(false));
    }

   public virtual void ExplosionObstacleWithSound()
   {
      UnityEngine.Object.Instantiate(this.explosionWithSoundPrefab, base.transform.position, Quaternion.identity);
      this.gameGUI.SetObstacleScore(((int) (this.score * GameGlobal.scoreMultiply)), base.transform.position);
      this.gameGUI.AddScore(this.score * GameGlobal.scoreMultiply);
      base.StartCoroutine(this.SetEnable(false));
   }

   public virtual void ExplosionObstacleWithSoundAndNoScore()
   {
      UnityEngine.Object.Instantiate(this.explosionWithSoundPrefab, base.transform.position, Quaternion.identity);
      base.StartCoroutine(this.SetEnable(false));
   }

   public virtual void ChangeObstacleToCarrot()
   {
      // Spawns a carrot bonus where the obstacle was, then scores and removes the obstacle like
      // ExplosionObstacle, using the silent effect.
      this.bonusRespawn.RespawnCarrotWithPosition(base.transform.position);
      UnityEngine.Object.Instantiate(this.explosionPrefab, base.transform.position, Quaternion.identity);
      this.gameGUI.SetObstacleScore(((int) (this.score * GameGlobal.scoreMultiply)), base.transform.position);
      this.gameGUI.AddScore(this.score * GameGlobal.scoreMultiply);
      base.StartCoroutine(this.SetEnable(false));
   }

   public virtual void SetType(int val)
   {
      this.type = val;
   }

   public virtual IEnumerator SetEnable(bool val)
   {
      this.bEnable = val;
      // The visual child is switched along with this component and is given the type so it can
      // pick the matching texture.
      this.selfRotate.SetEnable(val, this.type);
      if (!val)
      {
         Vector3 position = base.transform.position;
         // Parking at x = 20 keeps the obstacle out of view and clear of the -15 recycle check
         // until it is enabled again.
         position.x = 20f;
         base.transform.position = position;
         this.forceTarget = Vector3.zero;
         this.addSpeed = 0f;
         // bEnable is already false, so Update sits idle during this wait; the health reset and
         // component shutdown come one short delay later.
         yield return new WaitForSeconds(0.01f);
         this.obstacleHP = 100f;
         base.enabled = false;
      }
      else
      {
         float rndScale = UnityEngine.Random.Range(1f, 1.5f);
         base.transform.localScale = new Vector3(rndScale, rndScale, rndScale);
         base.enabled = true;
         Vector3 position = base.transform.position;
         position.z = -1f;
         base.transform.position = position;
         // All movement flags are cleared first so a recycled obstacle does not keep its previous
         // pattern.
         this.bSinMove = false;
         this.bCosMove = false;
         this.bTargetingMove = false;
         if (this.type == 1)
         {
            this.yPosMoveTime = 0f;
            this.bSinMove = true;
            // Random.Range with ints excludes the upper bound, so the wave speed is 3, 4 or 5 and
            // the amplitude is 7, 8 or 9.
            this.yPosMoveSpeed = UnityEngine.Random.Range(3, 6);
            this.yPosMoveValue = UnityEngine.Random.Range(7, 10);
         }
         else if (this.type == 2)
         {
            this.yPosMoveTime = 0f;
            this.bCosMove = true;
            this.yPosMoveSpeed = UnityEngine.Random.Range(3, 6);
            this.yPosMoveValue = UnityEngine.Random.Range(7, 10);
         }
         else if (this.type == 3)
         {
            this.bTargetingMove = true;
            // Without a player, the previous targetPos is reused.
            if (this.player)
            {
               this.targetPos = this.player.GetPos() - base.transform.position;
            }
            this.addSpeed = 0.01f;
         }
      }
   }

   public virtual void OnTriggerEnter(Collider other)
   {
       // Entering a trigger tagged BlackHole switches the obstacle to being pulled toward that
       // object's position.
       if (other.gameObject.tag == "BlackHole")
           this.SetForceTarget(other.transform.position);
   }
}
