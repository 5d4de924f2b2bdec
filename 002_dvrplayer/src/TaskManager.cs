using System.Collections;

/// <summary>
/// Runs a Task's coroutine on ClientDaemon, one step a frame while not paused, and reports its end:
/// manual is true when Stop ended it.
/// </summary>
public class TaskManager
{
	public class TaskState
	{
		public delegate void FinishedHandler(bool manual);
		public event FinishedHandler Finished;

		IEnumerator coroutine;
		bool running;
		bool paused;
		bool stopped;

		public bool Running {
			get { return running; }
		}

		public bool Paused {
			get { return paused; }
		}

		public TaskState(IEnumerator c)
		{
			coroutine = c;
		}

		public void Pause()
		{
			paused = true;
		}

		public void Unpause()
		{
			paused = false;
		}

		public void Start()
		{
			running = true;
			SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(CallWrapper());
		}

		public void Stop()
		{
			stopped = true;
			running = false;
		}

		IEnumerator CallWrapper()
		{
			while (running) {
				if (paused)
					yield return null;
				else if (coroutine.MoveNext())
					yield return coroutine.Current;
				else
					running = false;
			}
			if (Finished != null)
				Finished(stopped);
		}
	}

	public static TaskState CreateTask(IEnumerator coroutine)
	{
		return new TaskState(coroutine);
	}
}
