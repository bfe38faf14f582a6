/*
 * Callback type that hands a parsed Boomlagoon JSONObject to its receiver.
 */
using Boomlagoon.JSON;

public delegate void TReceiveJson(JSONObject obj);
