/*
 * Controls the torso-only zombie. Awake adds its extra animation states and update callbacks to
 * the inherited state machine. Each ControlUpdate then picks falling, landing or walking, and
 * starts or stops a looping hand-walk voice sound. Two linker transforms follow the body at fixed
 * offsets, with their height clamped to the switcher's maximum. Lever and detach actions play a
 * one-shot state whose callback returns to idle when the clip ends, and setRagdoll swaps the body
 * for a ragdoll prefab pushed away from whatever hit it.
 */
using System;
using UnityEngine;

public class ZombieCtrlTorso : ZombieCtrlBase
{
	private const string STATE_IDLE2 = "Idle2";

	private const string STATE_FULL_TO_TORSO = "Full2Torso";

	private const string STATE_DROPHEAD = "DropHead";

	private const string STATE_LEVER_BACK_2_FRONT = "LeverBack2Front";

	private const string STATE_LEVER_FRONT_2_BACK = "LeverFront2Back";

	public float nSpeed = 2f;

	public Transform LinkerHeadRef;

	public Transform LinkerReconnectRef;

	public Vector3 vLinkerHead_PosAdded = new Vector3(3.5f, 4f, -5f);

	public Vector3 vLinkerReconnect_PosAdded = new Vector3(3.5f, 4.5f, -5f);

	private Vector3 vLinkerHead_Pos = new Vector3();

	private Vector3 vLinkerReconnect_Pos = new Vector3();

	private bool bHeadLinkerShown;

	private Vector3 vPositionLever = new Vector3(0f, 0f, 0f);

	private Vector3 vPositionSixty = new Vector3(60f, 60f, 0f);

	private Vector3 vPositionMinusSixty = new Vector3(-60f, 60f, 0f);

	private bool wasFalling = false;

	private Material sSkin_part1;

	private Material sSkin_part2;

	private bool bWalkVO_Active;

	protected override void Awake()
	{
		CurrentActive = ZombieCtrlBase.ACTIVE_TORSO;
		bHeadLinkerShown = false;
		base.Awake();
		// Each one-shot state gets an update callback, which is how the end of its clip is noticed
		// and idle resumed.
		SM.AddState(STATE_IDLE2, WrapMode.Loop);
		SM.AddState(STATE_FULL_TO_TORSO, WrapMode.Once);
		SM.AddState(STATE_LEVER_BACK_2_FRONT, WrapMode.Once);
		SM.AddState(STATE_LEVER_FRONT_2_BACK, WrapMode.Once);
		SM.AddState(STATE_FALL_2_IDLE, WrapMode.Once);
		SM.AddCallback(STATE_LEVER_BACK_2_FRONT, StateMachine.callback_update, State_lever_update);
		SM.AddCallback(STATE_LEVER_FRONT_2_BACK, StateMachine.callback_update, State_lever_update);
		SM.AddCallback(STATE_FULL_TO_TORSO, StateMachine.callback_update, State_Full_2_Torso);
		SM.AddCallback(STATE_FALL_2_IDLE, StateMachine.callback_update, State_Fall_2_Idle);
		// Places the reconnect linker once at its offset before Start hides it.
		ReconnectLinker_Follow();
		// The materials are cached so Selecting and DeSelecting can set the "_select" shader value
		// directly.
		sSkin_part1 = transform.Find("ZombieTorso/Zombie_Head").gameObject.renderer.material;
		sSkin_part2 = transform.Find("ZombieTorso/Zombie_Torso").gameObject.renderer.material;
	}

	public void Start()
	{
		PresentLinker_Head(false);
		PresentLinker_Legs(false);
		PresentLinker_Reconnect(false);
	}

	public override void Selecting()
	{
		// High drag damps the body while it is selected; DeSelecting restores zero drag and dims
		// the highlight to 0.45.
		mRefRigidBody.drag = 10f;
		sSkin_part1.SetFloat("_select", 1f);
		sSkin_part2.SetFloat("_select", 1f);
	}

