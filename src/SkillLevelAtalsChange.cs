using UnityEngine;

// 스킬 진화 단계(userData0 29 강타, 30 그리이)에 맞는 스킬 아이콘으로 교체
public class SkillLevelAtalsChange : MonoBehaviour
{
	[SerializeField]
	private int skill_num;		// 0 = 강타, 1 = 그리이
	[SerializeField]
	private UISprite spr_skill;
	[SerializeField]
	private string spr_name = "small_skill_one_up_";

	public void GetSkillLevelAtlas()
	{
		int evo = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29 + skill_num));
		GameManager.StringBuilderRemove();
		spr_skill.spriteName = GameManager.sb.Append(spr_name).Append(evo).ToString();
	}
}
