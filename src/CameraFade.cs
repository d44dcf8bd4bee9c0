/*
 * Fades the screen to black: Start disables the component so Update and OnGUI stay idle, and
 * FadeOut resets alpha and enables it.
 */
using System;
using UnityEngine;

// On the main camera: "FadeOut" darkens the screen before a level is loaded.
[Serializable]
public class CameraFade : MonoBehaviour
{
	public float fadeTime = 0.4f;
	public GUIStyle GuiStyleFade = new GUIStyle();
	public float alpha;

	public virtual void Start()
	{
		this.enabled = false;
	}

	public virtual void FadeOut()
	{
		alpha = 0;
		this.enabled = true;
	}

	public virtual void Update()
	{
		// With fadeTime 0.4, alpha reaches 1 after 0.4 seconds and stays there.
		alpha = Mathf.Min(1, alpha + Time.deltaTime / fadeTime);
	}

	public virtual void OnGUI()
	{
		GUI.depth = -100;
		Color color = GUI.color;
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GuiStyleFade);
		GUI.color = color;
	}
}