	public override void DeSelecting()
	{
		mRefRigidBody.drag = 0f;
		sSkin_part1.SetFloat("_select", 0.45f);
		sSkin_part2.SetFloat("_select", 0.45f);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		nSpeed = 0f;
		vLinkerHead_PosAdded = Vector3.zero;
		vLinkerHead_Pos = Vector3.zero;
		bHeadLinkerShown = false;
		vPositionLever = Vector3.zero;
	}

	public override void ControlUpdate()
	{
		// Landing takes two grounded frames. On the first, walking may still run and bIsFalling is
		// moved into wasFalling. On the second, the fall-to-idle state plays instead of walking.
		if (Grounded())
		{
			if (wasFalling == true){
				wasFalling = false;
				SM.SetState(STATE_FALL_2_IDLE, StateMachine.AnimationMode.Play);
			}
			else if (DynamicTutorialManager.Instance.canMove())
			{
                detectOrientation(false);
				detectWalk(nSpeed);                
			}
			if(bIsFalling){
				wasFalling = true;
				bIsFalling = false;
			}
		}
		else if (Falling())
		{
			bIsFalling = true;
			SM.SetState(STATE_FALL, StateMachine.AnimationMode.Crossfade);
		}
		// Runs on every control update, grounded or not.
		CheckWalkVO();
	}

	public override void ActiveUpdate()
	{
		base.ActiveUpdate();
		if (bHeadLinkerShown)
		{
			HeadLinker_Follow();
		}
	}

