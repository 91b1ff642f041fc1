namespace BRARIRA.Tweens
{
    /// <summary>
    /// When a tween component plays by itself.
    /// </summary>
    public enum EPlayWhen
    {
        Manual,
        OnEnable,
        OnStart,
    }
}
