using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One group of the credits: its title and the crew names listed under it, in order.
/// </summary>
public class CreditsGroup : ScriptableObject
{
	public string ms_groupName;
	public List<string> ml_crew = new List<string>();

	public void AddName(string name)
	{
		ml_crew.Add(name);
	}
}
