using UnityEngine;

// 포켓볼 안의 펫 한 마리 (기본/보스)
public class InPocket : MonoBehaviour
{
	public int number;
	public UISprite sprite_mon;
}