	private void HeadLinker_Follow()
	{
		vLinkerHead_Pos.x = mRefTr.position.x + vLinkerHead_PosAdded.x;
		vLinkerHead_Pos.y = mRefTr.position.y + vLinkerHead_PosAdded.y;
		vLinkerHead_Pos.z = mRefTr.position.z + vLinkerHead_PosAdded.z;
		// Only y is clamped. Example: body y 10 plus offset 4 gives 14, and with a maximum of 12
		// the linker is placed at 12.
		if (vLinkerHead_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
		{
			vLinkerHead_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
		}
		LinkerHeadRef.position = vLinkerHead_Pos;
	}

	public override void ReconnectLinker_Follow()
	{
		vLinkerReconnect_Pos.x = mRefTr.position.x + vLinkerReconnect_PosAdded.x;
		vLinkerReconnect_Pos.y = mRefTr.position.y + vLinkerReconnect_PosAdded.y;
		vLinkerReconnect_Pos.z = mRefTr.position.z + vLinkerReconnect_PosAdded.z;
		if (vLinkerReconnect_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
		{
			vLinkerReconnect_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
		}
		LinkerReconnectRef.position = vLinkerReconnect_Pos;
	}

	public override void setRagdoll(GameObject hittedRef, bool bAttach)
	{
		// bHaveRagdoll makes repeated hits spawn just one ragdoll.
		if (!bHaveRagdoll)
		{
			bHaveRagdoll = true;
			Activate(false);
			RagdollRefBody = (GameObject)Instantiate(Resources.Load("Prefabs/ZombieTorsoRagdoll"), mRefTr.position, mRefTr.rotation);
			GameObject refAttachTo = RagdollRefBody.transform.Find("j_torso").gameObject;
			if (hittedRef != null)
			{
				// A hit from the right (greater x) sets velocity (-60, 60, 0), launching the torso
				// up and left; otherwise it goes up and right. With no hit object, no velocity is
				// set.
				if (hittedRef.transform.position.x > mRefTr.position.x)
				{
					refAttachTo.rigidbody.velocity = vPositionMinusSixty;
				}
				else
				{
					refAttachTo.rigidbody.velocity = vPositionSixty;
				}
			}
			RagdollPartLinker hTarget = mRefGO.GetComponent<RagdollPartLinker>();
			RagdollPartLinker hLinker = RagdollRefBody.GetComponent<RagdollPartLinker>();
			// The ragdoll's linker takes this body's linker as its template.
			hLinker.setRagdollTemplate(hTarget);
			RagdollRefBody.GetComponent<AccessoryLinker>().OnActivate();
			// The ragdoll shows a head only if this body's accessory linker currently does.
			RagdollRefBody.GetComponent<AccessoryLinker>().ShowHead(RefAccessoryLinker.HeadShown);
			CharacterSwitcher.Instance.ParticleGen.setParticle(CharacterSwitcher.Instance.ParticleGen.getDissassemble(), mRefGO, Vector3.zero, 1f);
		}
	}

	public void ShowHead(bool bHeadPresent)
	{
		RefAccessoryLinker.ShowHead(bHeadPresent);
	}

	public void PresentLinker_Head(bool bShow)
	{
		// The flag makes ActiveUpdate keep the linker following. The position is refreshed at
		// once, even when hiding.
		bHeadLinkerShown = bShow;
		LinkerHeadRef.gameObject.SetActiveRecursively(bShow);
		HeadLinker_Follow();
	}

	public void PresentLinker_Legs(bool bShow)
	{
	}

	public void PresentLinker_Reconnect(bool bShow)
	{
		LinkerReconnectRef.gameObject.SetActiveRecursively(bShow);
		// Only a shown linker is repositioned.
		if (bShow)
		{
			ReconnectLinker_Follow();
		}
	}

	public void AnimBlend_Head(float nBlend)
	{
		Debug.Log("Blend Head : " + nBlend + " anim in Torso zombie");
		SM.BlendAnimation(STATE_IDLE, STATE_DROPHEAD, nBlend);
	}

	/// <summary>
	/// isInAction stays true while the lever clip plays and clears when it ends and idle resumes.
	/// </summary>
	private void State_lever_update()
	{
		if (!SM.IsPlaying())
		{
			isInAction = false;
			SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
		}
		else
		{
			isInAction = true;
		}
	}

	private void State_Full_2_Torso()
	{
		if (!SM.IsPlaying())
		{
			isInAction = false;
			SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
		}
	}

	/// <summary>
	/// Unlike the other callbacks, this one leaves isInAction alone.
	/// </summary>
	public void State_Fall_2_Idle()
	{
		if (!SM.IsPlaying())
		{
			SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
		}
	}

	public void PushLever(GameObject oLever, float posToGo)
	{
		isInAction = true;
		vPositionLever = oLever.transform.position;
		// Push places the torso posToGo to the right of the lever and pull places it to the left,
		// while y and z come from the lever. With lever x 5 and posToGo 1.5, push puts it at 6.5
		// and pull at 3.5.
		vPositionLever.x += posToGo;
		transform.position = vPositionLever;
		SM.SetState(STATE_LEVER_BACK_2_FRONT, StateMachine.AnimationMode.Play);
	}

	public void PullLever(GameObject oLever, float posToGo)
	{
		isInAction = true;
		vPositionLever = oLever.transform.position;
		vPositionLever.x -= posToGo;
		transform.position = vPositionLever;
		SM.SetState(STATE_LEVER_FRONT_2_BACK, StateMachine.AnimationMode.Play);
	}

	public void DetachAnim()
	{
		isInAction = true;
		// Stop runs before the detach animation starts.
		Stop();
		SM.SetState(STATE_FULL_TO_TORSO, StateMachine.AnimationMode.Play);
	}

	private void CheckWalkVO()
	{
		// Entering run or jog schedules the voice 0.2 s later, once per entry. Leaving those
		// states cancels any pending call and stops the loop.
		if (SM.GetCurrentState() == STATE_RUN || SM.GetCurrentState() == STATE_JOG)
		{
			if (!bWalkVO_Active)
			{
				bWalkVO_Active = true;
				Invoke("PlayWalkVO", 0.2f);
			}
		}
		else if (bWalkVO_Active)
		{
			bWalkVO_Active = false;
			CancelInvoke("PlayWalkVO");
			if (AudioManager.Instance)
			{
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.VO_ZOMBIE_WALKHAND, AudioManager.SoundCategories.VO_ZOMBIE);
			}
		}
	}

	private void PlayWalkVO()
	{
		// The voice plays only at normal time scale, while the level is not over.
		if (AudioManager.Instance && Time.timeScale == 1f && !LevelEngine.Instance.IsLevelOver)
		{
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALKHAND, AudioManager.SoundCategories.VO_ZOMBIE, true, 0f);
		}
	}
}
