/// <summary>
/// Holds one tutorial step. setParam stores nType and decodes up to six float parameters into the
/// fields that type uses, and PlaySequence then reads them. Floats become ints by truncation and
/// become bools as nonzero-means-true, so 2.7 gives 2 and 0.5 gives true. Hide, idle and complete
/// steps carry no parameters, and fields a type does not use keep their previous values.
/// </summary>
public class Instruction {
	public int nType;
    public int nID;
    public bool bNextEnable;
    public float nPos_X;
    public float nPos_Y;
    public int nMessage;
    public int nTimeToWait;
    
    public float nStartX;
	public float nFinalX;
	public float nStartY;
	public float nFinalY;
	public float nTimeCount;
	public bool bIsActive; 
	
	public int mMoveType;
	public int mPermissionType;
	public int mCharsType;
	
	public bool mRotateRight;
	public bool mStayAlpha;

	public Instruction () {
	}
	/// <summary>
	/// For SHOW_TEXT, param2 is the confirm flag and params 3 and 4 are screen percentages; for
	/// SHOW_ARROW, params 1 to 4 are start and end and param5 is the move time.
	/// </summary>
	public void setParam (int pType, float param1, float param2, float param3, float param4, float param5, float param6) {
		nType = pType;
		switch(nType){
			case DynamicTutorialManager.nACTION_SHOW_TEXT :
				nID = (int)param1;
				if(param2 == 0){
					bNextEnable = false;
				}else{					
					bNextEnable = true;
				}
				nPos_X = param3;
				nPos_Y = param4;
				break;
			case DynamicTutorialManager.nACTION_WAIT_CALL :
				nMessage = (int)param1;
				break;
			
			case DynamicTutorialManager.nACTION_WAIT_TIME :
				nTimeToWait = (int)param1;
				break;	
			case DynamicTutorialManager.nACTION_SHOW_ARROW :
				nStartX = param1;
				nStartY = param2;
				nFinalX = param3;
				nFinalY = param4;
				nTimeCount = param5;
				if(param6 == 0){
					bIsActive = false;
				}else{					
					bIsActive = true;
				}
				break;
			case DynamicTutorialManager.nACTION_MOVE :
				mMoveType = (int)param1;
				break;
			case DynamicTutorialManager.nACTION_SET_PERMISSION :
				mPermissionType = (int)param1;
				break;		
			case DynamicTutorialManager.nACTION_SELECT :
				mCharsType = (int)param1;
				break;
			case DynamicTutorialManager.nACTION_SHOW_TILTSCREEN :
				if(param1 == 0){
					mRotateRight = false;
				}else{					
					mRotateRight = true;
				}
				if(param2 == 0){
					mStayAlpha = false;
				}else{					
					mStayAlpha = true;
				}				
				break;
		}
	
	}

}
