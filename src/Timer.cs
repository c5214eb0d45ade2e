/*
 * Counts elapsed time for a fixed duration and fires optional callbacks at start, pause, continue,
 * each update, end and cancel. The constructor registers the timer with TimeCenter and Cancel
 * unregisters it. Nothing advances until Start is called, and each Update call then adds one fixed
 * step.
 */
using System;
using UnityEngine.SceneManagement;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 计时器
/// </summary>
public class Timer
{
    //-- 持续时间
    public float Duration { get; private set; }
    //-- 结束时间点
    public float EndTime { get; private set; }
    //-- 当前时刻
    public float CurTime { get; private set; }

    //-- 是否开始
    public bool IsStart { get; private set; }
    //-- 是否暂停
    public bool IsPause { get; private set; }


    //-- 开始事件
    public Action OnStart { get; set; }
    //-- 结束事件
    public Action OnEnd { get; set; }
    //-- 更新事件
    public Action OnUpdate { get; set; }
    //-- 暂停事件
    public Action OnPause { get; set; }
    //-- 继续
    public Action OnContinue { get; set; }
    //-- 取消事件
    public Action OnCancel { get; set; }


    /// <summary>
    /// 构造
    /// </summary>
    public Timer(float duration)
    {
        Duration = duration;
        // Registration happens at construction, before Start, and ending does not undo it; only
        // Cancel removes the timer.
        TimeCenter.AddTimer(this);
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Start()
    {
        IsStart = true;
        IsPause = false;
        CurTime = 0;
        // CurTime restarts from zero, so the end point is simply the duration.
        EndTime = Duration;

        if (OnStart != null)
        {
            OnStart();
        }
    }
    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        IsPause = true;

        if (OnPause != null)
        {
            OnPause();
        }
    }
    /// <summary>
    /// 继续
    /// </summary>
    public void Continue()
    {
        IsPause = false;

        if (OnContinue != null)
        {
            OnContinue();
        }
    }
    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        if (!IsStart)
        {
            return;
        }

        //-- 累计时刻
        if (!IsPause)
        {
            // Each call adds one fixed step however often Update runs; at 0.02 per call a duration
            // of 1 ends after about 50 unpaused calls.
            CurTime += Time.fixedDeltaTime;
        }

        // While paused CurTime does not grow, so the timer cannot end, yet OnUpdate still fires.
        if (CurTime > EndTime)
        {
            //-- 结束了
            End();
        }
        else
        {
            if (OnUpdate != null)
            {
                OnUpdate();
            }
        }
    }
    /// <summary>
    /// 结束
    /// </summary>
    private void End()
    {
        IsStart = false;
        IsPause = true;
		// The timer stays registered after ending and can be started again.
		CurTime = 0;

		if (OnEnd != null)
        {
            OnEnd();
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset(float duration)
    {
        Duration = duration;
        IsStart = false;
        // CurTime and EndTime are left as they were; the new duration only takes effect on the
        // next Start.
        IsPause = true;
    }
    /// <summary>
    /// 取消
    /// </summary>
    public void Cancel()
    {
        IsStart = false;

        if (OnCancel != null)
        {
            OnCancel();
        }

        TimeCenter.RemoveTimer(this);
    }
}
