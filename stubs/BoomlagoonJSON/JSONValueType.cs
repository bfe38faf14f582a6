// Stand-in for Boomlagoon.JSON's JSONValueType: the kind of a JSON value.
namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Boolean, Null }
}
