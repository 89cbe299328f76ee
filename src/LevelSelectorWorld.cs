/*
 * Declares serializable holders for world and section map data, and a horizontally paged tutorial
 * viewer. ShowTutorial clones every page prefab side by side under a container made in Awake, adds
 * one indicator dot per page, and jumps to the page picked by help type. Each frame Update either
 * eases the container toward the target page or, while scrolling, drags it with the pointer; both
 * clamp its x between 0 and minus the last page's local x. GetNearestIndex then finds the page
 * nearest world x 0, moves the lit dot to it and, on release, makes it the new target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WorldMapData 
{
	public GameObject btnWorld;
	public SpriteText fuelNeed;
	public PackedSprite mlock;
	public ParticleEmitter fxfainPositive;
	public SectionMapData[] sectionData;
	
}

[Serializable]
public class SectionMapData
{
	public GameObject btnSection;
	public SpriteText fuelNeed;
	public ParticleEmitter fxGainPositive;
	public GameObject mRoad;
	
};
public class LevelSelectorWorld : MonoBehaviour 
{
	/// <summary>
	/// Horizontal gap between indicator dots; mDistTutoMessage is the gap between pages, so page i
	/// gets margin i * 65.
	/// </summary>
	public float mDistSelectionDot = 3f;
	public float mDistTutoMessage = 65f;
    /// <summary>
    /// Multiplies pointer travel while dragging; mPanSpeed divides the remaining distance covered
    /// per frame when easing.
    /// </summary>
    public float mScrollSpeedMod = 1.5f;
	public float mPanSpeed = 20f;
    
	public Camera mCamera;
	public List<GameObject> mPageList;
	public GameObject mDotSelector;
	public Transform mRefTr;
	
	private bool bMouseIsDown;
	private GameObject mContainerPanels;
	private Transform mContainerTransform;

    private List<Transform> mActiveTuto;
    private List<TutorialSelectorDot> mActiveDotSelect;

    /// <summary>
    /// Index of the dot currently lit, so only it needs turning off when the nearest page changes.
    /// </summary>
    private int mOldIndex;
    private int mCurrentIndex;
    private int mCurrentTargetIndex;

    private bool bIsScrolling = false;

    private Vector3 vAnchorPoint;
    private Vector3 vMousePoint;
    private Vector3 vLastPosition;
    /// <summary>
    /// Reused scratch vector for every position the container is given.
    /// </summary>
    private Vector3 vTempPos;

    private List<PanelInfo> panelList = new List<PanelInfo>();

	public Scenes.Worlds world;
	
	private List<LevelData> ma_LevelData;

	void Awake ()
	{
		mCurrentIndex = 0;
		mCurrentTargetIndex = 0;
		mOldIndex = 0;
		
		vTempPos = Vector3.zero;
		
		// Created at runtime and owned by this component; OnDestroy destroys it.
		mContainerPanels = new GameObject("containerPanels");
		mContainerTransform = mContainerPanels.transform;
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
        // Both branches read mActiveTuto, so ShowTutorial must have filled it before Update runs.
        if (!bIsScrolling)
        {
            PantoPosition();
            GetNearestIndex(false);
        }
        else
        {
            FollowPosition();
            GetNearestIndex(false);
        }
	}

    void OnDestroy()
    {
		if (mActiveDotSelect != null)
			mActiveDotSelect.Clear();
		if (mPageList != null)
			mPageList.Clear();
		if (ma_LevelData != null)
			ma_LevelData.Clear();
		panelList.Clear();
		if (mActiveTuto != null)
			mActiveTuto.Clear();
		
		mCamera = null;
		mPageList = null;
    	mDotSelector = null;
		mRefTr = null;
		Destroy(mContainerPanels);
		mContainerPanels = null;
		mContainerTransform = null;

		mActiveTuto = null;
		mActiveDotSelect = null;
		panelList = null;
		ma_LevelData  = null;
		

    }
	
	public void ShowTutorial(HudManager.HELP_TYPE nStartingPage)
	{
		switch(nStartingPage)
		{
		// none, unknown types and Tutorial_Move all start on page 0; every index here must be
		// below mPageList.Count.
		case HudManager.HELP_TYPE.none:
		default:
			mCurrentTargetIndex = 0;
			break;
		case HudManager.HELP_TYPE.Brain:
			mCurrentTargetIndex = 1;
			break;		
		case HudManager.HELP_TYPE.Jump:
			mCurrentTargetIndex = 2;
			break;
		case HudManager.HELP_TYPE.Switch:
			mCurrentTargetIndex = 3;
			break;
		case HudManager.HELP_TYPE.Tutorial_Attach_detach:
			mCurrentTargetIndex = 4;
			break;
		case HudManager.HELP_TYPE.Tutorial_Move:
			mCurrentTargetIndex = 0;
			break;
		}
		
		mActiveTuto = new List<Transform>();
		mActiveDotSelect = new List<TutorialSelectorDot>();
		enabled = true;
	
		
        for (int i = 0; i < mPageList.Count; i++)
        {
            Transform trTemp;

            trTemp = ((GameObject)MonoBehaviour.Instantiate(mPageList[i], Vector3.zero, Quaternion.identity)).transform;
			trTemp.parent = mContainerPanels.transform;
            trTemp.GetComponent<StyleSheet>().margin_left = i * mDistTutoMessage;

            mActiveTuto.Add(trTemp);

            Transform trDot;
            trDot = ((GameObject)MonoBehaviour.Instantiate(mDotSelector, Vector3.zero, Quaternion.identity)).transform;
            trDot.parent = mRefTr;
            // Centres the dots on mRefTr: with 5 pages, count/2 is 2, so offsets run from -2 to 2,
            // times 3 gives -6 to 6.
            trDot.GetComponent<StyleSheet>().margin_left = (i - (mPageList.Count/2))* mDistSelectionDot;
            
            mActiveDotSelect.Add(trDot.GetComponent<TutorialSelectorDot>());
        }
        
        mActiveDotSelect[mCurrentTargetIndex].Active();
	
		// Jumps straight to the target page by moving the container left by that page's world x,
		// so the page lands at x 0; a page at x 130 shifts the container 130 left.
		float offsetX = mActiveTuto[mCurrentTargetIndex].position.x;

        vTempPos.x = (mContainerTransform.position.x - offsetX);
        vTempPos.y = mContainerTransform.position.y;
        vTempPos.z = mContainerTransform.position.z;

        if (vTempPos.x > 0f)
        {
            vTempPos.x = 0f;
        }

        // Left bound is minus the last page's local x, so the last page can reach x 0 but the
        // strip can't be pulled past it; the right bound 0 does the same for the first page.
        if (vTempPos.x < (mActiveTuto[mActiveTuto.Count - 1].localPosition.x * -1))
        {
            vTempPos.x = (mActiveTuto[mActiveTuto.Count - 1].localPosition.x * -1);
        }
		
		mContainerTransform.position = vTempPos;
	}

	/// <summary>
	/// Destroys the clones and stops Update; the lists keep the destroyed entries until
	/// ShowTutorial replaces them and starts Update again.
	/// </summary>
	public void HideTutorial()
	{
		Debug.Log("HideTutorial");
		enabled = false;
		
		for (int i = 0; i < mActiveTuto.Count; i++)
        {
			GameObject.Destroy(mActiveTuto[i].gameObject);
			GameObject.Destroy(mActiveDotSelect[i].mRefGO);
        }
	}
	
	private void MouseDown()
	{
		bIsScrolling = true;
		
		vAnchorPoint = ResourceManager.Instance.GetMousePosition();
		// Anchor and start position are kept so FollowPosition measures drag from the press point,
		// not frame to frame.
		vLastPosition = mContainerTransform.position;
	}
	
	private void MouseUp()
	{
		bIsScrolling = false;
		// Releasing makes the nearest page the target, so PantoPosition then eases it into place.
		GetNearestIndex(true);
	}	
	
	private void MouseOut()
	{
		bIsScrolling = false;
		GetNearestIndex(true);
	}
	
	private void FollowPosition()
    {
        vMousePoint = ResourceManager.Instance.GetMousePosition();

        // Dragging the pointer 10 units right moves the container 15 units with the 1.5 modifier.
        float offsetX = (vMousePoint.x - vAnchorPoint.x) * mScrollSpeedMod;

        vTempPos.x = vLastPosition.x + (offsetX);
        vTempPos.y = vLastPosition.y;
        vTempPos.z = vLastPosition.z;

        if (vTempPos.x > 0f)
        {
            vTempPos.x = 0f;
        }

        if (vTempPos.x < (mActiveTuto[mActiveTuto.Count - 1].localPosition.x * -1))
        {
            vTempPos.x = (mActiveTuto[mActiveTuto.Count - 1].localPosition.x * -1);
            
        }
		
		mContainerTransform.position = vTempPos;
    }
	
	
	private void PantoPosition()
	{
		// Moves one twentieth of the target's remaining distance each frame: a page at x 40 moves
		// the container 2, then 1.9, closing in without ever landing exactly.
		float offsetX = mActiveTuto[mCurrentTargetIndex].position.x / mPanSpeed;

        vTempPos.x = (mContainerTransform.position.x - offsetX);
        vTempPos.y = mContainerTransform.position.y;
        vTempPos.z = mContainerTransform.position.z;

        if (vTempPos.x > 0f)
        {
            vTempPos.x = 0f;
        }

        if (vTempPos.x < (mActiveTuto[mActiveTuto.Count - 1].localPosition.x * -1))
        {
            vTempPos.x = (mActiveTuto[mActiveTuto.Count - 1].localPosition.x * -1);
           
        }
		
		mContainerTransform.position = vTempPos;
	}
	
	private void GetNearestIndex(bool bModifyTarget)
	{
		// Pages more than 12000 units from x 0 are never chosen; with none in range or an empty
		// list index stays -1 and nothing changes.
		float distance = 12000f;
		int index = -1;

		for (int i = 0; i < mActiveTuto.Count; i++)
        {
            // Strict comparison keeps the first page on a tie.
            if (Mathf.Abs(mActiveTuto[i].position.x) < distance)
            {
                distance = Mathf.Abs(mActiveTuto[i].position.x);
                index = i;
            }
        }

        if (index != -1)
        {
            mCurrentIndex = index;

            if (mCurrentIndex != mOldIndex)
            {
                mActiveDotSelect[mOldIndex].Deactive();
                mActiveDotSelect[mCurrentIndex].Active();

                mOldIndex = mCurrentIndex;
            }

            if (bModifyTarget)
            {
                mCurrentTargetIndex = index;
            }
        }
	}
}
