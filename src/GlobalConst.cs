using UnityEngine;

/// <summary> 声明全局变量 </summary>
public class GlobalConst
{

    #region -------------------------------声音相关--------------------------

    public const string SOUND_BTN_CLICK = "btn_click";

    #endregion

    //服务器配置
    public static string DLCURL = string.Empty;
    public static int APKVersion = 10;
    public const string DEFAULT_ICON_URL = "http://203.0.113.10:8080/static/img/upload/qq.jpg";
    public static readonly bool USE_DLC = true;			//aka. app auto patch system on/off
	public static readonly bool AB_MODE = true;		//Use the Assetbundle?
	public static readonly bool Lua_AB_MODE = true;	//Use the Assetbundle for Lua files?
	public static readonly bool USE_STREAMASSET_PATH = true;

	/// <summary>
	/// Color takes 0–1 floats, so each channel is 74/255 ≈ 0.29, a dark gray.
	/// </summary>
	public static readonly Color BTN_TEXT_GRAY_COLOR = new Color(74f / 255, 74f / 255, 74f / 255);
	/// <summary>
	/// Each channel is 162/255 ≈ 0.64, lighter than the text gray.
	/// </summary>
	public static readonly Color BTN_TEXT_OUTLINE_GRAY_COLOR = new Color(162f / 255, 162f / 255, 162f / 255);
	
	
}
