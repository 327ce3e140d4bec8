using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;


#if true

  /// <summary>
  /// スプライトクラス拡張
  /// </summary>
  public class TelvefenSpriteEx
	{
	/// <summary>
	/// キーリストの配列サイズ(同時アニメ可能な数)
	/// </summary>
	public const int	KEY_LIST_NUM	= 8;		// キーリストの配列サイズ(同時アニメ可能な数)

	private	TelvefenSpriteChildSimple	m_Spr;						// スプライト
	private TelvefenSpriteExAnimKeyList[]	m_KeyList;				// アニメキーリスト
	private bool					m_bLoop;					// ループフラグ
	private SpriteAnimCategory			m_PlayCategory;				// 再生中のアニメキー種類

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TelvefenSpriteEx()
		{
		m_KeyList	= new TelvefenSpriteExAnimKeyList[KEY_LIST_NUM];
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt]	= new TelvefenSpriteExAnimKeyList();
			}
		m_PlayCategory	= SpriteAnimCategory.Invalid;
		}
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="sl_id">スプライトのスプライトリストID</param>
	public void onInitFromSpriteListID( SpriteListID sl_id )
		{
		m_Spr	= TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( sl_id );
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].onInit( m_Spr );
			}
		abort();
		}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="sd_id">スプライトのスプライトデータID</param>
	public void onInitFromSpriteDataID( int sd_id )
		{
		DBSpriteData	sd	= DBParam.getSpriteData( sd_id );

		onInitFromSpriteListID( sd.m_SprListID );
		m_Spr.setFromDBSpriteData( sd );		
		}

	/// <summary>
	/// 終了
	/// </summary>
	public void onExit()
		{
		abort();
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].onExit();
			}
		if ( null != m_Spr )
			{
			m_Spr.onDestroy();
			m_Spr	= null;
			}
		m_PlayCategory	= SpriteAnimCategory.Invalid;
		m_bLoop			= false;
		}
	
	/// <summary>
	/// アップデート
	/// </summary>
	public void onUpdate()
		{
		if ( null == m_Spr )
			{
			return;
			}

		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].onUpdate();
			}

		if ( m_bLoop )
			{
			if ( SpriteAnimCategory.Begin == m_PlayCategory
			||   SpriteAnimCategory.Loop  == m_PlayCategory )
				{
				if ( isEnd() )
					{
					// 全部終了していたらループ再開
					startLoop();
					}
				}
			}

		m_Spr.onUpdate();
		}
	
	/// <summary>
	/// レンダー
	/// </summary>
	public virtual void onRender()
		{
		if ( null == m_Spr )
			{
			return;
			}

		m_Spr.onRender();
		}

	/// <summary>
	/// アニメ開始
	/// </summary>
	public void start()
		{
		m_PlayCategory	= SpriteAnimCategory.Begin;
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].setLoopWait( m_bLoop );
			m_KeyList[cnt].start( m_PlayCategory );
			}
		}

	/// <summary>
	/// アニメ終了
	/// </summary>
	public void end()
		{
		m_PlayCategory	= SpriteAnimCategory.End;
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].end();
			}
		}
	
	/// <summary>
	/// アニメ強制終了
	/// </summary>
	public void abort()
		{
		m_PlayCategory	= SpriteAnimCategory.Invalid;
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].abort();
			}
		}

	/// <summary>
	/// 位置の設定
	/// </summary>
	/// <param name="pos">位置</param>
	public void setPos( Vector3 pos )
		{
		m_Spr.setPos( pos );
		}
	
	/// <summary>
	/// 位置の設定
	/// </summary>
	/// <param name="x">位置X</param>
	/// <param name="y">位置Y</param>
	/// <param name="z">位置Z</param>
	public void setPos( float x, float y, float z )
		{
		m_Spr.setPos( x, y, z );
		}
	
	/// <summary>
	/// 位置オフセットの設定
	/// </summary>
	/// <param name="pos">位置オフセット</param>
	public void setPosOffset( Vector3 pos )
		{
		m_Spr.setPosOffset( pos );
		}
	
	/// <summary>
	/// 位置オフセットの設定
	/// </summary>
	/// <param name="x">位置オフセットX</param>
	/// <param name="y">位置オフセットY</param>
	/// <param name="z">位置オフセットZ</param>
	public void setPosOffset( float x, float y, float z )
		{
		m_Spr.setPosOffset( x, y, z );
		}
	
	/// <summary>
	/// スケールの設定
	/// </summary>
	/// <param name="scale">スケール</param>
	public void setScale( float scale )
		{
		m_Spr.setScale( scale );
		}
	
	/// <summary>
	/// スケールの設定
	/// </summary>
	/// <param name="x">スケールX</param>
	/// <param name="y">スケールY</param>
	public void setScale( float x, float y )
		{
		m_Spr.setScale( x, y );
		}

	/// <summary>
	/// ベーススケールの設定
	/// </summary>
	/// <param name="scale">ベーススケール</param>
	public void setScaleBase( float scale )
		{
		m_Spr.setScaleBase( scale );
		}
	
	/// <summary>
	/// ベーススケールの設定
	/// </summary>
	/// <param name="x">ベーススケールX</param>
	/// <param name="y">ベーススケールY</param>
	public void setScaleBase( float x, float y )
		{
		m_Spr.setScaleBase( x, y );
		}

	/// <summary>
	/// 回転角度の設定
	/// </summary>
	/// <param name="angle">回転角度</param>
	public void setRotate( float angle )
		{
		m_Spr.setRotate( angle );
		}

	/// <summary>
	/// 色の設定
	/// </summary>
	/// <param name="col">色</param>
	public void setColor( Vector4 col )
		{
		m_Spr.setColor( col );
		}

	/// <summary>
	/// アルファの設定
	/// </summary>
	/// <param name="alpha">アルファ</param>
	public void setAlpha( float alpha )
		{
		m_Spr.setAlpha( alpha );
		}

	/// <summary>
	/// テクスチャー座標の設定
	/// </summary>
	/// <param name="bFlipH">左右反転フラグ</param>
	/// <param name="bFlipV">上下反転フラグ</param>
	public void setTexCoord( bool bFlipH, bool bFlipV )
		{
		m_Spr.setFlip( bFlipH, bFlipV );
		}
	
	/// <summary>
	/// ループフラグの設定
	/// </summary>
	/// <param name="bLoop">ループフラグ</param>
	public void	setLoop( bool bLoop )
		{
		m_bLoop	= bLoop;
		}

	/// <summary>
	/// アニメ再生中かどうか
	/// </summary>
	/// <returns>
	/// アニメ終了：true／アニメ再生中：false／アニメなし：true
	/// </returns>
	/// <param name="bCheckLoop">
	/// ループ中もアニメ再生中と処理する＝true
	/// </param>
	public bool	isEnd( bool bCheckLoop = false )
		{
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			if ( m_KeyList[cnt].isBusy( bCheckLoop ) )
				{
				return false;
				}
			}
		return true;
		}
	
	/// <summary>
	/// 起動中かどうか
	/// </summary>
	/// <returns>
	/// 起動中：true／起動してない：false
	/// </returns>
	public bool isUsed()
		{
		return ( m_Spr != null );
		}

	/// <summary>
	/// スプライトの取得
	/// </summary>
	/// <returns>スプライト</returns>
	public TelvefenSpriteChildSimple	getSprite()
		{
		return m_Spr;
		}

	/// <summary>
	/// ループフラグの取得
	/// </summary> 
	/// <returns>ループフラグ</returns>
	public bool	isLoop()
		{
		return m_bLoop;
		}
	
	/// <summary>
	/// スプライトアニメキーリストを作成
	/// </summary>
	/// <returns>スプライトアニメキーリスト</returns>
	/// <param name="type">アニメの種類</param>
	public TelvefenSpriteExAnimKeyList createKeyList( SpriteAnimType type )
		{
		TelvefenSpriteExAnimKeyList		list		= null;

		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			// 空きを探す
			if ( false == m_KeyList[cnt].isSet() )
				{
				list	= m_KeyList[cnt];
				break;
				}
			}
		if ( null != list )
			{
			// キー登録を開始
			list.beginKey( type );
			}

		return list;
		}
	
	/// <summary>
	/// アニメキーリストをクリア
	/// </summary>
	/// <returns>void</returns>
	/// <remarks>登録したキーデータを全クリア（アニメキーリストを再作成できるようにする）</remarks>
	public void clearKeyList()
		{
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].clear();
			}
		}
		
	/// <summary>
	/// ループスプライトアニメ再開
	/// </summary>
	private void startLoop()
		{
		for ( int cnt = 0; cnt < m_KeyList.Length; cnt++ )
			{
			m_KeyList[cnt].start( SpriteAnimCategory.Loop );
			}
		}
	}

