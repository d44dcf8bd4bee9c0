// The levels GameScene and GameScene_Xmas, built in code as the Unity editor's scene files would hold them.
// Each part of the scene is in a file of its own (Level.*.cs); references between parts are made by Link,
// after every part is built.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public partial class Level
{
	public readonly bool xmas;
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
	readonly List<Action> links = new List<Action>();
	readonly List<GameObject> all = new List<GameObject>();

	Level(bool xmas) { this.xmas = xmas; }

	public static void Register()
	{
		Engine.levels["GameScene"] = () => Build(false);
		Engine.levels["GameScene_Xmas"] = () => Build(true);
	}

	static void Build(bool xmas)
	{
		GameGlobal.curThemaIdx = xmas ? 1 : 0;
		var level = new Level(xmas);
		level.BuildCommon();
		level.BuildWorld();
		level.BuildGui();
		level.BuildPlayer();
		foreach (Action link in level.links) link();
		foreach (GameObject go in level.all)
			foreach (Component c in go.GetComponents())
				Fill(c);
	}

	// Art and sound that the scene would hold: an unset style, skin, texture or clip becomes a placeholder named after its field.
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null && !(f.GetValue(c) is GUIStyle s && s.name == "")) continue;
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, Style(f.Name));
			else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = f.Name });
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(c, Tex(f.Name));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
		}
	}

	// A scene object (named, for Get), at a local position under an optional parent.
	public GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		named[name] = go;
		all.Add(go);
		return go;
	}

	public GameObject Get(string name) => named[name];
	public void Link(Action link) => links.Add(link);

	public static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

	// A trigger box of w x h world units (before scale) centred on the object.
	public static Collider Box(GameObject go, float w, float h)
	{
		var c = go.AddComponent<Collider>();
		c.size = new Vector3(w, h, w);
		return c;
	}

	// Particles; a one-shot effect (life > 0) goes away when its particles have lived out.
	public static GameObject AddParticles(GameObject go, float life = 0)
	{
		Add<ParticleEmitter>(go).maxEnergy = life;
		Add<ParticleAnimator>(go).autodestruct = life > 0;
		Add<ParticleRenderer>(go);
		return go;
	}

	public static T Prefab<T>(T obj) where T : UnityEngine.Object => Engine.Prefab(obj);
	public static Texture2D Tex(string name) => new Texture2D(name);
	public static AudioClip Clip(string name) => new AudioClip(name);
	public static GUIStyle Style(string name) => new GUIStyle(name);
}
