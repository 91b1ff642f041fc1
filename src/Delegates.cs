/*
 * Declares delegate types nested in Delegates for void, int, float, uint, ulong and generic one-
 * or two-argument callbacks.
 */
using UnityEngine;

/// <summary>
/// 自定义委托
/// </summary>
public class Delegates
{
    public delegate void VoidCallback();
    public delegate void IntCallback(int value);
    public delegate void FloatCallback(float value);
    public delegate void UIntCallback(uint value);
    public delegate void UlongCallback(ulong value);
    /// <summary>
    /// 常用委托
    /// </summary>
    public delegate void ObjectCallback<T>(T value);
    public delegate void ObjectCallback2<T1,T2>(T1 value,T2 value1);

}