/// <summary>
/// スプライトアニメキー
/// </summary>
public class TelvefenSpriteExAnimKey
	{
	private	TelvefenSpriteChildSimple	m_Spr;					// スプライト
	private	TelvefenInterpolatePlural	m_Itpls;				// 補間
	private	SpriteAnimType			m_Type;					// アニメの種類
	private	float					m_Timer;				// タイマー
	private	bool					m_bFlipH;				// テクスチャー左右反転
	private	bool					m_bFlipV;				// テクスチャー上下反転
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TelvefenSpriteExAnimKey()
		{
		m_Type	= SpriteAnimType.Invalid;
		m_Itpls	= new TelvefenInterpolatePlural( TelvefenInterpolatePlural.TypeID.Vector3 );
		}
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="spr">スプライト</param>
	public void onInit( TelvefenSpriteChildSimple spr )
		{
		m_Spr	= spr;
		m_bFlipH	= false;
		m_bFlipV	= false;
		abort();
		m_Itpls.onInit();
		}

	/// <summary>
	/// 終了
	/// </summary>
	public void onExit()
		{
		m_Spr	= null;
		abort();
		}

	/// <summary>
	/// アップデート
	/// </summary>
	public void onUpdate()
		{
		if ( false == isBusy() )
			{
			return;
			}

		if ( m_Timer > 0 )
			{
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if ( m_Timer < 0 )
				{
				m_Timer = 0;
				}
			}

		m_Itpls.onUpdate();
		if ( m_Itpls.isBusy() )
			{
			updateParam();
			}
		else
			{
			if ( m_Timer <= 0 )
				{
				end();
				}
			}
		}
	
	/// <summary>
	/// アニメ開始
	/// </summary>
	/// <returns>void</returns>
	/// <param name="type">アニメの種類</param>
	/// <param name="data">アニメキーデータ</param>
	/// <param name="bLoopTop">ループの先頭フラグ</param>
	/// <remarks>アニメキーデータを開始する</remarks>
	public void start( SpriteAnimType type, TelvefenSpriteExAnimKeyData data, bool bLoopTop )
		{
		if ( isBusy() )
			{
			abort();
			}

		// 変数のセット
		m_Type	= type;

		// ベーススケールから変化量を調整
		float		base_scale	= getBaseScale();

		// 補間アニメーション開始
		switch ( m_Type )
			{
		case SpriteAnimType.PosX:
		case SpriteAnimType.PosY:
		case SpriteAnimType.PosZ:
		case SpriteAnimType.PosOffsetX:
		case SpriteAnimType.PosOffsetY:
		case SpriteAnimType.PosOffsetZ:
		case SpriteAnimType.Scale1:
		case SpriteAnimType.ScaleX:
		case SpriteAnimType.ScaleY:
		case SpriteAnimType.Rotate:
		case SpriteAnimType.Alpha:
			{
			float				time	= data.m_Time + TelvefenUtility.RAND_F_MM( -data.m_TimeRnd, data.m_TimeRnd );
			float				val1	= data.m_Value[0] + TelvefenUtility.RAND_F_MM( -data.m_ValueRnd[0], data.m_ValueRnd[0] );
			m_Itpls.start_Float1( data.m_ItplType, 0f, time, val1 * base_scale );
			break;
			}
		case SpriteAnimType.Scale2:
		case SpriteAnimType.Size:
			{
			float				time	= data.m_Time + TelvefenUtility.RAND_F_MM( -data.m_TimeRnd, data.m_TimeRnd );
			float				val1	= data.m_Value[0] + TelvefenUtility.RAND_F_MM( -data.m_ValueRnd[0], data.m_ValueRnd[0] );
			float				val2	= data.m_Value[1] + TelvefenUtility.RAND_F_MM( -data.m_ValueRnd[1], data.m_ValueRnd[1] );
			m_Itpls.start_Float2( data.m_ItplType, 0f, time, val1 * base_scale, val2 * base_scale );
			break;
			}
		case SpriteAnimType.Pos:
		case SpriteAnimType.PosOffset:
			{
			float				time	= data.m_Time + TelvefenUtility.RAND_F_MM( -data.m_TimeRnd, data.m_TimeRnd );
			float				val1	= data.m_Value[0] + TelvefenUtility.RAND_F_MM( -data.m_ValueRnd[0], data.m_ValueRnd[0] );
			float				val2	= data.m_Value[1] + TelvefenUtility.RAND_F_MM( -data.m_ValueRnd[1], data.m_ValueRnd[1] );
			float				val3	= data.m_Value[2] + TelvefenUtility.RAND_F_MM( -data.m_ValueRnd[2], data.m_ValueRnd[2] );
			m_Itpls.start_Float3( data.m_ItplType, 0f, time, val1 * base_scale, val2 * base_scale, val3 * base_scale );
			break;
			}
		case SpriteAnimType.TexCoord:
			{
			int					idx		= (int)data.m_Value[0];
			if ( idx != -1 )
				{
				bool				bFlipH;
				bool				bFlipV;
				if ( 0 != data.m_ValueRnd[1] )
					{
					bFlipH	= ( 0 == TelvefenUtility.RAND_BS( 0, 2 ) ) ? ( true ) : ( false );
					}
				else
					{
					bFlipH	= ( 0 == data.m_Value[1] ) ? ( false ) : ( true );
					}

				if ( 0 != data.m_ValueRnd[2] )
					{
					bFlipV	= ( 0 == TelvefenUtility.RAND_BS( 0, 2 ) ) ? ( true ) : ( false );
					}
				else
					{
					bFlipV	= ( 0 == data.m_Value[2] ) ? ( false ) : ( true );
					}

				m_Spr.setFlip( bFlipH, bFlipV );
				}
			m_Timer	= data.m_Time + TelvefenUtility.RAND_F_MM( -data.m_TimeRnd, data.m_TimeRnd );
			break;
			}
		case SpriteAnimType.ChangeSprite:
		case SpriteAnimType.ChangeSpriteFlipH:
		case SpriteAnimType.ChangeSpriteFlipV:
			{
			int					sd_id	= (int)data.m_Value[0];
			m_Spr.setFromSpriteDataID( sd_id );

			if ( bLoopTop )
				{
				// 左右・上下反転フラグを探す
				if ( SpriteAnimType.ChangeSpriteFlipH == m_Type
				||   SpriteAnimType.ChangeSpriteFlipV == m_Type )
					{
					// スプライトアニメ生成のコードで作っている同じキーリストを使用する場合を想定して、生成した時に左右反転フラグを作成しなければならない
					if ( SpriteAnimType.ChangeSpriteFlipH == m_Type )
						{
						m_bFlipH	= ( 0 == TelvefenUtility.RAND_BS( 0, 2 ) ) ? ( true ) : ( false );
						}
					if ( SpriteAnimType.ChangeSpriteFlipV == m_Type )
						{
						m_bFlipV	= ( 0 == TelvefenUtility.RAND_BS( 0, 2 ) ) ? ( true ) : ( false );
						}	
					}
				}
			// テクスチャー反転
			m_Spr.setFlip( m_bFlipH, m_bFlipV );
			
			m_Timer	= data.m_Time + TelvefenUtility.RAND_F_MM( -data.m_TimeRnd, data.m_TimeRnd );
			break;
			}
		default:
			break;
			}

		// 実行速度が0秒だったら必要ないが、アニメ中チェックの判定が利用されているので、アニメしたということにするため通しておく
		if ( data.m_Time == 0 )
			{
			m_Itpls.end();
			}
 
		updateParam();
		}
	
	/// <summary>
	/// アニメ終了
	/// </summary>
	public void end()
		{
		m_Itpls.end();
		updateParam();
		m_Type	= SpriteAnimType.Invalid;
		}
	
	/// <summary>
	/// アニメ強制終了
	/// </summary>
	public void abort()
		{
		m_Itpls.abort();
		m_Type	= SpriteAnimType.Invalid;
		}
	
	/// <summary>
	/// アニメ中かどうか
	/// </summary>
	/// <returns>
	/// アニメ中：true／アニメしてない：false
	/// </returns>
	public bool	isBusy()
		{
		return ( m_Type != SpriteAnimType.Invalid );
		}

	/// <summary>
	/// アニメ終了かどうか
	/// </summary>
	/// <returns>
	/// アニメ終了：true／アニメ中：false
	/// </returns>
	public bool	isEnd()
		{
		return ( m_Type == SpriteAnimType.Invalid );
		}

	// アニメキーの値更新
	private	void	updateParam()
		{
		if ( m_Type == SpriteAnimType.Invalid )
			{
			return;
			}

		switch ( m_Type )
			{
		case SpriteAnimType.Pos:
			m_Spr.setPos( m_Itpls.getValue_Vector3() );
			break;
		case SpriteAnimType.PosX:
			{
			Vector3			log	= m_Spr.getPos();
			log.X	= m_Itpls.getValue_Float1();
			m_Spr.setPos( log );
			break;
			}
		case SpriteAnimType.PosY:
			{
			Vector3			log	= m_Spr.getPos();
			log.Y	= m_Itpls.getValue_Float1();
			m_Spr.setPos( log );
			break;
			}
		case SpriteAnimType.PosZ:
			{
			Vector3			log	= m_Spr.getPos();
			log.Z	= m_Itpls.getValue_Float1();
			m_Spr.setPos( log );
			break;
			}
		case SpriteAnimType.PosOffset:
			m_Spr.setPosOffset( m_Itpls.getValue_Vector3() );
			break;
		case SpriteAnimType.PosOffsetX:
			{
			Vector3			log	= m_Spr.getPosOffset();
			log.X	= m_Itpls.getValue_Float1();
			m_Spr.setPosOffset( log );
			break;
			}
		case SpriteAnimType.PosOffsetY:
			{
			Vector3			log	= m_Spr.getPosOffset();
			log.Y	= m_Itpls.getValue_Float1();
			m_Spr.setPosOffset( log );
			break;
			}
		case SpriteAnimType.PosOffsetZ:
			{
			Vector3			log	= m_Spr.getPosOffset();
			log.Z	= m_Itpls.getValue_Float1();
			m_Spr.setPosOffset( log );
			break;
			}
		case SpriteAnimType.Scale1:
			{
			float		log		= m_Itpls.getValue_Float1();
			m_Spr.setScale( log, log );
			break;
			}
		case SpriteAnimType.Scale2:
			{
			Vector2		log		= m_Itpls.getValue_Vector2();
			m_Spr.setScale( log.X, log.Y );
			break;
			}
		case SpriteAnimType.ScaleX:
			{
			Vector2		log		= m_Spr.getScale();
			log.X	= m_Itpls.getValue_Float1();
			m_Spr.setScale( log );
			break;
			}
		case SpriteAnimType.ScaleY:
			{
			Vector2		log		= m_Spr.getScale();
			log.Y	= m_Itpls.getValue_Float1();
			m_Spr.setScale( log );
			break;
			}
		case SpriteAnimType.Size:
			m_Spr.setSize( m_Itpls.getValue_Vector2() );
			break;
		case SpriteAnimType.Rotate:
			{
			m_Spr.setRotate( m_Itpls.getValue_Float1() );
			break;
			}
		case SpriteAnimType.Alpha:
			m_Spr.setAlpha( m_Itpls.getValue_Float1() );
			break;
		default:
			break;
			}
		}
	
	/// <summary>
	/// ベース用のスケールを調べる
	/// </summary>
	/// <returns>ベースのスケール</returns>
	/// <remarks>ゲーム用のサイズでアニメキーデータの数値があるが、補間計算には実際の解像度ベースの数値が必要なため、ゲーム用のサイズの解像度差を元に補間用の数値を出す</remarks>
	private float	getBaseScale()
		{
		float		scale	= 1;

		switch ( m_Type )
			{
		case SpriteAnimType.PosOffset:
		case SpriteAnimType.PosOffsetX:
		case SpriteAnimType.PosOffsetY:
		case SpriteAnimType.PosOffsetZ:
		case SpriteAnimType.Size:
			{
			Vector2		base_scale	= m_Spr.getScaleBase();
			scale	= base_scale.X;
			break;
			}
		default:
			break;
			}

		return scale;
		}
	}

