using UnityEngine;
using System.Collections.Generic;

// 유물 판매, 데이던전, 던전검, 스킬 저장
public partial class GameManager : MonoBehaviour
{
	// 유물 판매 확인 팝업 (확인 버튼: RelicsSell, etcNumber = 유물, getObject.name = 레벨)
	public void ReliceNoticPopUp(int idx, int level, int sellSton, long refund)
	{
		// The popup is built once and reused. The label and OK button are looked up only on that
		// first build and kept in fields.
		if (obj_ReliceSell == null)
		{
			obj_ReliceSell = PopUpCreate("popup_relic_sell", swordUIBoxPopUpParent.transform);
			// Passing true includes inactive children, so the lookups work while the popup is
			// still hidden.
			foreach (Transform t in obj_ReliceSell.GetComponentsInChildren<Transform>(true))
			{
				if (t.name == "Label_sell_notice") label_ReliceSellNotice = t.GetComponent<UILabel>();
				if (t.name == "Button-ok") bmng_ok = t.GetComponent<ButtonMng>();
			}
		}
		// Fills the two placeholders of string 580. The refund gets group separators, e.g. 1234567
		// shows as 1,234,567 in an English culture.
		string[] value = { sellSton.ToString(), string.Format("{0:n0}", refund) };
		label_ReliceSellNotice.text = GameDatabase.GetInstance().StringChangeInput(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[580], value).Replace("\\n", "\n");
		// The OK button carries the relic in etcNumber and this label in getObject, so the level
		// travels as the label's object name.
		label_ReliceSellNotice.gameObject.name = level.ToString();
		bmng_ok.bt = ButtonTag.RelicsSell;
		bmng_ok.etcNumber = idx;
		bmng_ok.getObject = label_ReliceSellNotice.gameObject;
		POPUP_OPEN(obj_ReliceSell);
	}

	// 서버 응답(RelicDeleteRecv)이 스톤 차감, 환급, 유물 삭제를 한다
	public void ReliceSellSuccess(int rltype, int level, int stonConsume, int haveSton)
	{
		// The overlay opens before the request. The stone, refund and relic changes happen in the
		// reply handler, not here.
		LoadingOpen("null");
		NetworkManager.Instance.RelicDeleteSender(rltype, level, stonConsume, haveSton);
		POPUP_CLOSE(obj_ReliceSell, 0);
	}

	// 0.25초마다 호출 (InvokeRepeating): 유물의 주기 효과는 src 에 표가 없어 아직 할 일이 없다
	private void RelicsSkillActive()
	{
	}

	// 장비 탭을 닫을 때 바뀐 스킬 레벨만 서버에 보낸다
	public void SKillDataUpdate(List<int> old)
	{
		if (old.Count == 0) // 첫 방문: OnEnable 이 Start 보다 먼저라 이전 값이 없다
			NetworkManager.Instance.SkillUpdateSender();
		// Each index matches the same slot of userData4. At most one send: it stops at the first
		// skill whose stored value differs from the snapshot, and sends nothing if all match.
		for (int i = 0; i < old.Count; i++)
		{
			if (GameDatabase.GetInstance().DictionaryGetData("userData4", i) != old[i].ToString())
			{
				NetworkManager.Instance.SkillUpdateSender();
				return;
			}
		}
	}

	// -501: 입장 대기, -502: 보상 받을 컨텐츠 없음
	public void DayDungeonInError(int code)
	{
		LoadingClose();
		// Only -502 maps to text 132; every other code shows 131.
		NotiTextPopUp(code == -502 ? 132 : 131, null, ButtonTag.PopUpCloseNoAction, false, true);
	}

	public void DayDungeonListTap(int type)
	{
		// The type must be set before OnStart, which builds the list for it.
		day_DglevelInit.DayDg_Type = type;
		POPUP_TapList_CLOSE(null);
		POPUP_TapList_OPEN(tap_dg_list);
		day_DglevelInit.OnStart();
	}

	// 데이던전 맵과 몬스터로 바꾼다 (DayDungeonStart 뒤 1.2초)
	private void DayDungeonMapChange()
	{
		NGUITools.SetActive(ETC_ANIMATION[0].gameObject, false);
		NGUITools.SetActive(ETC_GAMEOBJECT[21], true);
		NGUITools.SetActive(ETC_GAMEOBJECT[22], false);
		StageMapLoad("daydungeon");
		tempNowFourMonster.Clear();
		temp_monCnt.Clear();
		MonsterEnemyInit("daydungeon");
		// Uses the type and level chosen in the list, after the monsters for the day dungeon are
		// created.
		GameDatabase.GetInstance().gInfoValue.DayDungeonMonsterAbility(day_DglevelInit.DayDg_Type, day_DglevelInit.DayDg_LvNumber);
		mBossUpdate = false;
		mBossAttackStart = false;
		// Set before ViewInfoRefresh, which reads gType to pick the dungeon sword level and atlas.
		gType = GameType.DayDungeon;
		ViewInfoRefresh();
		SetMonsterName();
	}

	public void DungeonSwordUpgrade()
	{
		if (dungeon_SwordMng == null)
			dungeon_SwordMng = PopUpCreate("popup_dungeon_sword_upgrade", swordUIBoxPopUpParent.transform).GetComponent<DungeonSwordMng>();
		dungeon_SwordMng.SetInfo();
		POPUP_OPEN(dungeon_SwordMng.gameObject);
	}

	// 스킬 동작의 끝 (스킬 클립의 마지막 이벤트): 다시 쓸 수 있다
	public void SkillOneEnd()
	{
		K_s = KANGTA_State.OFF;
	}

	public void SkillTwooEnd()
	{
		G_s = GRIGI_State.OFF;
	}
}
