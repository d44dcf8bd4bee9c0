/*
 * Displays the current combo count as a text label followed by digit sprites. Start builds the
 * digit UV table and the hidden sprites, SetCombo shows or updates them, and InitCombo hides them
 * all again.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameComboScript : MonoBehaviour {
		public Transform comboText;
	public Transform[] combo;
		
		public LinkedSpriteManager spriteManager ;
	
		public int curComboCount = 0;
	Sprite comboTextSprite;
	
	Sprite[] numberSprite ;
	Vector2[] numberUV ;
	
		
	
		public virtual void Start () {
		numberUV = new Vector2[10];
		
				// Combo digits are 73 pixels wide at y 150, so digit d starts at x d*73.
				for ( var i = 0; i < 10; i++ )
		numberUV[i] = spriteManager.PixelCoordToUVCoord(0+i*73, 150);
	
		
				numberSprite = new Sprite[combo.Length];
		
				for ( var i = 0; i < combo.Length; i++ )		{
			numberSprite[i] = spriteManager.AddSprite( combo[i].gameObject, 2.3f, 2.3f, 0, 150, 73, 90, false );
			spriteManager.MoveToFront( numberSprite[i] );
			numberSprite[i].hidden = true;
		}

		comboTextSprite = spriteManager.AddSprite( comboText.gameObject, 7, 2.2f, 500, 240, 349, 90, true );
		spriteManager.MoveToFront( comboTextSprite );
						
						InitCombo();
	}
	
		public virtual void SetCombo ( int count ) {
		// Skips redundant updates only while the label is visible, so the same count is drawn
		// again after InitCombo.
		if ( count == curComboCount && !comboTextSprite.hidden ) return;
		curComboCount = count;
		comboTextSprite.hidden = false;
		string val_str = count.ToString();
		for ( var i = 0; i < combo.Length; i++ )		{
			// Unused slots are hidden so that a shorter number, such as 9 after 12, leaves no
			// stale digit.
			if ( i < val_str.Length )			{
				numberSprite[i].lowerLeftUV = numberUV[val_str[i] - '0'];
				numberSprite[i].hidden = false;
			}
			else
				numberSprite[i].hidden = true;
		}
	}
	
		public virtual void InitCombo () {
		comboTextSprite.hidden = true;
		for ( var i = 0; i < combo.Length; i++ )			numberSprite[i].hidden = true;
	}
}
