// Stand-in for UniAndroidPermission's AndroidPermission: the permissions the game asks for.
public enum AndroidPermission
{
	WRITE_EXTERNAL_STORAGE
}
