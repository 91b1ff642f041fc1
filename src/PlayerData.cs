/// <summary>
/// Most setters are private. Only CurRoomID, UserIP and InviterCode can be written from outside
/// this class.
/// </summary>
public class PlayerData : Singleton<PlayerData>
{
    public int CurRoomID;

    /// <summary>
    /// GCloudManager builds the voice open ID from this value.
    /// </summary>
    public int CharID { get; private set; }
	public string AccName { get; private set; }
    public string CharName { get; private set; }
    /// <summary>
    /// 用户IP用于显示地理位置
    /// </summary>
    public string UserIP { get; set; }

    public int Gold { get; private set; }

    public int Diamonds { get; private set; }

    /// <summary>
    /// 头像URL
    /// </summary>
    public string HeadUrl { get; private set; }

    /// <summary>
    /// 邀请码
    /// </summary>
    public string InviteCode { get; private set; }

    /// <summary>
    /// 我被邀请者 的邀请码
    /// </summary>
    public string InviterCode { get; set; }

    /// <summary>
    /// 用户System Token
    /// </summary>
    public string AccessToken { get; private set; }

}
