// 가족(종족)별 일러스트 번호: 100레벨, 최대(200)레벨, 진화 5레벨
public static class IllustratorClass
{
	private const int familyCount = 37;
	private const int ever5Count = 28;

	public static int[] f100_dKey = Keys(50, familyCount);
	public static int[] f200_dKey = Keys(50 + familyCount, familyCount);
	public static int[] fEver5_dKey = Keys(50 + familyCount * 2, ever5Count);

	static int[] Keys(int first, int count)
	{
		int[] k = new int[count];
		for (int i = 0; i < count; i++)
			k[i] = first + i;
		return k;
	}

	// 시작할 때: 진화 5레벨에 이른 가족의 일러스트를 아직 받지 않았으면 연다
	public static void IllustState()
	{
		for (int i = 0; i < fEver5_dKey.Length; i++)
		{
			if (FamilyClass.GetEverLevel(i) >= 5 && GameDatabase.GetInstance().DictionaryGetData("userData6", fEver5_dKey[i]) == "0")
			{
				GameManager.StringBuilderRemove();
				GameManager.gm.IllustType(GameManager.sb.Append("familyEver5_").Append(i).ToString(), false);
			}
		}
	}
}
