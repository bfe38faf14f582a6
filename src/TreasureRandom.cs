/*
 * Runs a timed mini-game in which a treasure box moves along a tween and must be hit within 10
 * seconds. OnEnable resets hit points, timer and box grade and starts a coroutine that keeps
 * randomising the tween speed; FixedUpdate advances the timer, spins the wheels in the direction
 * of travel and hides the box on timeout. TreasureHit grants the reward when hit points reach
 * zero, and the shared close flag keeps timeout and hit from both acting.
 */
using System;
using System.Collections;
using UnityEngine;

public class TreasureRandom : MonoBehaviour
{
	[SerializeField]
	private UILabel label_time;

	[SerializeField]
	private UISprite sprite_treasure;

	[SerializeField]
	private Transform object_trn;

	[SerializeField]
	private TweenPosition tp;

	[SerializeField]
	private Transform[] wheel;

	/// <summary>
	/// One hit point per box, so the first hit opens it.
	/// </summary>
	private long rndTreasureHp_def = 1L;

	private long rndTreasureHp_now;

	private int rating = 1;

	private bool close;

	private float timedd = 10f;

	/// <summary>
	/// When true the grade comes from TreasureRating; when false it is 0.
	/// </summary>
	public bool boxType;

	private bool frist;

	private float tempX1;

	private float tempX2;

	private bool wheelLR;

	private float trnXposTime = 0.1f;

	private void OnEnable()
	{
		// The sound is skipped on the first enable and plays only when Option_Sound is 0.
		if (this.frist && GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			SoundMgr.GetInstance.etc_effect[0].Play();
		}
		this.frist = true;
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
		int nStage = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		this.rndTreasureHp_now = this.rndTreasureHp_def;
		this.timedd = 10f;
		if (this.boxType)
		{
			this.rating = GameDatabase.GetInstance().gInfoValue.TreasureRating(num, 1);
		}
		else
		{
			this.rating = 0;
		}
		GameManager.sb.Remove(0, GameManager.sb.Length);
		// The sprite name carries the grade, e.g. grade 3 gives "ui_TreasureBox_3".
		this.sprite_treasure.spriteName = GameManager.sb.Append("ui_TreasureBox_").Append(this.rating).ToString();
		this.sprite_treasure.MakePixelPerfect();
		this.close = false;
		base.StartCoroutine(this.TreasureSpdRnd());
		// The starting x is the first sample for the travel-direction check.
		this.tempX1 = this.object_trn.localPosition.x;
	}

	private void FixedUpdate()
	{
		// While a popup is open or the round has ended, the tween stops and the timer is frozen.
		if (GameManager.gm.nowPopup || this.close)
		{
			if (this.tp.enabled)
			{
				this.tp.enabled = false;
			}
			return;
		}
		if (!this.tp.enabled)
		{
			this.tp.enabled = true;
		}
		this.timedd -= Time.deltaTime * Time.timeScale;
		// "N1" shows one decimal, e.g. 7.46 as "7.5".
		this.label_time.text = this.timedd.ToString("N1");
		this.trnXposTime -= Time.deltaTime * Time.timeScale;
		this.tempX2 = this.object_trn.localPosition.x;
		// Every 0.1 seconds the current x is compared with the previous sample; an increase means
		// the box moves right.
		if (this.trnXposTime < 0f)
		{
			if (this.tempX1 < this.tempX2)
			{
				this.wheelLR = true;
			}
			else
			{
				this.wheelLR = false;
			}
			this.tempX1 = this.object_trn.localPosition.x;
			this.trnXposTime = 0.1f;
		}
		if (this.wheelLR)
		{
			// Moving right turns both wheels by -20 degrees per physics step, moving left by +20.
			this.wheel[0].Rotate(0f, 0f, -20f);
			this.wheel[1].Rotate(0f, 0f, -20f);
		}
		else
		{
			this.wheel[0].Rotate(0f, 0f, 20f);
			this.wheel[1].Rotate(0f, 0f, 20f);
		}
		// On timeout ETC_GAMEOBJECT[8] appears at the box position and the box is hidden without a
		// reward.
		if (this.timedd <= 0f)
		{
			base.StopCoroutine("TreasureSpdRnd");
			GameManager.gm.ETC_GAMEOBJECT[8].transform.localPosition = this.object_trn.localPosition;
			NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[8], true);
			this.timedd = -1f;
			this.label_time.text = "0";
			this.close = true;
			NGUITools.SetActive(base.gameObject, false);
		}
	}

	private IEnumerator TreasureSpdRnd()
	{
		yield return new WaitForSeconds(2f);
		// The int overload of Random.Range excludes its maximum, so the duration becomes 2, 3 or 4
		// seconds.
		this.tp.duration = UnityEngine.Random.Range(2, 5);
		base.StartCoroutine(this.TreasureSpdRnd());
		yield break;
	}

	public void TreasureHit()
	{
		if (this.close)
		{
			return;
		}
		if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			SoundMgr.GetInstance.etc_effect[2].Play();
		}
		this.rndTreasureHp_now -= 1L;
		if (this.rndTreasureHp_now <= 0L)
		{
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(18);
			this.timedd = -1f;
			this.label_time.text = "0";
			this.close = true;
			GameManager.gm.ETC_GAMEOBJECT[8].transform.localPosition = this.object_trn.localPosition;
			NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[8], true);
			// Grade 0 sends the field reward from the box position; any other grade opens the
			// treasure box reward at that grade.
			if (this.rating == 0)
			{
				GameManager.gm.BoxRewardFieldItween(this.rating, this.object_trn.localPosition);
			}
			else
			{
				GameManager.gm.TreasureBox(this.rating, string.Empty, this.boxType);
			}
			NGUITools.SetActive(base.gameObject, false);
		}
	}
}
