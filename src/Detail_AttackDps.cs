/*
 * Fills fifteen labels with attack values each time the panel is enabled.
 * GameManager.gm.AttackData runs first, then each label gets the matching AttackDps getter's
 * number as text. Pressing C raises the stored critical value by one and repeats the whole fill.
 */
using UnityEngine;

public class Detail_AttackDps : MonoBehaviour
{
	[SerializeField]
	private UILabel dpsLabel_0;
	[SerializeField]
	private UILabel dpsLabel_1;
	[SerializeField]
	private UILabel dpsLabel_2;
    [SerializeField]
	private UILabel dpsLabel_3;
    [SerializeField]
	private UILabel dpsLabel_4;
	[SerializeField]
	private UILabel dpsLabel_5;
    [SerializeField]
	private UILabel dpsLabel_6;
    [SerializeField]
	private UILabel dpsLabel_7;
    [SerializeField]
	private UILabel dpsLabel_8;
    [SerializeField]
	private UILabel dpsLabel_9;
    [SerializeField]
	private UILabel dpsLabel_10;
    [SerializeField]
	private UILabel dpsLabel_11;
    [SerializeField]
	private UILabel dpsLabel_12;
    [SerializeField]
	private UILabel dpsLabel_13;
    [SerializeField]
    private UILabel dpsLabel_14;

	// Use this for initialization
	void OnEnable ()
	{
		SetDpsData ();
	}

    void SetDpsData()
    {
        GameManager.gm.AttackData();
        dpsLabel_0.text = AttackDps.Dps0_AllAttackDamage().ToString();
        dpsLabel_1.text = AttackDps.Dps1_AllAttackDamage().ToString();
        dpsLabel_2.text = AttackDps.Dps2_AllAttackDamage().ToString();
        dpsLabel_3.text = AttackDps.Dps3_AllAttackDamage().ToString();
        dpsLabel_4.text = AttackDps.Dps4_AllAttackDamage().ToString();
        dpsLabel_5.text = AttackDps.Dps5_AllAttackDamage().ToString();
        dpsLabel_6.text = AttackDps.Dps6_AllAttackDamage().ToString();
        dpsLabel_7.text = AttackDps.Dps7_AllAttackDamage().ToString();
        dpsLabel_8.text = AttackDps.Dps8_AllAttackDamage().ToString();
        dpsLabel_9.text = AttackDps.Dps9_AllAttackDamage().ToString();
        dpsLabel_10.text = AttackDps.Dps10_AllAttackDamage().ToString();

        // Index 11 is filled after 12 to 14; every label is still set exactly once per call.
        dpsLabel_12.text = AttackDps.Dps12_AllAttackDamage().ToString();
        dpsLabel_13.text = AttackDps.Dps13_AllAttackDamage().ToString();
        dpsLabel_14.text = AttackDps.Dps14_AllAttackDamage().ToString();
        dpsLabel_11.text = AttackDps.Dps11_AllAttackDamage().ToString();
       
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding C adds one per press,
        // not one per frame.
        if (Input.GetKeyDown(KeyCode.C))
        {
            // mCritical is changed on the shared GameDatabase instance, so the new value is also
            // seen by any other code reading gInfoValue from it.
            GameDatabase.GetInstance().gInfoValue.mCritical++;
            SetDpsData();
        }
    }
}
