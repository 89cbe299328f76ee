/*
 * Moves a non-platform object through local positions with iTween and carries attached players
 * along. GoTo picks the next index and starts a MoveTo that calls GoTo on completion and Follow on
 * every update, so the motion loops by itself. Follow shifts each tracked player by the
 * transform's movement since the previous call. With isPlatform set, no tween starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovingPlatform : MonoBehaviour
{
	public Vector3[] positions;
	
	public enum MoveType
	{
		PINGPONG
	}
	
	public MoveType moveType;
	
	public bool isPlatform = true;
	
	public bool isActive = true;
	
	public float time = 0.5f;
	
	private Transform mTransform;
	
	private Hashtable iTweenEffect = new Hashtable();
	
	private int currentPosition;
	
	private Vector3 oNewPosition;
	
	private bool goFront = true;
	
	private List<GameObject> oToFollow = new List<GameObject>();

	/// <summary>
	/// Position at the last Follow or GoTo; Follow's delta is measured from here.
	/// </summary>
	private Vector3 oldPosition = new Vector3(0,0,0);
	private Vector3 newPosition = new Vector3(0,0,0);
	private Vector3 translateValue = new Vector3(0,0,0);
	
	// Use this for initialization
	private void Start()
	{
		mTransform = transform;
		oldPosition = mTransform.position;
		
		if (!isPlatform)
		{
			GoTo();
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (!isPlatform)
		{
			Follow();
		}
	}
	
	private void OnDestroy()
	{
		iTweenEffect.Clear();
		oToFollow.Clear();
		
		oToFollow = null;
		iTweenEffect = null;
	}
	
	public void Activate()
	{
		isActive = true;
	}
	
	public void Desactivate()
	{
		isActive = false;
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == Tag.TagName.Player.ToString())
		{
			collider.GetComponent<ZombieCtrlBase>().Attach();
			oToFollow.Add(collider.gameObject);
			Follow();
		}
	}
	
	private void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == Tag.TagName.Player.ToString())
		{
			collider.GetComponent<ZombieCtrlBase>().Detach();
			oToFollow.Remove(collider.gameObject);
		}
	}
	
	private void GoTo()
	{
		
		oldPosition = mTransform.position;
		
		iTweenEffect.Clear();

		iTween.Stop(gameObject);

		if (goFront)
		{
			currentPosition ++;
		}
		else
		{
			currentPosition --;
		}

		// With three positions and a start index of 0, the steps go 1, 2 (turn back), 1, 0 (turn
		// forward). The array needs at least two entries.
		if (moveType == MoveType.PINGPONG)
		{
			if (currentPosition == positions.Length - 1)
			{
				goFront = false;
			}
			else if (currentPosition == 0)
			{
				goFront = true;
			}
		}

		iTweenEffect.Add("position", positions[currentPosition]);
		iTweenEffect.Add("time", time);
		iTweenEffect.Add("islocal", true);
		iTweenEffect.Add("oncomplete", "GoTo");
		iTweenEffect.Add("onupdate", "Follow");
		
		iTween.MoveTo(gameObject, iTweenEffect);
	}
	
	private void Follow()
	{
		newPosition = mTransform.position;
		
		foreach(GameObject _o in oToFollow)
		{
			// Inactive objects and objects with a Rigidbody are not moved.
			if (!_o.active)
			{
				
			}
			else
            if (!_o.GetComponent<Rigidbody>())
            {
				
				// Translate works in the player's own axes, so world x goes to local z (negated
				// when facing LEFT) and world z to local x. For example, +0.1 in x moves a
				// LEFT-facing player -0.1 along its z.
				if (_o.GetComponent<ZombieCtrlBase>().sSideFace == _o.GetComponent<ZombieCtrlBase>().LEFT)
				{
					translateValue.z = -1 * (newPosition.x - oldPosition.x);
				}
				else if (_o.GetComponent<ZombieCtrlBase>().sSideFace == _o.GetComponent<ZombieCtrlBase>().RIGHT)
				{
					translateValue.z = newPosition.x - oldPosition.x;
				}
				
				translateValue.y = newPosition.y - oldPosition.y;
                translateValue.x = newPosition.z - oldPosition.z;
                
               _o.transform.Translate(translateValue);
            }
		}


		oldPosition = mTransform.position;
	}
}
