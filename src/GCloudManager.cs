/*
 * Wraps the GCloud voice engine in a scene singleton that holds one engine instance. Initialize
 * fetches the engine once, sets the app info, and subscribes this class's join, quit and
 * member-voice handlers. Every other call goes to the engine only if it exists, except
 * SetVoiceMode and TestingMic, which start it on demand from the player's character ID. Join and
 * quit callbacks record or clear the current room name, which ExitRoom depends on. They then pass
 * the event to the public delegates, and join events also go to the Lua VoiceManager. Update polls
 * the engine on every frame while it exists.
 */
using UnityEngine;
using gcloud_voice;
using LuaFramework;

public class GCloudManager : MonoSingleton<GCloudManager>
{
    /// <summary>
    /// Stays null until Initialize runs. Every wrapper below checks it, so calls made earlier are
    /// silently dropped.
    /// </summary>
    private IGCloudVoice _voiceEngine = null;

	public IGCloudVoice.JoinRoomCompleteHandler OnJoinRoomComplete;
    public IGCloudVoice.QuitRoomCompleteHandler OnQuitRoomComplete;
    public IGCloudVoice.MemberVoiceHandler OnMemberVoiceMsg;

    /// <summary>
    /// Initialize overwrites both keys, and lazy starts pass back whatever values these fields hold
    /// at that moment.
    /// </summary>
    private string _appKey = "YOUR_GCLOUD_VOICE_APP_KEY";
    private string _appID = "YOUR_GCLOUD_VOICE_APP_ID";

    /// <summary>
    /// OnJoinRoom sets this and OnQuitRoom clears it. ExitRoom uses it to know which room to leave.
    /// </summary>
    private string _currentRoomName = string.Empty;

    /// <summary>
    /// 初始化游戏管理器
    /// </summary>
    public void Initialize(string openID, string appId, string appKey)
    {
        // Reuses the existing engine on repeated calls, so only the app info and handlers are
        // refreshed.
        if (_voiceEngine == null)
        {
            _voiceEngine = GCloudVoice.GetEngine();
        }

        _appKey = appKey;
        _appID = appId;
		// App info is set before Init on every call, including repeated ones.
		_voiceEngine.SetAppInfo(_appID, _appKey, openID);
        _voiceEngine.Init();

        // Removing before adding keeps each handler subscribed exactly once, however many times
        // Initialize runs. The same pattern is used for all three events.
        _voiceEngine.OnJoinRoomComplete -= OnJoinRoom;
        _voiceEngine.OnJoinRoomComplete += OnJoinRoom;

        _voiceEngine.OnQuitRoomComplete -= OnQuitRoom;
        _voiceEngine.OnQuitRoomComplete += OnQuitRoom;

        _voiceEngine.OnMemberVoice -= OnMemberVoice;
        _voiceEngine.OnMemberVoice += OnMemberVoice;
    }

    public void SetVoiceMode(int _state)
    {
        // The int is cast straight to the enum with no range check.
        GCloudVoiceMode state = (GCloudVoiceMode)_state;
        if (_voiceEngine == null)
        {
            // Lazy start builds the open ID from CharID, as TestingMic does, so PlayerData must
            // already hold the character before this runs.
            Initialize("dorvator" + PlayerData.Instance.CharID.ToString(), _appID, _appKey);
        }
		_voiceEngine.SetMode(state);
    }

