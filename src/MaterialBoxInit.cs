using UnityEngine;

// 상점의 재료 상자 목록
public class MaterialBoxInit : MonoBehaviour
{
}
