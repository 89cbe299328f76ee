/*
 * Marks one tutorial page dot. Awake takes the renderer's material and sets it white, Active turns
 * it red and Deactive turns it back to white, and OnDestroy destroys that material.
 */
using UnityEngine;

/// <summary>
/// Tutorial selector dot.
/// </summary>
public class TutorialSelectorDot : MonoBehaviour 
{
	private Material 		mRefMaterial;
	public GameObject 		mRefGO;
	
	private void Awake()
	{
		mRefGO 			= gameObject;
		mRefMaterial	= renderer.material;
		mRefMaterial.SetColor( "_Color", Color.white );
	}
	
	private void OnDestroy()
	{
		Destroy( mRefMaterial );
		mRefMaterial = null;
		mRefGO = null;
	}
	
	public void Active()
	{
		mRefMaterial.SetColor( "_Color", Color.red );
	}
	
	public void Deactive()
	{
		mRefMaterial.SetColor( "_Color", Color.white );
	}
}
