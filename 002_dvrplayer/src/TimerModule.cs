/*
 * Millisecond timer scheduler driven by Update. AddTimer registers a callback to fire after a
 * delay a given number of times, and Update advances an internal clock by the frame time and fires
 * every due timer. Two structures must stay in step: timers maps id to state, and runstates groups
 * states into buckets keyed by due time, sorted so due buckets come first. A repeating timer is
 * rescheduled from the clock at firing time, not from its previous due time. Initialize resets all
 * state; after Release every other call fails until Initialize runs again.
 */
using System.Collections.Generic;

public class TimerModule : IGameModule
{
	/// <summary>
	/// The id generator starts at 1 and wraps back to 1, so it never yields this value.
	/// </summary>
	public static uint invalid_id = 0;
	/// <summary>
	/// Milliseconds accumulated by Update since the last Initialize.
	/// </summary>
	private uint currenttime = 0;
	class TimerState
    {
		public ulong id;
		public TimeTrigger trigger;
		public uint repeat;
		public uint timems;
		public ulong nexttime;

        public TimerState() {}

        public void onTimer() {
			trigger(id);
		}
	}
	class TimerIDGen
    {
		private uint curID;

		public TimerIDGen() { curID = 1; }
		public uint Gen() {
			uint ret = curID;
            if(++curID == uint.MaxValue) curID = 1;
			return ret;
		}
	};

	private SortedDictionary<ulong,Dictionary<ulong,TimerState>> runstates = new SortedDictionary<ulong, Dictionary<ulong, TimerState>>();
	private Dictionary<ulong,TimerState> timers = new Dictionary<ulong, TimerState>();
	private TimerIDGen idgen = new TimerIDGen();

	/// <summary>
	/// time is in milliseconds and a loopCount of 0 is treated as 1. E.g. AddTimer(500, 3, cb) at
	/// clock 1000 fires at the first Update reaching 1500, then 500 ms after each firing, three
	/// times in all.
	/// </summary>
	public ulong AddTimer(uint time,uint loopCount,TimeTrigger trigger) {
		TimerState ts = new TimerState();
		ts.id = idgen.Gen();
		// A delay of 0 makes the timer due now, so it fires on the next Update.
		ts.nexttime = currenttime + time;
		ts.timems = time;
		ts.trigger = trigger;
		ts.repeat = loopCount == 0 ? 1 : loopCount;
		timers.Add(ts.id,ts);
		_addRunStates(ts);
		return ts.id;
	}

	public void RemoveTimer(ulong id) {
		TimerState ts;
		if (timers.TryGetValue(id,out ts)) {
			timers.Remove(ts.id);
			Dictionary<ulong,TimerState> states;
			// Only the bucket at the current due time can hold the timer; an emptied bucket stays
			// until Update passes its key.
			if (runstates.TryGetValue(ts.nexttime,out states)) {
				states.Remove(ts.id);
			}
		}
	}
	
	public void Update(float deltaTime) {
		// Seconds are truncated to whole milliseconds, e.g. 0.0166 s adds 16.
		uint delta = (uint)(deltaTime * 1000);
		currenttime += delta;

		List<TimerState> readd = new List<TimerState>();
		List<ulong> removerkey = new List<ulong>();
		// Buckets are visited in ascending time and the loop stops at the first future one.
		// Copies are enumerated, so a callback may add or remove timers; a timer removed before
		// its turn does not fire, and one added for now fires on the next Update. Rescheduled
		// timers are collected and added after the loop.
		foreach (KeyValuePair<ulong,Dictionary<ulong,TimerState>> kv in new List<KeyValuePair<ulong,Dictionary<ulong,TimerState>>>(runstates)) {
			if (kv.Key > currenttime) {
				break;
			}
			removerkey.Add(kv.Key);
			foreach(KeyValuePair<ulong, TimerState> statekv in new List<KeyValuePair<ulong, TimerState>>(kv.Value)) {
				// False means a callback earlier in this pass already removed this timer, so it
				// must not fire.
				if (!kv.Value.Remove(statekv.Key)) {
					continue;
				}
				statekv.Value.onTimer();
				statekv.Value.repeat--;
				// If the callback removed its own timer, it is not rescheduled even with repeats
				// left.
				if (statekv.Value.repeat > 0 && timers.ContainsKey(statekv.Key)) {
					// E.g. a 500 ms timer due at 1500 but fired when the clock reads 1516 is next
					// due at 2016.
					statekv.Value.nexttime = currenttime + statekv.Value.timems;
					readd.Add(statekv.Value);
				}
				else {
					timers.Remove(statekv.Value.id);
				}
			}
		}
		foreach(var ts in readd) {
			_addRunStates(ts);
		}
		Dictionary<ulong,TimerState> val;
		foreach(ulong r in removerkey) {
			// Only buckets left empty are dropped; a timer rescheduled with zero delay can refill
			// one, and it stays.
			if (runstates.TryGetValue(r,out val) && val.Count == 0) {
				runstates.Remove(r);
			}
		}
	}

	private void _addRunStates(TimerState ts) {
		Dictionary<ulong,TimerState> states;
		if(!runstates.TryGetValue(ts.nexttime,out states)) {
			states = new Dictionary<ulong,TimerState>();
			runstates.Add(ts.nexttime,states);
		}
		states.Add(ts.id,ts);
	}
	
	public string Name {
		get {
			return "Timer";
		}
	}
	
	public virtual bool Initialize(IGameModuleManager owner) {
		runstates = new SortedDictionary<ulong, Dictionary<ulong,TimerState>>();
		timers = new Dictionary<ulong, TimerState>();
		idgen = new TimerIDGen();
		currenttime = 0;
		return true;
	}
	
	public virtual void Release() { 
		runstates = null;
		timers = null;
		idgen = null;
	}
}
