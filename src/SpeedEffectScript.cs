/*
 * Shows a flipbook overlay: while enabled, Update cycles the renderer's texture through
 * effectTexArray, and SetEnable toggles visibility and plays a sound when the effect switches on.
 */
using UnityEngine;


[System.Serializable]
public class SpeedEffectScript : MonoBehaviour
{
	public AudioClip					effectSound;
	public Texture2D[]					effectTexArray;
	float								localTime;	
	bool								bEnable;
	int									curTexIdx;
	

	public virtual void Start ()
	{
		renderer.enabled =false;
	}
	
	public virtual void SetEnable( bool val )
	{
		// 비활성화->활성화 일때만 효과인입
		if( val==true && bEnable!=val )
			audio.PlayOneShot( effectSound , 2.0f );
	
		bEnable =val;		
	
		renderer.enabled =val;

		// 비활성화하면 각종변수 초기화
		if( !val ) {
			localTime=0;
			// Resetting here means the next enable restarts from the first texture.
			curTexIdx=0;
		}
	}
	
	public virtual void Update()
	{
		if( bEnable ) {
			localTime+=Time.deltaTime;
			if( localTime>0.06f ) {			// 1초에 16장 정도 보여준다.
				localTime=0;

				renderer.material.mainTexture =effectTexArray[curTexIdx];				

				curTexIdx++;
				// Wraps back to 0 after the last texture so the animation loops.
				if( curTexIdx >=effectTexArray.Length )
					curTexIdx=0;
			}
		}
	}
}
