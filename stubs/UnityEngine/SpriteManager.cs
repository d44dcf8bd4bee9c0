// Stand-in for the SpriteManager script (SpriteManager, LinkedSpriteManager, Sprite): keeps each sprite's state
// (client object, size, UVs over the atlas, offset, colour, hidden, draw order) and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
	public SpriteManager manager;
	public GameObject client;
	public float width;
	public float height;
	public bool billboarded;
	public Vector2 lowerLeftUV;
	public Vector2 uvDimensions;
	public Vector3 offset;
	public Color color = new Color(1f, 1f, 1f, 1f);
	public bool hidden;

	public void SetSizeXY(float width, float height)
	{
		this.width = width;
		this.height = height;
		hidden = width == 0 || height == 0;
	}

	public void SetColor(Color color)
	{
		this.color = color;
	}
}

public class SpriteManager : MonoBehaviour
{
	// Pixel size of the atlas texture the UVs are taken over; the level may set it.
	public int textureWidth = 1024;
	public int textureHeight = 1024;
	// All sprites, back to front.
	public List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
	{
		Sprite s = new Sprite();
		s.manager = this;
		s.client = client;
		s.width = width;
		s.height = height;
		s.billboarded = billboarded;
		s.lowerLeftUV = PixelCoordToUVCoord(leftPixelX, bottomPixelY);
		s.uvDimensions = PixelSpaceToUVSpace(pixelWidth, pixelHeight);
		sprites.Add(s);
		return s;
	}

	public void HideSprite(Sprite s)
	{
		s.hidden = true;
	}

	public void ShowSprite(Sprite s)
	{
		s.hidden = false;
	}

	public void MoveToFront(Sprite s)
	{
		sprites.Remove(s);
		sprites.Add(s);
	}

	// Pixel (x from the left, y from the top) to UV (origin bottom-left).
	public Vector2 PixelCoordToUVCoord(int x, int y)
	{
		return new Vector2((float)x / textureWidth, 1f - (float)y / textureHeight);
	}

	public Vector2 PixelSpaceToUVSpace(int width, int height)
	{
		return new Vector2((float)width / textureWidth, (float)height / textureHeight);
	}
}

public class LinkedSpriteManager : SpriteManager
{
}
