/*
 * Each time it is enabled, it moves the object to startPos and hides it again after showTime
 * seconds.
 */
using UnityEngine;

// 코인/아이템 획득 연출 (startPos 에서 나타났다가 사라짐)
public class ObjectITweener : MonoBehaviour
{
	public Vector2 startPos;
	public UISprite etcSpr;
	public UILabel etcLab;
	public float showTime = 0.6f;

	void OnEnable()
	{
		transform.localPosition = new Vector3(startPos.x, startPos.y, 0f);
		Invoke("TweenEnd", showTime);
	}

	void TweenEnd()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
