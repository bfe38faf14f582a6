/*
 * Shows a popup that pays out collected treasure rewards when tapped or automatically after a
 * five-second countdown. Other code fills the amounts through the public properties before showing
 * it; OnEnable starts one coroutine that arms clicks after 0.3 seconds and one that ticks the
 * visible countdown. AllReward grants gold, potions, stones and any making item, then zeroes every
 * amount.
 */
using System.Collections;
using ScottGarland;
using UnityEngine;

public class TreasureAllReward : MonoBehaviour
{
	private BigInteger tres_reward_gold;

	private int tres_reward_potion;

	private int tres_reward_ston;

	private int tres_reward_mk_item;

	private int tres_reward_mk_itemCnt;

	[SerializeField]
	private UILabel closeTime;

	/// <summary>
	/// False until the first OnEnable ends, so the making-item icon is set up only from the second
	/// showing on.
	/// </summary>
	private bool first;

	/// <summary>
	/// Clicks are ignored until ONL sets this, 0.3 seconds after each enable.
	/// </summary>
	private bool clickOn;

	private float tm = 5f;

	public BigInteger mTres_reward_gold
	{
		get
		{
			return this.tres_reward_gold;
		}
		set
		{
			this.tres_reward_gold = value;
		}
	}

	public int mTres_reward_potion
	{
		get
		{
			return this.tres_reward_potion;
		}
		set
		{
			this.tres_reward_potion = value;
		}
	}

	public int mTres_reward_ston
	{
		get
		{
			return this.tres_reward_ston;
		}
		set
		{
			this.tres_reward_ston = value;
		}
	}

	public int mTres_reward_mk_item
	{
		get
		{
			return this.tres_reward_mk_item;
		}
		set
		{
			this.tres_reward_mk_item = value;
		}
	}

	public int mTres_reward_mk_itemCnt
	{
		get
		{
			return this.tres_reward_mk_itemCnt;
		}
		set
		{
			this.tres_reward_mk_itemCnt = value;
		}
	}

	private void OnEnable()
	{
		this.clickOn = false;
		base.StartCoroutine(this.ONL());
		this.tm = 5f;
		this.closeTime.text = "5";
		base.StartCoroutine(this.CloseTime());
		if (this.first)
		{
			if (this.mTres_reward_mk_item == 0)
			{
				// A making item of 0 means none, so the item display is hidden.
				NGUITools.SetActive(GameManager.gm.bk_reward_object, false);
			}
			else
			{
				int[] array = GameDatabase.GetInstance().MakingItemArrNumber(this.mTres_reward_mk_item);
				GameManager.StringBuilderRemove();
				// The icon name joins the two numbers from MakingItemArrNumber, e.g. [2, 5] gives
				// "ms_2_5".
				GameManager.gm.bk_reward_mk_icon.spriteName = GameManager.sb.Append("ms_").Append(array[0]).Append("_").Append(array[1]).ToString();
				GameManager.gm.bk_reward_mk_icon.MakePixelPerfect();
				NGUITools.SetActive(GameManager.gm.bk_reward_object, true);
			}
		}
		this.first = true;
	}

	public void AllReward(bool popup_close)
	{
		// Gold is passed as its decimal string to CalculationMoneySave.
		GameManager.gm.CalculationMoneySave(this.mTres_reward_gold.ToString(), 1, false, false);
		GameDatabase.GetInstance().gInfoValue.PSD_Save(this.mTres_reward_potion, this.tres_reward_ston, 0, 0, true, true);
		Debug.Log(string.Concat(new object[]
        {
            "mTres_reward_mk_item :",
            this.mTres_reward_mk_item,
            ", mTres_reward_mk_itemCnt :",
            this.mTres_reward_mk_itemCnt
        }));
		// Granting a making item also refreshes the lists in the making popup.
		if (this.mTres_reward_mk_item != 0)
		{
			GameManager.gm.making_InDt.MakingItemDropIn(this.mTres_reward_mk_item, this.mTres_reward_mk_itemCnt, 1);
			GameManager.making_popup.m_init.MakingListStart();
			GameManager.making_popup.m_init.making_sm.MakingImteList();
			GameManager.gm.making_InDt.MakingPastComplete();
			GameManager.making_popup.mm_init.MMI_ListRef("item");
		}
		// After clearing, a second call from a click and the timer both firing finds every amount
		// at zero.
		this.mTres_reward_gold = 0;
		this.mTres_reward_potion = 0;
		this.mTres_reward_ston = 0;
		this.mTres_reward_mk_item = 0;
		this.mTres_reward_mk_itemCnt = 0;
		if (popup_close)
		{
			GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
		}
	}

	/// <summary>
	/// Each run waits one second, lowers tm by one and restarts itself; from 5 the label shows 4,
	/// 3, 2, 1, 0, and in the sixth second tm reaches -1 and the rewards are paid with the popup
	/// closed.
	/// </summary>
	private IEnumerator CloseTime()
	{
		yield return new WaitForSeconds(1f);
		this.tm -= 1f;
		if (this.tm < 0f)
		{
			this.AllReward(true);
			yield break;
		}
		this.closeTime.text = this.tm.ToString();
		base.StartCoroutine(this.CloseTime());
		yield break;
	}

	private IEnumerator ONL()
	{
		yield return new WaitForSeconds(0.3f);
		this.clickOn = true;
		yield break;
	}

	private void OnClick()
	{
		if (this.clickOn)
		{
			this.AllReward(true);
		}
	}
}
