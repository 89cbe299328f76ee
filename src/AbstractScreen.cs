/*
 * Base screen component with empty virtual hooks for init, completion, transition end and leaving.
 */
using UnityEngine;

public class AbstractScreen : MonoBehaviour
{
	public virtual void Init()
	{
	
	}	
	
	public virtual void InitToComplete()
	{		
	}
	
	public virtual void OnTransitionComplete()
	{
	}
	
	public virtual void OnScreenLeave()
	{
	}
}
