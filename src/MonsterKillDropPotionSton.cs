/*
 * A potion or stone drop that springs out, counts down from 5 and waits for a tap before flying to
 * Target. On each enable it restarts the spring tween and labels, then runs DropTime, which ticks
 * once a second, hides the object when time runs out, or taps for the player when AngelFinger is
 * set. OnClick sets oClick, which ends the countdown chain, and moves the object with iTween.
 * DropPotioSton then adds drop_cnt to the stored potion or stone count and hides the object.
 * Target is read from GameManager in Start, so a tap before Start has run has no destination.
 */
using UnityEngine;
using System.Collections;

public class MonsterKillDropPotionSton : MonoBehaviour {

	public iTween.LoopType loopYype = iTween.LoopType.none;

	public Vector3 startPos;
	public Transform Target = null;
	public Transform ThisTrans;

	private Hashtable tweenParam = new Hashtable();
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public float duration = 0.25f; // 객체가 이동하는데 걸리는 시간

	public int drop_type = 0;     //0: 포션 , 1: 스톤
	public int drop_cnt = 0;
	public UISprite drop_icon;

	[SerializeField]
	private Vector3[] tweenP_V3;
	[SerializeField]
	private TweenPosition tweenP;

	[SerializeField]
	float dtime = 5; 
	[SerializeField]
	private UILabel lab_touch;
	[SerializeField]
	private UILabel lab_dropCnt;
	[SerializeField]
	private AttackSpriteEffect AngelFinger;

	private bool first = false;

	private bool  oClick = false;

	void Awake () 
	{

	}

	void Start () 
	{
		Target = GameManager.gm.ETC_GAMEOBJECT[1].gameObject.transform; 


	}
	void OnEnable()
	{

		// first is false only on the very first enable, so that activation is silent; later
		// enables play the sound when Option_Sound is 0.
		if(first && GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			SoundMgr.GetInstance.etc_effect[0].Play();
		}
		first = true;

		lab_touch.enabled = true;
		lab_touch.enabled = true;

		// Resets the spring-out tween so each reuse of the pooled object animates from zero to
		// tweenP_V3[0] again.
		tweenP.ResetToBeginning();
		tweenP.from = Vector3.zero;
		tweenP.to = tweenP_V3[0];
		tweenP.enabled = true;

		// Resetting dtime here lets a re-enabled drop get a full countdown.
		dtime = 5;
		GameManager.StringBuilderRemove();
		lab_touch.text = GameManager.sb.Append("TOUCH").Append("[FF0000FF]").Append(dtime).Append("[-]").ToString();
		GameManager.StringBuilderRemove();
		lab_dropCnt.text = GameManager.sb.Append("x").Append(drop_cnt).ToString();
		oClick = false;
		StartCoroutine(DropTime());

	}

	IEnumerator DropTime()
	{
		yield return new WaitForSeconds(1f);

		// With AngelFinger the drop collects itself 1.2 seconds after appearing, with no tap
		// needed.
		if (GameDatabase.GetInstance().gInfoValue.AngelFinger) {
			AngelFinger.enabled = true;
			yield return new WaitForSeconds(0.2f);
			oClick = true;
			OnClick ();
		}

		// oClick is set by OnClick, so this is what ends the countdown chain once the drop has
		// been collected.
		if (oClick)  yield break;


		// While a popup is open the tick neither decrements nor hides the drop, so the countdown
		// pauses.
		if(!GameManager.gm.nowPopup)
		{
			// Trace: dtime goes 5, 4, 3, 2, 1, 0 on successive ticks, and the tick after it
			// reaches 0 hides the object, about six seconds without popups.
			if(dtime <= 0 && !oClick)
			{
				NGUITools.SetActive(this.gameObject, false);
				yield break;

			}
			dtime = dtime-1;
			GameManager.StringBuilderRemove();
			lab_touch.text = GameManager.sb.Append("TOUCH ").Append("[FF0000FF]").Append(dtime).Append("[-]").ToString();
		}
	   // Each tick starts a fresh coroutine instead of looping, and the chain stops only through
	   // the yield break paths above.
	   StartCoroutine(DropTime());

	}



	private void StartITween(string moveEndStr) 
	{
		Vector3 targetPos = this.Target.position;

		tweenParam = new Hashtable();
		tweenParam.Clear();
		tweenParam.Add("easetype", easeType);
		tweenParam.Add("time", duration); 
		tweenParam.Add("position", targetPos);
	   
		// iTween calls the named method on this object when the move finishes, which is how
		// DropPotioSton runs.
		tweenParam.Add("oncomplete", moveEndStr);
		
	   
		iTween.MoveTo(this.gameObject, tweenParam);

	}
	
	private void OnClick() 
	{
        GameManager.gm.mOneLineMaxDropPs = GameManager.gm.mOneLineMaxDropPs + 1 ;


		if(GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			SoundMgr.GetInstance.etc_effect[2].Play();
		}
		StopCoroutine("DropTime");
		oClick = true;
		lab_touch.enabled = false;
		tweenP.enabled = false;
		StartITween("DropPotioSton"); 
		
	}

	private void DropPotioSton()
	{
		if(drop_type == 0)
		{
			// Slot 3 of userData0 holds the potion count as a string, which is parsed, increased
			// and stored back: "12" with drop_cnt 3 becomes "15". A non-numeric value makes
			// int.Parse throw.
			int temp_potion = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",3));
			GameDatabase.GetInstance().DictionarySetData("userData0",3,(temp_potion+drop_cnt)+"");

			GameManager.gm.MoneyViewRefresh("potion",true);
		}
		else if(drop_type == 1)
		{
			// Slot 4 of userData0 holds stones and is updated the same way. A drop_type other than
			// 0 or 1 changes no count and only hides the object.
			int temp_ston = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",4));
			GameDatabase.GetInstance().DictionarySetData("userData0",4,(temp_ston+drop_cnt)+"");

			GameManager.gm.MoneyViewRefresh("ston",true);
		}

		NGUITools.SetActive(this.gameObject, false);

	}




}
