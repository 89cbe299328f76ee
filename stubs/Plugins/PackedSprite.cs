// Stands in for PackedSprite, the animated sprite component of SpriteManager 2 / EZ GUI: it keeps its
// size and the animation last played, by name or by index; an unknown name is kept like any other.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public float width;
	public float height;

	private string animName;
	private int animIndex;

	public void PlayAnim(string name)
	{
		animName = name;
		animIndex = -1;
	}

	public void PlayAnim(int index)
	{
		animName = null;
		animIndex = index;
	}
}
