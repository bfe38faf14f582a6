/*
 * Scrolls both road materials together while moveState is MOVE, and fades them through dark to
 * swap textures.
 */
using System.Collections;
using UnityEngine;

// 배경 길 스크롤 (플레이어가 달릴 때 텍스처 이동) 과 맵 전환
public class Scroll_Mapping : MonoBehaviour
{
	public int mapNumber;
	public MoveState moveState = MoveState.STOP;
	public Renderer rendererRoad;
	public Renderer rendererRoadTile;
	public Vector2 uvAnimationRate_roadBg = new Vector2(0.5f, 0f);

	Vector2 uvOffset = Vector2.zero;

	void Update()
	{
		if (moveState != MoveState.MOVE)
			return;
		// The offset grows by rate × deltaTime each frame, so at 0.5 per second it moves one full
		// texture width in 2 s.
		uvOffset = new Vector2(uvOffset.x + uvAnimationRate_roadBg.x * Time.deltaTime, uvOffset.y + uvAnimationRate_roadBg.y * Time.deltaTime);
		rendererRoad.material.SetTextureOffset("_MainTex", uvOffset);
		rendererRoadTile.material.SetTextureOffset("_MainTex", uvOffset);
	}

	// 어둡게 -> 텍스처 교체 -> 밝게
	public IEnumerator StartTweenColor(Texture2D road, Texture2D tile)
	{
		// Runs ten steps of 0.03 s each; the last value is about 0.1, so the road dims without
		// going fully black.
		for (float a = 1f; a > 0f; a -= 0.1f)
		{
			SetColor(a);
			yield return new WaitForSeconds(0.03f);
		}
		rendererRoad.material.mainTexture = road;
		rendererRoadTile.material.mainTexture = tile;
		for (float a = 0f; a < 1f; a += 0.1f)
		{
			SetColor(a);
			yield return new WaitForSeconds(0.03f);
		}
		// The fade-in loop stops below 1, so this final call restores full brightness.
		SetColor(1f);
	}

	void SetColor(float v)
	{
		Color c = new Color(v, v, v);
		rendererRoad.material.SetColor("_Color", c);
		rendererRoadTile.material.SetColor("_Color", c);
	}
}
