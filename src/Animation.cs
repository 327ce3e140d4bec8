/*
 * Plays a frame-timed animation from DBParam data through one pooled sprite child. changeAnim
 * loads the animation record and sets up its first sprite. onUpdate advances a fractional frame
 * counter by the system frame-time rate and moves to the next step's sprite data once a step's
 * frame count is used up. onRender copies the stored position, scale, rotation, color, alpha and
 * visibility to the sprite and draws it. Every per-frame method returns early until onInit has set
 * the init flag, and onExit gives the sprite back.
 */
using Sce.PlayStation.Core;

public class Animation{
	public void onInit(SpriteListID sl_id){
		m_AnimData = null;
		m_Spr = null;
		m_SprListID = sl_id;
		
		m_LocalFrameF = 0.0f;
		m_LocalFrame = 0;
		m_AnimDataID = -1;
		m_SpriteDataIndex = 0;
		m_SpriteDataID = -1;
		
		m_Pos.X = 0.0f;
		m_Pos.Y = 0.0f;
		m_Pos.Z = 0.0f;
		m_PosOffset.X = 0.0f;
		m_PosOffset.Y = 0.0f;
		m_PosOffset.Z = 0.0f;
		m_BaseScale = 1.0f;
		m_Scale.X = 1.0f;
		m_Scale.Y = 1.0f;
		m_Rotate = 0.0f;
		m_Color.R = 255.0f;
		m_Color.G = 255.0f;
		m_Color.B = 255.0f;
		m_Color.A = 255.0f;
		m_Alpha = 1.0f;
		
		m_AnimSpeedRate = 1.0f;
		m_bLoop = true;
		m_bPause = false;
		m_bEnd = false;
		m_bVisible = true;
		
		m_bInit = true;
	}
	
	/// <summary>
	/// Does nothing unless onInit ran; otherwise destroys the sprite child, so a later changeAnim
	/// after a new onInit takes a fresh one from the pool.
	/// </summary>
	public void onExit(){
		if(m_bInit == false){
			return;
		}
		
		m_AnimData = null;
		m_AnimDataID = -1;
		
		if(m_Spr != null){
			m_Spr.onDestroy();
			m_Spr = null;
		}
		
		m_bInit = false;
	}
	
	public void onUpdate(){
		if(m_bInit == false){
			return;
		}
		
		if(m_AnimData == null){
			return;
		}
		
		if(m_bLoop == false && (m_SpriteDataIndex >= m_AnimData.m_SprNum)){
			return;
		}
		if(m_bPause == true){
			return;
		}
		
		float update_time = TelvefenSystem.getFrameTimeRate();
		int old_sprite_data_index = m_SpriteDataIndex;
		// A step whose frame count is -1 holds the animation there: time stops accumulating and
		// the step never advances.
		if(m_AnimData.m_Frame[m_SpriteDataIndex] == -1){
			return;
		}
		
		m_LocalFrameF += update_time * m_AnimSpeedRate;
		m_LocalFrame = (int)(m_LocalFrameF);
		// Consumes whole steps while the accumulated time covers them and carries the remainder.
		// With steps of 4 and 6 frames and 5.5 accumulated, step 0 is consumed, 1.5 is left on
		// step 1 and m_FrameOffset grows by 4. At high speed rates one update can pass several
		// steps.
		while(m_LocalFrame >= m_AnimData.m_Frame[m_SpriteDataIndex]){
			m_LocalFrameF -= m_AnimData.m_Frame[m_SpriteDataIndex];
			m_LocalFrame = (int)(m_LocalFrameF);
			
			m_FrameOffset += m_AnimData.m_Frame[m_SpriteDataIndex];
			
			m_SpriteDataIndex++;
			// A looping animation wraps to step 0. Otherwise the index stays on the last step and
			// m_bEnd is set.
			if(m_SpriteDataIndex >= m_AnimData.m_SprNum){
				if(m_bLoop == true){
					m_SpriteDataIndex = 0;
				}
				else{
					m_SpriteDataIndex = m_AnimData.m_SprNum - 1;
					m_bEnd = true;
				}
			}
			if(m_AnimData.m_Frame[m_SpriteDataIndex] == -1){//FrameÇ≥ÇºÇΩÇ…ñﬂÇ»Ç¢èÍçáÇÕèIóπÅB
				break;
			}
		}
		
		// setup only runs when the index really changed, so a one-step looping animation that
		// wraps from 0 back to 0 keeps its sprite untouched.
		if(m_SpriteDataIndex != old_sprite_data_index){
			m_SpriteDataID = m_AnimData.m_SprDataID[m_SpriteDataIndex];
			setup(m_SprListID, m_SpriteDataID);
		}
	}
	
	public void onRender(){
		if(m_bInit == false){
			return;
		}
		
		if(m_AnimData == null){
			return;
		}
		
		if(m_Spr == null){
			return;
		}
		
		m_Spr.setPos(m_Pos);
		m_Spr.setPosOffset(m_PosOffset);
		// The uniform base scale multiplies the per-axis scale; base 2 with scale (1, 0.5) gives
		// (2, 1).
		m_Spr.setScale(m_BaseScale * m_Scale);
		m_Spr.setRotate(m_Rotate);
		m_Spr.setColor(m_Color);
		m_Spr.setAlpha(m_Alpha);
		m_Spr.setVisible(m_bVisible);
		
		m_Spr.onRender();
	}
	
