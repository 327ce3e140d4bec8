/*
 * Plays a sprite-sheet animation on a TelvefenSprite by moving its texture rectangle across a grid
 * of equal-sized chips. onInit fixes the grid and shows the first chip. onUpdate advances a
 * fractional chip counter each frame and sets a new rectangle only when the whole-number chip
 * changes. onRender draws until the animation ends; looping animations restart at chip 0 after an
 * optional wait.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

public class TelvefenSpriteAnimation{
	private int m_ChipNo;
	private float m_ChipNoF;
    private float m_WaitTimer;
    private float m_AnimWait;
	private Vector2 m_ChipOffset = new Vector2();
	private Vector2 m_ChipSize = new Vector2();
	private Vector2 m_ChipNum = new Vector2();
	private float m_AnimSpeed = 1.0f;
    private bool m_bEnableAnim;
    private bool m_bLoop;
    private bool m_bEnd;
    private TelvefenSprite m_Spr = null;

	//---------------------------------------------------------------------
	public TelvefenSpriteAnimation(TelvefenSprite spr){
        m_Spr = spr;
	}
	public void onInit(int hTex, int chip_x, int chip_y, int chip_w, int chip_h,
                       int chip_num_w, int chip_num_h){
        m_Spr.onInit(hTex);

		m_ChipOffset.X = chip_x;
		m_ChipOffset.Y = chip_y;
		m_ChipSize.X = chip_w;
		m_ChipSize.Y = chip_h;
		m_ChipNum.X = chip_num_w;
		m_ChipNum.Y = chip_num_h;
		m_ChipNo = 0;
		m_ChipNoF = 0.0f;
        m_WaitTimer = 0;
		m_AnimSpeed = 1.0f;
        m_AnimWait = 0;
		// With either count at zero, onUpdate does nothing, so the sprite keeps showing the first
		// chip.
		m_bEnableAnim = (chip_num_w > 0 && chip_num_h > 0);
        m_bLoop = false;
		m_bEnd = false;

        m_Spr.setTexCoord(m_ChipOffset.X, m_ChipOffset.Y, m_ChipSize.X, m_ChipSize.Y);
	}
	public void onExit(){
		m_Spr.onExit();
	}
	public void onUpdate(){
		if (m_bEnableAnim == false)
			return;

		if (m_bEnd)
			return;

        // setAnimWait also arms this timer, so a wait can come before the first advance as well as
        // between loops.
        if (m_WaitTimer > 0){
            m_WaitTimer -= TelvefenSystem.getFrameTimeF();
        }
        else{
            m_ChipNoF += m_AnimSpeed * TelvefenSystem.getFrameTimeRate() * 0.5151309f;

            if (m_ChipNoF >= m_ChipNum.X * m_ChipNum.Y){
                if (m_bLoop){
                    // Resetting to 0 makes chip_no differ from the last chip shown, so the first
                    // chip's rectangle is restored below.
                    m_ChipNoF = 0;
                    m_WaitTimer = m_AnimWait;
                }
                else{
				    // Without looping, the sprite stops drawing from this frame, since onRender
				    // checks m_bEnd.
				    end();
			    }
            }
        }
        
		if (m_bEnd == false){
            int chip_no = (int)m_ChipNoF;
            if (chip_no != m_ChipNo){
                // Chips are read row by row: with 4 columns, chip 5 gives column 5 % 4 = 1 and row
                // 5 / 4 truncated to 1, so it sits one chip width right and one chip height down
                // from the offset.
                m_Spr.setTexCoord(
                    m_ChipOffset.X + ((int)(chip_no % m_ChipNum.X)) * m_ChipSize.X,
                    m_ChipOffset.Y + ((int)(chip_no / m_ChipNum.X)) * m_ChipSize.Y,
				    m_ChipSize.X, m_ChipSize.Y);

                m_ChipNo = chip_no;
            }
		}
	}
	public void onRender(){
		if (m_bEnd)
			return;

        m_Spr.onRender();
	}
	public void end(){
		m_bEnd = true;
	}

	//--------------------------------------------
	public void setSize(float speed){
		m_AnimSpeed = speed;
	}
	public void setAnimSpeed(float speed){
		m_AnimSpeed = speed;
	}
    public void setAnimWait(float wait){
        m_AnimWait = wait;
        m_WaitTimer = wait;
    }
    public void setLoopFlag(bool bLoop){
        m_bLoop = bLoop;
    }
	//------------------------------------------
    public bool isEnd(){
        return m_bEnd;
    }

    public TelvefenSprite getSprite(){
        return m_Spr;
    }
}
