/// <summary>
/// Only Reward lets the illustration reward click pay out; None is the default.
/// </summary>
public enum ILLUST_REWARD_BTN
{
	None,
	Reward
}
