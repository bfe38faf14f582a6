public static class DeviceInfoManager
{
	// 서버 번들 패치 버전
	public const string PATCH_VER = "1";
}
