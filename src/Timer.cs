using UnityEngine;

/// <summary>
/// A stopwatch on game time, so it stands still while the game is paused (timeScale 0). Besides
/// start, pause and stop it offers two trigger helpers, extend and cooldown, each meant to be
/// called once per frame on a timer of its own.
/// </summary>
public class Timer
{
	/// <summary>
	/// Seconds counted up to the last start or pause call. A pause keeps it, stop clears it.
	/// </summary>
	public float elapsedTime = 0;

	private float startTime;
	private bool running = false;
	private bool lastTrigger = false;

	/// <summary>
	/// Starts the count, or resumes it after a pause, and returns the elapsed seconds. Calling it
	/// again while running only reads the count.
	/// </summary>
	public float start()
	{
		if (!running)
		{
			running = true;
			startTime = Time.time - elapsedTime;
		}
		elapsedTime = Time.time - startTime;
		return elapsedTime;
	}

	public void stop()
	{
		running = false;
		elapsedTime = 0;
	}

	public void pause()
	{
		if (running)
		{
			elapsedTime = Time.time - startTime;
			running = false;
		}
	}

	public bool isRunning()
	{
		return running;
	}

	/// <summary>
	/// True while trigger holds and for seconds after it drops. Each frame of trigger restarts the
	/// count.
	/// </summary>
	public bool extend(bool trigger, float seconds)
	{
		if (trigger)
			stop();
		else if (!running)
			return false;

		if (start() <= seconds)
			return true;

		stop();
		return false;
	}

	/// <summary>
	/// False for seconds from the frame trigger comes on, true otherwise. A trigger that stays on
	/// does not lengthen or repeat the pause; it has to drop and come on again.
	/// </summary>
	public bool cooldown(bool trigger, float seconds)
	{
		if (trigger && !lastTrigger)
		{
			stop();
			start();
		}
		lastTrigger = trigger;

		if (running && start() < seconds)
			return false;

		stop();
		return true;
	}
}
