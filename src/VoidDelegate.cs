using System;

public static class VoidDelegate
{
	public static Action shrRwd = delegate { };
	public static Action shr_main_On = delegate { };
	public static Action shr_main_Off = delegate { };

	// 응답 뒤 null 로 비워도 다음 호출이 안전하도록
	static Action _netSendeAction;
	public static Action netSendeAction
	{
		get { return _netSendeAction ?? delegate { }; }
		set { _netSendeAction = value; }
	}
}
