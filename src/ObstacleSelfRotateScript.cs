/*
 * Shows or hides the obstacle's turtle, line and wind renderers, and runs their animation only
 * while shown; Start stops the animation so it stays still until enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleSelfRotateScript : MonoBehaviour
{
   public Transform windObject;
   public Transform turtle;
   public Transform turtleLine;
   public Texture2D[] turtleTextures;

   public virtual void Start()
   {
      base.animation.Stop();
   }

    public virtual void SetEnable(bool val, int type)
    {
       if (val)
       {
          this.turtle.renderer.enabled = true;
          this.turtleLine.renderer.enabled = true;
          this.windObject.renderer.enabled = true;
          base.animation.Play();
          // Type 0 uses texture 2, wave types 1 and 2 share texture 0, and targeting type 3 uses
          // texture 1, so the array needs at least three entries; any other type keeps the current
          // texture.
          if (type == 0)
          {
             this.turtle.renderer.material.mainTexture = this.turtleTextures[2];
          }
          else if (type == 1)
          {
             this.turtle.renderer.material.mainTexture = this.turtleTextures[0];
          }
          else if (type == 2)
          {
             this.turtle.renderer.material.mainTexture = this.turtleTextures[0];
          }
          else if (type == 3)
          {
             this.turtle.renderer.material.mainTexture = this.turtleTextures[1];
          }
       }
       else
       {
          base.animation.Stop();
          this.turtleLine.renderer.enabled = false;
          this.turtle.renderer.enabled = false;
          this.windObject.renderer.enabled = false;
       }
    }
}
