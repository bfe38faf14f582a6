/*
 * Runs a visible countdown on a popup and, when it reaches zero, performs the close or reward
 * action picked by the type string. For the listed types OnEnable resets the timer with stop set,
 * locks the buttons and arranges type-specific objects in etc; after close_btnOnTime a delayed
 * Invoke re-enables buttons, and ButtonMngEnable also clears stop, which lets Update count down
 * from delay. At zero Update locks the buttons again and calls TreasureTimeSetObjectFalse once,
 * guarded by stop. OnDisable resets the timer and leaves every button disabled for the next
 * showing.
 */
using ScottGarland;
using System.Text;
using UnityEngine;

public class TimeDelayObjectEnable : MonoBehaviour
{
	/// <summary>
	/// Selects both the setup in OnEnable and the action at timeout; it must match one of the
	/// literal strings compared there.
	/// </summary>
	public string type = string.Empty;

	public UILabel label_time;

	[SerializeField]
	private float close_btnOnTime = 1f;

	[SerializeField]
	private ButtonMng bMng;

	[SerializeField]
	private ButtonMng[] bMngList;

	[SerializeField]
	private GameObject[] etc;

	/// <summary>
	/// Countdown length in seconds, copied into timedd on each enable and disable.
	/// </summary>
	public float delay = 5f;

	private StringBuilder tsb = new StringBuilder();

	public float timedd;

	/// <summary>
	/// While true Update does not count; it is also set after the timeout action so that action
	/// runs once per showing.
	/// </summary>
	public bool stop;

	private void OnEnable()
	{
		string text;
		if ((text = this.type) != null)
		{
			if (!(text == "sword_upgrade_result"))
			{
				// Types outside this list return here and leave timedd and stop as they are.
				if (!(text == "bossattacktime_fail") && !(text == "bossattacktime_success") && !(text == "bossattacktime_notif") && !(text == "sword_upgrade_resultXXXXX") && !(text == "treasure_popup1") && !(text == "tres_reward_all") && !(text == "ads_finishReward_p") && !(text == "ads_finishReward_s") && !(text == "rebirth_notic_popup") && !(text == "longtimereward") && !(text == "review") && !(text == "popup_review_gps_reward") && !(text == "making_high_ston"))
				{
					return;
				}
				this.label_time.text = string.Empty;
				this.timedd = this.delay;
				this.stop = true;
				if (this.bMng != null)
				{
					this.bMng.enabled = false;
				}
				else if (base.GetComponent<ButtonMng>() != null)
				{
					// With no bMng assigned, a ButtonMng on this same object is adopted and
					// locked.
					this.bMng = base.GetComponent<ButtonMng>();
					this.bMng.enabled = false;
				}
				string text2;
				if ((text2 = this.type) != null)
				{
					if (!(text2 == "bossattacktime_notif"))
					{
						if (!(text2 == "rebirth_notic_popup"))
						{
							if (!(text2 == "making_high_ston"))
							{
								if (!(text2 == "bossattacktime_success"))
								{
									if (text2 == "review" || text2 == "popup_review_gps_reward")
									{
										if (this.bMngList.Length > 0)
										{
											for (int i = 0; i < this.bMngList.Length; i++)
											{
												this.bMngList[i].enabled = false;
											}
											// Only the list is re-enabled by this Invoke; the main
											// button and the countdown start come from the
											// ButtonMngEnable Invoke after the switch.
											base.Invoke("ButtonMngListEnable", this.close_btnOnTime);
										}
									}
									else if (text2 == "treasure_popup1")
									{
										if (this.bMngList.Length > 0)
										{
											for (int j = 0; j < this.bMngList.Length; j++)
											{
												this.bMngList[j].enabled = false;
											}
										}
										// With a video ad available, boxes etc[0] to etc[4] get
										// sprites ui_TreasureBox_1 to _5 and the label etc[5] is
										// cleared; otherwise every element but the last is grayed
										// and etc[5] shows entry 450 of etc_string. Either way etc
										// needs at least six elements.
										if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
										{
											for (int k = 0; k < 5; k++)
											{
												this.etc[k].GetComponent<UISprite>().spriteName = "ui_TreasureBox_" + (k + 1);
											}
											this.etc[5].GetComponent<UILabel>().text = string.Empty;
										}
										else
										{
											for (int l = 0; l < this.etc.Length - 1; l++)
											{
												this.etc[l].GetComponent<UISprite>().spriteName = "ui_TreasureBox_2gray";
											}
											this.etc[5].GetComponent<UILabel>().text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[450];
										}
										base.Invoke("ButtonMngListEnable", this.close_btnOnTime);
									}
								}
								else
								{
									NGUITools.SetActive(this.etc[0], true);
								}
							}
							else
							{
								NGUITools.SetActive(this.etc[0], true);
							}
						}
						else
						{
							NGUITools.SetActive(this.etc[0], true);
						}
					}
					else
					{
						// The stored boss step from userData1 decides where GameManager places
						// etc[0].
						int bossMonsterStep = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
						this.etc[0].transform.localPosition = GameManager.gm.BossTapInfoPos(bossMonsterStep);
					}
				}
				// Each listed type except sword_upgrade_result reaches this call; with delay 5 and
				// close_btnOnTime 1, the label counts down from 5 starting one second after the
				// popup opens.
				base.Invoke("ButtonMngEnable", this.close_btnOnTime);
				return;
			}
			else
			{
				this.label_time.text = string.Empty;
				this.timedd = this.delay;
				this.stop = true;
				if (this.bMng != null)
				{
					this.bMng.enabled = false;
				}
				// This branch schedules only ButtonMngListEnable, which does not clear stop.
				base.Invoke("ButtonMngListEnable", this.close_btnOnTime);
				return;
			}
		}
	}

