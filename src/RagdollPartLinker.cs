/*
 * Holds references to a character's joint Transforms and can snap them onto another instance's
 * pose. setRagdollTemplate walks the joints in a fixed order and copies each world position from
 * the template's matching joint. Rotation and scale are left as they are. It acts only while
 * bIsRagdoll is true on the receiving instance.
 */
using UnityEngine;

public class RagdollPartLinker : MonoBehaviour
{
	//Features
	#region featureRagdoll
	
	public bool bIsRagdoll;
	
	//Body Part Reference
    public Transform j_brain;
    /// <summary>
    /// Any joint may be left unassigned, and it is then skipped. But whenever a joint is assigned
    /// here, the template's matching joint must be assigned too, or reading its position throws.
    /// </summary>
    public Transform j_head;
    public Transform j_torso;
    public Transform j_belly;

    public Transform j_spine;

    public Transform j_thorax;
    public Transform j_L_clavicle;
    public Transform j_L_shoulder;
    public Transform j_L_elbow;
    public Transform j_L_wrist;
    public Transform j_L_hand;
    public Transform j_L_torso_tube;

    public Transform j_R_clavicle;
    public Transform j_R_shoulder;
    public Transform j_R_elbow;
    public Transform j_R_wrist;
    public Transform j_R_hand;
    public Transform j_R_torso_tube;

    public Transform j_hips;

    public Transform j_L_hip;
    public Transform j_L_hip_tube;

    public Transform j_L_knee;

    public Transform j_L_ankle;

    public Transform j_L_foot;

    public Transform j_R_hip;
    public Transform j_R_hip_tube;

    public Transform j_R_knee;

    public Transform j_R_ankle;

    public Transform j_R_foot;

	#endregion
	
	/// <summary>
	/// Positions are in world space, not local space. For example, if the template's j_L_knee sits
	/// at (1, 0.5, 0), this j_L_knee ends at (1, 0.5, 0), whatever offset its own parent has.
	/// </summary>
	public void setRagdollTemplate (RagdollPartLinker oTemplateLinker){
		// Only this instance's flag gates the copy, and the template's bIsRagdoll is never read. A
		// null template throws at the first joint assigned here.
		if(bIsRagdoll){
			// Moving a Transform carries its children with it. Where these joints are nested, a
			// parent must be placed before its descendants, or it would pull them off the
			// positions already copied.
			if(j_brain) j_brain.position = oTemplateLinker.j_brain.position;
			if(j_head) j_head.position = oTemplateLinker.j_head.position;
			if(j_torso) j_torso.position = oTemplateLinker.j_torso.position;

			if(j_brain) j_brain.position = oTemplateLinker.j_brain.position ;
			if(j_belly) j_belly.position = oTemplateLinker.j_belly.position;
			if(j_spine) j_spine.position = oTemplateLinker.j_spine.position;
			if(j_thorax) j_thorax.position = oTemplateLinker.j_thorax.position;	
			if(j_L_clavicle) j_L_clavicle.position = oTemplateLinker.j_L_clavicle.position;
			if(j_L_shoulder) j_L_shoulder.position = oTemplateLinker.j_L_shoulder.position;
			if(j_L_elbow) j_L_elbow.position = oTemplateLinker.j_L_elbow.position;
			if(j_L_wrist) j_L_wrist.position = oTemplateLinker.j_L_wrist.position;
			if(j_L_hand) j_L_hand.position = oTemplateLinker.j_L_hand.position;
			if(j_L_torso_tube) j_L_torso_tube.position = oTemplateLinker.j_L_torso_tube.position;
			if(j_R_clavicle) j_R_clavicle.position = oTemplateLinker.j_R_clavicle.position;
			if(j_R_shoulder) j_R_shoulder.position = oTemplateLinker.j_R_shoulder.position;
			if(j_R_elbow) j_R_elbow.position = oTemplateLinker.j_R_elbow.position;
			if(j_R_wrist) j_R_wrist.position = oTemplateLinker.j_R_wrist.position;
			if(j_R_hand) j_R_hand.position = oTemplateLinker.j_R_hand.position;
			if(j_R_torso_tube) j_R_torso_tube.position = oTemplateLinker.j_R_torso_tube.position;
			if(j_hips) j_hips.position = oTemplateLinker.j_hips.position;
			if(j_L_hip) j_L_hip.position = oTemplateLinker.j_L_hip.position ;
			if(j_L_hip_tube) j_L_hip_tube.position = oTemplateLinker.j_L_hip_tube.position;
			if(j_L_knee) j_L_knee.position = oTemplateLinker.j_L_knee.position;
			if(j_L_ankle) j_L_ankle.position = oTemplateLinker.j_L_ankle.position;
			if(j_L_foot) j_L_foot.position = oTemplateLinker.j_L_foot.position;
			if(j_R_hip) j_R_hip.position = oTemplateLinker.j_R_hip.position;
			if(j_R_hip_tube) j_R_hip_tube.position = oTemplateLinker.j_R_hip_tube.position;
			if(j_R_knee) j_R_knee.position = oTemplateLinker.j_R_knee.position;
			if(j_R_ankle) j_R_ankle.position = oTemplateLinker.j_R_ankle.position;
			if(j_R_foot) j_R_foot.position = oTemplateLinker.j_R_foot.position;
		}
	}
}
