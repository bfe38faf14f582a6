/// <summary>
/// Intro sign-in button actions; None is the default value.
/// </summary>
public enum GPGSBtnTag
{
	None,
	Login,
	LogQut
}
