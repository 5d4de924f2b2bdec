/// <summary>
/// Callback signatures for async operations, events, state machine transitions, timers, and
/// object-pool create and reset functions.
/// </summary>
public delegate void AsyncOpCallback(IAsyncOpContent Handle);

public delegate void EventHandler(IEvent evt);

public delegate void FSMAction(FSMTranslation translatioin);

public delegate void TimeTrigger(ulong id);

public delegate void TimerCallBack(float time);

public delegate void TimerOverCall(float time);

public delegate T createFunction<T>();

public delegate void resetFunction<T>(T obj);