    /// <summary>
    /// 加入房间（组队房间）
    /// </summary>
    public void JoinRoom(string roomName, int timeOut = 15000)
    {
        if (_voiceEngine != null)
        {
            int result = _voiceEngine.JoinTeamRoom(roomName, timeOut);
            // When JoinTeamRoom returns 8193, the join-success path runs right away with member ID
            // 0, instead of waiting for an engine callback. Any other return value is left to the
            // engine's own callback.
            if (result == 8193)
            {
                OnJoinRoom(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, 0);
            }
        }
    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public void QuitRoom(string roomName, int timeOut = 15000)
    {
        if (_voiceEngine != null)
        {
            _voiceEngine.QuitRoom(roomName, timeOut);
        }
    }

    /// <summary>
    /// 加入房间
    /// </summary>
    public void JoinNationalRoom(string roomName, GCloudVoiceRole type = GCloudVoiceRole.ANCHOR, int timeOut = 1500)
    {
        if (_voiceEngine != null)
        {
            _voiceEngine.JoinNationalRoom(roomName, type, timeOut);
        }
    }

    /// <summary>
    /// 开麦
    /// </summary>
    public void OpenMic()
    {
        if (_voiceEngine != null)
        {
            _voiceEngine.OpenMic();
        }
    }

    /// <summary>
    /// 闭麦
    /// </summary>
    public void CloseMic()
    {
        if (_voiceEngine != null)
        {
            _voiceEngine.CloseMic();
        }
    }

    /// <summary>
    /// 打开扬声器
    /// </summary>
    public void OpenSpeaker()
    {
        if (_voiceEngine != null)
        {
            _voiceEngine.OpenSpeaker();
        }
    }

    /// <summary>
    /// 关闭扬声器
    /// </summary>
    public void CloseSpeaker()
    {
        if (_voiceEngine != null)
        {
            _voiceEngine.CloseSpeaker();
        }
    }

    /// <summary>
    /// 检测麦克风
    /// </summary>
    public int TestingMic()
    {
        if (_voiceEngine == null)
        {
            Initialize("dorvator" + PlayerData.Instance.CharID.ToString(), _appID, _appKey);
        }
        // Returns 1 when no engine could be obtained; otherwise it returns the engine's TestMic
        // result.
        if (_voiceEngine == null)
        {
            return 1;
        }
        return _voiceEngine.TestMic();
    }

    #region Update
    public void Update()
    {
        if (_voiceEngine != null)
        {
            // Poll runs once per frame while an engine exists.
            _voiceEngine.Poll();
        }
    }
    #endregion
   
    /// <summary>
    /// 加入房间的回调
    /// </summary>
    public void OnJoinRoom(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        // The room is recorded before listeners run, so an ExitRoom call from inside a listener
        // already sees it.
        _currentRoomName = roomName;

		if (OnJoinRoomComplete != null)
		{
			OnJoinRoomComplete(code, roomName, memberID);
		}

        // Join is the only event passed to Lua here. The completion code goes across as an int.
        CallMethod("OnJoinRoom", (int)code, roomName, memberID);
    }

    /// <summary>
    /// 退出房间的回调
    /// </summary>
    public void OnQuitRoom(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        // Cleared whatever the completion code is, so even a failed quit forgets the room.
        _currentRoomName = string.Empty;

        if (OnQuitRoomComplete != null)
        {
            OnQuitRoomComplete(code, roomName, memberID);
        }
    }

    /// <summary>
    /// 当某些成员说话状态发生变化时的回调，麦上成员都会出现在这个回调里面，会传入成员id和音量大小，大家可以根据这个信息和音量大小做图标动画效果
    /// </summary>
    public void OnMemberVoice(int[] members, int count)
    {
        if (OnMemberVoiceMsg != null)
        {
            OnMemberVoiceMsg(members, count);
        }
    }

    public void ExitRoom()
    {
        // Does nothing when no join has been recorded. Otherwise it quits with the 15000 timeout.
        if (!string.IsNullOrEmpty(_currentRoomName))
            QuitRoom(_currentRoomName, 15000);
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        // The pause flag chooses Pause or Resume; a missing engine skips both.
        if (pauseStatus)
        {
            if (_voiceEngine != null)
                _voiceEngine.Pause();
        }
        else
        {
            if (_voiceEngine != null)
                _voiceEngine.Resume();
        }
    }

    #region Function
    public object[] CallMethod(string func, params object[] args)
    {
        // All calls go to the Lua module named VoiceManager.
        return Util.CallMethod("VoiceManager", func, args);
    }
    #endregion
}
