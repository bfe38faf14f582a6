using UnityEngine;

// 제작 진행 상태 표시 (MakingMng 의 필드)
public class MakingProgressState : MonoBehaviour
{
}
