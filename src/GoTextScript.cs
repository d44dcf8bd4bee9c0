/*
 * Shows a one-time text sprite. Start adds it hidden, Set reveals it, and Update counts 1.5 s of
 * visibility, then hides it and destroys this GameObject, so Set works only once per object.
 */
using System;
using UnityEngine;

[Serializable]
public class GoTextScript : MonoBehaviour
{
	public LinkedSpriteManager spriteManager;

	public Transform textObject;

	private Sprite textSprite;

	private float localTime;

	private float alpha;

	public GoTextScript()
	{
		alpha = 1;
	}

	public virtual void Start()
	{
		textSprite = spriteManager.AddSprite(textObject.gameObject, 4.4f, 2.5f, 849, 242, 168, 92, true);
		spriteManager.MoveToFront(textSprite);
		spriteManager.HideSprite(textSprite);
	}

	
	
	public virtual void Set()
	{
		spriteManager.ShowSprite(textSprite);
	}
	
	
	public virtual void Update()
	{
		if (!textSprite.hidden)
		{
			localTime += Time.deltaTime;
			if (localTime > 1.5f)
			{
				spriteManager.HideSprite(textSprite);
				localTime = 0;
				Destroy(gameObject);
			}
		}
	}
}