/// <summary>
/// スプライトアニメキーリスト
/// </summary>
public class TelvefenSpriteExAnimKeyList
	{
	public	const int			KEY_NUM	= 8;		// キーの数
	private	TelvefenSpriteExAnimKey	m_Key;				// 補間
	private	TelvefenSpriteExAnimKeyData[]	m_KeyData;			// キーデータ
	private	int					m_KeyDataIndex;		// キーデータ配列の番号
	private	int					m_KeyDataNum;		// キーデータ数
	private SpriteAnimType		m_Type;				// アニメの種類
	private SpriteAnimCategory	m_PlayCategory;		// 再生中のアニメキー種類
	private	float				m_DelayTime;		// アニメ開始遅延時間
	private	float				m_DelayTimer;		// アニメ遅延タイマー
	private	bool				m_bLoopWait;		// ループアニメの場合はBeginからスタートするか
	private	bool				m_bIgnoreEnd;		// アニメ終了パターンが存在する場合は、実行しない
	private	bool				m_bPlay;			// アニメ再生中かどうか
	private	bool				m_bLoop;			// ループフラグ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TelvefenSpriteExAnimKeyList()
		{
		m_Type			= SpriteAnimType.Invalid;
		m_Key			= new TelvefenSpriteExAnimKey();
		m_KeyData		= new TelvefenSpriteExAnimKeyData[KEY_NUM];
		for ( int cnt = 0; cnt < m_KeyData.Length; cnt++ )
			{
			m_KeyData[cnt]	= new TelvefenSpriteExAnimKeyData();
			}
		m_PlayCategory	= SpriteAnimCategory.Invalid;
		}
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <returns>void</returns>
	/// <param name="spr">スプライト</param>
	public void onInit( TelvefenSpriteChildSimple spr )
		{
		m_Key.onInit( spr );

		clearKeyData();
		}
	
	/// <summary>
	/// 終了
	/// </summary>
	public void onExit()
		{
		m_Key.onExit();
		m_Type			= SpriteAnimType.Invalid;
		m_PlayCategory	= SpriteAnimCategory.Invalid;

		clearKeyData();
		
		m_DelayTime		= 0;
		m_DelayTimer	= 0;
		m_bLoopWait		= false;
		m_bIgnoreEnd	= false;
		m_bPlay			= false;
		m_bLoop			= false;
		}
	
	/// <summary>
	/// アップデート
	/// </summary>
	public void onUpdate()
		{
		// アニメが終了していたら、することが無い
		if ( isEnd( true ) )
			{
			return;
			}
		
		// アニメ開始の遅延時間
		if ( m_DelayTimer > 0.0f )
			{
			m_DelayTimer -= TelvefenSystem.getFrameTimeF();
			if ( m_DelayTimer <= 0.0f )
				{
				m_DelayTimer	= 0.0f;
				}
			}
		else
			{
			// 補間の更新
			m_Key.onUpdate();

			if ( m_Key.isEnd() )
				{
				// 現アニメキーの実行終了

				int		next	= m_KeyDataIndex + 1;
				bool		bNext	= true;	// 次キー進行フラグ

				if ( m_bLoop )
					{
					// ループアニメ
					bool			bLoopStart	= false;
					if ( next >= m_KeyDataNum )
						{
						// 全キー終了
						m_KeyDataIndex	= m_KeyDataNum;
						bLoopStart		= true;
						}
					else if ( m_bLoopWait )
						{
						// ループ再開時に開始まで待つ設定
						if ( SpriteAnimCategory.Begin == m_PlayCategory
						||   SpriteAnimCategory.Loop  == m_PlayCategory )
							{
							// Beginかループアニメ再生状態時
							if ( SpriteAnimCategory.End == m_KeyData[next].m_Category )
								{
								// 終了アニメの開始になったら
								bLoopStart	= true;
								}
							}
						}

					if ( bLoopStart )
						{
						// ループスタート
						start( SpriteAnimCategory.Loop );
						bNext	= false;
						}
					else
						{
						// 次のキーを開始
						m_KeyDataIndex++;
						m_Key.start( m_Type, m_KeyData[m_KeyDataIndex], false );
						}
					}
				else
					{
					// ループアニメではない
					if ( next >= m_KeyDataNum )
						{
						// 全キー終了
						m_KeyDataIndex	= m_KeyDataNum;
						bNext			= false;
						}
					else if ( m_bLoopWait )
						{
						// ループ再開時に開始まで待つ設定
						if ( SpriteAnimCategory.Begin == m_PlayCategory
						||   SpriteAnimCategory.Loop  == m_PlayCategory )
							{
							// Beginかループアニメ再生状態時
							if ( SpriteAnimCategory.End == m_KeyData[next].m_Category )
								{
								// 終了アニメの開始になったら
								bNext	= false;
								}
							}
						}

					if ( bNext )
						{
						// 次のキーを開始
						m_KeyDataIndex++;
						m_Key.start( m_Type, m_KeyData[m_KeyDataIndex], false );
						}
					else
						{
						m_bPlay			= false;
						}
					}
				}
			}
		}
	
	/// <summary>
	/// アニメキーリストをクリア
	/// </summary>
	/// <returns>void</returns>
	/// <remarks>登録したキーデータを全クリア（アニメキーリストを再作成できるようにする）</remarks>
	public void clear()
		{
		m_Type		= SpriteAnimType.Invalid;
		clearKeyData();
		}
	
	/// <summary>
	/// キー登録の開始
	/// </summary>
	/// <param name="type">キーデータを登録するアニメーションタイプ</param>
	public void beginKey( SpriteAnimType type )
		{
		m_Type	= type;
		clearKeyData();
		}
	
	/// <summary>
	/// キーデータを登録（値が1つの場合はこれを使う）
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="val1">数値1</param>
	public bool addKeyData1( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float val1 )
		{
		return ( addKeyData( ctg, itpl_type, time, 0, val1, 0, float.NaN, float.NaN, float.NaN, float.NaN ) );
		}
	
	/// <summary>
	/// キーデータを登録（値が2つの場合はこれを使う）
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="val1">数値1</param>
	/// <param name="val2">数値2</param>
	public bool addKeyData2( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float val1, float val2 )
		{
		return ( addKeyData( ctg, itpl_type, time, 0, val1, 0, val2, 0, float.NaN, float.NaN ) );
		}
	
	/// <summary>
	/// キーデータを登録（数値が3つの場合はこれを使う）
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="val1">数値1</param>
	/// <param name="val2">数値2</param>
	/// <param name="val3">数値3</param>
	public bool addKeyData3( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float val1, float val2, float val3 )
		{
		return ( addKeyData( ctg, itpl_type, time, 0, val1, 0, val2, 0, val3, 0 ) );
		}

	/// <summary>
	/// キーデータを登録（値が1つの場合はこれを使う。乱数使用時）
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="time_rnd">時間乱数</param>
	/// <param name="val1">数値1</param>
	/// <param name="val1_rnd">数値1乱数</param>
	public bool addKeyDataRnd1( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float time_rnd, float val1, float val1_rnd )
		{
		return ( addKeyData( ctg, itpl_type, time, time_rnd, val1, val1_rnd, float.NaN, float.NaN, float.NaN, float.NaN ) );
		}
	
	/// <summary>
	/// キーデータを登録（値が2つの場合はこれを使う。乱数使用時）
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="time_rnd">時間乱数</param>
	/// <param name="val1">数値1</param>
	/// <param name="val1_rnd">数値1乱数</param>
	/// <param name="val2">数値2</param>
	/// <param name="val2_rnd">数値2乱数</param>
	public bool addKeyDataRnd2( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float time_rnd, float val1, float val1_rnd, float val2, float val2_rnd )
		{
		return ( addKeyData( ctg, itpl_type, time, time_rnd, val1, val1_rnd, val2, val2_rnd, float.NaN, float.NaN ) );
		}
	
	/// <summary>
	/// キーデータを登録（値が3つの場合はこれを使う。乱数使用時）
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="time_rnd">時間乱数</param>
	/// <param name="val1">数値1</param>
	/// <param name="val1_rnd">数値1乱数</param>
	/// <param name="val2">数値2</param>
	/// <param name="val2_rnd">数値2乱数</param>
	/// <param name="val3">数値3</param>
	/// <param name="val3_rnd">数値3乱数</param>
	public bool addKeyDataRnd3( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float time_rnd, float val1, float val1_rnd, float val2, float val2_rnd, float val3, float val3_rnd )
		{
		return ( addKeyData( ctg, itpl_type, time, time_rnd, val1, val1_rnd, val2, val2_rnd, val3, val3_rnd ) );
		}

	/// <summary>
	/// アニメ開始
	/// </summary>
	/// <returns>void</returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <remarks>登録したキーを実行する</remarks>
	public void start( SpriteAnimCategory ctg )
		{
		if ( m_Type == SpriteAnimType.Invalid )
			{
			return;
			}
		if ( m_KeyDataNum == 0 )
			{
			return;
			}

		// アニメキーカテゴリ
		m_PlayCategory	= ctg;

		// 指定したカテゴリを抜き出す
		int		idx		= getKeyDataIndex( ctg );
		if ( idx != -1 )
			{
			// 見つかったデータをアニメさせる
			m_KeyDataIndex	= idx;
			}
		else
			{
			// 指定したアニメカテゴリが存在しなかった（始めから実行する）
			m_KeyDataIndex	= 0;
			}
		
		// start開始時のアニメ開始遅延時間の設定
		if ( SpriteAnimCategory.Begin == ctg )
			{
			m_DelayTimer	= m_DelayTime;
			}

		// アニメ実行
		m_Key.start( m_Type, m_KeyData[m_KeyDataIndex], true );
		
		// アニメ実行中
		m_bPlay		= true;
		}
	
	/// <summary>
	/// アニメ終了
	/// </summary>
	public void end()
		{
		if ( m_Type == SpriteAnimType.Invalid )
			{
			return;
			}
		if ( m_KeyDataNum == 0 )
			{
			return;
			}
		if ( m_bIgnoreEnd == true )
			{
			return;
			}

		// アニメキーカテゴリ
		m_PlayCategory	= SpriteAnimCategory.End;
		
		int		idx		= getKeyDataIndex( SpriteAnimCategory.End );
		if ( idx != -1 )
			{
			// 見つかったデータをアニメさせる
			m_KeyDataIndex	= idx;

			// 開放動作開始
			m_Key.start( m_Type, m_KeyData[m_KeyDataIndex], false );
			
			// アニメ実行中
			m_bPlay		= true;
			}
		else
			{
			// 終了アニメは存在しなかった
			abort();
			}
		}
	
	/// <summary>
	/// アニメ強制終了
	/// </summary>
	public void abort()
		{
		if ( isEnd( true ) )
			{
			return;
			}
		m_PlayCategory	= SpriteAnimCategory.Invalid;
		m_Key.abort();
		m_bPlay			= false;
		}
	
	/// <summary>
	/// 開始ディレイタイムの設定
	/// </summary>
	/// <param name="delay">開始までのディレイ時間</param>
	/// <remarks>アニメのBEGINカテゴリがスタートしてから開始までの時間</remarks>
	public void setDelayTime( float delay )
		{
		m_DelayTime	= delay;
		}
	
	/// <summary>
	/// ループ再開設定
	/// </summary>
	/// <param name="bLoopWait">
	/// ループ再開時に開始まで待つ＝true
	/// </param>
	/// <remarks>ループアニメ再開時に開始キー(BEGIN)から始まるかどうか</remarks>
	public void setLoopWait( bool bLoopWait )
		{
		m_bLoopWait	= bLoopWait;
		}
	
	/// <summary>
	/// 終了アニメ無効設定
	/// </summary>
	/// <param name="bIgnore">
	/// 終了アニメ時に終了出来ないようにする＝true
	/// </param>
	/// <remarks>終了アニメ時に終了することが出来ないようにする</remarks>
	public void setIgnoreEnd( bool bIgnore )
		{
		m_bIgnoreEnd	= bIgnore;
		}
	
	/// <summary>
	/// ループフラグの設定
	/// </summary>
	/// <param name="bLoop">ループフラグ</param>
	/// <remarks>アニメキーリストにループ機能をつける</remarks>
	public void	setLoopFlag( bool bLoop )
		{
		m_bLoop	= bLoop;
		}
	
	/// <summary>
	/// キーリストが設定されているかどうか
	/// </summary>
	/// <returns>
	/// 設定済み：true／未設定：false
	/// </returns>
	public bool	isSet()
		{
		return ( m_Type != SpriteAnimType.Invalid );
		}
	
	/// <summary>
	/// アニメ再生中かどうか
	/// </summary>
	/// <returns>
	/// アニメ再生中：true／アニメ終了：false／アニメなし：false
	/// </returns>
	/// <param name="bCheckLoop">
	/// ループ中もアニメ再生中としてチェックするかどうか
	/// </param>
	public bool	isBusy( bool bCheckLoop )
		{
		if ( false == isSet()  )
			{
			// アニメが設定されていない
			return false;
			}
		bool		ret	= m_bPlay;
		if ( false == bCheckLoop
		&&   false != m_bLoop )
			{
			// ループ中はアニメ再生なしにする
			ret	= false;
			}

		return ret;
		}

	/// <summary>
	/// アニメ終了かどうか
	/// </summary>
	/// <returns>
	/// アニメ終了：true／アニメ再生中：false／アニメなし：true
	/// </returns>
	/// <param name="bCheckLoop">
	/// ループ中もアニメ再生中としてチェックするかどうか
	/// </param>
	public bool	isEnd( bool bCheckLoop )
		{
		if ( false == isSet()  )
			{
			// 設定されていない
			return true;
			}
		return !( isBusy( bCheckLoop ) );
		}

	/// <summary>
	/// キーデータをクリア
	/// </summary>
	/// <returns>void</returns>
	private	void	clearKeyData()
		{
		for ( int cnt = 0; cnt < m_KeyData.Length; cnt++ )
			{
			m_KeyData[cnt].clear();
			}
		m_KeyDataIndex	= 0;
		m_KeyDataNum	= 0;
		}
	
	/// <summary>
	/// キーデータを登録
	/// </summary>
	/// <returns>
	/// 登録できた：true／登録できない：false
	/// </returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	/// <param name="itpl_type">補間の種類</param>
	/// <param name="time">時間</param>
	/// <param name="time_rnd">時間乱数</param>
	/// <param name="val1">数値１</param>
	/// <param name="val1_rnd">数値１乱数</param>
	/// <param name="val2">数値２</param>
	/// <param name="val2_rnd">数値２乱数</param>
	/// <param name="val3">数値３</param>
	/// <param name="val3_rnd">数値３乱数</param>
	private	bool	addKeyData( SpriteAnimCategory ctg, TelvefenInterpolate.Type itpl_type, float time, float time_rnd, float val1, float val1_rnd, float val2, float val2_rnd, float val3, float val3_rnd )
		{
		if ( m_KeyDataNum >=m_KeyData.Length )
			{
			return false;
			}

		m_KeyData[m_KeyDataNum].setData( ctg, itpl_type, time, time_rnd, val1, val1_rnd, val2, val2_rnd, val3, val3_rnd );
		m_KeyDataNum++;

		return true;
		}

	/// <summary>
	/// 指定したアニメカテゴリのキーデータを取り出す
	/// </summary>
	/// <returns>指定したアニメカテゴリのキーデータ配列番号</returns>
	/// <param name="ctg">アニメキーカテゴリ</param>
	private	int	getKeyDataIndex( SpriteAnimCategory ctg )
		{
		int		idx	= -1;
		
		// 指定したカテゴリのデータを抜き出す
		for ( int cnt = 0; cnt < m_KeyDataNum; cnt++ )
			{
			if ( m_KeyData[cnt].m_Category == ctg )
				{
				// 見つかった
				idx	= cnt;
				break;
				}
			}

		return idx;
		}
	}

