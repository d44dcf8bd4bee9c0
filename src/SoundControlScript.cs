/*
 * Applies the volume and on/off settings in Config.sound to every AudioSource in the scene: a
 * short delay after Start, after registering with Messenger for "SoundUpdate", and again when the
 * application resumes. When the application pauses, it stops every source.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AudioSourceInfo{
	public AudioSource audioSource;
	public float time;
	public bool wasPlaying;
}

[System.Serializable]
public class SoundControlScript : MonoBehaviour {
	
	public AudioSourceInfo[] sourcesToBeResumed;

	private bool bOnceUpdate;

	// Use this for initialization
	public virtual IEnumerator  Start (){
		Messenger.instance.Listen("SoundUpdate", this);
		yield return new WaitForSeconds(0.05f);
		_SoundUpdate();
	}
	
	public virtual IEnumerator  OnApplicationPause (bool pause  ){
		if(!pause){
			yield return new WaitForSeconds(0.05f);
			_SoundUpdate();
		}
		else{
			var sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			if(sources != null && sources.Length > 0){
				for(var i=0; i<sources.Length; i++)
					sources[i].Stop();
			}
		}
	}
	
	public virtual void  _SoundUpdate (){
		var sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		for(var i=0; i<sources.Length; i++)
			sources[i].volume = Config.sound.soundVolume;
		
		// Order matters here: with effects off, every source is zeroed, then the BGM pass restores
		// volume for clips whose name contains "BGM". So with isSE false and isBGM true, only
		// music is heard.
		if(!Config.sound.isSE){
			for(int i=0; i<sources.Length; i++)
				sources[i].volume = 0;
		}
		
		if(Config.sound.isBGM){
			for(int i=0; i<sources.Length; i++)
				if(sources[i].clip != null && sources[i].clip.name.Contains("BGM")){
					sources[i].volume = Config.sound.soundVolume;
					if(!sources[i].isPlaying)
						sources[i].Play();
				}
		}
		else{
			for(int i=0; i<sources.Length; i++)
				if(sources[i].clip != null && sources[i].clip.name.Contains("BGM")){
					sources[i].Stop();
				}
		}
	}
}