	/// <summary>
	/// Hides every object in etc through NGUITools.
	/// </summary>
	private void SetObjectFalse()
	{
		for (int i = 0; i < this.etc.Length; i++)
		{
			NGUITools.SetActive(this.etc[i], false);
		}
	}

	/// <summary>
	/// Resetting timedd and clearing stop prepares the next enable; buttons stay disabled until an
	/// Invoke turns them on.
	/// </summary>
	private void OnDisable()
	{
		this.timedd = this.delay;
		this.stop = false;
		if (this.bMng != null)
		{
			this.bMng.enabled = false;
		}
		if (this.bMngList.Length > 0)
		{
			for (int i = 0; i < this.bMngList.Length; i++)
			{
				this.bMngList[i].enabled = false;
			}
		}
	}

	private void ButtonMngEnable()
	{
		if (this.bMng != null)
		{
			this.bMng.enabled = true;
		}
		this.stop = false;
	}

	/// <summary>
	/// Unlike ButtonMngEnable, this leaves stop unchanged.
	/// </summary>
	private void ButtonMngListEnable()
	{
		for (int i = 0; i < this.bMngList.Length; i++)
		{
			this.bMngList[i].enabled = true;
		}
	}

	private void Update()
	{
		if (this.stop)
		{
			return;
		}
		// Counting also holds while GameManager.gm.illustPause is set.
		if (GameManager.gm.illustPause)
		{
			return;
		}
		this.timedd -= Time.deltaTime * Time.timeScale;
		// "N0" rounds to a whole number, so 4.6 seconds left shows as "5".
		this.label_time.text = this.timedd.ToString("N0");
		// At zero the buttons are locked and the label pinned to "0" before the type action, and
		// stop is set after it so it fires once.
		if (this.timedd <= 0f && !this.stop)
		{
			if (this.bMng != null)
			{
				this.bMng.enabled = false;
			}
			if (this.bMngList.Length > 0)
			{
				for (int i = 0; i < this.bMngList.Length; i++)
				{
					this.bMngList[i].enabled = false;
				}
			}
			this.label_time.text = "0";
			this.TreasureTimeSetObjectFalse();
			this.stop = true;
		}
	}

	/// <summary>
	/// Maps the type to its timeout action: review closes this popup; popup_review_gps_reward
	/// grants the review reward and then closes; treasure_popup1 sends the box reward toward
	/// ETC_GAMEOBJECT[7] without closing; tres_reward_all pays out the collected rewards without
	/// closing; the two ads_finishReward types do nothing here.
	/// </summary>
	private void TreasureTimeSetObjectFalse()
	{
		string text;
		if ((text = this.type) != null)
		{
			if (!(text == "review"))
			{
				if (!(text == "popup_review_gps_reward"))
				{
					if (!(text == "treasure_popup1"))
					{
						if (!(text == "tres_reward_all"))
						{
							if (!(text == "ads_finishReward_p") && !(text == "ads_finishReward_s"))
							{
								if (!(text == "sword_upgrade_result"))
								{
									if (!(text == "bossattacktime_success"))
									{
										if (!(text == "bossattacktime_fail"))
										{
											if (!(text == "bossattacktime_notif"))
											{
												if (!(text == "rebirth_notic_popup"))
												{
													if (!(text == "longtimereward"))
													{
														if (text == "making_high_ston")
														{
															NGUITools.SetActive(this.etc[0], false);
															GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
														}
													}
													else
													{
														// The reward amount is parsed from the name of the
														// object bMng.getObject returns, so this type needs
														// bMng set and that name holding a money value.
														BigInteger a = GameDatabase.GameDatabaseConvertBigIntegerMoney(this.bMng.getObject.name);
														GameManager.gm.LongTimeReward(a);
													}
												}
												else
												{
													NGUITools.SetActive(this.etc[0], false);
													GameManager.gm.JuvenSuccessClose();
												}
											}
											else
											{
												GameManager.gm.now_MonsterObjMng.DelayBossAttackStart();
												GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
											}
										}
										else
										{
											// A failed boss fight hides ETC_GAMEOBJECT[3] and
											// calls BossFail in a normal game, or pauses and ends
											// the run in a day dungeon; the popup closes for any
											// game type.
											if (GameManager.gm.gType == GameType.Normal)
											{
												NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[3], false);
												GameManager.gm.BossFail();
											}
											else if (GameManager.gm.gType == GameType.DayDungeon)
											{
												GameManager.gm.gType = GameType.GamePause;
												GameManager.gm.DayDungeonEndAction();
											}
											GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
										}
									}
									else
									{
										GameManager.gm.BossSuccess();
										GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
									}
								}
								else
								{
									GameManager.gm.POPUP_CLOSE(this.etc[0], 0);
								}
							}
						}
						else
						{
							GameManager.treasure_AllReward.AllReward(false);
						}
						return;
					}
					GameManager.gm.BoxRewardFieldItween(0, GameManager.gm.ETC_GAMEOBJECT[7].transform.localPosition);
					return;
				}
				GameManager.gm.ReviewForntReward();
			}
			GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
			return;
		}
	}
}