/// <summary>
/// スプライトアニメキーデータ
/// </summary>
public class TelvefenSpriteExAnimKeyData
	{
	public	SpriteAnimCategory			m_Category;			// カテゴリ
	public	TelvefenInterpolate.Type			m_ItplType;			// 補間形式
	public	float						m_Time;				// 時間
	public	float						m_TimeRnd;			// 時間乱数
	public	float[]						m_Value;			// 値
	public	float[]						m_ValueRnd;			// 値乱数
	private	bool						m_bUse;				// 使用中
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TelvefenSpriteExAnimKeyData()
		{
		m_Category	= SpriteAnimCategory.Invalid;
		m_ItplType	= TelvefenInterpolate.Type.Invalid;
		m_Value		= new float[3];
		m_ValueRnd	= new float[3];
		}
	
	/// <summary>
	/// クリア
	/// </summary>
	public void clear()
		{
		m_Category	= SpriteAnimCategory.Invalid;
		m_ItplType	= TelvefenInterpolate.Type.Invalid;
		m_Time		= 0;
		m_TimeRnd	= 0;
		for ( int cnt = 0; cnt < m_Value.Length; cnt++ )
			{
			m_Value[cnt]	= 0;
			}
		for ( int cnt = 0; cnt < m_ValueRnd.Length; cnt++ )
			{
			m_ValueRnd[cnt]	= 0;
			}
		m_bUse		= false;

		}
	
	/// <summary>
	/// データの設定
	/// </summary>
	/// <returns>void</returns>
	/// <param name="ctg">カテゴリ</param>
	/// <param name="itplType">補間形式</param>
	/// <param name="time">時間</param>
	/// <param name="time_rnd">時間乱数</param>
	/// <param name="val1">値1</param>
	/// <param name="val1_rnd">値乱数1</param>
	/// <param name="val2">値2</param>
	/// <param name="val2_rnd">値乱数2</param>
	/// <param name="val3">値3</param>
	/// <param name="val3_rnd">値乱数3</param>
	public void setData( SpriteAnimCategory ctg, TelvefenInterpolate.Type itplType, float time, float time_rnd, float val1, float val1_rnd, float val2, float val2_rnd, float val3, float val3_rnd )
		{
		m_Category	= ctg;
		m_ItplType	= itplType;
		m_Time		= time;
		m_TimeRnd	= time_rnd;
		m_Value[0]	= val1;
		m_Value[1]	= val2;
		m_Value[2]	= val3;
		m_ValueRnd[0]	= val1_rnd;
		m_ValueRnd[1]	= val2_rnd;
		m_ValueRnd[2]	= val3_rnd;

		m_bUse		= true;
		}
	
	/// <summary>
	/// 使用中かどうか
	/// </summary>
	/// <returns>
	/// 使用中：true／使用してない：false
	/// </returns>
	public bool	isUsed()
		{
		return ( m_bUse );
		}
	}

#endif
