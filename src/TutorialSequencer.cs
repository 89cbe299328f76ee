using UnityEngine;
using System.Collections.Generic;

using HelpTypeEnum = HudManager.HELP_TYPE;

/// <summary>
/// Builds the scripted instruction lists for each tutorial; the numeric opcodes are listed in the
/// block below and are read elsewhere, so the numbering must not change.
/// </summary>
public class TutorialSequencer : MonoBehaviour {
    /*
        Instructions
        ------------
        showArrow = 1   -> move arrow to target Part
        selectParts = 2 -> force allow to select Target part OR left arrow button part
        swipe = 3  -> perform swipe action on  target subpart
        performAction = 4  -> perform any type of action ( (normal) LeftArrow Switch | (skill) PowerIcon Switch | (skill) LeftArrow Attach/Detach)
        showButton = 5    -> show target button    Hide  -1  Bubble=0 Tilt=1  LA=2 PI=3 All=4 Revert=5 LeftArrow=6 PowerIcon=7 Brain=8
        pausegame = 6 -> pause bubble Skill after switch or attach detach

        waitDelay = 7    -> delay x secs
        allowAllParts=8   -> allow parts for user to select
        changeStatus 9   -> change thought bubble animation

        waitForSelect = 10  -> Wait till until part selection ( option from HUD) before excuting next instructions
    
        confirmBtn = 11   -> force confirm message for skill 
    
        waitForBubble = 12 -> Stay till until user closes tutorial , is last command
        waitforSwitch = 13 -> Wait till switch or attach detach action completes
        -------------        
    */
    public TutorialSequencer() {
    }

    /// <summary>
    /// Returns a new list on every call; a help type with no case here yields an empty list and
    /// leaves mTutoNum as it was.
    /// </summary>
    public List<Instruction> SetSequence(HelpTypeEnum nTutoType) {
        List<Instruction> lSequence = new List<Instruction>();

        switch (nTutoType) {
            case HelpTypeEnum.Tutorial_Move: 
            // Each case sets mTutoNum before queueing its steps, so the lesson number is already
            // set while the list is being built.
            DynamicTutorialManager.Instance.mTutoNum = "01";

            // Every lesson opens with an opcode 1 step and ends with opcode 12, which the
            // instruction table describes as the last command.
            addTask(lSequence, 1, 10, 0, 0, 0, 0, 0);

            addTask(lSequence, 3, 1, 1, 40, 40, 0, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, 3, 2, 0, 40, 40, 0, 0);
            // A step whose first two coordinates repeat its last two (30,60 to 30,60) starts and
            // ends at the same point, so it holds in place for its duration.
            addTask(lSequence, 4, 30, 60, 30, 60, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            // Opcode 4 steps come in pairs, with the last argument 0 and then 1, and a 2 step in
            // between; keep the three together when reordering.
            addTask(lSequence, 4, 0, 0, 10, 75, 1, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 10, 75, 0.75f, 1);
            // A 10 step comes before and after each swipe; per the table it waits for a part
            // selection, so dropping one lets the next step run before the player acts.
            addTask(lSequence, 10, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, 4, 0, 0, 60, 75, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 60, 75, 0.75f, 1);
            addTask(lSequence, 10, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 3, 3, 0, 40, 40, 0, 0); //head

            addTask(lSequence, 4, 0, 0, 60, 75, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 80, 75, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            // A duration of 10000 is far longer than the others, so this step lasts until the
            // following wait step moves the sequence on.
            addTask(lSequence, 4, 0, 0, 80, 75, 10000, 1);
            addTask(lSequence, 10, 1, 0, 0, 0, 0, 0);


            // Steps 6 and 7 close the lesson after the final 2 step and before 12; per the table
            // these pause and delay before the closing bubble.
            addTask(lSequence, 2, 4, 0, 0, 0, 0, 0);
            addTask(lSequence, 6, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 2, 10, 0, 0, 0, 0, 0);

            addTask(lSequence, 7, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 12, 0, 0, 0, 0, 0, 0);
                break;
            case HelpTypeEnum.Tutorial_Attach_detach: 
                DynamicTutorialManager.Instance.mTutoNum = "02";
                addTask(lSequence, 1, 50, 0, 0, 0, 0, 0);

                addTask(lSequence, 3, 1, 0, 40, 40, 0, 0);
                addTask(lSequence, 4, 30, 60, 30, 60, 0.5f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 0.75f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 1, 1);
                // Opcode 9 steps come in pairs: a nonzero value switches the bubble animation and
                // 0 switches it back after the 2 step between them.
                addTask(lSequence, 9, 1, 0, 0, 0, 0, 0);

                addTask(lSequence, 2, 11, 0, 0, 0, 0, 0);
                addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);
                //head
                addTask(lSequence, 4, 0, 0, 2, 0, 1, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 2, 0, 1, 1);
                addTask(lSequence, 9, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);
                //detach show
                addTask(lSequence, 4, 0, 0, 80, 75, 1, 0);
                //head

                addTask(lSequence, 3, 2, 0, 40, 40, 0, 0); // switch head

                addTask(lSequence, 10, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);

                //detach show
                addTask(lSequence, 4, 0, 0, 80, 75, 10000, 1);
                addTask(lSequence, 2, 5, 0, 0, 0, 0, 0);
                // 11 forces the skill confirmation before 10 waits for the selection; in
                // Tutorial_Attach_detach the later block uses the reverse order.
                addTask(lSequence, 11, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 3, 3, 0, 40, 40, 0, 0); // switch head

                //attach show
                addTask(lSequence, 4, 0, 0, 3, 0, 1, 0);
               
               addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 3, 0, 1, 1);
                addTask(lSequence, 9, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 3, 0, 0, 0, 0, 0);
                addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 10, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 80, 75, 1, 0); //detach show

                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 80, 75, 10000, 1);
                //detach show

