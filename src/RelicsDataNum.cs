// 유물 번호 (rebrithValue / GetRelicsBoolCheck 의 인덱스)
public static class RelicsDataNum
{
	public const int id_5_Ash = 5;
	public const int id_11_Crystal = 11;
	public const int id_14_AccSpiritTree = 14;
	public const int id_15_AccSpiritArrow = 15;
}
