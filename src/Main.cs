/*
 * Startup script that sets a 60 fps target. On Start it initializes the Android bridge, finds or
 * creates the CacheWareHouse root, keeps the core scene objects alive across scene loads, and
 * enters InitState. States are cached one per type. ChangeState exits the current state and enters
 * the cached or newly created target. The Unity update callbacks drive Scheduler, and Scheduler
 * timers also drive the Time counter and the deferred switch to MainState.
 */
using UnityEngine;
using Utility.Utils;
using Assets.Common;
using System.Collections.Generic;
//游戏启动脚本
public class Main : MonoBehaviour {
    private static Main _instance;
    public static Main Instance { get { return _instance; } }
    /// <summary>
    /// A game clock that SetTime sets and each StartTimeCounter timer tick increments.
    /// </summary>
    public static long Time { get; private set; }
    private bool _isExit = false;
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {

        }
    }

    private List<StateMachine> _states;
    public StateMachine CurState;

    private void Start()
    {
        _instance = this;
        MonoSingleton<CallAndroidManager>.Instance.Initialize();
        _states = new List<StateMachine>();

        var cacheWareHouse = GameObject.Find("CacheWareHouse");
        // Creates the root only when the scene has none, so an existing one is reused.
        if (cacheWareHouse == null)
        {
            cacheWareHouse = new GameObject();
            CacheWareHouse = cacheWareHouse.transform;
            CacheWareHouse.name = "CacheWareHouse";
            CacheWareHouse.SetParent(null);
        }
        else
        {
            CacheWareHouse = cacheWareHouse.transform;
        }

        DontDestroyOnLoad(this);
        DontDestroyOnLoad(cacheWareHouse);
        DontDestroyOnLoad(GameObject.Find("UIRoot"));
        DontDestroyOnLoad(GameObject.Find("EventSystem"));
        DontDestroyOnLoad(GameObject.Find("MainCamera"));

        // InitState is entered only after the persistent objects are set up.
        ChangeState<InitState>();
    }

    public void ChangeState<T>() where T : StateMachine, new()
    {
        if (CurState != null)
            CurState.Exit();
        // GetState returns the cached instance when there is one, so a state's fields persist
        // between visits.
        CurState = GetState<T>();
        CurState.Enter();
    }

    private StateMachine GetState<T>() where T : StateMachine, new()
    {
        T result = null;
        CommonFunction.ListLooper_Forward<StateMachine>(_states, (index, va) =>
        {
            if (va != null)
            {
                result = va as T;
                if (result != null)
                    return true;
            }
            return false;
        });
        // A newly created state is stored, so later switches to the same type reuse it.
        if (result == null)
        {
            result = new T();
            _states.Add(result);
        }
        return result;
    }

    /// <summary>
    /// Enters MainState from the next Scheduler update, outside the Lua call that asks for it,
    /// because MainState closes the Lua state.
    /// </summary>
    public void EnterMainState()
    {
        // A zero-delay, non-repeating timer runs the switch on a later Scheduler update.
        Scheduler.Instance.AddTimer(0, false, ChangeState<MainState>);
    }

    public void Update()
    {
        Scheduler.Instance.Update();
    }
    
    public void FixedUpdate()
    {
        Scheduler.Instance.FixedUpdate();
    }

    private void LateUpdate()
    {
        Scheduler.Instance.LateUpdate();
    } 
    public Transform CacheWareHouse;

    #region 计时器

    public void SetTime(long time)
    {
        Time = time;
    }

    public void StartTimeCounter()
    {
        // Each call adds another repeating one-unit timer. Calling it twice makes Time advance
        // twice per interval.
        Scheduler.Instance.AddTimer(1, true, () =>
        {
            Time++;
        });
    }
    #endregion

    public void OnApplicationQuit()
    {

    }
}