                addTask(lSequence, 2, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 11, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 3, 4, 0, 40, 40, 0, 0);

                // Bubble state 7 comes straight after the fourth swipe, then opcode 1 with 5
                // instead of the opening 50.
                addTask(lSequence, 9, 7, 0, 0, 0, 0, 0);

                addTask(lSequence, 1, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 4, 0, 0.75f, 0);

                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 4, 0, 1, 1);
                addTask(lSequence, 9, 3, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 9, 0, 0, 0, 0, 0);

                addTask(lSequence, 6, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 7, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 12, 0, 0, 0, 0, 0, 0);
                break;

            case HelpTypeEnum.Jump:
                DynamicTutorialManager.Instance.mTutoNum = "03";
                addTask(lSequence, 1, 50, 0, 0, 0, 0, 0);

                addTask(lSequence, 3, 1, 0, 40, 40, 0, 0);
                addTask(lSequence, 4, 30, 60, 30, 60, 0.5f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 0.75f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 1, 1);
                addTask(lSequence, 9, 1, 0, 0, 0, 0, 0);

                addTask(lSequence, 2, 11, 0, 0, 0, 0, 0);
                addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 4, 0, 0, 2, 0, 1, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 2, 0, 1, 1);
                addTask(lSequence, 9, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 3, 2, 0, 40, 40, 0, 0);
                addTask(lSequence, 4, 0, 0, 10, 75, 1, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 10, 75, 10, 75, 0.75f, 1);
                addTask(lSequence, 10, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 4, 10, 75, 10, 75, 0.25f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 0.25f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 0.25f, 1);
                addTask(lSequence, 10, 4, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 20, 50, 0.75f, 1);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 10, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 20, 50, 0.25f, 0);
                addTask(lSequence, 2, 6, 0, 0, 0, 0, 0);
                addTask(lSequence, 11, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 4, 0, 0, 10, 75, 1, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 10, 75, 10, 75, 0.75f, 1);
                addTask(lSequence, 10, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 3, 3, 0, 40, 40, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 0.75f, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 4, 0, 0, 1, 0, 10000, 1);
                addTask(lSequence, 9, 4, 0, 0, 0, 0, 0);
                // 13 waits for the switch or attach/detach to finish before 7 adds its delay.
                addTask(lSequence, 2, 13, 0, 0, 0, 0, 0);
                addTask(lSequence, 7, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 6, 0, 0, 0, 0, 0);
                addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);

                // A swipe whose second value is 1, as at the start of Tutorial_Move, unlike the
                // other swipes.
                addTask(lSequence, 3, 4, 1, 40, 40, 0, 0);
                addTask(lSequence, 11, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, 6, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, 12, 0, 0, 0, 0, 0, 0);
                break;

            case HelpTypeEnum.Switch: 
            DynamicTutorialManager.Instance.mTutoNum = "04";
            addTask(lSequence, 1, 50, 0, 0, 0, 0, 0);


            addTask(lSequence, 3, 1, 0, 40, 40, 0, 0);
            addTask(lSequence, 4, 30, 60, 30, 60, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 60, 80, 0.75f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            // 8000 keeps this pointer step running until the player's selection ends it.
            addTask(lSequence, 4, 0, 0, 60, 80, 8000, 1);

            addTask(lSequence, 10, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, 2, 12, 0, 0, 0, 0, 0);
            addTask(lSequence, 10, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 11, 0, 0, 0, 0, 0, 0);
            

            //torso
            
            addTask(lSequence, 4, 0, 0, 5, 0, 0.5f, 0);
            
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 5, 0, 0.5f, 1);
            addTask(lSequence, 9, 5, 0, 0, 0, 0, 0);
            addTask(lSequence, 2, 7, 0, 0, 0, 0, 0);

            addTask(lSequence, 6, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 7, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, 12, 0, 0, 0, 0, 0, 0);
                break;

        case HelpTypeEnum.Brain: 
            DynamicTutorialManager.Instance.mTutoNum = "05";
            addTask(lSequence, 1, 50, 0, 0, 0, 0, 0);

            addTask(lSequence, 3, 1, 0, 50, 75, 0, 0);
            addTask(lSequence, 4, 45, 20, 45, 20, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, 4, 0, 0, 1, 0, 0.75f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 1, 0, 1, 1);
            addTask(lSequence, 9, 6, 0, 0, 0, 0, 0);

            addTask(lSequence, 2, 11, 0, 0, 0, 0, 0);

            addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 1, 5, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 6, 0, 1, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 6, 0, 1, 1);
            addTask(lSequence, 9, 6, 0, 0, 0, 0, 0);
            addTask(lSequence, 2, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, 9, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, 7, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, 3, 2, 0, 50, 75, 0, 0);
            // Opcode 5 with 1 shows a button; the 5 step near the end of this lesson, with 0 and
            // 1, hides it again, so keep the two paired.
            addTask(lSequence, 5, 1, 0, 0, 0, 0, 0); //show jainaB btn

            addTask(lSequence, 2, 14, 0, 0, 0, 0, 0);
            addTask(lSequence, 8, 0, 0, 0, 0, 0, 0);
            // The wait for the switch in the middle of the Brain lesson uses 1 and the later one
            // uses 2.
            addTask(lSequence, 13, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 3, 3, 1, 50, 75, 0, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 6, 0, 0, 0, 0, 0, 0); // PAUSE POPUP SHOW

            //PI
            addTask(lSequence, 4, 40, 40, 40, 40, 0.5f, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 75, 25, 1, 0);
            addTask(lSequence, 2, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, 4, 0, 0, 75, 25, 1, 1);

            //LA
            addTask(lSequence, 10, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, 2, 15, 0, 0, 0, 0, 0);
            addTask(lSequence, 7, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, 13, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, 5, 0, 1, 0, 0, 0, 0);//hide jainaB btn
            addTask(lSequence, 2, 8, 0,0,0,0,0);
            addTask(lSequence, 12, 0, 0, 0, 0, 0, 0);

                break;
        }//end of switch;
        return lSequence;
    }

    /// <summary>
    /// Each call adds one instruction with all six float parameters; unused ones are passed as 0.
    /// </summary>
    private void addTask(List<Instruction> lSequence, int pType, float param1, float param2, float param3, float param4, float param5, float param6) {
        Instruction inst  = new Instruction();
        inst.setParam(pType, param1, param2, param3, param4, param5, param6);
        lSequence.Add(inst);
    }
}