	/// <summary>
	/// Restarts at step 0 with cleared timing and end flag, keeping the loop and pause flags. The
	/// fetched record is used at once, so anim_id has to resolve to data.
	/// </summary>
	public void changeAnim(int anim_id){
		m_AnimData = DBParam.getAnimData(anim_id);
		m_AnimDataID = anim_id;
		m_bEnd = false;
		m_LocalFrameF = 0.0f;
		m_LocalFrame = 0;
		m_FrameOffset = 0;
		
		m_SpriteDataIndex = 0;
		m_SpriteDataID = m_AnimData.m_SprDataID[m_SpriteDataIndex];
		
		setup(m_SprListID, m_SpriteDataID);
	}
	
	public void setPos(float x, float y, float z){
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = z;
	}
	public void setPos(float x, float y){
		setPos(x, y, 0.0f);
	}
	public void setPos(Vector3 pos){
		setPos(pos.X, pos.Y, pos.Z);
	}
	public Vector3 getPos(){
		return m_Pos;
	}
	
	public void setPosOffset(float x, float y, float z){
		m_PosOffset.X = x;
		m_PosOffset.Y = y;
		m_PosOffset.Z = z;
	}
	public void setPosOffset(float x, float y){
		setPosOffset(x, y, 0.0f);
	}
	public void setPosOffset(Vector3 pos){
		setPosOffset(pos.X, pos.Y, pos.Z);
	}
	public Vector3 getPosOffset(){
		return m_PosOffset;
	}
	
	public void setBaseScale(float scale){
		m_BaseScale = scale;
	}
	public void setScale(float scale){
		m_Scale.X = scale;
		m_Scale.Y = scale;
	}
	public void setScale(float x, float y){
		m_Scale.X = x;
		m_Scale.Y = y;
	}
	public Vector2 getScale(){
		return m_Scale;
	}
	
	public void setRotate(float rot){
		m_Rotate = rot;
	}
	public float getRotate(){
		return m_Rotate;
	}
	
	public void setColor(Vector4 col){
		m_Color.R = col.R;
		m_Color.G = col.G;
		m_Color.B = col.B;
		m_Color.A = col.A;
	}
	
	public void setAlpha(float alpha){
		m_Alpha = alpha;
	}
	public float getAlpha(){
		return m_Alpha;
	}
	
	public void setVisible(bool bFlag){
		m_bVisible = bFlag;
	}
	public bool isVisible(){
		return m_bVisible;
	}
	
	/// <summary>
	/// Clears only the timing counters; the step index and sprite stay, so getFrame counts from 0
	/// again on the current step.
	/// </summary>
	public void resetFrame(){
		m_LocalFrameF = 0.0f;
		m_LocalFrame = 0;
		m_FrameOffset = 0;
	}
	/// <summary>
	/// Frames of all completed steps plus whole frames into the current step, counted since the
	/// last changeAnim or resetFrame.
	/// </summary>
	public int getFrame(){
		return (m_FrameOffset + m_LocalFrame);
	}
	
	public void setAnimSpeedRate(float rate){
		m_AnimSpeedRate = rate;
	}
	public float getAnimSpeedRate(){
		return m_AnimSpeedRate;
	}
	
	public void setLoopFlag(bool bFlag){
		m_bLoop = bFlag;
	}
	public bool getLoopFlag(){
		return m_bLoop;
	}
	
	public void setPauseFlag(bool bFlag){
		m_bPause = bFlag;
	}
	public bool getPauseFlag(){
		return m_bPause;
	}
	
	public int getAnimDataID(){
		return m_AnimDataID;
	}
	
	public bool isEndAnim(){
		return m_bEnd;
	}
	
	public bool isReady(){
		return (m_AnimData != null);
	}

	/// <summary>
	/// On first use, takes a sprite child from the pool for the given list, or for the list named
	/// in the sprite data when none was given; later calls reuse that child and only reload its
	/// data. An sd_id of -1 hides the sprite.
	/// </summary>
	private void setup(SpriteListID sl_id, int sd_id){
		DBSpriteData sd = DBParam.getSpriteData(sd_id);
		if(sd != null){
			if(m_Spr == null){
				if(sl_id == SpriteListID.Invalid){
					sl_id = sd.m_SprListID;
				}
				m_Spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(sl_id);
			}
			m_Spr.setFromDBSpriteData(sd);
		}
		if(m_Spr != null){
			m_Spr.setVisible((sd_id == -1) ? false : true);
		}
		m_SpriteDataID = sd_id;
	}
	
	private DBAnimData		m_AnimData;
	private TelvefenSpriteChildSimple m_Spr;
	private SpriteListID		m_SprListID = SpriteListID.Invalid;
	
	private float			m_LocalFrameF;
	private int				m_LocalFrame;
	private int				m_FrameOffset;
	private int				m_AnimDataID;
	private int				m_SpriteDataIndex;
	private int				m_SpriteDataID;
	
	//ê›íË
	private Vector3			m_Pos = new Vector3();
	private Vector3			m_PosOffset = new Vector3();
	private float			m_BaseScale = 1.0f;
	private Vector2			m_Scale = new Vector2();
	private float			m_Rotate;
	private Vector4			m_Color = new Vector4();	//RGBA
	private float			m_Alpha = 1.0f;
	
	//âÒì]ãyÇ—ê›íË
	private float			m_AnimSpeedRate = 1.0f;
	private bool			m_bLoop = true;
	private bool			m_bPause;
	private bool			m_bEnd;
	
	private bool			m_bVisible = true;
	
	private bool			m_bInit;
}
