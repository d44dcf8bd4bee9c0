/*
 * Ramps a particle emitter and its sound up and down. Start zeroes emission and reads the sound
 * settings, which are read again on each "SoundUpdate" message. SetStart grows emission by 30 per
 * second up to the configured counts, while fading the sound in over a second and raising pitch up
 * to 3. SetDestroy drains emission by 150 per second and fades the sound over half a second, then
 * destroys the object once both emissions reach 0. Both calls forward to subEffect by SendMessage.
 */
using UnityEngine;

//각각의 파티클 자체에 관한 스크립트
[System.Serializable]
public class VaccumEffectScript : MonoBehaviour
{
	private ParticleEmitter particle;
	private bool bEnable = false;
	private bool bDestroy = false;
	
	private float originalSoundVolume = 0.0f;
	private bool isSoundUpdate = false;
	private float audioVolumeOffset = 0.0f;
	
	public Transform subEffect;
	public int minEmissionCount;
	public int maxEmissionCount;
	
	
	public virtual void Start()
	{
		Messenger.instance.Listen("SoundUpdate", this);
		particle = transform.GetComponent("ParticleEmitter") as ParticleEmitter;
		particle.minEmission = 0;
		particle.maxEmission = 0;
		_SoundUpdate();
	}
	
	public virtual void _SoundUpdate()
	{
		originalSoundVolume = Config.sound.soundVolume;
		isSoundUpdate = Config.sound.isSE;
	}
	
	public virtual void SetStart()
	{
		bEnable = true;
		bDestroy = false;
		
		// Starts silent; Update then scales the volume by audioVolumeOffset, which climbs toward
		// 1.
		if (audio) audio.volume = 0.0f;
		
		if (subEffect) subEffect.SendMessage("SetStart");
	}

	public virtual void SetDestroy()
	{
		bDestroy = true;
		bEnable = false;
		
		if (subEffect) subEffect.SendMessage("SetDestroy");
	}

	public virtual void Update()
	{
		if (bEnable)
		{
			if (audio && isSoundUpdate)
			{
				audioVolumeOffset += Time.deltaTime;
				if (audioVolumeOffset > 1) audioVolumeOffset = 1;
				
				audio.pitch += Time.deltaTime * 2.0f;
				if (audio.pitch > 3) audio.pitch = 3;
				audio.volume = originalSoundVolume * audioVolumeOffset;
			}
			
			particle.minEmission += Time.deltaTime * 30.0f;
			particle.maxEmission += Time.deltaTime * 30.0f;
			if (particle.minEmission > minEmissionCount) particle.minEmission = minEmissionCount;
			if (particle.maxEmission > maxEmissionCount) particle.maxEmission = maxEmissionCount;
		}
		if (bDestroy)
		{
			if (audio && isSoundUpdate)
			{
				audioVolumeOffset -= Time.deltaTime * 2.0f;
				if (audioVolumeOffset < 0) audioVolumeOffset = 0;
				audio.volume = originalSoundVolume * audioVolumeOffset;
			}
				
			
			particle.minEmission -= Time.deltaTime * 150.0f;
			particle.maxEmission -= Time.deltaTime * 150.0f;
			if (particle.minEmission < 0) particle.minEmission = 0;
			if (particle.maxEmission < 0) particle.maxEmission = 0;
			// Exact equality is reached because both values are clamped to 0 just above.
			if (particle.minEmission == 0 && particle.maxEmission == 0) UnityEngine.Object.Destroy(gameObject);
		}
	}
}
