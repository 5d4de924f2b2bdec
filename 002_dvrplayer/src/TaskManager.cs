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
		bool stopped;

		public bool Running { get; private set; }

		public bool Paused { get; private set; }

		public TaskState(IEnumerator c)
		{
			coroutine = c;
		}

		public void Pause()
		{
			Paused = true;
		}

		public void Unpause()
		{
			Paused = false;
		}

		public void Start()
		{
			Running = true;
			SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(CallWrapper());
		}

		public void Stop()
		{
			stopped = true;
			Running = false;
		}

		IEnumerator CallWrapper()
		{
			while (Running) {
				if (Paused)
					yield return null;
				else if (coroutine.MoveNext())
					yield return coroutine.Current;
				else
					Running = false;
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
