using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the clips of an Animation from conditions its owner checks every frame.
/// </summary>
public class Anim
{
	/// <summary>
	/// Once clips already played while their condition has held.
	/// </summary>
	private HashSet<string> playedOnce = new HashSet<string>();

	/// <summary>
	/// While condition holds, plays the clip if it is not playing and returns whether it plays;
	/// returns false while condition is off. A Once clip plays a single time per stretch of the
	/// condition, so the return turns false at its end while the condition still holds.
	/// </summary>
	public bool play(bool condition, Animation animation, string clip)
	{
		if (!condition)
		{
			playedOnce.Remove(clip);
			return false;
		}

		if (!animation.IsPlaying(clip) && (animation[clip].wrapMode != WrapMode.Once || playedOnce.Add(clip)))
		{
			animation.Play(clip);
		}
		return animation.IsPlaying(clip);
	}
}
