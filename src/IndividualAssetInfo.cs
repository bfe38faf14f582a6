public class IndividualAssetInfo
{
	// 번들 이름 "char_" + 소문자 이름
	public enum ResourcesType
	{
	}
}
