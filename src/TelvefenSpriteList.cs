/*
 * Batches textured quads into CPU-side arrays and draws each batch with one upload and one draw
 * call. The constructors record the texture size and call setup, which picks from the Type the
 * vertex layout, the shader program and whether a color stream exists. addSpriteRenderData appends
 * quads into the entry chosen by the update-side buffer index. onRender reads the entry chosen by
 * the render-side index, uploads it, sets texture, shader and blend mode, draws, and resets the
 * counters, so quads must be added again for each frame that shows them.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class TelvefenSpriteList
{
	/// <summary>
	/// Texel coordinates are divided by the texture size and scaled by this, so the full width maps
	/// to 8192: U0=64 on a 256-wide texture gives 2048. Alpha for the TexA shader uses the same
	/// scale.
	/// </summary>
	public const float CNV_PARAM_TEX_CRD = 8192.0f;
	/// <summary>
	/// Color channels in 0..1 are multiplied by this and cast to byte, which truncates: 0.5 becomes
	/// 127.
	/// </summary>
	public const float CNV_PARAM_COLOR = 255.0f;
	public const float LIST_NUM = 4.0f;
	
	private Texture2D m_Tex;
	/// <summary>
	/// Capacity in quads, set in setup; each quad uses four vertices and six indices.
	/// </summary>
	private int m_SpriteNum;
	private int m_VertexNum;
	private int m_IndexNum;
	
	Type m_Type = Type.Invalid;
	/// <summary>
	/// Stays -1 when built from a Texture2D, which makes onRender bind m_Tex instead of the handle.
	/// </summary>
	int m_hTex = -1;
	Vector2 m_TexSize = new Vector2();
	ShaderProgramID m_ShaderProgramID = ShaderProgramID.Invalid;
	
	/// <summary>
	/// Indexed by the render-buffer index from TelvefenSystem. setup creates only one entry, so update
	/// and render must both resolve to index 0.
	/// </summary>
	RenderDataList[] m_RenderDataList;
	
	/// <summary>
	/// Per quad, the write offsets grow by 8 position shorts, by 12 or 8 texture-coordinate shorts,
	/// and by 16 color bytes; m_RenderSprNum counts the quads written.
	/// </summary>
	private class RenderDataList
	{
		public short[] m_Buf_Pos;
		public short[] m_Buf_TexCrd;
		public byte[]  m_Buf_Color;
		public ushort[] m_Buf_Index;
		public VertexBuffer m_VtxBuf;
		
		public int m_OffsetPos;
		public int m_OffsetTexCrd;
		public int m_OffsetColor;
		public int m_RenderSprNum;
	}
	
	public enum Type
	{
		Invalid = -1,
		Normal = 0,
		NoAlpha,
		Color,
		Add,
		ColorAdd,
		Num,
	}
	
	public TelvefenSpriteList( Type type, int hTex, int num_spr )
	{
		m_Type = type;
		m_hTex = hTex;
		
		TelvefenTexture texture = TelvefenTextureMan.getTexture( m_hTex );
		Vector2 texSize = texture.getSize();
		m_TexSize.X = texSize.X;
		m_TexSize.Y = texSize.Y;
		
		setup( num_spr );
	}
	
	public TelvefenSpriteList( Type type, Texture2D tex, int num_spr )
	{
		m_Type = type;
		m_Tex = tex;
		m_TexSize.X = m_Tex.Width;
		m_TexSize.Y = m_Tex.Height;
		
		setup( num_spr );
	}
	
	public void onInit()
	{
	}

	/// <summary>
	/// Disposes each vertex buffer; the texture reference is only cleared, not disposed, and
	/// nothing recreates the buffers afterward.
	/// </summary>
	public void onExit()
	{
		for( int rdIdx=0; rdIdx<m_RenderDataList.Length; rdIdx++ )
		{
			RenderDataList rd = m_RenderDataList[ rdIdx ];
			
			rd.m_Buf_Pos = null;
			rd.m_Buf_TexCrd = null;
			rd.m_Buf_Color = null;
			rd.m_Buf_Index = null;
			
			rd.m_VtxBuf.Dispose();
		}
		
		m_Tex = null;
	}
	
	public void onUpdate()
	{
	}
	
	public int onRender()
	{
		int rdIdx = TelvefenSystem.getRenderBufferIndex_Render();
		RenderDataList rd = m_RenderDataList[ rdIdx ];
		
		if( rd.m_RenderSprNum > 0 )
		{
			var graphicsContext = TelvefenSystem.getGraphicsContext();
			
			// Only vertex streams are re-uploaded; indices were uploaded once in setup because
			// they never change. The streams here must match the layout setup chose for the same
			// Type.
			switch( m_Type )
			{
			case Type.Normal:
			case Type.NoAlpha:
			case Type.Add:
				rd.m_VtxBuf.SetVertices( 0, rd.m_Buf_Pos );
				rd.m_VtxBuf.SetVertices( 1, rd.m_Buf_TexCrd );
				break;
			
			case Type.Color:
			case Type.ColorAdd:
				rd.m_VtxBuf.SetVertices( 0, rd.m_Buf_Pos );
				rd.m_VtxBuf.SetVertices( 1, rd.m_Buf_TexCrd );
				rd.m_VtxBuf.SetVertices( 2, rd.m_Buf_Color );
				break;
			}
			
			if( m_hTex != -1 )
			{
				TelvefenTextureMan.setTexture( m_hTex );
			}
			else
			{
				TelvefenTextureMan.setTexture( m_Tex );
			}
			
			TelvefenGraphics.setShaderProgram( m_ShaderProgramID );
			
			if( m_Type == Type.Add || m_Type == Type.ColorAdd )
			{
				TelvefenGraphics.setBlendType( BlendType.Add );
			}
			else
			{
				TelvefenGraphics.setBlendType( BlendType.Normal );
			}
			
			graphicsContext.SetVertexBuffer( 0, rd.m_VtxBuf );
			TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_DrawArrays );
			// Six elements per quad, matching the two triangles per quad in setup's index buffer.
			graphicsContext.DrawArrays( DrawMode.Triangles, 0, rd.m_RenderSprNum*6 );
			TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_DrawArrays, true, false );
		}
		
		// The count is saved before the reset so the caller gets the number drawn; the next frame
		// then starts an empty batch and the old array contents are simply overwritten.
		int renderSprNum = rd.m_RenderSprNum;
		
		rd.m_RenderSprNum = 0;
		rd.m_OffsetPos = 0;
		rd.m_OffsetTexCrd = 0;
		rd.m_OffsetColor = 0;
		
		return renderSprNum;
	}
	
	//	
	// Render List 操作関連
	//
	public void addSpriteRenderData( Vector3 pos0, Vector3 pos1, Vector3 pos2, Vector3 pos3, TexCoord uv, Vector4 color )
	{
		// Appends one quad, pairing pos0 with (U0,V0), pos1 with (U1,V0), pos2 with (U0,V1) and
		// pos3 with (U1,V1); Z is ignored. When the list is full the quad is dropped silently.
		int rdIdx = TelvefenSystem.getRenderBufferIndex_Update();
		RenderDataList rd = m_RenderDataList[ rdIdx ];
		
		if( rd.m_RenderSprNum >= m_SpriteNum )
		{
			return;
		}
		
		int offsPos = rd.m_OffsetPos;
		int offsTex = rd.m_OffsetTexCrd;
		int offsClr = rd.m_OffsetColor;
		
		// The short cast truncates toward zero: 10.7 becomes 10.
		rd.m_Buf_Pos[ offsPos + 0 ] = ( short )pos0.X;
		rd.m_Buf_Pos[ offsPos + 1 ] = ( short )pos0.Y;
		rd.m_Buf_Pos[ offsPos + 2 ] = ( short )pos1.X;
		rd.m_Buf_Pos[ offsPos + 3 ] = ( short )pos1.Y;
		rd.m_Buf_Pos[ offsPos + 4 ] = ( short )pos2.X;
		rd.m_Buf_Pos[ offsPos + 5 ] = ( short )pos2.Y;
		rd.m_Buf_Pos[ offsPos + 6 ] = ( short )pos3.X;
		rd.m_Buf_Pos[ offsPos + 7 ] = ( short )pos3.Y;
		
		rd.m_OffsetPos = offsPos + 8;
		
		// TexA carries alpha as a third texture component on the 8192 scale, A=0.5 giving 4096,
		// repeated on all four corners.
		if( m_ShaderProgramID == ShaderProgramID.Sprite_App_TexA )
		{
			short u0 = ( short )( uv.U0 * CNV_PARAM_TEX_CRD / m_TexSize.X );
			short v0 = ( short )( uv.V0 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
			short u1 = ( short )( uv.U1 * CNV_PARAM_TEX_CRD / m_TexSize.X );
			short v1 = ( short )( uv.V1 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
			short a  = ( short )( color.A * CNV_PARAM_TEX_CRD );

			rd.m_Buf_TexCrd[ offsTex + 0 ] = u0;
			rd.m_Buf_TexCrd[ offsTex + 1 ] = v0;
			rd.m_Buf_TexCrd[ offsTex + 2 ] = a;
			rd.m_Buf_TexCrd[ offsTex + 3 ] = u1;
			rd.m_Buf_TexCrd[ offsTex + 4 ] = v0;
			rd.m_Buf_TexCrd[ offsTex + 5 ] = a;
			rd.m_Buf_TexCrd[ offsTex + 6 ] = u0;
			rd.m_Buf_TexCrd[ offsTex + 7 ] = v1;
			rd.m_Buf_TexCrd[ offsTex + 8 ] = a;
			rd.m_Buf_TexCrd[ offsTex + 9 ] = u1;
			rd.m_Buf_TexCrd[ offsTex + 10] = v1;
			rd.m_Buf_TexCrd[ offsTex + 11] = a;

			rd.m_OffsetTexCrd = offsTex + 12;
		}
		else
		{
			short u0 = ( short )( uv.U0 * CNV_PARAM_TEX_CRD / m_TexSize.X );
			short v0 = ( short )( uv.V0 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
			short u1 = ( short )( uv.U1 * CNV_PARAM_TEX_CRD / m_TexSize.X );
			short v1 = ( short )( uv.V1 * CNV_PARAM_TEX_CRD / m_TexSize.Y );

			rd.m_Buf_TexCrd[ offsTex + 0 ] = u0;
			rd.m_Buf_TexCrd[ offsTex + 1 ] = v0;
			rd.m_Buf_TexCrd[ offsTex + 2 ] = u1;
			rd.m_Buf_TexCrd[ offsTex + 3 ] = v0;
			rd.m_Buf_TexCrd[ offsTex + 4 ] = u0;
			rd.m_Buf_TexCrd[ offsTex + 5 ] = v1;
			rd.m_Buf_TexCrd[ offsTex + 6 ] = u1;
			rd.m_Buf_TexCrd[ offsTex + 7 ] = v1;

			rd.m_OffsetTexCrd = offsTex + 8;
		}
		
		// Only color types have a color array; all four corners get the same RGBA, 16 bytes per
		// quad.
		switch( m_Type )
		{
		case Type.Color:
		case Type.ColorAdd:
			byte r = ( byte )( color.R * CNV_PARAM_COLOR );
			byte g = ( byte )( color.G * CNV_PARAM_COLOR );
			byte b = ( byte )( color.B * CNV_PARAM_COLOR );
			byte a = ( byte )( color.A * CNV_PARAM_COLOR );
			for( int i=0; i<4; i++ )
			{
				rd.m_Buf_Color[ offsClr++ ] = r;
				rd.m_Buf_Color[ offsClr++ ] = g;
				rd.m_Buf_Color[ offsClr++ ] = b;
				rd.m_Buf_Color[ offsClr++ ] = a;
			}
			
			rd.m_OffsetColor = offsClr;
			break;
		}
		
		rd.m_RenderSprNum++;
	}

	/// <summary>
	/// pos holds four corners per quad, uv one rectangle per quad and alpha one value per corner,
	/// each multiplied by baseAlpha. The count is clamped to the space left: capacity 100 with 95
	/// used and spr_num 10 writes 5.
	/// </summary>
	public void addSpriteRenderData( TelvefenVector3Array pos, TelvefenTexCoordArray uv, float[] alpha, Vector3 posOffset, float baseAlpha, int spr_num )
	{
		int rdIdx = TelvefenSystem.getRenderBufferIndex_Update();
		RenderDataList rd = m_RenderDataList[ rdIdx ];
		
		if( rd.m_RenderSprNum + spr_num > m_SpriteNum )
		{
			spr_num = m_SpriteNum-rd.m_RenderSprNum;
		}
		if( spr_num <= 0 )
		{
			return;
		}
		
		int offsPos = rd.m_OffsetPos;
		int offsTex = rd.m_OffsetTexCrd;
		int offsClr = rd.m_OffsetColor;
		
		int posIndex = 0;
		for( int i=0; i<spr_num; i++ )
		{
			for( int j=0; j<4; j++ )
			{
				rd.m_Buf_Pos[ offsPos + 0 ] = ( short )( posOffset.X + pos.vec[ posIndex ].X );
				// Y has Z subtracted after posOffset is added: offset (10,20,5) and corner (1,2,3)
				// give X=11, Y=20+2-(5+3)=14.
				rd.m_Buf_Pos[ offsPos + 1 ] = ( short )( posOffset.Y + pos.vec[ posIndex ].Y - ( posOffset.Z + pos.vec[ posIndex ].Z ) );
				offsPos += 2;
				posIndex ++;
			}
		}
		
		if( m_ShaderProgramID == ShaderProgramID.Sprite_App_TexA )
		{
			
			for( int i=0; i<spr_num; i++ )
			{
				short u0 = ( short )( uv.uv[ i ].U0 * CNV_PARAM_TEX_CRD / m_TexSize.X );
				short v0 = ( short )( uv.uv[ i ].V0 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
				short u1 = ( short )( uv.uv[ i ].U1 * CNV_PARAM_TEX_CRD / m_TexSize.X );
				short v1 = ( short )( uv.uv[ i ].V1 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
				// Only the first corner's alpha, alpha[i*4], is used, and it is applied to all
				// four corners.
				short a  = ( short )( alpha[ i*4 ] * baseAlpha *  CNV_PARAM_TEX_CRD );
	
				rd.m_Buf_TexCrd[ offsTex + 0 ] = u0;
				rd.m_Buf_TexCrd[ offsTex + 1 ] = v0;
				rd.m_Buf_TexCrd[ offsTex + 2 ] = a;
				rd.m_Buf_TexCrd[ offsTex + 3 ] = u1;
				rd.m_Buf_TexCrd[ offsTex + 4 ] = v0;
				rd.m_Buf_TexCrd[ offsTex + 5 ] = a;
				rd.m_Buf_TexCrd[ offsTex + 6 ] = u0;
				rd.m_Buf_TexCrd[ offsTex + 7 ] = v1;
				rd.m_Buf_TexCrd[ offsTex + 8 ] = a;
				rd.m_Buf_TexCrd[ offsTex + 9 ] = u1;
				rd.m_Buf_TexCrd[ offsTex + 10] = v1;
				rd.m_Buf_TexCrd[ offsTex + 11] = a;
				
				offsTex += 12;
			}
		}
		else
		{
			for( int i=0; i<spr_num; i++ )
			{
				short u0 = ( short )( uv.uv[ i ].U0 * CNV_PARAM_TEX_CRD / m_TexSize.X );
				short v0 = ( short )( uv.uv[ i ].V0 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
				short u1 = ( short )( uv.uv[ i ].U1 * CNV_PARAM_TEX_CRD / m_TexSize.X );
				short v1 = ( short )( uv.uv[ i ].V1 * CNV_PARAM_TEX_CRD / m_TexSize.Y );
	
				rd.m_Buf_TexCrd[ offsTex + 0 ] = u0;
				rd.m_Buf_TexCrd[ offsTex + 1 ] = v0;
				rd.m_Buf_TexCrd[ offsTex + 2 ] = u1;
				rd.m_Buf_TexCrd[ offsTex + 3 ] = v0;
				rd.m_Buf_TexCrd[ offsTex + 4 ] = u0;
				rd.m_Buf_TexCrd[ offsTex + 5 ] = v1;
				rd.m_Buf_TexCrd[ offsTex + 6 ] = u1;
				rd.m_Buf_TexCrd[ offsTex + 7 ] = v1;
				
				offsTex += 8;
			}
		}

		// For the Rgba shader only each corner's alpha byte is written; R, G and B keep their last
		// values, 255 from setup unless colors were written earlier. Other types leave the color
		// offset unchanged.
		if( m_ShaderProgramID == ShaderProgramID.Sprite_App_TexRgba )
		{
			int alphaIdx = 0;
			for( int i=0; i<spr_num; i++ )
			{
				for( int j=0; j<4; j++ )
				{
					byte a = ( byte )( alpha[ alphaIdx ] * baseAlpha * CNV_PARAM_COLOR );
					rd.m_Buf_Color[ offsClr + 3 ] = a;
					offsClr += 4;
					alphaIdx++;
				}
			}
		}
		
		rd.m_OffsetPos = offsPos;
		rd.m_OffsetTexCrd = offsTex;
		rd.m_OffsetColor = offsClr;
		rd.m_RenderSprNum += spr_num;
	}
	
	public void clearSpriteRenderList()
	{
		// Drops the quads queued this frame in the update-side buffer without drawing them.
		int rdIdx = TelvefenSystem.getRenderBufferIndex_Update();
		RenderDataList rd = m_RenderDataList[ rdIdx ];
		
		rd.m_RenderSprNum = 0;
		rd.m_OffsetPos = 0;
		rd.m_OffsetTexCrd = 0;
		rd.m_OffsetColor = 0;
	}

	//	
	// private 
	//
	private void setup( int num_spr )
	{
		// Sizing example for 100 quads: 400 vertices, 800 position shorts, 1200 or 800 texture
		// shorts, 1600 color bytes and 600 indices. Invalid and Num match no case, so they get no
		// vertex buffer and keep the Invalid shader.
		bool TexAlphaChanel = false;
		bool colorChanel = false;
		switch( m_Type )
		{
		case Type.Normal:
		case Type.Add:
			TexAlphaChanel = true;
			break;
		case Type.Color:
		case Type.ColorAdd:
			colorChanel = true;
			break;
		}

		m_SpriteNum = num_spr;
		m_VertexNum = num_spr * 4;
		m_IndexNum = m_SpriteNum * 6;
		
		m_RenderDataList = new RenderDataList[ 1 ];
		
		for( int bufIdx=0; bufIdx<m_RenderDataList.Length; bufIdx++ )
		{
			RenderDataList rd = new RenderDataList();
			m_RenderDataList[ bufIdx ] = rd;
			
			rd.m_Buf_Pos = new short[ m_VertexNum*2 ];
			rd.m_Buf_TexCrd = new short[ m_VertexNum* (TexAlphaChanel?3:2) ];
			rd.m_Buf_Color = ( colorChanel )?( new byte[ m_VertexNum*4 ] ):( null );
			rd.m_Buf_Index = new ushort[ m_IndexNum ];
			
			// init
			for( int i=0; i<rd.m_Buf_Pos.Length; i++ )
			{
				rd.m_Buf_Pos[ i ] = 0;
			}
			if( rd.m_Buf_Color != null )
			{
				for( int i=0; i<rd.m_Buf_Color.Length; i++ )
				{
					// Colors start as opaque white so quads show the texture unchanged until a
					// color is written.
					rd.m_Buf_Color[ i ] = ( byte )255;
				}
			}
			for( int i=0; i<m_SpriteNum; i++ )
			{
				// Each quad gets triangles (0,1,2) and (1,2,3); quad 2 gets 8,9,10,9,10,11.
				rd.m_Buf_Index[ i*6+0 ] = ( ushort )( i*4+0 );
				rd.m_Buf_Index[ i*6+1 ] = ( ushort )( i*4+1 );
				rd.m_Buf_Index[ i*6+2 ] = ( ushort )( i*4+2 );
				rd.m_Buf_Index[ i*6+3 ] = ( ushort )( i*4+1 );
				rd.m_Buf_Index[ i*6+4 ] = ( ushort )( i*4+2 );
				rd.m_Buf_Index[ i*6+5 ] = ( ushort )( i*4+3 );
			}
	
			// バーテックスバッファ生成
			switch( m_Type )
			{
			// Normal and Add hold (u, v, alpha) per vertex, hence the Float3 stream and the TexA
			// shader.
			case Type.Normal:
			case Type.Add:
				rd.m_VtxBuf = new VertexBuffer( m_VertexNum, m_IndexNum, 
											VertexFormat.Float2, VertexFormat.Float3 );
				rd.m_VtxBuf.SetVertices( 0, rd.m_Buf_Pos );
				rd.m_VtxBuf.SetVertices( 1, rd.m_Buf_TexCrd );
				rd.m_VtxBuf.SetIndices( rd.m_Buf_Index );
				
				m_ShaderProgramID = ShaderProgramID.Sprite_App_TexA;
				break;
			case Type.NoAlpha:
				rd.m_VtxBuf = new VertexBuffer( m_VertexNum, m_IndexNum, 
											VertexFormat.Float2, VertexFormat.Float2 );
				rd.m_VtxBuf.SetVertices( 0, rd.m_Buf_Pos );
				rd.m_VtxBuf.SetVertices( 1, rd.m_Buf_TexCrd );
				rd.m_VtxBuf.SetIndices( rd.m_Buf_Index );
				
				m_ShaderProgramID = ShaderProgramID.Sprite_App_Tex;
				break;
			case Type.Color:
			case Type.ColorAdd:
				rd.m_VtxBuf = new VertexBuffer( m_VertexNum, m_IndexNum, 
											VertexFormat.Float2, VertexFormat.Float2, VertexFormat.Byte4N );
				rd.m_VtxBuf.SetVertices( 0, rd.m_Buf_Pos );
				rd.m_VtxBuf.SetVertices( 1, rd.m_Buf_TexCrd );
				rd.m_VtxBuf.SetVertices( 2, rd.m_Buf_Color );
				rd.m_VtxBuf.SetIndices( rd.m_Buf_Index );
				
				m_ShaderProgramID = ShaderProgramID.Sprite_App_TexRgba;
				break;
			}
		}
	}
}
