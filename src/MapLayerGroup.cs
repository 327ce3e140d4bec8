/*
 * Pre-renders up to three map layers into two offscreen textures the size of the application
 * resolution, then draws the map as 64-pixel tiles cut from those textures and scaled 2×. Call
 * onInit to create the textures and render targets, then buildMapLayer to bake chips into them.
 * After that, onUpdate advances the scroll shift and onRender draws visible tiles, either once or
 * wrapping when looping is set. destroyMapLayer frees the tile sprites and sprite lists; onExit
 * calls it before releasing the textures.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

//マップに貼るレイヤー
public class MapLayerGroup {
	
	//タイルデータ
	private class TileData{
		public TelvefenSpriteChildSimple	m_Spr;
		/// <summary>
		/// Index into m_TexData of the texture that holds this tile's pixels.
		/// </summary>
		public int					m_TexDataIdx;
	}

	//テクスチャデータ
	private class TextureData{
		public TelvefenTexture		m_Tex;
		public TelvefenRenderTarget	m_RenderTarget;
		public Vector2			m_Size = new Vector2();
	}

	private const int TEX_DATA_NUM = 2;
	
	private TileData[]		m_TileData;
	private TextureData[]	m_TexData;
	private int				m_TexNumX;
	private int				m_TexNumY;
	private int				m_TileNumX;
	private int				m_TileNumY;
	/// <summary>
	/// Pixel area of one texture actually used for tiles: the resolution rounded down to a multiple
	/// of 64.
	/// </summary>
	private int				m_ValidTileSizeX;
	private int				m_ValidTileSizeY;
	private int				m_TileNumOnTexX;
	private int				m_TileNumOnTexY;
	private int				m_ChipNumOnTexX;
	private int				m_ChipNumOnTexY;
	private bool			m_bLoop;
	private int				m_ScrollValueX;
	private int				m_ScrollValueY;
	/// <summary>
	/// Sub-tile scroll offset in pixels, added to every tile position when drawing.
	/// </summary>
	private float			m_PosShiftX;
	private float			m_PosShiftY;
	private bool			m_bEnableScroll;
	
	private bool					m_bInit;
	/// <summary>
	/// Set only by a successful buildMapLayer; onUpdate and onRender do nothing until then.
	/// </summary>
	private bool					m_bBuildMap;
	private Vector4					m_ClearColor = new Vector4();
	private ImageRect				m_Rect = new ImageRect();	
	private Vector4					m_Color = new Vector4();
	

	public MapLayerGroup() {
	}

	//初期化
	public	void	onInit(){
		// Colour channels use a 0 to 255 scale here and in setColor.
		m_Color.R = 255;
		m_Color.G = 255;
		m_Color.B = 255;
		m_Color.A = 255;
		Vector2 v2;
		v2 = TelvefenSystem.getResolution(ResolutionType.Application);		
		
		m_TexData = new TextureData[TEX_DATA_NUM];
		int i;
		for( i=0; i<m_TexData.Length;i++){
			m_TexData[i] = new TextureData();
		
			// Each texture is render-capable and handed to the render target through setTexture,
			// so deleteRenderTarget will not dispose it; onExit releases it separately.
			m_TexData[i].m_Tex = new TelvefenTexture();
			m_TexData[i].m_Tex.create(	(int)v2.X,(int)v2.Y,
										false, PixelFormat.Rgba, PixelBufferOption.Renderable, 
										TextureFilterMode.Disabled
									 );
		
			m_TexData[i].m_RenderTarget = new TelvefenRenderTarget();
			m_TexData[i].m_RenderTarget.setSize((int)v2.X,(int)v2.Y);
			m_TexData[i].m_RenderTarget.createFrameBuffer();
			m_TexData[i].m_RenderTarget.setTexture(m_TexData[i].m_Tex.getTexture2D());
			m_TexData[i].m_RenderTarget.setup();
		}
		m_bInit = true;
	}

	//終了
	public	void	onExit(){
		if( !m_bInit ){
			return;
		}
		// Tile sprites and sprite lists refer to these textures, so they are removed before the
		// textures are released.
		destroyMapLayer();
		//テクスチャリソースを削除
		int i;
		for( i=0; i<m_TexData.Length; i++ ){
			//レンダリングターゲットを削除
			m_TexData[i].m_RenderTarget.deleteRenderTarget();
			m_TexData[i].m_RenderTarget = null;
			m_TexData[i].m_Tex.release();
			m_TexData[i].m_Tex=null;
			m_TexData[i]=null;
		}
		m_TexData=null;
		m_bInit = false;
	}

	//更新処理
	public	void	onUpdate(){
		if( !m_bInit ){
			return;
		}
		if( !m_bBuildMap ){
			return;
		}
		if( m_bEnableScroll ){
			float	roundup_size = 32;
			// Each call adds 0.033 × the scroll value, e.g. a scroll of 30 adds 0.99 px. A shift
			// of 32 or more is reduced by 32 until it falls back below 32.
			m_PosShiftX += m_ScrollValueX*0.033f;
			while( m_PosShiftX >= roundup_size ){
				m_PosShiftX -= roundup_size;
			}
			m_PosShiftY += m_ScrollValueY*0.033f;
			while( m_PosShiftY >= roundup_size ){
				m_PosShiftY -= roundup_size;
			}
		}
	}
	
	//描画処理
	public	void	onRender(){
		if( !m_bInit ){
			return;
		}
		if( !m_bBuildMap ){
			return;
		}
		TelvefenBox box = TelvefenWork.Box.work1;
		Vector3 v3 = Camera.getPosShift();
		int i,j;
		// 128 = 64-pixel tile × the scale of 2 set in buildMapLayer.
		box.w = 128;
		box.h = 128;

		if( !m_bLoop ){
			for( i=0; i<m_TileNumY; i++ ){
				for( j=0; j<m_TileNumX; j++ ){
					TileData dat = m_TileData[i*m_TileNumX + j];
					box.x = v3.X + box.w * j + (int)m_PosShiftX;
					box.y = v3.Y + box.h * i + (int)m_PosShiftY;
					if( TelvefenCollision.isOnScreen( box ) ){
						dat.m_Spr.setPos( box.x, box.y );
						dat.m_Spr.setColor(m_Color);
						dat.m_Spr.onRender();
					}
				}
			}
		}else{
			//ループ処理。
			int sx,sy,ex,ey;
			// C# division truncates toward zero. With a camera shift of -1000 the start column is
			// 7 - 2 = 5, its screen x is -1000 + 640 = -360, and 11 columns reach 1048.
			sx = -( ((int)v3.X)/((int)box.w) ) - 2;
			sy = -( ((int)v3.Y)/((int)box.h) ) - 2;
			// The start tile index for the texture lookup is passed through SCROLL_I with range 0
			// to m_TileNumX - 1, while screen placement still uses the unwrapped sx.
			int loop_sx = TelvefenUtility.SCROLL_I( sx , 0 , m_TileNumX-1 );
			int loop_sy = TelvefenUtility.SCROLL_I( sy , 0 , m_TileNumY-1 );

			// Fixed drawing span: 960 / 128 + 4 = 11 columns and 544 / 128 + 4 = 8 rows, whatever
			// the resolution.
			ex = 960/((int)box.w) + 4;
			ey = 544/((int)box.h) + 4;
			
			int idx_y;
			for( i=0; i<ey; i++ ){
				idx_y = TelvefenUtility.SCROLL_I( loop_sy + i , 0 , m_TileNumY-1 );
				
				for( j=0; j<ex; j++ ){
					int idx_x = TelvefenUtility.SCROLL_I( loop_sx + j , 0 , m_TileNumX-1 );
					TileData dat = m_TileData[idx_y*m_TileNumX+idx_x];
					box.x = v3.X + box.w * ( sx +j ) + (int)m_PosShiftX;
					box.y = v3.Y + box.h * ( sy +i ) + (int)m_PosShiftY;
					if( TelvefenCollision.isOnScreen( box ) ){
						dat.m_Spr.setPos( box.x, box.y );
						dat.m_Spr.setColor(m_Color);
						dat.m_Spr.onRender();
					}
				}				
			}			
		}
	}
	
	public	void	onDebugRender(){
		if( !m_bInit ){
			return;
		}
		if( !m_bBuildMap ){
			return;
		}
	}
	
	//マップレイヤーを作成
	public	void	buildMapLayer( MapData md, SpriteListID sl_id, MapLayerType layer ){
		// The single-layer form passes Invalid for the other two layers and discards the result.
		buildMapLayer( md , sl_id , layer , MapLayerType.Invalid , MapLayerType.Invalid );
	}
	public	bool	buildMapLayer( MapData md , SpriteListID sl_id, MapLayerType layer_1 , MapLayerType layer_2 , MapLayerType layer_3 ){
		// With no layer requested it returns false before anything is allocated or drawn.
		if( layer_1 == MapLayerType.Invalid && layer_2 == MapLayerType.Invalid && layer_3 == MapLayerType.Invalid ){
			return false;
		}
		GraphicsContext gc = TelvefenSystem.getGraphicsContext();
		
		Vector2 screen_size = TelvefenSystem.getResolution(ResolutionType.Application);
		
		MapData.Header header = md.getHeader();
		int map_size_x = header.m_ChipSizeW * header.m_ChipNumW;	//px換算
		int map_size_y = header.m_ChipSizeH * header.m_ChipNumH;	//px換算
		
		m_ClearColor.R = 0;
		m_ClearColor.G = 0;
		m_ClearColor.B = 0;
		m_ClearColor.A = 0;
		
		m_Rect.X = 0;
		m_Rect.Y = 0;
		m_Rect.Width = (int)screen_size.X;
		m_Rect.Height = (int)screen_size.Y;
		
		//タイル枚数
		m_TileNumOnTexX = (int)(screen_size.X/64f);
		m_TileNumOnTexY = (int)(screen_size.Y/64f);
		
		m_ValidTileSizeX = m_TileNumOnTexX * 64;	//1枚のテクスチャあたりのタイル描画領域（ px換算）
		m_ValidTileSizeY = m_TileNumOnTexY * 64;	//1枚のテクスチャあたりのタイル描画領域（ px換算）
		
		//チップ枚数
		m_ChipNumOnTexX = m_ValidTileSizeX/header.m_ChipSizeW;
		m_ChipNumOnTexY = m_ValidTileSizeY/header.m_ChipSizeH;
		
		//テクスチャ枚数
		m_TexNumX = (map_size_x+m_ValidTileSizeX-1)/m_ValidTileSizeX;
		m_TexNumY = (map_size_y+m_ValidTileSizeY-1)/m_ValidTileSizeY;
		int i;
		
		//スプライトリストを作成
		int tex_num = m_TexNumX * m_TexNumY;
		// One sprite list per texture that the map covers.
		for( i=0; i<tex_num; i++ ){
			TelvefenSpriteMan.createSpriteList(TEX_DATA_NUM, sl_id, TelvefenSpriteList.Type.Normal ,m_TexData[i].m_Tex.getTexture2D(), m_TileNumOnTexX*m_TileNumOnTexY );
		}
		
		//タイル数
		m_TileNumX = (map_size_x+64-1)/64;
		m_TileNumY = (map_size_y+64-1)/64;
		
		//ビルド後のデータ作成
		m_TileData = new TileData[m_TileNumX*m_TileNumY];
		for( i=0; i<m_TileData.Length; i++ ){
			var tile = new TileData();
			int tile_idx_x ,tile_idx_y;
			int tex_idx_x  ,tex_idx_y;
			tile_idx_x = i % m_TileNumX;
			tile_idx_y = i / m_TileNumX;
			// Locates the tile's texture and its position inside it. For example, tile column 17
			// with 15 tiles per texture uses texture column 1, at 1088 % 960 = 128 px.
			tex_idx_x  = tile_idx_x / m_TileNumOnTexX;
			tex_idx_y  = tile_idx_y / m_TileNumOnTexY;
			tile.m_TexDataIdx = tex_idx_y * m_TexNumX + tex_idx_x;
			
			int expos_x,expos_y,inpos_x,inpos_y;
			expos_x = tile_idx_x * 64;
			expos_y = tile_idx_y * 64;
			
			inpos_x = expos_x % m_ValidTileSizeX;
			inpos_y = expos_y % m_ValidTileSizeY;
			
			var tdata = m_TexData[tile.m_TexDataIdx];
			
			tile.m_Spr  = TelvefenSpriteMan.getUsableChildSimpleFromTex(tdata.m_Tex.getTexture2D());
			tile.m_Spr.setPos(0,0,1);
			tile.m_Spr.setSize(64,64);
			// Scale 2 makes each 64-pixel cut draw as 128 px, which is the box size onRender culls
			// and places with.
			tile.m_Spr.setScale(2);
			tile.m_Spr.setTexCoord( inpos_x , inpos_y , 64 , 64 );
			m_TileData[i] = tile;
		}
		
		//変数名が冗長になるのでint型に落とす
		TelvefenSystem.changeRenderBufferIndex_Render(); //変更まで予約。ビルド後に戻る

		// Chips per 64-pixel tile, e.g. 4 for 16-pixel chips.
		int tile_cont_all_x = 64/header.m_ChipSizeW;
		int tile_cont_all_y = 64/header.m_ChipSizeH;
		
		int reg_cont_max_x = m_ValidTileSizeX/header.m_ChipSizeW;
		int reg_cont_max_y = m_ValidTileSizeY/header.m_ChipSizeH;
		
		//チップ作成。サイズは現在の値で固定
		TelvefenSpriteChildSimple[] dummy_spr = new TelvefenSpriteChildSimple[reg_cont_max_x*reg_cont_max_y];

		for( i=0; i<dummy_spr.Length; i++ ){
			dummy_spr[i] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.Sub_Map_Base);
			dummy_spr[i].setSize(header.m_ChipSizeW,header.m_ChipSizeH);
		}
		
		//予約していたチップ呼び出し
		TelvefenSpriteMan.onRender();
		TelvefenSpriteMan.clearSpriteRenderList();
		gc.SetViewport(m_Rect);
		gc.SetClearColor(m_ClearColor);
		gc.Disable(EnableMode.Blend);
		gc.Disable(EnableMode.CullFace);
		gc.Disable(EnableMode.DepthTest);
		gc.Disable(EnableMode.PolygonOffsetFill);
		gc.Disable(EnableMode.ScissorTest );
		gc.Enable(EnableMode.DepthMask );
		gc.SetBlendFunc(BlendFuncMode.Add,BlendFuncFactor.SrcAlpha,BlendFuncFactor.OneMinusSrcAlpha);

		//テクスチャごとにレンダリングターゲットを設定
		int tex_data_idx = -1;		//レンダリングターゲットを更新したかどうか判定する用（ポインタ持ってるので更新チェック用に値をもたせておく）
		float u,v;
		int block_value;

		// Every target is cleared to transparent black once, before any layer is drawn, so the
		// three layers build up in the same textures.
		for( i=0; i<m_TexData.Length; i++ ){
			TelvefenGraphics.beginRender_EtcFrameBuffer(m_TexData[i].m_RenderTarget.getFrameBuffer());
			gc.Clear();
		}
		TelvefenGraphics.beginRender_DefaultScreen();

		//ブロックを配置して位置を固定
		for( int layer=0; layer<3; layer++ ){
			//ビルドするレイヤーのIDを検索
			MapLayerType layer_type = MapLayerType.Invalid;
			// Layers are drawn in argument order, so layer_2 chips are drawn after layer_1 in the
			// same textures.
			switch( layer ){
			case 0:
				layer_type = layer_1;
				break;
			case 1:
				layer_type = layer_2;
				break;
			case 2:
				layer_type = layer_3;
				break;
			}
			if( layer_type == MapLayerType.Invalid ){
				continue;
			}
			var layer_dat = md.getLayerData()[(int)layer_type];
			if( layer_dat.m_MapTileType == null ){
				//地面データがなければ飛ばす
				continue;
			}
			
					
			int offset_x,offset_y,fill_chip_num_y,fill_chip_num_x;
			for( int y=0; y<m_TileNumY; y++ ){
				offset_y = y * tile_cont_all_y;					//y方向スタートオフセット
				int expos_mapchip_y = offset_y % m_ChipNumOnTexY;	//y方向スタートポジション（1枚のテクスチャあたりの座標）
				fill_chip_num_y = tile_cont_all_y;					//y方向チップ埋め数

				//マップY方向領域外リーチ
				if( offset_y + fill_chip_num_y > header.m_ChipNumH ){
					fill_chip_num_y = header.m_ChipNumH - offset_y;
				}
				
				for( int x=0; x<m_TileNumX; x++ ){
					offset_x = x * tile_cont_all_x;					//x方向スタートオフセット
					int expos_mapchip_x = offset_x % m_ChipNumOnTexX;	//x方向スタートポジション（1枚のテクスチャあたりの座標）
					fill_chip_num_x = tile_cont_all_x;					//x方向チップ埋め数
					
					//マップx方向領域外リーチ
					if( offset_x + fill_chip_num_x > header.m_ChipNumW ){
						fill_chip_num_x = header.m_ChipNumW - offset_x;
					}
					
					int idx = y*m_TileNumX+x;
					TileData dat = m_TileData[idx];
					
					//テクスチャ切り替え
					if( tex_data_idx != dat.m_TexDataIdx ){
						TelvefenGraphics.beginRender_EtcFrameBuffer(m_TexData[dat.m_TexDataIdx].m_RenderTarget.getFrameBuffer());
						tex_data_idx = dat.m_TexDataIdx;
					}
					
					for( int cy=0; cy<fill_chip_num_y; cy++ ){
						for( int cx=0; cx<fill_chip_num_x; cx++ ){
							int idx_mapbase_inchip = tile_cont_all_x*(offset_y+cy)+(offset_x+cx);
							int idx_mapbase = header.m_ChipNumW*(offset_y+cy)+(offset_x+cx);

							// -1 marks an empty chip in MapData and is skipped.
							block_value = (int)layer_dat.m_MapTileType[idx_mapbase];

							if( block_value > -1 ){
								// The chip sheet is 32 chips wide. Value 70 with 16-pixel chips is
								// column 6, row 2, so u = 96 and v = 32.
								u = ((block_value%32)*header.m_ChipSizeW);
								v = ((block_value/32)*header.m_ChipSizeH);
								
								// Rows are placed upward from the bottom of the target, and the
								// texture rectangle starts at its bottom edge with a negative
								// height, which flips each chip vertically.
								dummy_spr[idx_mapbase_inchip].setPos( (expos_mapchip_x+cx)*header.m_ChipSizeW , screen_size.Y-header.m_ChipSizeH - (expos_mapchip_y+cy)*header.m_ChipSizeH , 0);
								dummy_spr[idx_mapbase_inchip].setTexCoord( u, v+header.m_ChipSizeH , header.m_ChipSizeW ,-header.m_ChipSizeH );
								dummy_spr[idx_mapbase_inchip].onRender();
							}
						}
					}
					// Flushes this tile's chips into the currently bound target before the next
					// tile can switch targets.
					TelvefenSpriteMan.onRender();
				}
			}
		}
		TelvefenGraphics.beginRender_DefaultScreen();
		// Restores the buffer index changed before the bake; pool sprites are destroyed only after
		// the last flush.
		TelvefenSystem.changeRenderBufferIndex_Update();
		for( i=0; i<dummy_spr.Length; i++ ){
			dummy_spr[i].onDestroy();
		}
		
		m_bBuildMap = true;
		return true;
	}
	
	//ビルドしたマップレイヤーを削除
	public	void	destroyMapLayer(){
		// Does nothing unless a build finished; the textures remain for the next buildMapLayer.
		if( !m_bBuildMap ){
			return;
		}
		int i;
		for( i=0; i<m_TileData.Length; i++ ){
			TileData dat = m_TileData[i];
			if( dat.m_Spr != null ){
				dat.m_Spr.onDestroy();
				dat.m_Spr=null;
			}
			m_TileData[i]=null;
		}
		m_TileData = null;
		//スプライト／テクスチャ管理クラスから指定のテクスチャをスプライトリストごと削除
		int tex_num = m_TexNumX * m_TexNumY;
		for( i=0; i<tex_num; i++ ){
			TelvefenSpriteMan.deleteSpriteListFromTex(m_TexData[i].m_Tex.getTexture2D());
		}
		
		m_bBuildMap = false;
	}
	
	//スクロールパラメータの設定
	public	void	setScrollParam( int val_x , int val_y ){
		m_ScrollValueX = val_x;
		m_ScrollValueY = val_y;
		m_PosShiftX = 0;
		m_PosShiftY = 0;
		m_bEnableScroll = true;
	}
	
	public	void	setColor(float r , float g , float b ){
		m_Color.R = r;
		m_Color.G = g;
		m_Color.B = b;
		m_Color.A = 255;
	}

	public	void	setLoopFlag( bool bLoop ){
		m_bLoop = bLoop;
	}

}
