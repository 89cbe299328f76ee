/*
 * Turns a HudManager help type into the ordered list of tutorial steps that DynamicTutorialManager
 * plays. SetSequence picks one of five lessons, writes that lesson's two-digit number to
 * DynamicTutorialManager.Instance.mTutoNum and appends each step through addTask. addTask wraps an
 * action constant and its six values in a fresh Instruction. Steps land in the list in the order
 * the calls are written, so reordering calls reorders the lesson. A help type with no case returns
 * an empty list and leaves mTutoNum unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

using HelpTypeEnum = HudManager.HELP_TYPE;
using Tuto = DynamicTutorialManager;

/// <summary>
/// Builds the scripted instruction lists for each tutorial. Each step is one of
/// DynamicTutorialManager's nACTION constants with six float parameters, which
/// Instruction.setParam maps per step type.
/// </summary>
public class TutorialSequencer : MonoBehaviour {
    public TutorialSequencer() {
    }

    /// <summary>
    /// A new list is created on every call and handed to the caller, so two calls never share
    /// steps. The tutorial number is written to the shared manager before the first step is added,
    /// so it changes even if the caller discards the list.
    /// </summary>
    public List<Instruction> SetSequence(HelpTypeEnum nTutoType) {
        List<Instruction> lSequence = new List<Instruction>();

        // Only five help types have cases and there is no default branch. Any other value drops
        // straight to the return with zero steps and no tutorial number set.
        switch (nTutoType) {
            case HelpTypeEnum.Tutorial_Move: 
            // Numbers run 01 to 05 in case order. Each assignment overwrites the manager's single
            // field, so only the last lesson built is recorded.
            DynamicTutorialManager.Instance.mTutoNum = "01";

            // Every lesson opens with a timed wait and ends with a complete step.
            addTask(lSequence, Tuto.nACTION_WAIT_TIME, 10, 0, 0, 0, 0, 0);

            // The opening timed wait is 10 here and 50 in every other lesson. This first text is
            // followed directly by a wait with value 1 before any arrow appears.
            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 1, 1, 40, 40, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 2, 0, 40, 40, 0, 0);
            // The first arrow repeats its first pair as its second (30, 60 and 30, 60).
            // Tutorial_Attach_detach, Jump and Switch open with these same values, while Brain
            // uses 45, 20 twice.
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 30, 60, 30, 60, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            // Arrow steps come in pairs, with the last argument 0 and then 1, and a wait in
            // between; keep the three together when reordering.
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 10, 75, 1, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 10, 75, 0.75f, 1);
            // MOVE 2 is set after the closing arrow and cleared with MOVE 0 once the next wait
            // with value 1 ends.
            addTask(lSequence, Tuto.nACTION_MOVE, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);

            // This is the same arrow, wait, arrow, MOVE 2, wait, MOVE 0 run as above. The third
            // arrow value moves from 10 to 60, and the first arrow's fifth value changes from 1 to
            // 0.5.
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 60, 75, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 60, 75, 0.75f, 1);
            addTask(lSequence, Tuto.nACTION_MOVE, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 3, 0, 40, 40, 0, 0); //head

            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 60, 75, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 80, 75, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 80, 75, 10000, 1);
            // This MOVE 1 is issued while the arrow is still up, and no MOVE 0 follows it before
            // the lesson completes.
            addTask(lSequence, Tuto.nACTION_MOVE, 1, 0, 0, 0, 0, 0);


            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 4, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_HIDE_TEXT, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 10, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_HIDE_ARROW, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_COMPLETE, 0, 0, 0, 0, 0, 0);
                break;
            case HelpTypeEnum.Tutorial_Attach_detach: 
                // Tutorial_Attach_detach is stored as 02. Its first sixteen steps, up to the
                // permission reset after the wait with value 2, recur unchanged at the start of
                // Jump, so a change meant for both has to be made twice.
                DynamicTutorialManager.Instance.mTutoNum = "02";
                addTask(lSequence, Tuto.nACTION_WAIT_TIME, 50, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 1, 0, 40, 40, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 30, 60, 30, 60, 0.5f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 0.75f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 1, 1);
                // Permission steps come in pairs: a nonzero value grants one permission for the
                // wait between them, and 0 locks everything again.
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 1, 0, 0, 0, 0, 0);

                // Wait value 11 sits inside permission 1 here. Jump and Brain also wait on 11
                // right after their first permission grant.
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 11, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);
                //head
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 2, 0, 1, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 2, 0, 1, 1);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);
                //detach show
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 80, 75, 1, 0);
                //head

                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 2, 0, 40, 40, 0, 0); // switch head

                // MOVE 1 is held across the arrow with last value 1 and the wait with value 5,
                // then cleared with MOVE 0. In this round SET_IDLE comes just before that MOVE 0;
                // in the second round further down it comes just after.
                addTask(lSequence, Tuto.nACTION_MOVE, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);

                //detach show
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 80, 75, 10000, 1);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_IDLE, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 3, 0, 40, 40, 0, 0); // switch head

                //attach show
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 3, 0, 1, 0);
               
               addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 3, 0, 1, 1);
                // Permission 2 is granted only here in any lesson, for the wait with value 3.
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 3, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_MOVE, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 80, 75, 1, 0); //detach show

                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 80, 75, 10000, 1);
                //detach show

                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_IDLE, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 4, 0, 40, 40, 0, 0);

                // Permission 7 gets no matching 0. It stays in force over the timed wait of 5 and
                // the arrow pair, and is replaced directly by permission 3 at the next permission
                // step.
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 7, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_WAIT_TIME, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 4, 0, 0.75f, 0);

                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 4, 0, 1, 1);
                // Permission 3 is left set through the wait with value 9, both hide steps and
                // COMPLETE.
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 3, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 9, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_HIDE_TEXT, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_HIDE_ARROW, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_COMPLETE, 0, 0, 0, 0, 0, 0);
                break;

            case HelpTypeEnum.Jump:
                // Jump is stored as 03. Everything up to the permission reset after the wait with
                // value 2 is a step-for-step copy of the Tutorial_Attach_detach opening.
                DynamicTutorialManager.Instance.mTutoNum = "03";
                addTask(lSequence, Tuto.nACTION_WAIT_TIME, 50, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 1, 0, 40, 40, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 30, 60, 30, 60, 0.5f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 0.75f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 1, 1);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 1, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 11, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 2, 0, 1, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 2, 0, 1, 1);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);

                // Text 2 starts the part unique to Jump. The arrow, wait, arrow, MOVE 2, wait,
                // MOVE 0 run follows Tutorial_Move, except that the closing arrow gives 10, 75 as
                // its first pair where Tutorial_Move gives 0, 0.
                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 2, 0, 40, 40, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 10, 75, 1, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 10, 75, 10, 75, 0.75f, 1);
                addTask(lSequence, Tuto.nACTION_MOVE, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 10, 75, 10, 75, 0.25f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 0.25f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 0.25f, 1);
                // MOVE 4 is followed by MOVE 5 with no MOVE 0 between them. The chain is cleared
                // only by the MOVE 0 after SET_IDLE, once the wait with value 6 ends.
                addTask(lSequence, Tuto.nACTION_MOVE, 4, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 20, 50, 0.75f, 1);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_MOVE, 5, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 20, 50, 0.25f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 6, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_IDLE, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 10, 75, 1, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 10, 75, 10, 75, 0.75f, 1);
                addTask(lSequence, Tuto.nACTION_MOVE, 2, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 3, 0, 40, 40, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 0.75f, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 10000, 1);
                // Permission 4 is granted only in this lesson and spans two waits, 13 and then 6,
                // with the arrow hidden between them.
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 4, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 13, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_HIDE_ARROW, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 6, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);

                // A text with its confirm button (second value 1), as at the start of
                // Tutorial_Move.
                addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 4, 1, 40, 40, 0, 0);
                addTask(lSequence, Tuto.nACTION_SET_IDLE, 0, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
                addTask(lSequence, Tuto.nACTION_HIDE_TEXT, 0, 0, 0, 0, 0, 0);

                addTask(lSequence, Tuto.nACTION_COMPLETE, 0, 0, 0, 0, 0, 0);
                break;

            case HelpTypeEnum.Switch: 
            // Switch is stored as 04. It has one MOVE 1 held over a wait, then one permission
            // grant, then the closing steps.
            DynamicTutorialManager.Instance.mTutoNum = "04";
            addTask(lSequence, Tuto.nACTION_WAIT_TIME, 50, 0, 0, 0, 0, 0);


            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 1, 0, 40, 40, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 30, 60, 30, 60, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 60, 80, 0.75f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            // The closing arrow of this opening pair moves to 60, 80, and its fifth value of 8000
            // appears in no other lesson.
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 60, 80, 8000, 1);

            // MOVE 1 is held through the wait with value 12 and cleared before SET_IDLE.
            addTask(lSequence, Tuto.nACTION_MOVE, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 12, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_MOVE, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SET_IDLE, 0, 0, 0, 0, 0, 0);
            

            //torso
            
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 5, 0, 0.5f, 0);
            
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 5, 0, 0.5f, 1);
            // Permission 5 is set only here and is not reset before the hide steps and COMPLETE.
            addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 5, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 7, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_HIDE_TEXT, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_HIDE_ARROW, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_COMPLETE, 0, 0, 0, 0, 0, 0);
                break;

        case HelpTypeEnum.Brain: 
            // Brain is stored as 05. It places all its texts at 50, 75 rather than 40, 40, and its
            // first arrow at 45, 20.
            DynamicTutorialManager.Instance.mTutoNum = "05";
            addTask(lSequence, Tuto.nACTION_WAIT_TIME, 50, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 1, 0, 50, 75, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 45, 20, 45, 20, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 0.75f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 1, 0, 1, 1);
            // Permission 6 is used for both grants in this lesson, and each is reset with 0 after
            // its wait, 11 and then 2.
            addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 6, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 11, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);
            // A timed wait of 5 separates the reset from the next arrow pair, as a timed wait of 5
            // follows permission 7 in Tutorial_Attach_detach.
            addTask(lSequence, Tuto.nACTION_WAIT_TIME, 5, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 6, 0, 1, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 6, 0, 1, 1);
            addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 6, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SET_PERMISSION, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_HIDE_ARROW, 0, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 2, 0, 50, 75, 0, 0);
            // The tilt screen goes up here with values 1, 0 and comes down after the wait with
            // value 14. The second showing near the end uses 0, 1.
            addTask(lSequence, Tuto.nACTION_SHOW_TILTSCREEN, 1, 0, 0, 0, 0, 0);

            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 14, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_HIDE_TILTSCREEN, 0, 0, 0, 0, 0, 0);
            // Selects the torso here (1) and the head further on (2).
            addTask(lSequence, Tuto.nACTION_SELECT, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_TEXT, 3, 1, 50, 75, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_HIDE_TEXT, 0, 0, 0, 0, 0, 0);

            //PI
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 40, 40, 40, 40, 0.5f, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 75, 25, 1, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 1, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SHOW_ARROW, 0, 0, 75, 25, 1, 1);

            //LA
            addTask(lSequence, Tuto.nACTION_MOVE, 2, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 15, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_HIDE_ARROW, 0, 0, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_SELECT, 2, 0, 0, 0, 0, 0);
            // The tilt screen shown here is not hidden again before COMPLETE, unlike the first one
            // above.
            addTask(lSequence, Tuto.nACTION_SHOW_TILTSCREEN, 0, 1, 0, 0, 0, 0);
            addTask(lSequence, Tuto.nACTION_WAIT_CALL, 8, 0,0,0,0,0);
            addTask(lSequence, Tuto.nACTION_COMPLETE, 0, 0, 0, 0, 0, 0);

                break;
        }//end of switch;
        return lSequence;
    }

    /// <summary>
    /// Each call makes a new Instruction, fills it through setParam and appends it, so list
    /// position matches call order. The action constant goes through as an int, and integer
    /// literals at the call sites convert implicitly to the float parameters.
    /// </summary>
    private void addTask(List<Instruction> lSequence, int pType, float param1, float param2, float param3, float param4, float param5, float param6) {
        Instruction inst  = new Instruction();
        inst.setParam(pType, param1, param2, param3, param4, param5, param6);
        lSequence.Add(inst);
    }
}
