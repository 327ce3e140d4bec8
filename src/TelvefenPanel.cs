/*
 * Draws a resizable panel by placing up to nine sprites in a three-by-three grid. The Type chosen
 * in onInit decides which slots are used: the top row, the left column, all slots except the
 * centre, or all nine. The setSprite methods fill m_Spr with sprites taken from TelvefenSpriteMan
 * under the panel's sprite list ID. The setPos, setPosOffset and setSize methods then call calc,
 * which keeps the corner and cap sprites at their own size and stretches the middle pieces so the
 * whole panel spans m_Size. onExit destroys every sprite the panel holds.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using System;

public class TelvefenPanel
{
	/// <summary>
	/// Values 0 to 8 index m_Spr as row * 3 + column, which is the layout that setSprite and calc
	/// use; Num is the slot count.
	/// </summary>
	public enum SprID
	{
		Invalid = -1,
		
		UL = 0,
		UC = 1,
		UR = 2,
		CL = 3,
		CC = 4,
		CR = 5,
		DL = 6,
		DC = 7,
		DR = 8,
		
		Num = 9
	}
	
	public enum Type
	{
		Invalid = -1,
		
		Panel3H = 0, // 横用
		Panel3V = 1, // 縦用
		Panel8 = 2,
		Panel9 = 3,
		
		Num = 4
	}

	/// <summary>
	/// Nine slots, one for each SprID. Slots that the Type does not use stay null, and onRender,
	/// setAlpha, setColor and onExit skip null slots.
	/// </summary>
	private TelvefenSpriteChildSimple[] m_Spr;
	private bool m_bInit;

	private Type m_Type = Type.Invalid;
	private SpriteListID m_SprListID = SpriteListID.Invalid;
	private Vector3 m_Pos = new Vector3();
	private Vector3 m_PosOffset = new Vector3();
	private Vector2 m_Size = new Vector2();
	private bool m_bVisible = true;
	
	public TelvefenPanel()
	{
		m_Spr = new TelvefenSpriteChildSimple[9];
	}
	
	/// <summary>
	/// Resets placement, size and visibility but leaves m_Spr untouched, so sprites must be
	/// assigned afterward with a setSprite method before any call that runs calc.
	/// </summary>
	public void onInit(Type type, SpriteListID sl_id)
	{		
		m_Type = type;
		m_SprListID = sl_id;
		
		m_Pos.X = 0;
		m_Pos.Y = 0;
		m_Pos.Z = 0;
		
		m_PosOffset.X = 0;
		m_PosOffset.Y = 0;
		m_PosOffset.Z = 0;
		
		m_Size.X = 0;
		m_Size.Y = 0;
		m_bVisible = true;

		m_bInit = true;
	}

	public void onExit ()
	{
		if( !m_bInit ) { return; }

		for ( int i = 0 ; i < m_Spr.Length ; i ++ )
		{
			if( m_Spr[i] != null )
			{
				m_Spr[i].onDestroy();
				m_Spr[i] = null;
			}
		}

		m_bInit = false;
	}

	public void onRender ()
	{
		if( !m_bInit ) { return; }
		if( !m_bVisible ) { return; }
		
		for ( int i = 0 ; i < m_Spr.Length ; i ++ )
		{
			if( m_Spr[i] != null )
			{
				m_Spr[i].onRender();
			}
		}
	}
	
	/// <summary>
	/// Fills a single slot with its own display size, texture rectangle and flip. Any sprite
	/// already in that slot is overwritten, not destroyed.
	/// </summary>
	public void setSprite(SprID spr_id, float disp_w, float disp_h, float tex_u, float tex_v, float tex_w, float tex_h, bool bFlipH, bool bFlipV)
	{
		TelvefenSpriteChildSimple spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
		spr.setSize(disp_w, disp_h);
		
		spr.setTexCoord(tex_u, tex_v, tex_w, tex_h);
		spr.setFlip(bFlipH, bFlipV);
		
		m_Spr[(int)spr_id] = spr;
	}

	/// <summary>
	/// Cuts the texture into equal tex_w by tex_h cells next to each other, and every piece starts
	/// at display size disp_w by disp_h until calc stretches the middle pieces.
	/// </summary>
	public void setSprite(float tex_u, float tex_v, float tex_w, float tex_h, float disp_w, float disp_h)
	{
		switch( m_Type )
		{
			// 横3分割
			case Type.Panel3H:
				m_Spr[0] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[1] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[2] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[0].setParam(0, 0, tex_u, tex_v, tex_w, tex_h, disp_w, disp_h);
				tex_u += tex_w;
				m_Spr[1].setParam(0, 0, tex_u, tex_v, tex_w, tex_h, disp_w, disp_h);
				tex_u += tex_w;
				m_Spr[2].setParam(0, 0, tex_u, tex_v, tex_w, tex_h, disp_w, disp_h);
				break;

			// 縦3分割
			case Type.Panel3V:
				m_Spr[0] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[3] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[6] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[0].setParam(0, 0, tex_u, tex_v, tex_w, tex_h, disp_w, disp_h);
				tex_v += tex_h;
				m_Spr[3].setParam(0, 0, tex_u, tex_v, tex_w, tex_h, disp_w, disp_h);
				tex_v += tex_h;
				m_Spr[6].setParam(0, 0, tex_u, tex_v, tex_w, tex_h, disp_w, disp_h);
				break;

			// 枠 or 9分割
			case Type.Panel8:
			case Type.Panel9:
				for( int i = 0 ; i < m_Spr.Length ; i ++ )
				{
					if( ( m_Type == Type.Panel8 && i == (int)SprID.CC ) ) { continue; }
					
					// The column is i % 3 and the row is i / 3. For example, i = 5 gives column 2
					// and row 1, so u = tex_u + 2*tex_w and v = tex_v + tex_h.
					float u = tex_u + ( i % 3 ) * tex_w;
					float v = tex_v + ( i / 3 ) * tex_h;
					m_Spr[i] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
					m_Spr[i].setTexCoord(u, v, tex_w, tex_h);
					m_Spr[i].setSize(disp_w, disp_h);
				}
				break;
		}
	}
	
	public void setSpriteFromSpriteDataID(int sd_u_l, int sd_u_c, int sd_u_r, int sd_c_l, int sd_c_c, int sd_c_r, int sd_d_l, int sd_d_c, int sd_d_r)
	{		
		int sd_id = -1;
		
		for ( int i = 0 ; i < m_Spr.Length ; i ++ )
		{
			switch( (SprID)i )
			{
				case TelvefenPanel.SprID.UL: sd_id = sd_u_l; break;
				case TelvefenPanel.SprID.UC: sd_id = sd_u_c; break;
				case TelvefenPanel.SprID.UR: sd_id = sd_u_r; break;
				case TelvefenPanel.SprID.CL: sd_id = sd_c_l; break;
				case TelvefenPanel.SprID.CC: sd_id = sd_c_c; break;
				case TelvefenPanel.SprID.CR: sd_id = sd_c_r; break;
				case TelvefenPanel.SprID.DL: sd_id = sd_d_l; break;
				case TelvefenPanel.SprID.DC: sd_id = sd_d_c; break;
				case TelvefenPanel.SprID.DR: sd_id = sd_d_r; break;
			}
			
			// An ID of -1 leaves that slot as it was, which lets callers fill only the pieces a
			// panel type uses.
			if( sd_id != -1 )
			{
				m_Spr[i] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(m_SprListID);
				m_Spr[i].setFromSpriteDataID(sd_id);
			}
		}
	}

	/// <summary>
	/// calc reads the sprites in m_Spr, so the sprites for the current Type must already be set
	/// when this is called.
	/// </summary>
	public void setPos(float x, float y)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = 0;
		calc();
	}

	public void setPosOffset(float x, float y)
	{
		m_PosOffset.X = x;
		m_PosOffset.Y = y;
		m_PosOffset.Z = 0;
		calc();
	}

	public void setSize(float w, float h)
	{
		m_Size.X = w;
		m_Size.Y = h;
		calc();
	}
	
	/// <summary>
	/// Only affects sprites present now; a sprite assigned to a slot later keeps its own alpha.
	/// </summary>
	public void setAlpha(float a)
	{
		for ( int i = 0 ; i < m_Spr.Length ; i ++ )
		{
			if( m_Spr[i] != null )
			{
				m_Spr[i].setAlpha(a);
			}
		}
	}
	
	public void setColor(Vector4 color)
	{
		for ( int i = 0 ; i < m_Spr.Length ; i ++ )
		{
			if( m_Spr[i] != null )
			{
				m_Spr[i].setColor(color);
			}
		}
	}

	public void setVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}
	
	public Vector3 getPos()
	{
		return m_Pos;
	}

	public Vector3 getPosOffset()
	{
		return m_PosOffset;
	}

	public Vector2 getSize()
	{
		return m_Size;
	}
	
	public bool isVisible()
	{
		return m_bVisible;
	}

	/// <summary>
	/// Lays out the grid from the top-left point px, py. Cap and corner sprites keep the size they
	/// were given, and the middle pieces take whatever m_Size leaves over. All slots used by m_Type
	/// must be non-null here.
	/// </summary>
	private void calc()
	{
		float x0,x1,x2;
		float y0,y1,y2;
		float w0,w2;
		float h0,h2;
		float w;
		float h;
		
		float px = m_Pos.X + m_PosOffset.X;
		float py = m_Pos.Y + m_PosOffset.Y;
		
		switch( m_Type )
		{
			case Type.Panel3H:
				w0 = m_Spr[0].getSize().X; 
				w2 = m_Spr[2].getSize().X;
				// Example: caps 16 wide and m_Size.X = 100 give w = 68, so the pieces sit at px,
				// px + 16 and px + 84.
				w = m_Size.X - w0 - w2;

				// The middle piece takes the height of the left cap; m_Size.Y is not read for
				// Panel3H.
				h = m_Spr[0].getSize().Y;

				x0 = px;
				x1 = x0 + w0;
				x2 = x1 + w;
				y0 = py;
				
				m_Spr[0].setPos(x0, y0);
				m_Spr[1].setPos(x1, y0);
				m_Spr[2].setPos(x2, y0);

				m_Spr[1].setSize(w, h);
				break;
			case Type.Panel3V:
				w0 = m_Spr[0].getSize().X;
				h0 = m_Spr[0].getSize().Y;
				h2 = m_Spr[6].getSize().Y;
				// The middle piece keeps the width of the top sprite, and its height fills
				// whatever the top and bottom caps leave of m_Size.Y.
				h = m_Size.Y - h0 - h2;
				
				x0 = px;
				y0 = py;
				y1 = y0 + h0;
				y2 = y1 + h;
				
				m_Spr[0].setPos(x0, y0);
				m_Spr[3].setPos(x0, y1);
				m_Spr[6].setPos(x0, y2);

				m_Spr[3].setSize(w0, h);
				break;

			case Type.Panel8:
			case Type.Panel9:
				w0 = m_Spr[0].getSize().X; 
				w2 = m_Spr[2].getSize().X;
				w = m_Size.X - w0 - w2;

				// Heights come from the left column (slots 0 and 6), and widths from the top row
				// (slots 0 and 2).
				h0 = m_Spr[0].getSize().Y;
				h2 = m_Spr[6].getSize().Y;
				h = m_Size.Y - h0 - h2;

				x0 = px;
				x1 = x0 + w0;
				x2 = x1 + w;
				y0 = py;
				y1 = y0 + h0;
				y2 = y1 + h;
				
				m_Spr[0].setPos(x0, y0);
				m_Spr[1].setPos(x1, y0);
				m_Spr[2].setPos(x2, y0);
				m_Spr[3].setPos(x0, y1);
				m_Spr[5].setPos(x2, y1);
				m_Spr[6].setPos(x0, y2);
				m_Spr[7].setPos(x1, y2);
				m_Spr[8].setPos(x2, y2);
				
				// Panel8 has no slot 4, so the centre is skipped to avoid dereferencing a null
				// sprite.
				if( m_Type != Type.Panel8 )
				{
					m_Spr[4].setPos(x1, y1);
				}
				
				m_Spr[3].setSize(w0, h);
				m_Spr[5].setSize(w2, h);
				m_Spr[1].setSize(w, h0);
				m_Spr[7].setSize(w, h2);
				
				if( m_Type != Type.Panel8 )
				{
					m_Spr[4].setSize(w, h);
				}
				break;
		}
	}
}
