using UnityEngine;

// 인터넷 연결 상태 확인 (씬에 놓이는 컴포넌트, 확인은 NetworkManager.InternetReachability)
public class InternetChecker : MonoBehaviour
{
}
