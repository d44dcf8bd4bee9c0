/*
 * Marks a ranking as a world-space sign that scrolls left with the game and is destroyed past x =
 * -14. Two GUIText labels follow it on screen, one showing "RK:" plus the score and one showing
 * the nickname. It registers with the messenger under "RankSign", and SetText fills in the labels.
 */
using System;
using UnityEngine;

[Serializable]
public class RankSignScript : MonoBehaviour
{
   public GUIText scoreText;
   public GUIText nickNameText;
   public Camera mainCamera;
   private Vector3 screenPos;
   private float posX;
   private float posY;

   public virtual void Start()
   {
      this.mainCamera = Camera.main;
      Messenger.instance.Listen("RankSign", this);
      this.scoreText.material.color = new Color(0f, 0f, 0f, 1f);
      this.nickNameText.material.color = new Color(0f, 0f, 0f, 1f);
   }

    public virtual void SetText(string score, string nickName)
    {
       this.scoreText.text = "RK:" + score;
       this.nickNameText.text = nickName;
    }

   public virtual void Update()
   {
      float step = (GameGlobal.speed * 0.5f) * Time.deltaTime;
      // The step is capped at 0.5 units per frame, so with speed 10 and a 0.2 s frame the raw step
      // of 1.0 becomes 0.5.
      if (step > 0.5f)
      {
         step = 0.5f;
      }
      Vector3 position = base.transform.position;
      position.x -= step;
      base.transform.position = position;
      if (base.transform.position.x < -14f)
      {
         UnityEngine.Object.Destroy(base.gameObject);
      }
   }
   public virtual void LateUpdate()
    {
       // GUIText positions are 0–1 screen fractions, so the pixel coordinates are divided by the
       // screen size; the score sits 0.07 above the nickname, and both are shifted 0.01 right.
       this.screenPos = this.mainCamera.WorldToScreenPoint(base.transform.position);
       this.posX = this.screenPos.x / Screen.width;
       this.posY = this.screenPos.y / Screen.height;

       Vector3 position = this.scoreText.transform.position;

       position.x = this.posX + 0.01f;
       this.scoreText.transform.position = position;

       position.y = this.posY + 0.07f;
       this.scoreText.transform.position = position;

       position = this.nickNameText.transform.position;
       
       position.x = this.posX + 0.01f;
       this.nickNameText.transform.position = position;

       position = this.nickNameText.transform.position;
       
       position.y = this.posY;
       this.nickNameText.transform.position = position;
    }
}
