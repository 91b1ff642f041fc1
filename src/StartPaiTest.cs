/*
 * Manual test harness for Lua-side mahjong logic. Start runs the test script and its StartTest
 * function. OnGUI draws three text fields for account ID, tile type and tile point, plus buttons.
 * The tile-action buttons parse the fields through GetData and then call a Lua function, most of
 * them DaPai with an EMjActionType code.
 */
using UnityEngine;

using LuaFramework;

public class StartPaiTest : MonoBehaviour
{
    /// <summary>
    /// Values 1 to 7 in order, passed to Lua as plain ints.
    /// </summary>
    public enum EMjActionType
    {
        Da = 1,        //出牌
        Peng,          //碰牌
        MingGang,      //明杠
        AnGang,        //暗杠
        BaGang,        //巴杠
        Hu_Zimo,       //自摸
        Hu_Pao,        //放炮
    }
    public int tileType;
    public int tilePoint;
    /// <summary>
    /// Passed unchanged to SetBanker by the "Set" button.
    /// </summary>
    public int bankerid = 101;
    public int roll1 = 1;
    public int roll2 = 1;
    public uint accid = 101;
    /// <summary>
    /// Text of the three fields: account ID, tile type, tile point.
    /// </summary>
    string str1 = string.Empty;
    string str2 = string.Empty;
    string str3 = string.Empty;
    void Start()
    {
        LuaManager.Instance.DoFile("Mahjong/MjTest.lua");
        LuaManager.Instance.CallFunction("StartTest");
    }

    void Update()
    {

    }

    /// <summary>
    /// uint.Parse and int.Parse throw on empty or non-numeric text, so the Lua call after GetData
    /// is not reached for that press.
    /// </summary>
    void GetData()
    {
        accid = uint.Parse(str1);
        tileType = int.Parse(str2);
        tilePoint = int.Parse(str3);
    }

    void OnGUI()
    {
        // GUI.TextField returns the edited text, so assigning it back keeps input across frames.
        str1 = GUI.TextField(new Rect(500, 10, 300, 30), str1);
        str2 = GUI.TextField(new Rect(500, 50, 300, 30), str2);
        str3 = GUI.TextField(new Rect(500, 90, 300, 30), str3);
        // GUI.Button returns true only on the frame of the click.
        if (GUI.Button(new Rect(10, 10, 200, 80), "Init"))
        {
            LuaManager.Instance.CallFunction("SetPlayer");
        }
        if (GUI.Button(new Rect(10, 100, 200, 80), "reset"))
        {
            LuaManager.Instance.CallFunction("TmpReset");

        }
        if (GUI.Button(new Rect(10, 200, 200, 80), "Set"))
        {
            LuaManager.Instance.CallFunction("SetBanker", bankerid, roll1, roll2);

        }
        if (GUI.Button(new Rect(10, 300, 200, 80), "na"))
        {
            LuaManager.Instance.CallFunction("FaPai");

        }
        if (GUI.Button(new Rect(10, 400, 200, 80), "摸牌"))
        {
            GetData();
            LuaManager.Instance.CallFunction("MoPai", accid, tileType, tilePoint);

        }
        if (GUI.Button(new Rect(10, 500, 200, 80), "打牌"))
        {
            GetData();
            // The action buttons call the same DaPai function and differ only in the action code.
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint,(int)EMjActionType.Da);

        }
        if (GUI.Button(new Rect(10, 600, 200, 80), "碰牌"))
        {
            GetData();
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint, (int)EMjActionType.Peng);

        }
        if (GUI.Button(new Rect(10, 700, 200, 80), "明杠"))
        {
            GetData();
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint, (int)EMjActionType.MingGang);

        }
        if (GUI.Button(new Rect(250, 10, 200, 80), "暗杠"))
        {
            GetData();
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint, (int)EMjActionType.AnGang);

        }
        if (GUI.Button(new Rect(250, 100, 200, 80), "巴杠"))
        {
            GetData();
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint, (int)EMjActionType.BaGang);

        }
        if (GUI.Button(new Rect(250, 200, 200, 80), "自摸"))
        {
            GetData();
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint, (int)EMjActionType.Hu_Zimo);

        }
        if (GUI.Button(new Rect(250, 300, 200, 80), "放炮"))
        {
            GetData();
            LuaManager.Instance.CallFunction("DaPai", accid, tileType, tilePoint, (int)EMjActionType.Hu_Pao);

        }
        if (GUI.Button(new Rect(250, 400, 200, 80), "亮牌"))
        {
            // LiangPai takes no arguments, so the text fields are not parsed.
            LuaManager.Instance.CallFunction("LiangPai");

        }
    }
}
