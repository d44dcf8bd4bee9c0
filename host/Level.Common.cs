using UnityEngine;

public partial class Level
{
	// What every part uses: the settings object, the main camera and the sprite atlas.
	void BuildCommon()
	{
		Add<Config>(Obj("Config"));
		GameObject camera = Obj("Main Camera", 0, 1, -20, tag: "MainCamera");
		Add<Camera>(camera).orthographicSize = 7.5f;
		Add<CameraShake>(camera);
		Add<CameraFade>(camera);
		Add<AudioSource>(camera);
		Add<LinkedSpriteManager>(Obj("SpriteManager"));
	}
}
