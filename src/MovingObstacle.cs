/*
 * Kills a Player-tagged collider entering its trigger. It plays blingFX animation 0 once, the
 * first time the active zombie comes within 5 units in the x–y plane.
 */
using UnityEngine;

public class MovingObstacle : MonoBehaviour
{
	public PackedSprite blingFX;
	
	private bool isBling;
	private Transform mRefTr;
	
	private void Start()
	{
		mRefTr = transform;
	}
	
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == Tag.TagName.Player.ToString())
		{
			Debug.Log("Contact should kill player");
			collider.GetComponent<ZombieCtrlBase>().KillPlayer("hitted", this.gameObject);
		}
	}
	
	private void Update()
	{
		if (!isBling)
		{
			if (CharacterSwitcher.Instance.getActivePart() != null)
			{
				if (Vector2.Distance(CharacterSwitcher.Instance.getActiveZombie().mRefTr.position, mRefTr.position) <= 5f)
				{
					ActivateBling();
				}
			}
		}
	}
	
	private void OnDestroy()
	{
		blingFX = null;
	}
	
	private void ActivateBling()
	{
		isBling = true;
		if (blingFX != null)
		{
			blingFX.PlayAnim(0);
		}
	}
}
