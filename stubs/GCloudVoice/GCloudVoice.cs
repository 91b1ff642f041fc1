// Stand-in for the voice SDK (gcloud_voice): every call answers success and records the engine's
// state; joining and quitting a room complete through the handlers on the next Poll, as do the
// member-voice reports a test queues.
using System;
using System.Collections.Generic;

namespace gcloud_voice
{
    public enum GCloudVoiceMode { RealTime = 0, Messages = 1, Translation = 2, RSTT = 3, HIGHQUALITY = 4 }

    public enum GCloudVoiceRole { ANCHOR = 1, AUDIENCE = 2 }

    public abstract class IGCloudVoice
    {
        public enum GCloudVoiceCompleteCode
        {
            GV_ON_JOINROOM_SUCC = 1, GV_ON_JOINROOM_TIMEOUT, GV_ON_JOINROOM_SVR_ERR, GV_ON_JOINROOM_UNKNOWN,
            GV_ON_NET_ERR, GV_ON_QUITROOM_SUCC
        }

        public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void MemberVoiceHandler(int[] members, int count);

        public abstract event JoinRoomCompleteHandler OnJoinRoomComplete;
        public abstract event QuitRoomCompleteHandler OnQuitRoomComplete;
        public abstract event MemberVoiceHandler OnMemberVoice;

        public abstract int SetAppInfo(string appID, string appKey, string openID);
        public abstract int Init();
        public abstract int SetMode(GCloudVoiceMode mode);
        public abstract int JoinTeamRoom(string roomName, int msTimeout);
        public abstract int JoinNationalRoom(string roomName, GCloudVoiceRole role, int msTimeout);
        public abstract int QuitRoom(string roomName, int msTimeout);
        public abstract int OpenMic();
        public abstract int CloseMic();
        public abstract int OpenSpeaker();
        public abstract int CloseSpeaker();
        public abstract int TestMic();
        public abstract int Poll();
        public abstract int Pause();
        public abstract int Resume();
    }

    public static class GCloudVoice
    {
        static GCloudVoiceEngine _engine;
        public static IGCloudVoice GetEngine() { return _engine ?? (_engine = new GCloudVoiceEngine()); }
    }

    public class GCloudVoiceEngine : IGCloudVoice
    {
        public const int SUCC = 0;
        readonly Queue<Action> _completions = new Queue<Action>();
        public override event JoinRoomCompleteHandler OnJoinRoomComplete;
        public override event QuitRoomCompleteHandler OnQuitRoomComplete;
        public override event MemberVoiceHandler OnMemberVoice;
        public string appID, appKey, openID, room;
        public GCloudVoiceMode mode;
        public GCloudVoiceRole role;
        public bool initialized, micOpen, speakerOpen, paused;
        int _memberID;

        public override int SetAppInfo(string appID, string appKey, string openID)
        {
            this.appID = appID;
            this.appKey = appKey;
            this.openID = openID;
            return SUCC;
        }

        public override int Init() { initialized = true; return SUCC; }
        public override int SetMode(GCloudVoiceMode mode) { this.mode = mode; return SUCC; }

        public override int JoinTeamRoom(string roomName, int msTimeout)
        {
            // msTimeout is ignored, and the join always reports GV_ON_JOINROOM_SUCC on the next
            // Poll, whereas the real SDK can report a timeout, server error or network error
            // instead.
            _completions.Enqueue(() =>
            {
                room = roomName;
                if (OnJoinRoomComplete != null) OnJoinRoomComplete(GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, ++_memberID);
            });
            return SUCC;
        }

        public override int JoinNationalRoom(string roomName, GCloudVoiceRole role, int msTimeout)
        {
            this.role = role;
            return JoinTeamRoom(roomName, msTimeout);
        }

        public override int QuitRoom(string roomName, int msTimeout)
        {
            _completions.Enqueue(() =>
            {
                room = null;
                if (OnQuitRoomComplete != null) OnQuitRoomComplete(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, _memberID);
            });
            return SUCC;
        }

        /// <summary>Members speaking, reported on the next Poll.</summary>
        public void QueueMemberVoice(int[] members)
        {
            _completions.Enqueue(() => { if (OnMemberVoice != null) OnMemberVoice(members, members.Length); });
        }

        public override int OpenMic() { micOpen = true; return SUCC; }
        public override int CloseMic() { micOpen = false; return SUCC; }
        public override int OpenSpeaker() { speakerOpen = true; return SUCC; }
        public override int CloseSpeaker() { speakerOpen = false; return SUCC; }
        public override int TestMic() { return SUCC; }
        public override int Pause() { paused = true; return SUCC; }
        public override int Resume() { paused = false; return SUCC; }

        public override int Poll()
        {
            while (_completions.Count > 0) _completions.Dequeue()();
            return SUCC;
        }
    }
}
