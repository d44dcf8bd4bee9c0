using UnityEngine;

public partial class Level
{
	// The play screen's GUI: score, combo, rank, texts, gauges, buttons and the windows (pause, game over, option, popup, Twitter).
	void BuildGui()
	{
		LinkedSpriteManager sm = Get("SpriteManager").GetComponent<LinkedSpriteManager>();

		// Score digits at the top left.
		GameObject scoreObj = Obj("GameScore", -8.6f, 7.7f, -5);
		var score = Add<GameScoreScript>(scoreObj);
		score.spriteManager = sm;
		score.scoreText = Obj("ScoreText", 0, 0, 0, scoreObj.transform).transform;
		score.score = GuiDigits("ScoreDigit", 7, 2.2f, 0.75f, scoreObj.transform);

		// Combo count and text, top middle.
		GameObject comboObj = Obj("GameCombo", 0, 5, -5);
		var combo = Add<GameComboScript>(comboObj);
		combo.spriteManager = sm;
		combo.comboText = Obj("ComboText", 2.5f, 0, 0, comboObj.transform).transform;
		combo.combo = GuiDigits("ComboDigit", 3, -3, 1.6f, comboObj.transform);

		// Combo bonus: "BONUS +N" dropping from the top.
		GameObject bonusObj = Obj("ComboBonusText", 1.65f, 11.94766f, -6.178497f);
		var bonus = Add<ComboBonusTextScript>(bonusObj);
		Add<AudioSource>(bonusObj);
		bonus.spriteManager = sm;
		bonus.BonusTextPlane = Obj("BonusTextPlane", -2.5f, 0, 0, bonusObj.transform).transform;
		bonus.plusObject = Obj("BonusPlus", 0, 0, 0, bonusObj.transform).transform;
		bonus.bonusCount = GuiDigits("BonusDigit", 4, 0.6f, 0.45f, bonusObj.transform);
		bonus.comboTextEffectPrefab = Prefab(AddParticles(Obj("ComboTextEffect"), 1)).transform;

		// Live rank: text, digits, infinity, next rank's score and the linking animation.
		GameObject rankObj = Obj("RankText", 2.5f, 7.7f, -5);
		var rank = Add<RankTextScript>(rankObj);
		Add<CameraShake>(rankObj).shakeAmount = 0.1f;
		rank.spriteManager = sm;
		rank.RankTextPlane = Obj("RankTextPlane", 0, 0, 0, rankObj.transform).transform;
		rank.infinityPlane = Obj("RankInfinity", 2, 0, 0, rankObj.transform).transform;
		rank.RankCount = GuiDigits("RankDigit", 4, 1.6f, 0.35f, rankObj.transform);
		rank.linkingObject = GuiTex("RankLinking", 0.62f, 0.95f, 96, 24);
		rank.linkingTextures = new[] { Tex("Linking1"), Tex("Linking2"), Tex("Linking3") };
		rank.nextRankObject = GuiTex("NextRank", 0.62f, 0.9f, 48, 24);
		rank.nextRankTextObject = Add<GUIText>(Obj("NextRankText", 0.66f, 0.91f));
		rank.nextRankTextShadowObject = Add<GUIText>(Obj("NextRankTextShadow", 0.662f, 0.908f));

		// Texts: HIGH SCORE, READY, GO, GAME OVER, and the item bonus score.
		GameObject highObj = Obj("HighScoreText", 0, 3, -6);
		var high = Add<HighScoreTextScript>(highObj);
		Add<Renderer>(highObj); Add<Animation>(highObj); Add<AudioSource>(highObj);
		high.particleIntervalTime = 0.15f;
		high.location_TopLeft = new Vector2(-7, 6);
		high.location_BottomLight = new Vector2(7, -2);
		high.particles = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			high.particles[i] = Prefab(AddParticles(Obj("HighScoreParticle" + (i + 1)), 1.5f).transform);
		}
		GameObject readyObj = Obj("ReadyText", 0, 2, -6);
		var ready = Add<ReadyTextScript>(readyObj);
		ready.spriteManager = sm;
		ready.textObject = readyObj.transform;
		GameObject goObj = Obj("GoText", 0, 2, -6);
		var go = Add<GoTextScript>(goObj);
		go.spriteManager = sm;
		go.textObject = goObj.transform;
		GameObject overObj = Obj("GameOverText", 0.4252889f, 11.83374f, -5.451596f);
		Add<GameOvetTextScript>(overObj); Add<Renderer>(overObj); Add<AudioSource>(overObj);
		GameObject bonusScoreObj = Obj("BonusScoreText", 0.3f, 0.5f);
		Add<GUIText>(bonusScoreObj);
		Add<ScoreTextScript>(bonusScoreObj);

