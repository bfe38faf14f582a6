/*
 * Steps through one story chapter's cuts, one per click, showing the sprite and text for nowPage
 * and closing after the last cut.
 */
using UnityEngine;

// 미터 스토리툰 팝업: 챕터의 컷을 탭할 때마다 넘겨 보여준다
public class StoryToonMng : MonoBehaviour
{
	[SerializeField]
	private UISprite spr_toon;
	[SerializeField]
	private UILabel label_story;

	public bool OptionOpen;				// 옵션에서 다시 보기
	public bool CheckOpen;				// 미터 도달로 처음 보기
	public bool playOpenMeterJump;		// 귀환(점프)한 미터의 스토리
	public int OpeionOpenMeter;
	public int CheckChapter;

	private int nowPage = 0;
	private int maxPage = 0;

	public void StoryChapterStart()
	{
		nowPage = 0;
		maxPage = StoryToonData.GetInstance().ChapterMaxTexture(CheckChapter);

		// Chapters are 1-based, so chapter 1 saves StoryMeterCheck[0].
		if (CheckOpen)
			StoryToonData.GetInstance().StoryOpenChapterSave(StoryToonData.GetInstance().StoryMeterCheck[CheckChapter - 1]);

		PageView();
	}

	void PageView()
	{
		int[] sIdx = StoryToonData.GetInstance().StorySpriteIdx(CheckChapter, nowPage);
		GameManager.StringBuilderRemove();
		spr_toon.spriteName = GameManager.sb.Append("story_").Append(CheckChapter).Append("_").Append(sIdx[0]).ToString();
		// The stored text uses a literal backslash-n, which is replaced here by a real line break.
		label_story.text = GameDatabase.GetInstance().J_StoryText[CheckChapter.ToString()].Obj[nowPage.ToString()].Str.Replace("\\n", "\n");
	}

	void OnClick()
	{
		nowPage++;
		// Pages 0 to maxPage are all shown, so maxPage 4 means five pages before the popup closes.
		if (nowPage > maxPage)
		{
			GameManager.gm.POPUP_CLOSE(gameObject, 0);
			return;
		}
		PageView();
	}
}
