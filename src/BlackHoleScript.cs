/*
 * Runs a timed object. Start subscribes to "SoundUpdate", caches the Plane1 child's animation and
 * plays the audio only when sound effects are on. Update advances localTime, fades the audio
 * during the last second of lifeTime, then posts MessageBlackHoleSetLeave and destroys the object.
 * ReNew restarts the clock and rewinds the animation.
 */
using UnityEngine;

[System.Serializable]
public class BlackHoleScript : MonoBehaviour
{
	public float lifeTime = 0.0f;
	
	/***** private values *****/
	private float localTime = 0.0f;
	private Transform plane;
	private Animation planeAnim;
	private float originalSoundVolume = 0.0f;
	private bool isSoundUpdate = false;
	/**************************/
	
		
	public virtual void Start()
	{
		Messenger.instance.Listen("SoundUpdate", this);
		
		localTime = 0;
		
		plane = transform.Find("Plane1");
		planeAnim = plane.GetComponent("Animation") as Animation;
		
		_SoundUpdate();
		
		if (isSoundUpdate)
		{
			audio.Play();
			audio.volume = originalSoundVolume;
		}
	}
	
	public virtual void _SoundUpdate()
	{
		originalSoundVolume = Config.sound.soundVolume;
		isSoundUpdate = Config.sound.isSE;
	}
	
	public virtual void ReNew()
	{
		localTime = 0;
		planeAnim.Rewind();
	}
	
	public virtual void Update()
	{
		localTime += Time.deltaTime;
		
		// With lifeTime 5, fading starts once localTime passes 4 and lowers the volume by one unit
		// per second, clamped at 0.
		if (lifeTime - localTime < 1.0f)
		{
			audio.volume -= Time.deltaTime;
			if (audio.volume < 0)
			{
				audio.volume = 0;
			}
		}
	
		
		if (localTime > lifeTime)
		{
			new MessageBlackHoleSetLeave();
			UnityEngine.Object.Destroy(gameObject);
		}
		
		if (rigidbody.IsSleeping()) rigidbody.WakeUp();
	}
}
