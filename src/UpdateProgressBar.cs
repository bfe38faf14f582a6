/*
 * Drives the countdown bar for one timed effect; updateStateNum indexes GameManager's bar and
 * label arrays and picks the end action. mTime must be set before the object is enabled, since
 * OnEnable keeps it as the full duration, and a negative mTime means idle.
 */
using UnityEngine;

public class UpdateProgressBar : MonoBehaviour
{
	[SerializeField]
	private GameManager mGm;

	public int updateStateNum;

	public float mTime;

	private float mTimeSave;

	private void OnEnable()
	{
		this.mTimeSave = this.mTime;
	}

	private void Update()
	{
		// Counting pauses while SkillProgressBarDelayCheck returns true.
		if (GameManager.gm.SkillProgressBarDelayCheck())
		{
			return;
		}
		if (this.mTime >= 0f)
		{
			this.mTime -= Time.deltaTime * Time.timeScale;
			// The bar shows the fraction left: 12 of 30 seconds gives 0.4.
			this.mGm.uProgressBar[this.updateStateNum].value = this.mTime / this.mTimeSave;
			this.mGm.label_uProgTimeTxt[this.updateStateNum].text = this.mTime.ToString("N1");
			if (this.mTime <= 0f)
			{
				this.TimeOverAction();
			}
		}
	}

	/// <summary>
	/// Clearing all three auto flags first makes TimeOverAction run the plain end action instead of
	/// restarting the effect.
	/// </summary>
	public void RecoveryX2X5SpdUpStop()
	{
		this.mTime = -1f;
		GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
		GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
		GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 0;
		this.TimeOverAction();
	}

	private void TimeOverAction()
	{
		int uStage = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		int updateStateNum = this.updateStateNum;
		// Below stage 25 the auto flag for state 2, and below stage 80 the one for state 4, are
		// turned off before the end action checks them.
		if (updateStateNum != 2)
		{
			if (updateStateNum == 4)
			{
				if (uStage < 80)
				{
					GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
				}
			}
		}
		else if (uStage < 25)
		{
			GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
		}
		this.mTime = -1f;
		this.mTimeSave = -1f;
		NGUITools.SetActive(base.gameObject, false);
		switch (this.updateStateNum)
		{
		case 0:
			// For states 0, 2 and 4 an auto flag of 1 restarts the effect; otherwise the
			// ProgressBar end action runs, and state 0 also recalculates skill, pet and family
			// damage.
			if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp == 1)
			{
				GameManager.gm.AttackSpeedUp();
			}
			else
			{
				this.mGm.ProgressBarSpeedUp();
				GameDatabase.GetInstance().gInfoValue.SkillData();
				GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
				GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
			}
			break;
		case 1:
			this.mGm.ProgressBarKangTa();
			break;
		case 2:
			if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 == 1)
			{
				GameManager.gm.ItemAttackX2(false);
			}
			else
			{
				this.mGm.ProgressBarX2();
			}
			break;
		case 3:
			this.mGm.ProgressBarGirgi();
			break;
		case 4:
			if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 == 1)
			{
				GameManager.gm.ItemAttackX5(false);
			}
			else
			{
				this.mGm.ProgressBarX5();
			}
			break;
		}
	}
}
