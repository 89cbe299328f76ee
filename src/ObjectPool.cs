/*
 * Keeps per-prefab stocks of inactive GameObject instances so callers can reuse them instead of
 * instantiating and destroying them. Start pre-builds each prefab's list under one container
 * object. GetObjectForType hands out an instance by prefab name, and PoolObject takes one back;
 * both match the object's name against objectPrefabs.
 */
using UnityEngine;
using System.Collections.Generic;

/*	Based on ObjectPool.cs These work the same except this one detaches the pooled object upon reactivation. 
 * 	This is needed for many situations like instantiating objects with particle emitters.
**/
public class ObjectPool : MonoBehaviour
{
	public static ObjectPool instance;
	public GameObject[] objectPrefabs;
	/// <summary>
	/// Parallel to objectPrefabs: index i holds the idle instances of objectPrefabs[i], and it is
	/// only built in Start.
	/// </summary>
	public List<GameObject>[] pooledObjects;
	public int[] amountToBuffer;
	public int defaultBufferAmount = 3;
	protected GameObject containerObject;
	private Vector3 vOffScreen = new Vector3(-1000, -1000, -1000);

	void OnDestroy()
	{
		instance = null;
		objectPrefabs = null;
		pooledObjects = null;
		amountToBuffer = null;
		containerObject = null;
	}
   
	public static ObjectPool Instance { get { return instance; } }
   
	void Awake()
	{
		instance = this;
	}
   
	void Start()
	{
		containerObject = new GameObject("_ObjectPool");
	   	pooledObjects = new List<GameObject>[objectPrefabs.Length];
	   	int inspectorIndex = 0;

		foreach(GameObject objectPrefab in objectPrefabs)
		{
			pooledObjects[inspectorIndex] = new List<GameObject>();
	      
			int bufferAmount;
	      
			// amountToBuffer may be shorter than objectPrefabs; with three prefabs and an
			// amountToBuffer of length 2, the third prefab gets defaultBufferAmount (3) instances.
			if(inspectorIndex < amountToBuffer.Length)
			{
				bufferAmount = amountToBuffer[inspectorIndex];
			}else{
				bufferAmount = defaultBufferAmount;
			}
	      
			for(int i=0; i<bufferAmount; i++)
			{
				GameObject newObj = Instantiate(objectPrefab) as GameObject;
				// Instantiate names the copy with a "(Clone)" suffix, so the prefab name is
				// restored here to let PoolObject match it.
				newObj.name = objectPrefab.name;
				PoolObject(newObj);
			}
			inspectorIndex++;
		}
	}
   
   	public GameObject GetObjectForType(string objectType, bool onlyPooled)
   	{
		for(int i=0; i<objectPrefabs.Length; i++)
		{
			GameObject prefab = objectPrefabs[i];
			if(prefab.name == objectType)
			{
				
				if(pooledObjects[i].Count > 0)
				{
				
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
		  
					pooledObject.transform.parent = null;
				
					pooledObject.SetActiveRecursively(true);
    	  
					return pooledObject;
				
				}else if(!onlyPooled){
				
					return Instantiate(objectPrefabs[i]) as GameObject;
				}
			    // A matching prefab with an empty list and onlyPooled set stops the search, and
			    // the method returns null.
			    break;
			}	
		}
		return null;
   	}
   
   	public void PoolObject(GameObject obj)
   	{
		for(int i=0; i<objectPrefabs.Length; i++)
		{
			if(objectPrefabs[i].name == obj.name)
			{
				obj.SetActiveRecursively(false);
				obj.transform.parent = containerObject.transform;
				
				obj.transform.position = vOffScreen;
				pooledObjects[i].Add(obj);
				return;
			}	
		}
		// An object whose name matches no prefab is destroyed instead of pooled.
		Destroy(obj);
   	}
}
