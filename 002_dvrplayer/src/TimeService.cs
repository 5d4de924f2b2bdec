/*
 * Tracks frame-to-frame real and engine time, a millisecond logic clock, and a text form of the
 * system time. Initialize must run first: it seeds last and current values so the first Update
 * measures from Initialize, and it registers UpdateDateTime with the Timer module to refresh
 * DateTimeString. Each Update moves current values to last, reads new ones, and advances LogicTime
 * by the real elapsed time scaled by LogicTimeScale while isLogicTimeUpdate is set. Static helpers
 * give seconds since the Unix epoch.
 */
using UnityEngine;
using System;

public class TimeService
{
    public float LogicTimeSyncPeriod = 5.0f;        //时间同步的周期
    public UInt64 LastLogicTime;                    //逻辑上个时间
    public UInt64 LogicTime;                        //当前的逻辑时间
    public float LastRealTime;                      //真实时间
    public float CurrentRealTime;                   //当前真实时间
    public float LastEngineTime;                    //引擎的时间
    public float CurrentEngineTime;     
    public float DeltaEngineTime;                   //系统的差值时间
    public float LogicTimeScale = 1.0f;             //逻辑时间放大倍数
    public float EngineTimeScale = 1.0f;            //引擎时间缩放比例
    public string DateTimeString;                   //系统时间格式为：2015-8-6  14:43:00

    private UInt64 heartbeatTimeID = TimerModule.invalid_id;  
    private bool isLogicTimeUpdate;
    private UInt64 startSyncTime;

    public void Initialize()
    {
        CurrentEngineTime = LastEngineTime = Time.time;
        CurrentRealTime = LastRealTime = Time.realtimeSinceStartup;
        EngineTimeScale = Time.timeScale;

        TimerModule timerModule = (SingletonMonoBehaviour<ClientDaemon>.Instance.FindModule("Timer")) as TimerModule;
        timerModule.AddTimer(1000, uint.MaxValue, UpdateDateTime);
    }

    public void Update()
    {
        LastRealTime = CurrentRealTime;
        CurrentRealTime = Time.realtimeSinceStartup;

        LastEngineTime = CurrentEngineTime;
        CurrentEngineTime = Time.time;

        EngineTimeScale = Time.timeScale;

        if (isLogicTimeUpdate)
        {
            LastLogicTime = LogicTime;
            // Seconds become milliseconds, truncated by the cast, so 0.0167 s at scale 1 adds 16.
            LogicTime += (UInt64)((CurrentRealTime - LastRealTime) * LogicTimeScale * 1000f);
        }
    }

    public void UpdateDateTime(UInt64 id) 
    {
        System.DateTime currtTime = System.DateTime.Now;
        // Fields are not zero-padded, so a second value of 5 prints as "5".
        DateTimeString = string.Format("{0}-{1}-{2}  {3}:{4}:{5}", currtTime.Year, currtTime.Month, currtTime.Day, currtTime.Hour, currtTime.Minute, currtTime.Second);
    }

    //输出秒和毫秒
    public void CurrentLogicTime(out uint seconds, out uint millisecond)
    {
        // LogicTime 12345 gives 12 seconds and 345 milliseconds.
        seconds = (uint)(LogicTime / 1000);
        millisecond = (uint)(LogicTime % 1000);
    }

    /// <summary>
    /// The epoch is taken as UTC and shifted to local time, so subtracting it from the local
    /// DateTime.Now counts seconds since the epoch.
    /// </summary>
    private static System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
    /// <summary>
    /// 获取从1970年以来的秒数
    /// </summary>
    /// <returns></returns>
    public static uint Timestamp()
    {
        return (uint)((System.DateTime.Now- startTime).TotalSeconds);
    }

    public static void TimeStampMS(out uint second, out uint millisecond)
    {
        UInt64 val =(UInt64)((System.DateTime.Now - startTime).TotalMilliseconds);
        second = (uint)(val / 1000);
        millisecond = (uint)(val % 1000);
    }
}
