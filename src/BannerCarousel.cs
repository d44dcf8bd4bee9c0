/*
 * Serializable banner records: a type and percentage, with url and texture added for game banners.
 */
using UnityEngine;

[System.Serializable]
public class AdAndGameBannerInfo
{
	public string type;
	public int percentage;
}

[System.Serializable]
public class GameBannerInfo
{
	public int type;
	public int percentage;
	public string url;
	public Texture2D texture;
}
