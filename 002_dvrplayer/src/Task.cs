/*
 * Wraps a TaskManager.TaskState built around a coroutine. It forwards start, stop and pause calls
 * to it and re-raises its Finished event with the manual flag.
 */
using UnityEngine;
using System.Collections;

public class Task
{
	public delegate void FinishedHandler(bool manual);
	public event FinishedHandler Finished;

	private TaskManager.TaskState task;

	public bool Running {
		get { return task.Running; }
	}

	public bool Paused {
		get { return task.Paused; }
	}

	public Task (System.Collections.IEnumerator c, bool autoStart = true)
	{
		task = TaskManager.CreateTask(c);
		task.Finished += new TaskManager.TaskState.FinishedHandler(TaskFinished);

		if (autoStart)
			Start();
	}

	public void Start ()
	{
		task.Start();
	}

	public void Stop ()
	{
		task.Stop();
	}

	public void Pause ()
	{
		task.Pause();
	}

	public void Unpause ()
	{
		task.Unpause();
	}

	private void TaskFinished (bool manual)
	{
		// Finished is null when nobody has subscribed, so the check avoids invoking an empty
		// event.
		if (Finished != null)
			Finished(manual);
	}
}
