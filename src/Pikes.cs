/*
 * Spikes kill a player who enters the trigger. Unless mb_canBreak is set, a small or large box
 * entering them is pinned with BoxStuck, an effect is spawned for 1.5 seconds, the spikes are
 * destroyed and a break sound plays. A bling animation plays once when the active zombie comes
 * within 5 units.
 */
using UnityEngine;

public class Pikes : MonoBehaviour
{
	public GameObject refFX;
	
	public PackedSprite blingFX;
	private bool isBling;
	
	public bool mb_canBreak;
	
	private GameObject oFX;
	
	private Transform mRefTr;
	 
	private bool bDestroy = false;
	 
	private void Start()
	{
		mRefTr = transform;
	}
	 
	public void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.tag);
		if (!bDestroy)
		{
			if (collider.tag == Tag.TagName.SmallBox.ToString() && mb_canBreak == false)
			{
				collider.GetComponent<SmallBox>().BoxStuck();
				
				oFX = Instantiate(refFX, transform.position, transform.rotation) as GameObject;
				Destroy(oFX, 1.5f);
				Destroy(gameObject);
				// Destroy takes effect only at the end of the frame. Until then, bDestroy stops a
				// second box from breaking the spikes again and a player from being killed.
				bDestroy = true;
                PlayBreakSFX();
			}
			else if (collider.tag == Tag.TagName.Player.ToString())
			{
				if(collider.GetComponent<ZombieCtrlBase>() != null)
				    collider.GetComponent<ZombieCtrlBase>().KillPlayer("spike", gameObject);
			}
			else if (collider.tag == Tag.TagName.LargeBox.ToString() && mb_canBreak == false)
			{
				collider.GetComponent<LargeBox>().BoxStuck();
				
				oFX = Instantiate(refFX, transform.position, transform.rotation) as GameObject;
				Destroy(oFX, 1.5f);
				Destroy(gameObject);
				bDestroy = true;
                PlayBreakSFX();
			}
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
		oFX = null;
		blingFX = null;
		refFX = null;
	}
	
	private void ActivateBling()
	{
		isBling = true;
		if (blingFX != null)
		{
			blingFX.PlayAnim(0);
		}
	}

    private void PlayBreakSFX()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_SPIKESBREAK, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
        }
    }
}