		// Gauges: booster (bottom left, touch area), life (top right), item (bottom right, item mark).
		GameObject boosterObj = Obj("BoosterGage", -5.5f, -6.421239f, -5);
		var booster = Add<BoosterGageScript>(boosterObj);
		booster.spriteManager = sm;
		booster.hpGageBG = Obj("BoosterGageBG", 0, 0, 0, boosterObj.transform).transform;
		booster.hpGageBar = Obj("BoosterGageBar", 0, 0, -0.01f, boosterObj.transform).transform;
		booster.hpGageBarFULL = Obj("BoosterGageBarFull", 0, 0, -0.02f, boosterObj.transform).transform;
		booster.hpCarrot = Obj("BoosterCarrot", -4, 0.2f, -0.03f, boosterObj.transform).transform;
		booster.gageTouchObject = GuiTex("BoosterGageTouch", 0.225f, 0.08264875f, 440, 96);
		GameObject hpObj = Obj("HPGage", 6.5f, 7.8f, -5);
		var hp = Add<HPGageScript>(hpObj);
		hp.spriteManager = sm;
		hp.hpGageBG = Obj("HPGageBG", 0, 0, 0, hpObj.transform).transform;
		hp.hpGageBar = Obj("HPGageBar", 0, 0, -0.01f, hpObj.transform).transform;
		hp.hpGageText = Obj("HPGageText", -3.6f, 0, -0.01f, hpObj.transform).transform;
		GameObject itemObj = Obj("ItemGage", 5.5f, -6.421239f, -5);
		var item = Add<ItemGageScript>(itemObj);
		item.spriteManager = sm;
		item.itemGageBG = Obj("ItemGageBG", 0, 0, 0, itemObj.transform).transform;
		item.itemGageBar = Obj("ItemGageBar", 0, 0, -0.01f, itemObj.transform).transform;
		item.itemMark = GuiTex("ItemMark", 0.53f, 0.078f, 64, 64);
		item.itemMarkTextures = new[] { Tex("ItemMark_Missile"), Tex("ItemMark_MachineGun"), Tex("ItemMark_TripleMissile"), Tex("ItemMark_Laser"), Tex("ItemMark_Vaccum") };

		// Bomb button with its "xN" count; pause button at the top right.
		GUITexture bombObj = GuiTex("BombButton", 0.46f, 0.085f, 64, 64);
		Add<AudioSource>(bombObj.gameObject);
		var bomb = Add<BombButtonScript>(bombObj.gameObject);
		bomb.bombCount = 3;
		bomb.bombCountText = Add<GUIText>(Obj("BombCountText", 0.5f, 0.07f));
		GUITexture pause = GuiTex("PauseButton", 0.95f, 0.93f, 64, 64);

		// Windows.
		GuiWindow<GameOverScript>("GameOver");
		GuiWindow<GamePauseScript>("GamePause");
		var option = GuiWindow<OptionScript>("Option");
		option.syncTextures = new[] { Tex("Sync1"), Tex("Sync2") };
		option.howToPlay.howToPlayTextures = new[] { Tex("HowToPlay1"), Tex("HowToPlay2"), Tex("HowToPlay3"), Tex("HowToPlay4"), Tex("HowToPlay5") };
		GuiWindow<PopUpScript>("Popup");
		GuiWindow<TwitterScript>("Twitter");

		// Sound control, with the level's music.
		GameObject soundObj = Obj("SoundControl");
		Add<SoundControlScript>(soundObj);
		AudioSource bgm = Add<AudioSource>(soundObj);
		bgm.clip = Clip(xmas ? "BGM_Xmas" : "BGM_Main");
		bgm.loop = true;

		// Prefabs: an obstacle's score text, and the rank sign with its score and nick texts.
		GameObject obstacleScore = Obj("ObstacleScore");
		Add<GUIText>(obstacleScore);
		Add<ObstacleScoreScript>(obstacleScore);
		GameObject signObj = Obj("RankSign", 12, 0, -5);
		var sign = Add<RankSignScript>(signObj);
		sign.scoreText = Add<GUIText>(Obj("RankSignScore", 0, 0, 0, signObj.transform));
		sign.nickNameText = Add<GUIText>(Obj("RankSignNick", 0, 0, 0, signObj.transform));

		// The GUI's controller, made last so the parts it calls in Start have started.
		GameObject guiObj = Obj("GameGui");
		var gui = Add<GameGuiScript>(guiObj);
		Add<AudioSource>(guiObj);
		gui.gameScore = scoreObj.transform;
		gui.comboObject = comboObj.transform;
		gui.comboBonusText = bonusObj.transform;
		gui.comboStartCount = 2;
		gui.rankTextObject = rankObj.transform;
		gui.highScoreTextObject = highObj.transform;
		gui.readyText = readyObj.transform;
		gui.bonusScoreText = bonusScoreObj.guiText;
		gui.pauseButtonObject = pause;
		gui.pauseButtonTexture_n = Tex("pauseButtonTexture_n");
		pause.texture = gui.pauseButtonTexture_n;
		gui.obstacleScorePrefab = Prefab(obstacleScore.transform);
		gui.rankSignPrefab = Prefab(signObj.transform);
		Link(() => gui.rocket = Get("Rocket").transform);
	}

	// Digit planes in a row under a parent.
	Transform[] GuiDigits(string name, int count, float x, float step, Transform parent)
	{
		var digits = new Transform[count];
		for (int i = 0; i < count; i++)
			digits[i] = Obj(name + (i + 1), x + i * step, 0, -0.01f, parent).transform;
		return digits;
	}

	// A window: its script and the audio source for its button sound.
	T GuiWindow<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject go = Obj(name);
		Add<AudioSource>(go);
		return Add<T>(go);
	}

	// A GUITexture centred on a viewport position.
	GUITexture GuiTex(string name, float x, float y, float w, float h)
	{
		var t = Add<GUITexture>(Obj(name, x, y));
		t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return t;
	}
}
