/*
 * Reads the chosen ticket's remaining seconds from NetworkManager when enabled or when TextAdd is
 * called, and shows days and a clock, or nothing when the value is zero or less.
 */
using UnityEngine;

// 주간/월간 축복 아이템의 남은 기간 표시
public class WeekMonthTicketTime : MonoBehaviour
{
	[SerializeField]
	private int ticket_type;		// 0 = 주간, 1 = 월간
	[SerializeField]
	private UILabel label_time;

	void OnEnable()
	{
		TextAdd();
	}

	public void TextAdd()
	{
		long t = ticket_type == 0 ? NetworkManager.Instance.m_weekSpeed20_LastDayTime : NetworkManager.Instance.m_mounthVideo_LastDayTime;
		if (t <= 0)
		{
			label_time.text = string.Empty;
			return;
		}
		// For example, 93784 s gives 1D 02:03:04.
		label_time.text = string.Format("{0}D {1:00}:{2:00}:{3:00}", t / 86400, t % 86400 / 3600, t % 3600 / 60, t % 60);
	}
}
