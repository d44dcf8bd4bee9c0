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
      float num = (GameGlobal.speed * 0.5f) * Time.deltaTime;
      if (num > 0.5f)
      {
         num = 0.5f;
      }
      float x = base.transform.position.x - num;
      Vector3 vector2 = base.transform.position;
      vector2.x = x;
      base.transform.position = vector2;
      if (base.transform.position.x < -14f)
      {
         UnityEngine.Object.Destroy(base.gameObject);
      }
   }
   public virtual void LateUpdate()
    {
       this.screenPos = this.mainCamera.WorldToScreenPoint(base.transform.position);
       this.posX = this.screenPos.x / ((float) Screen.width);
       this.posY = this.screenPos.y / ((float) Screen.height);
       float num = this.posX + 0.01f;

       Vector3 vector = this.scoreText.transform.position;
       float num3 = this.posY + 0.07f;
       vector = this.scoreText.transform.position;

       vector.x = num;
       this.scoreText.transform.position = vector;

       vector.y = num3;
       this.scoreText.transform.position = vector;

       float x = this.posX + 0.01f;
       vector = this.nickNameText.transform.position;
       
       vector.x = x;
       this.nickNameText.transform.position = vector;

       float y = this.posY;
       vector = this.nickNameText.transform.position;
       
       vector.y = y;
       this.nickNameText.transform.position = vector;
    }
}
