/*
 * Builds and runs one visual effect from a fixed pool of sixteen TelvefenSpriteEx objects. onInit
 * stores the EffectID and passes it to addKeyList. That method's large switch claims free slots
 * through getUsableSprite, initializes each from a sprite data ID, and attaches keyframe lists:
 * alpha, scale, rotation, position offsets and sprite swaps, each with delays and random spreads.
 * The addKeyList_* helpers build the patterns several cases share: waves, chills, shocks,
 * explosions and recovery particles. After that, the lifecycle and setter methods fan each call
 * out across the pool, and isEnd and isPlay fold the slots' end state into one answer.
 */
using System;
using Sce.PlayStation.Core;

/// <summary>
/// Keeps no count of claimed slots. Whether a slot is free is read from the sprite's own isUsed()
/// each time one is needed, so the pool's state lives entirely in the sixteen sprite objects. The
/// class holds only the pool and the EffectID last passed to onInit.
/// </summary>
public class Effect
{
	//========================================================================
	// Functions
	//========================================================================
	public Effect()
	{
		// Allocates all SPR_NUM (16) slot objects up front, so m_Spr is never null and its length
		// is always 16. Every loop in this class walks the full array. The cases that size
		// themselves from m_Spr.Length (DiamondDust_Chill, DiamondDust_Dust_*, GasPoison_Lite_*,
		// HellFireWallSmoke_*) take their counts from this allocation.
		m_Spr = new TelvefenSpriteEx[ SPR_NUM ];
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			// Each slot gets its own object once. addKeyList never reallocates; it picks slots by
			// isUsed(), so these instances serve for the whole life of the Effect.
			m_Spr[ i ] = new TelvefenSpriteEx();
		}
	}
	
	/// <summary>
	/// Entry point that turns an EffectID into configured sprites. It claims slots and builds key
	/// lists, but it does not call start on the sprites; the caller invokes start separately.
	/// </summary>
	public void onInit( EffectID effect_id )
	{
		// Must be assigned before addKeyList runs. The DamageWave and EnemyLight branches choose
		// their sprite data ID by switching on m_EffectID rather than on the parameter. Without
		// this line they would see the previous value, which on a fresh instance is Invalid and
		// leaves their sd_id at -1.
		m_EffectID = effect_id;
		
		// Builds every sprite and key list for the effect in one pass. An EffectID with no case in
		// addKeyList claims no slots and leaves the pool unchanged.
		addKeyList( effect_id );
	}
	
	/// <summary>
	/// Forwards onExit to every slot, used or not. The setters further down skip slots that report
	/// isUsed() false, but this method does not.
	/// </summary>
	public void onExit()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			m_Spr[ i ].onExit();
		}
	}
	
	/// <summary>
	/// Advances every slot once per call. The key delays and times set up in addKeyList only take
	/// effect through the sprites' own update, so this must be called regularly for anything to
	/// animate or finish.
	/// </summary>
	public void onUpdate()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			m_Spr[ i ].onUpdate();
		}
	}
	
	/// <summary>
	/// Draws slots in array order. getUsableSprite hands slots out lowest index first, so a sprite
	/// claimed earlier in a case is drawn before one claimed later in the same case.
	/// </summary>
	public void onRender()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			m_Spr[ i ].onRender();
		}
	}
	
	/// <summary>
	/// Starts every slot, including ones no case claimed. How start behaves on an unused sprite is
	/// left to TelvefenSpriteEx.
	/// </summary>
	public void start()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			m_Spr[ i ].start();
		}
	}
	
	/// <summary>
	/// Asks every slot to end. The keys tagged SpriteAnimCategory.End in addKeyList belong to this
	/// phase; many looping sprites carry Begin, Loop and End groups.
	/// </summary>
	public void end()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			m_Spr[ i ].end();
		}
	}
	
	/// <summary>
	/// Forwards abort to all slots. No key in this file is tagged for a separate abort phase.
	/// </summary>
	public void abort()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			m_Spr[ i ].abort();
		}
	}
	
	public void setCamera( Camera camera )
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
		}
	}
	
	/// <summary>
	/// Passes false to each sprite's isEnd. Returns false at the first slot still running, so the
	/// effect counts as finished only when all 16 slots, claimed or not, report ended.
	/// </summary>
	public bool isEnd()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isEnd( false ) == false )
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Exactly the negation of isEnd: the same loop and the same isEnd(false) test. Returns true at
	/// the first slot that has not ended, and false only when every slot has ended.
	/// </summary>
	public bool isPlay()
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isEnd( false ) == false )
			{
				return true;
			}
		}
		return false;
	}
	
	public void setPos( Vector3 pos )
	{
		// Unpacks the vector into the float overload so both entry points share one loop.
		setPos( pos.X, pos.Y, pos.Z );
	}
	
	public void setPos( float x, float y, float z )
	{
		// Gives every claimed slot the same base position. The per-sprite spread comes from the
		// offset key lists built in addKeyList. Only slots reporting isUsed() are touched, so how
		// many sprites move depends on how many slots the current EffectID claimed.
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isUsed() )
			{
				m_Spr[ i ].setPos( x, y, z );
			}
		}
	}
	
	public void setPosOffset( Vector3 pos )
	{
		setPosOffset( pos.X, pos.Y, pos.Z );
	}
	
	/// <summary>
	/// Sends one offset to every claimed slot. A few cases in addKeyList also call a sprite's
	/// setPosOffset directly: the Recovery ring is raised 30 on Z, and the Balloon sprites are
	/// moved by -19 or -20 on Y. Those sprites go through the same setter here.
	/// </summary>
	public void setPosOffset( float x, float y, float z )
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isUsed() )
			{
				m_Spr[ i ].setPosOffset( x, y, z );
			}
		}
	}
	
	public void setScale( float scale )
	{
		// Uniform scale: forwards the one value as both x and y.
		setScale( scale, scale );
	}
	
	/// <summary>
	/// Routes to setScaleBase, not setScale. addKeyList uses setScale for each sprite's starting
	/// scale and Scale1 key lists for its animated scale. This caller-side factor is therefore kept
	/// in the separate base value. Inside this file only GravityFiled sets that base value itself.
	/// </summary>
	public void setScale( float x, float y )
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isUsed() )
			{
				m_Spr[ i ].setScaleBase( x, y );
			}
		}
	}
	
	/// <summary>
	/// Sets alpha on claimed slots only. Most cases start their sprites at alpha 0 through the same
	/// setter and then animate alpha with an Alpha key list.
	/// </summary>
	public void setAlpha( float alpha )
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isUsed() )
			{
				m_Spr[ i ].setAlpha( alpha );
			}
		}
	}
	
	/// <summary>
	/// Applies one loop flag to every claimed slot, over whatever each case chose in addKeyList.
	/// Cases chose true for sprites with Begin, Loop and End groups, false for the notices and the
	/// explosion, and left it unset for many one-shot sprites.
	/// </summary>
	public void setLoop( bool bLoop )
	{
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isUsed() )
			{
				m_Spr[ i ].setLoop( bLoop );
			}
		}
	}
	
	/// <summary>
	/// First-fit search: returns the lowest-index slot whose isUsed() is false, or null when all 16
	/// are in use. No case checks for null, and each case stays at or below SPR_NUM sprites. The
	/// loops call this repeatedly, so a claimed sprite must report isUsed() true before the next
	/// call, or the same slot would come back again. Every case calls onInitFromSpriteDataID on the
	/// returned sprite straight away.
	/// </summary>
	private TelvefenSpriteEx getUsableSprite()
	{
		TelvefenSpriteEx spr = null;
		
		for( int i = 0 ; i < m_Spr.Length ; i++ )
		{
			if( m_Spr[ i ].isUsed() == false )
			{
				spr = m_Spr[ i ];
				// Stopping at the first free slot means claims fill the array from index 0 upward.
				break;
			}
		}
		
		return spr;
	}
	
	/// <summary>
	/// One case per EffectID. Each case claims slots with getUsableSprite, calls
	/// onInitFromSpriteDataID, sets a starting scale, alpha, rotation or loop flag, and then adds
	/// key lists with createKeyList, one SpriteAnimType each. addKeyData1 takes a category, an
	/// interpolation type, a time and a value. The Rnd variants take an extra argument after the
	/// time and after each value; the locals passed there, such as pos_x_rnd and rotate_rnd, mark
	/// these as random spreads. The 2 and 3 variants carry two or three values per key.
	/// </summary>
	private void addKeyList( EffectID effect_id )
	{
		TelvefenSpriteEx spr;
		TelvefenSpriteExAnimKeyList key_list;
		
		switch( effect_id )
		{
		// The four element waves share one builder and differ only in sprite data ID. That ID is
		// chosen below from m_EffectID, which onInit has set equal to effect_id.
		case EffectID.DamageNone_Wave:
		case EffectID.DamageFire_Wave:
		case EffectID.DamageIce_Wave:
		case EffectID.DamageThunder_Wave:
			{
			int sd_id = -1;
			int pos_y_rnd = 5;
			int pos_x_rnd = 4;
			// One random offset for the whole wave. Each coordinate is drawn with RAND_MM between
			// the negated and positive bounds declared just above, so the wave lands a few units
			// off the effect's centre.
			int pos_x = TelvefenUtility.RAND_MM( -pos_y_rnd, pos_y_rnd );
			int pos_y = TelvefenUtility.RAND_MM( -pos_x_rnd, pos_x_rnd );
			
			Vector4 col = TelvefenWork.Vector4.work1;
			
			// Only these four IDs reach this branch, so sd_id is always replaced before it is
			// used.
			switch( m_EffectID )
			{
			case EffectID.DamageNone_Wave:		sd_id = 424;	break;
			case EffectID.DamageFire_Wave:		sd_id = 425;	break;
			case EffectID.DamageIce_Wave:		sd_id = 434;	break;
			case EffectID.DamageThunder_Wave:	sd_id = 436;	break;
			}
			
			col = AppDef.COLOR_NORMAL;
			
			// Zero delay, scale 1.0 with a 0.1 spread. addKeyList_DamageWave claims exactly one
			// slot.
			addKeyList_DamageWave( 0.0f, pos_x, pos_y, sd_id, 1.0f, 0.1f, col );
			}
			break;
			
			
		case EffectID.DamageFire_Explode:
			// Full-size explosion. AbnormalStatus_Burn reuses the same builder at scale 0.75.
			addKeyList_Explode( 1.0f );
			break;
			
		case EffectID.DamageIce_Chill:
			{
				float delay = 0.0f;
				
				const int num = 3;
				// Three chill sprites from sprite data ID 435, each started 0.2 after the previous
				// one (delays 0, 0.2 and 0.4). bLoop is false, so they do not repeat their Loop
				// keys.
				for( int i = 0 ; i < num ; i++ )
				{
					addKeyList_Chill( 435, delay, 0.8f, 5, 30, 0, 0, 30, -10, 5, 10, false );
					delay += 0.2f;
				}
			}
			break;
			
		case EffectID.DamageThunder_Shock:
			// Six shock sprites with no initial delay and 0.2 between them. The x spread is 20,
			// and SPR_NUM (16) is passed as the z spread.
			addKeyList_DamageThunder_Shock( 0.0f, 0.2f, 20, SPR_NUM, 6 );
			break;
			
			
		case EffectID.PlayerAppear:
			{
				// A base sprite plus seven particles, eight slots in all. The base alpha values
				// run 0 in the Begin key, 0.3 and 0.3 in the two Loop keys, then 0 at End. The
				// local named delay supplies that 0.3 value, and the base key times are 1.0, 0.3,
				// 1.0 and 0.7.
				float delay = 0.3f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 416 );
				spr.setScale( 1.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.3f, delay );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, delay );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f );
				
				int offset_x = 30;
				int offset_y = 30;
				int offset_z = 20;
				int offset_z_2 = 80;

				
				int rotate_rnd = 60;
				int rotate_rnd_2 = 30;
				
				float scale_big = 1.5f;
				float scale_small = 0.8f;
				float delay_diff = 0.0f;
				
				const int num = 7;
				delay_diff = 0.0f;
				// Seven particles staggered by 0.5, so they start at 0, 0.5 and so on up to 3.0.
				// Every key list on one particle gets the same setDelayTime, which keeps its
				// alpha, scale, rotation and offsets in step.
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 415 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					// Alpha aims for 0.8 (spread 0.1) twice, then 0 in the Loop group, and 0 again
					// in the End key. Key times are 0.1, 0.25, 0.45 and 0.4.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.25f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.45f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					// Only the Alpha list on these particles is not flagged with
					// setIgnoreEnd(true), and it carries the only End key. The scale, rotation and
					// offset lists all set the flag and use Invalid keys.
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, scale_big, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, scale_big, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, scale_small, 0.5f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// A single key takes rotation to 60 with spread 30 at key time 0.8.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.8f, 0.0f, rotate_rnd, rotate_rnd_2 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// The X offset gets one key with base 0 and spread offset_x (30), so particles
					// scatter sideways around the centre.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, offset_x );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// Z goes from offset_z + offset_z_2 (100) down to offset_z (20), both with
					// spread offset_y (30), so each particle descends. PlayerDisappear swaps these
					// two keys.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_z + offset_z_2, offset_y );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.8f, 0.0f, offset_z, offset_y );
					
					delay_diff += 0.5f;
				}
			}
			break;

		case EffectID.PlayerDisappear:
			{
				// Same eight-slot layout and sprite data IDs as PlayerAppear. The base alpha list
				// instead has two Begin keys (values 0, then 0.3 taken from delay) and one Loop
				// key at 0.3 before the End key at 0. Its key times are 0.7, 0.3, 1.0 and 0.3.
				float delay = 0.3f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 416 );
				spr.setScale( 1.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.3f, delay );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, delay );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f );
				
				int offset_x = 30;
				int offset_y = 30;
				int offset_z = 20;
				int offset_z_2 = 80;

				
				int rotate_rnd = 60;
				int rotate_rnd_2 = 30;
				
				float scale_big = 1.5f;
				float scale_small = 0.8f;
				float delay_diff = 0.0f;
				
				const int num = 7;
				delay_diff = 0.0f;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 415 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					// The Loop alpha key times run 0.45, 0.25, 0.1, the reverse of PlayerAppear's
					// 0.1, 0.25, 0.45.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.45f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.25f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, scale_big, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, scale_big, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, scale_small, 0.5f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.8f, 0.0f, rotate_rnd, rotate_rnd_2 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, offset_x );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// Z now rises from offset_z (20) to offset_z + offset_z_2 (100), the reverse
					// of PlayerAppear.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_z, offset_y );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.8f, 0.0f, offset_z + offset_z_2, offset_y );
					
					delay_diff += 0.5f;
				}
			}
			break;
			
		case EffectID.PlayerGameOver:
			{
				// Same base sprite and seven particles as PlayerAppear. The differences are
				// shorter particle key times (0.225, 0.125, 0.1 for alpha and 0.4 for rotation), a
				// 0.25 stagger instead of 0.5, and sideways drift whose direction alternates per
				// particle.
				float delay = 0.3f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 416 );
				spr.setScale( 1.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.3f, delay );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, delay );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f );
				
				// offset_x_1 and offset_x_2 are the base X values of the X list and offset_z_1 and
				// offset_z_2 are the spreads paired with them. offset_y, offset_z and
				// offset_z_diff drive the Z list.
				int offset_x_1 = 5;
				int offset_x_2 = 30;
				int offset_z_1 = 40;
				int offset_z_2 = 60;
				int offset_y = 30;
				
				int offset_z = 20;
				int offset_z_diff = 80;

				int rotate_rnd = 60;
				int rotate_rnd_2 = 30;
				
				float scale_big = 1.5f;
				float scale_small = 0.8f;
				float delay_diff = 0.0f;
				
				const int num = 7;
				delay_diff = 0.0f;
				for( int i = 0 ; i < num ; i++ )
				{
					// Odd i drifts toward +X and even i toward -X. For i = 0 to 6 that puts four
					// particles on the negative side (0, 2, 4, 6) and three on the positive side
					// (1, 3, 5).
					bool is_inverse = ( i & 1 ) == 1;
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 415 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.225f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.125f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, scale_big, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.15f, 0.0f, scale_big, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.15f, 0.0f, scale_small, 0.5f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, rotate_rnd, rotate_rnd_2 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// X moves from base ±5 (spread 40) to ±30 (spread 60) at key time 1.0;
					// is_inverse picks the sign.
					if( is_inverse )
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_x_1, offset_z_1 );
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, offset_x_2, offset_z_2 );
					}
					else
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, -offset_x_1, offset_z_1 );
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, -offset_x_2, offset_z_2 );
					}
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_z, offset_y );
					// Z rises from 20 to 100 with spread 30, at key time 0.4.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, offset_z + offset_z_diff, offset_y );
					
					delay_diff += 0.25f;
				}
			}
			break;
			
		case EffectID.PlayerGradeUp:
			{
				// Eight particles with no base sprite, staggered by 0.1 so the last starts at 0.7.
				// Every list sets setIgnoreEnd(true) and uses only Invalid keys, so none of these
				// lists has an End-tagged key.
				int offset_y = 30;
				int offset_z_1 = 30;
				int offset_z_2 = 100;

				float delay_diff = 0.0f;
				
				const int num = 8;
				delay_diff = 0.0f;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 415 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// Scale goes 1.0, then 2.0 with spread 0.5, then back to 1.0.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 2.0f, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 1.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// Rotation starts at 0 and reaches 330 with spread 30 at key time 0.5.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 330, 30.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// The local named offset_y (30) is used here as the X spread around 0.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, offset_y );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					// Z starts at 0 with spread 30 and ends at offset_z_2 (100), also with spread
					// 30.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, offset_z_1 );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, offset_z_2, offset_z_1 );
					
					delay_diff += 0.1f;
				}
			}
			break;
			
			
		// Three enemy IDs share one layout, and only the base sprite's data ID differs; it is
		// selected from m_EffectID. There are eight slots: one base sprite and seven particles
		// from sprite data ID 447.
		case EffectID.EnemyLight_Slime:
		case EffectID.EnemyLight_Kobold:
		case EffectID.EnemyLight_Golem:
			{
				int sd_id = -1;
				float alpha = 1.0f;
				switch( m_EffectID )
				{
				case EffectID.EnemyLight_Slime:		sd_id = 417;	break;
				case EffectID.EnemyLight_Kobold:	sd_id = 418;	break;
				case EffectID.EnemyLight_Golem:		sd_id = 419;	break;
				}
				
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( sd_id );
				spr.setScale( 1.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				// Base alpha values: 0 and then alpha (1.0) in the Begin group, alpha in the Loop
				// group, and 0 at End.
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.3f, alpha );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, alpha );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f );
				
				int offset_x = 30;
				int offset_z_base = 30;
				int offset_z_rnd = 20;
				int offset_z_diff = 50;
				int rotate = 60;
				int rotate_rnd = 30;
				
				float scale_big = 2.0f;
				float scale_small = 0.5f;
				
				float delay = 0.0f;
				const int num = 7;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 447 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					// Particle alpha goes to 0.9 with spread 0.1, stays at that level, then drops
					// to 0. Key times are 0.2, 0.4 and 0.3, and there is no End key.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					// Plain addKeyData1 keys with no spread: scale values 0, scale_big (2.0), then
					// scale_small (0.5).
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, scale_big );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, scale_small );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.9f, 0.0f, rotate, rotate_rnd );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0, offset_x );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					// Z goes from offset_z_base + offset_z_diff (80) down to offset_z_base (30),
					// each with spread offset_z_rnd (20).
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_z_base + offset_z_diff, offset_z_rnd );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.9f, 0.0f, offset_z_base, offset_z_rnd );
					
					// A 0.25 stagger, so particles start at 0, 0.25 and so on up to 1.5.
					delay += 0.25f;
				}
			}
			break;
			
		case EffectID.EnemyLight_Generator:
			{
				// A single sprite. The locals named scale_big and scale_small (0.5 and 0.6) are
				// fed to the Alpha list as values. scale_big_diff and scale_small_diff (1.1 and
				// 1.25) feed the Scale1 list.
				float scale_big = 0.5f;
				float scale_small = 0.6f;
				float scale_big_diff = 1.1f;
				float scale_small_diff = 1.25f;
				
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 420 );
				spr.setScale( 1.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, scale_small, 0.0f );
				// The Loop keys alternate alpha between 0.5 and 0.6, with a 0.2 time spread and a
				// 0.05 value spread, so successive cycles differ slightly. The End key fades to 0
				// over 0.3.
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.2f, scale_big, 0.05f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.2f, scale_small, 0.05f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.0f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				// Scale starts at 1.25, loops between 1.25 and 1.1 with 0.8-long keys, and ends at
				// 1.0.
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, scale_small_diff, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.8f, 0.2f, scale_small_diff, 0.05f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.8f, 0.2f, scale_big_diff, 0.05f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 1.0f, 0.0f );
			}
			break;
		
		case EffectID.EnemyDisappear:
			{
				// Eight particles from sprite data ID 447, staggered by 0.1. X drift direction
				// alternates as in PlayerGameOver, and the last four (i ≥ num_three, which is 4)
				// use Accelerate interpolation for their rise.
				int offset_x_1 = 5;
				int offset_x_2 = 30;
				int offset_x_3 = 5;
				int offset_x_4 = 60;
				
				int offset_z_1 = 30;
				int offset_z_2 = 100;

				float delay_diff = 0.0f;
				
				const int num = 8;
				const int num_three = 4;
				delay_diff = 0.0f;
				for( int i = 0 ; i < num ; i++ )
				{
					bool is_inverse = ( i & 1 ) == 1;
					bool is_three = ( i >= num_three );
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 447 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 1.5f, 0.5f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.5f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 330, 30.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					if( is_inverse )
					{
						// Odd i moves X from 5 to 30 and even i from -5 to -30, with spreads
						// offset_x_3 (5) and offset_x_4 (60) on the start and end keys.
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_x_1, offset_x_3 );
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, offset_x_2, offset_x_4 );
					}
					else
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, -offset_x_1, offset_x_3 );
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, -offset_x_2, offset_x_4 );
					}
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, offset_z_1 );
					// is_three picks Accelerate for i = 4 to 7 and Normal for i = 0 to 3. Both
					// rise from 0 to offset_z_2 (100) with spread offset_z_1 (30) at key time 1.0.
					if( is_three )
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.0f, 0.0f, offset_z_2, offset_z_1 );
					}
					else
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, offset_z_2, offset_z_1 );
					}
					delay_diff += 0.1f;
				}
			}
			break;
		
		case EffectID.RecoveryHp_S:
		case EffectID.RecoveryHp_L:
		case EffectID.RecoveryMp:
		case EffectID.RecoveryHpAndMp:
		case EffectID.RecoveryAbnormalStatus:
		case EffectID.RecoveryElixir:
			{
				// Six recovery IDs share one layout: a ring sprite (509) plus nine particles in
				// three groups of three, ten slots in all. Between IDs only the particle sprite
				// data IDs, the X range, the Z shift and the scale pair change.
				float circle_alpha = 0.10f;
				float circle_alpha_in = 0.3f;
				float circle_alpha_out = 0.5f;
				float circle_alpha_base = 0.5f;
				
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 509 );
				// The ring is raised 30 on Z and given a random rotation from RAND_BS(0, 360). The
				// locals named circle_alpha, circle_alpha_in and circle_alpha_out (0.1, 0.3, 0.5)
				// are the key times. Their values are circle_alpha_base (0.5), again 0.5, then 0.
				spr.setPosOffset( 0.0f, 0.0f, 30 );
				spr.setScale( 1.0f );
				spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
				spr.setAlpha( 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, circle_alpha, circle_alpha_base );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, circle_alpha_in, circle_alpha_base );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, circle_alpha_out, 0.0f );
				
				// res_sd_id and the tuning locals below are declared outside the loop and
				// rewritten inside it per EffectID. A value changed in one iteration stays for the
				// next; each case sets the same values every time, so in practice the values stay
				// constant.
				int res_sd_id = -1;
				
				int pos_x_rnd = 50;
				int pos_z_rnd = 40;
				
				int pos_z_offset = -10;
				
				int rotate = 120;
				int rotate_rnd = 120;
				
				float scale_base = 1.0f;
				float scale_change = 0.5f;
				
				float delay_diff = 0.0f;
				const int num = 3;
				for( int i = 0 ; i < num ; i++ )
				{
					// Runs on every outer iteration so res_sd_id follows i. Each of the three
					// groups uses the next of three consecutive sprite data IDs from the case's
					// base: 510, 513, 516 or 519.
					switch( effect_id )
					{
					case EffectID.RecoveryHp_S:
						res_sd_id = 510 + i;
						// The small HP version shrinks its particles, with scale going 0.5 then
						// 0.2 instead of the defaults 1.0 then 0.5.
						scale_base = 0.5f;
						scale_change = 0.2f;
						break;

					case EffectID.RecoveryHp_L:
						res_sd_id = 510 + i;
						break;
						
					case EffectID.RecoveryMp:
						res_sd_id = 513 + i;
						break;
						
					case EffectID.RecoveryHpAndMp:
						// A fresh coin flip for each group, so one run can mix groups from the 510
						// range and the 513 range.
						if( TelvefenUtility.RAND_BS( 0, 2 ) == 0 )
						{
							res_sd_id = 510 + i;
						}
						else
						{
							res_sd_id = 513 + i;
						}
						break;
						
					case EffectID.RecoveryAbnormalStatus:
						// pos_z_offset 0 keeps these particles at a constant Z instead of moving
						// them by the default -10. The scale pair becomes 1.0 then 2.0.
						res_sd_id = 516 + i;
						pos_z_offset = 0;
						scale_base = 1.0f;
						scale_change = 2.0f;
						break;
						
					case EffectID.RecoveryElixir:
						// Setting pos_x_rnd to 60 widens both the starting X range and the wrap
						// bound used below.
						res_sd_id = 519 + i;
						pos_x_rnd = 60;
						pos_z_offset = 0;
						break;
					}
					int pos_x = TelvefenUtility.RAND_MM( -pos_x_rnd, pos_x_rnd );
					int pos_z = TelvefenUtility.RAND_MM( -pos_z_rnd, pos_z_rnd );
					// The group's first particle is delayed by 0.1 times getRandRate().
					delay_diff = 0.1f * TelvefenUtility.getRandRate();
					for( int j = 0 ; j < num ; j++ )
					{
						// The Z passed is pos_z + pos_z_rnd, which moves the whole Z band up by
						// 40.
						addKeyList_Recovery( res_sd_id, delay_diff, pos_x, pos_z + pos_z_rnd, pos_z_offset, rotate, rotate_rnd, scale_base, scale_change );
						// X steps by pos_x_rnd plus RAND_BS(0, pos_x_rnd), then wraps back by
						// 2·pos_x_rnd once it reaches pos_x_rnd. With pos_x_rnd 50: from 10, a
						// step of 50 + 20 gives 80, which is ≥ 50, so it becomes -20. From -45, a
						// step of 50 + 0 gives 5, which is kept.
						pos_x += pos_x_rnd + TelvefenUtility.RAND_BS( 0, pos_x_rnd );
						if( pos_x >= pos_x_rnd )
						{
							pos_x -= pos_x_rnd * 2;
						}
						// Same stepping and wrapping for Z with pos_z_rnd 40. For example, 30 + 40
						// + 10 = 80 is ≥ 40, so it wraps to 0.
						pos_z += pos_z_rnd + TelvefenUtility.RAND_BS( 0, pos_z_rnd );
						if( pos_z >= pos_z_rnd )
						{
							pos_z -= pos_z_rnd * 2;
						}
						// Each following particle in the group starts 0.2 plus 0.1 times
						// getRandRate() after the previous one.
						delay_diff += 0.2f + 0.1f * TelvefenUtility.getRandRate();
					}
				}
			}
			break;

		case EffectID.ImpactS:
		case EffectID.ImpactL:
			{
				// ImpactS peaks at scale 0.5 and ImpactL at 1.0; both start at 0.25 and reach the
				// peak at key time 0.3. Alpha goes from 0 to 0.5 and back to 0 with key times 0.1
				// and 0.2.
				float scale = ( effect_id == EffectID.ImpactS ) ? 0.50f : 1.0f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 422 );
				spr.setAlpha( 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.25f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, scale );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.10f, 0.5f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.20f, 0.0f );
			}
			break;
		
		case EffectID.Cluster:
			{
				// Eight looping sprites rotated 45·i degrees (0, 45 and so on up to 315) to fill a
				// full turn, staggered by 0.2 so the last starts at 1.4.
				float scale = 1.5f;
				float delay = 0.0f;
				const int num = 8;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 421 );
					spr.setRotate( 45.0f * i );
					spr.setScale( scale );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					// Scale starts at scale (1.5) and collapses to 0 with Accelerate
					// interpolation, then holds 0. Alpha meanwhile goes 0, up to 0.4, and back to
					// 0.
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, scale );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Accelerate, 0.7f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Accelerate, 0.1f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.4f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f );
					delay += 0.2f;
				}
			}
			break;
		
		 
		case EffectID.Charge_Lv1:
		case EffectID.Charge_Lv2:
		case EffectID.Charge_Lv3:
			{
				// lv relies on Charge_Lv1 to Charge_Lv3 being consecutive enum values. Then Lv1
				// gives 0 (scale 1.0), Lv2 gives 1 (1.25) and Lv3 gives 2 (1.5).
				int lv = ( int )effect_id - ( int )EffectID.Charge_Lv1;
				float scale = 1.0f + lv * 0.25f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 423 );
				spr.setScale( scale );
				spr.setAlpha( 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				// The scale key starts at three times that scale (3.0, 3.75 or 4.5) and shrinks to
				// 0 at key time 0.5. Alpha rises to 0.4 and falls back, with two 0.25 keys.
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, scale * 3 );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.25f, 0.4f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.25f, 0.0f );
			}
			break;
			
		
		case EffectID.DarkBall:
			{
				// One sprite with a random fade length and start offset. With getRandRate() at
				// 0.5, fade_time is 0.35 and pos_x is 0.5·40 − 20 = 0; at 0 it is −20 and at 1 it
				// is 20. For rates from 0 to 1, X and Y therefore lie within ±20 and Z within 0 to
				// 30.
				float fade_time = 0.3f + 0.1f * TelvefenUtility.getRandRate();
				float pos_x = TelvefenUtility.getRandRate() * 2.0f * 20.0f - 20.0f;
				float pos_y = TelvefenUtility.getRandRate() * 2.0f * 20.0f - 20.0f;
				float pos_z = TelvefenUtility.getRandRate() * 20.0f * 1.5f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 447 );
				spr.setScale( 0.8f + 0.4f * TelvefenUtility.getRandRate( ) );
				spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
				spr.setAlpha( 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, fade_time, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, fade_time, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.PosOffset );
				key_list.addKeyData3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_x, pos_y, pos_z );
				// The travel key time, 0.5 + 2·fade_time, is 0.3 more than the sum of the three
				// alpha key times (0.2 + 2·fade_time). The end key keeps the start X and Y with
				// spread 10 and adds 35 to Z with spread 17.5.
				key_list.addKeyDataRnd3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f + fade_time * 2.0f, 0.0f, pos_x,	10.0f, pos_y, 10.0f, pos_z + 35.0f, 17.5f );
			}
			break;
			
		
		case EffectID.FireSparks:
			{
				// Built like DarkBall, but with sprite data ID 448 and a symmetric ±10 start box
				// on all three axes for rates from 0 to 1. The end key keeps every start value and
				// adds a spread of 15 on each axis.
				float fade_time = 0.3f + 0.1f * TelvefenUtility.getRandRate();
				float pos_x = TelvefenUtility.getRandRate() * 2.0f * 10.0f - 10.0f;
				float pos_y = TelvefenUtility.getRandRate() * 2.0f * 10.0f - 10.0f;
				float pos_z = TelvefenUtility.getRandRate() * 2.0f * 10.0f - 10.0f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 448 );
				spr.setScale( 0.8f + 0.4f * TelvefenUtility.getRandRate( ) );
				spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
				spr.setAlpha( 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, fade_time, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, fade_time, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.PosOffset );
				key_list.addKeyData3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_x, pos_y, pos_z );
				key_list.addKeyDataRnd3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f + fade_time * 2, 0.0f, pos_x, 15.0f, pos_y, 15.0f, pos_z, 15.0f );
			}
			break;
		
		case EffectID.FireSparks_Map:
			{
				// A much larger box: X spans ±480, Y ±272 and Z ±30 around the effect position,
				// with scale 1.5 to 2.0 and fade_time 0.6 to 0.9. Here the travel key time, 0.2 +
				// 2·fade_time, equals the sum of the three alpha key times.
				float fade_time = 0.6f + 0.3f * TelvefenUtility.getRandRate();
				float pos_x = TelvefenUtility.getRandRate() * 960.0f - 480.0f;
				float pos_y = TelvefenUtility.getRandRate() * 544.0f - 272.0f;
				float pos_z = TelvefenUtility.getRandRate() * 2.0f * 30.0f - 30.0f;
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 448 );
				spr.setScale( 1.5f + 0.5f * TelvefenUtility.getRandRate( ) );
				spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
				spr.setAlpha( 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, fade_time, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, fade_time, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.PosOffset );
				key_list.addKeyData3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_x, pos_y, pos_z );
				key_list.addKeyDataRnd3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f + fade_time * 2, 0.0f, pos_x, 200.0f, pos_y, 200.0f, pos_z, 200.0f );
			}
			break;
		
		case EffectID.SatelliteBall:
			// Two looping sprites. The first settles to scale 1.0, pulses between 0.8 and 1.0 in
			// its Loop keys, then reaches 1.5 and drops to 0 in its End keys. The second (454)
			// grows from 0 to 4.0 and back within each Loop pass while its alpha goes from 1 to 0.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 453 );
			spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
			spr.setScale( 0.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.7f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.9f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 454 );
			spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
			spr.setScale( 0.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 4.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			break;
		
		
		case EffectID.ArcMagicRayJoint:
			// One looping sprite. Its End group repeats the 1.2/1.5 scale and 0.6/0.8 alpha
			// alternation three more times before the final drop to 0. The end phase therefore
			// lasts eight 0.1 keys plus 0.2 rather than collapsing at once.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 459 );
			spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
			spr.setScale( 0.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.2f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.2f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.2f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.1f, 0.6f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.1f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.1f, 0.6f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.1f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.1f, 0.6f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.1f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			break;
		
		case EffectID.HellBombBall:
			// Two sprites. The first rises from Z −32 to 0 in its Begin keys while scaling from 0
			// to 1, pulses 0.9/1.1 in its Loop keys, and reaches 1.5 before dropping to 0 at End.
			// The second pulses from 0 to 3.0 and back in its Loop group.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 457 );
			spr.setScale( 0.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.1f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.5f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.7f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, -32.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 458 );
			spr.setScale( 0.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 3.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			break;
		
		
		case EffectID.BallOfMagic:
		case EffectID.BallOfFire:
		case EffectID.BallOfIce:
		case EffectID.BallOfThunder:
			{
				// Same two-sprite layout as HellBombBall, with one pair of sprite data IDs per
				// element. In the second sprite's Loop group, scale jumps to 3.0 and shrinks back
				// while alpha goes from 0 up to 0.5 and down.
				int res_sd_id_1 = -1;
				int res_sd_id_2 = -1;
				switch( effect_id )
				{
				case EffectID.BallOfMagic:		res_sd_id_1 = 459;	res_sd_id_2 = 460;	break;
				case EffectID.BallOfFire:		res_sd_id_1 = 461;	res_sd_id_2 = 462;	break;
				case EffectID.BallOfIce:		res_sd_id_1 = 463;	res_sd_id_2 = 464;	break;
				case EffectID.BallOfThunder:	res_sd_id_1 = 465;	res_sd_id_2 = 466;	break;
				}
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( res_sd_id_1 );
				spr.setScale( 0.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.05f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.1f, 0.05f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.6f, 0.1f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.9f, 0.1f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, -32.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
				
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( res_sd_id_2 );
				spr.setScale( 0.0f );
				spr.setAlpha( 0.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 3.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.5f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.0f, 0.0f );
				key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			}
			break;
		
		case EffectID.GravityBall:
			// A core sprite (449) with a pulsing scale and alpha, plus two pulse sprites (450)
			// started 0.1 apart, three slots in all.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 449 );
			spr.setScale( 0.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.5f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.4f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.5f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			{
				float delay_diff = 0.0f;
				const int num = 2;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 450 );
					spr.setScale( 0.0f );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 3.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.5f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
					delay_diff += 0.1f;
				}
			}
			break;
		
		case EffectID.GravityFiled:
			{
				// Three groups, seven slots. First come two rotating layers (i == 0 is the larger
				// one, from 451), then two pulse sprites 0.2 apart, then three 449 sprites 0.4
				// apart.
				for( int i = 0 ; i < 2 ; i++ )
				{
					bool is_big = ( i == 0 );
					
					int sd_id = is_big ? 451 : 452;
					float scale = is_big ? 0.50f : 0.3f;
					float alpha = is_big ? 0.8f  : 0.5f;
					// The sign of rotate sets the spin direction for each layer, so the two layers
					// turn opposite ways.
					float rotate = is_big ?  360 : -360;

					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( sd_id );
					// The only place in this file that sets a sprite's base scale directly.
					// setScale(0) on the next line starts the animated scale at zero.
					spr.setScaleBase( 1.0f );
					spr.setScale( 0.0f );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 1.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.95f, 0.05f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 1.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, alpha, 0.1f );
					// The value of the second Alpha key comes from the local named scale (0.5 or
					// 0.3). It sits between two keys at alpha (0.8 or 0.5).
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, scale, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, alpha, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setIgnoreEnd( true );
					// The Rotate list is flagged ignore-end and has its own loop flag. Its single
					// Loop key has time 20 with spread 5 and reaches ±360.
					key_list.setLoopFlag( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 20.0f, 5.0f, rotate, 0.0f );
				}
			}
			{
				float delay_diff = 0.0f;
				const int num = 2;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 452 );
					spr.setScale( 0.0f );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 3.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.8f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.4f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					delay_diff += 0.2f;
				}
			}
			{
				float delay_diff = 0.0f;
				// pos_shift_z (128) is passed as the spread of the first two values of the first
				// PosOffset key; the third value has no spread.
				float pos_shift_z = 128.0f;
				const int num = 3;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 449 );
					spr.setScale( 0.0f );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.PosOffset );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd3( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, pos_shift_z, 0.0f, pos_shift_z, 0.0f, 0.0f );
					key_list.addKeyDataRnd3( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd3( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 1.5f, 0.25f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.2f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					delay_diff += 0.4f;
				}
			}
			break;
		
		
		case EffectID.DiamondDust_Chill:
			{
				// Uses every slot. num is m_Spr.Length (16), so angle_diff is 22.5 degrees and the
				// chill sprites are spread evenly around the centre. getUsableSprite is called 16
				// times, so no slot may already be in use.
				int num = m_Spr.Length;
				float angle_diff = 360.0f / num;
				
				Vector2 pos_dir = TelvefenWork.Vector2.work1;
				
				for( int i = 0 ; i < num ; i++ )
				{
					// The jitter adds at most a tenth of a step: with getRandRate() at 1 that is
					// 2.25 degrees, so the direction for i = 1 lies between 22.5 and 24.75.
					float angle = angle_diff * i + angle_diff * TelvefenUtility.getRandRate() * 0.1f;
					float len = TelvefenUtility.RAND_F_BS( 50, 10 );
					float len_2 = TelvefenUtility.RAND_F_BS( 40, 10 );
					
					// The shared work vector is reset to the unit X vector every iteration before
					// rotate and normalize change it by reference.
					pos_dir.X = 1.0f;
					pos_dir.Y = 0.0f;
					TelvefenMath.Vector2.rotate(	ref pos_dir, TelvefenUtility.DegToRad( angle ) );
					TelvefenMath.Vector2.normalize( ref pos_dir );
					
					// X and Y radii are drawn separately (around 50 and 40), which stretches the
					// circle into an ellipse.
					pos_dir.X *= len;
					pos_dir.Y *= len_2;
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 435 );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.2f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 1.0f, 0.1f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 120, 30.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					// The X offset goes from 0 to pos_dir.X at key time 1.2 with a 0.2 time
					// spread; the Y list below does the same with pos_dir.Y.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.2f, 0.2f, pos_dir.X, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.2f, 0.2f, pos_dir.Y, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 10.0f, 5.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.2f, 0.0f, -10.0f, 5.0f );
					
				}
			}
			break;
			
		case EffectID.DiamondDust_Dust_1:
		case EffectID.DiamondDust_Dust_2:
		case EffectID.DiamondDust_Dust_3:
		case EffectID.DiamondDust_Dust_4:
		case EffectID.DiamondDust_Dust_5:
			{
				// type relies on Dust_1 to Dust_5 being consecutive enum values. Each step adds
				// 0.1 of delay and moves the ring outward: type 2 (Dust_3) gives fade_delay 0.2,
				// len_min 62 and len_min_2 44, against 0, 30 and 20 for Dust_1.
				int num = m_Spr.Length;
				int type = ( int )effect_id - ( int )EffectID.DiamondDust_Dust_1;
				float fade_delay = type * 0.1f;
				float len_min = 30.0f + 16.0f * type;
				float len_min_2 = 20.0f + 12.0f * type;
				float angle_diff = 360.0f / num;
				
				Vector2 pos_start_dir = TelvefenWork.Vector2.work1;
				Vector2 pos_start = TelvefenWork.Vector2.work2;
				Vector2 pos_end = TelvefenWork.Vector2.work3;
				
				for( int i = 0 ; i < num ; i++ )
				{
					float angle = angle_diff * i + angle_diff * TelvefenUtility.getRandRate() * 0.1f;
					float len = TelvefenUtility.RAND_F_BS( len_min, 16 );
					float len_2 = TelvefenUtility.RAND_F_BS( len_min_2, 12 );
					
					pos_start_dir.X = 1.0f;
					pos_start_dir.Y = 0.0f;
					TelvefenMath.Vector2.rotate(	ref pos_start_dir, TelvefenUtility.DegToRad( angle ) );
					TelvefenMath.Vector2.normalize( ref pos_start_dir );
					
					pos_start.X = pos_start_dir.X * len;
					pos_start.Y = pos_start_dir.Y * len_2;
					
					// The end point is 8 further out in X and 6 further in Y along the same
					// direction, so each dust particle drifts slightly outward.
					pos_end.X   = pos_start_dir.X * ( len + 8 );
					pos_end.Y   = pos_start_dir.Y * ( len_2 + 6 );
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 468 );
					spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.5f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.5f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.5f, 0.1f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( fade_delay );
					// Exact start and end keys with no spread, since the randomness was already
					// applied in len and len_2.
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_start.X );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.4f, pos_end.X );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_start.Y );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.4f, pos_end.Y );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 10.0f, 3.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.4f, 0.0f, -10.0f, 5.0f );
					
				}
			}
			break;
			
		
		case EffectID.Icicle:
			{
				// ofs_time is 34/1000 = 0.034. The ChangeSprite list steps 469, 470, 471 in Begin,
				// holds 472 in Loop, and steps back 471, 470, 469 at End. The alpha End key lasts
				// ofs_time·3, the same length as those three End frames, and a zero-time key then
				// drops alpha to 0.
				float ofs_time = 34.0f / 1000.0f;
				
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 469 );
				spr.setAlpha( 1.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, ofs_time, 469 );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, ofs_time, 470 );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, ofs_time, 471 );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 472 );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time, 471 );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time, 470 );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time, 469 );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time * 3.0f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
			}
			{
				float delay = 0.0f;
				const int num = 3;
				for( int i = 0 ; i < num ; i++ )
				{
					// Three looping chills. Each gap is 0.5 times RAND_F_MM(0.8, 1.2), which is
					// 0.4 to 0.6 when that draw stays within its bounds.
					addKeyList_Chill( 435, delay, 0.8f, 10, 30, 0, 0, 50, 10, 20, 20, true );
					delay += 0.5f * TelvefenUtility.RAND_F_MM( 0.8f, 1.2f );
				}
			}
			break;
		
		
		case EffectID.EarthWallWave:
			// A smaller and shorter form of the Impact ring: scale goes from 0.25 to 0.40 at key
			// time 0.1, and alpha peaks at 0.25.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 422 );
			spr.setAlpha( 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.25f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.40f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.05f, 0.25f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.10f, 0.0f );
			break;
		
		
		case EffectID.EarthWall_Rock:
		case EffectID.EarthWall_Fire:
		case EffectID.EarthWall_Poison:
			TelvefenUtility.RAND_MM( 0, 2 );
			TelvefenUtility.RAND_MM( 1, 2 );
			// The base sprite is initialized from 469, and its ChangeSprite list then swaps in the
			// chosen material's four frames. Three come in Begin, the fourth is held in Loop, and
			// the first three play in reverse at End.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 469 );
			spr.setAlpha( 1.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
			switch( effect_id )
			{
			case EffectID.EarthWall_Rock:
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 477 );
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 478 );
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 479 );
				key_list.addKeyData1( SpriteAnimCategory.Loop,   TelvefenInterpolate.Type.Normal, 1.0f, 480 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 479 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 478 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 477 );
				break;
				
			case EffectID.EarthWall_Fire:
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 481 );
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 482 );
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 483 );
				key_list.addKeyData1( SpriteAnimCategory.Loop,   TelvefenInterpolate.Type.Normal, 1.0f, 484 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 483 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 482 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 481 );
				break;
				
			case EffectID.EarthWall_Poison:
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 485 );
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 486 );
				key_list.addKeyData1( SpriteAnimCategory.Begin,   TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 487 );
				key_list.addKeyData1( SpriteAnimCategory.Loop,   TelvefenInterpolate.Type.Normal, 1.0f, 488 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 487 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 486 );
				key_list.addKeyData1( SpriteAnimCategory.End,     TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, 485 );
				break;
			}
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 1.0f );
			// The alpha End key lasts (34/1000)·3 = 0.102, the same length as the three End
			// frames.
			key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ( 34.0f / 1000.0f ) * 3.0f, 0.0f );
			{
				// Five debris sprites (405) at random X in −20 to 20, Y in −15 to 15 and Z in 10
				// to 50. Each starts 0.08 times 0.75 to 1.25 after the previous one.
				float delay = 0.0f;
				float delta = 0.08f;
				const int num = 5;
				for( int i = 0 ; i < num ; i++ )
				{
					int x = TelvefenUtility.RAND_MM( -20, 20 );
					int y = TelvefenUtility.RAND_MM( -15, 15 );
					int z = TelvefenUtility.RAND_MM(  10, 50 );
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 405 );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.3f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.3f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.5f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.7f, 0.1f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 90, 30 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, x, 0 );
					// Start and end keys share the base x, and only the end key has a spread (10);
					// Y does the same with spread 6, and Z also accelerates upward.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, x, 10 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, y, 0 );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, y, 6 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, z, 0 );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.0f, 0.0f, z, 5 );
					
					delay += delta * ( 0.75f + 0.5f * TelvefenUtility.getRandRate() );
				}
			}
			break;
		
		case EffectID.ThunderBall:
			// The same pair of sprites as SatelliteBall, using 496 and 497. The second sprite's
			// Begin key is shortened to 0.05, its growth and shrink keys to 0.2, and its End key
			// to 0.1.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 496 );
			spr.setScale( 0.0f );
			spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.5f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.7f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.1f, 0.9f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 497 );
			spr.setScale( 0.0f );
			spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.05f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 4.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.05f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 1.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
			break;
		
		
		case EffectID.Lightning:
			{
				// sd_id_interval picks one of three variants and col_diff the step between them.
				// The six ChangeSprite keys advance it six times, and 6·col_diff is a multiple of
				// 3, so the index is back at its start after each sprite. Both sprites therefore
				// begin on the same variant and follow the same sequence. Example: start 2 with
				// step 2 gives 2, 1, 0, 2, 1, 0.
				int sd_id_interval = TelvefenUtility.RAND_MM( 0, 2 );
				int col_diff = TelvefenUtility.RAND_MM( 1, 2 );
				const int num = 2;
				for( int i = 0 ; i < num ; i++ )
				{
					// i == 0 uses the EFFECT_LIGHTNING_01 range and i == 1 the
					// EFFECT_LIGHTNING_01_ADD range, both indexed by the same cycling offset.
					int base_sd_id = ( i == 0 ) ? SpriteDataID.EFFECT_LIGHTNING_01 : SpriteDataID.EFFECT_LIGHTNING_01_ADD;
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 489 + sd_id_interval );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					// Drops from Z 256 to 0 at key time 0.1.
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 256.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f );
					key_list.setIgnoreEnd( true );
					
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					// Alpha holds 1 through two keys of 0.102 each and falls to 0 over 0.204.
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 3.0f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 3.0f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 6.0f, 0.0f );
					key_list.setIgnoreEnd( true );

					key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.setIgnoreEnd( true );
				}
				
				{
					int res_sd_id = 436;//EffectID.DamageThunder_Wave;
					// Six waves starting at 0.15 and spaced 0.05 apart, each offset by (85, 50)
					// from the last and wrapped inside ±50 by ±40. Example for X: from −30, adding
					// 85 gives 55, which is ≥ 50, so it becomes −45. Then 40 is kept, and 125
					// becomes 25.
					float wave_base_delay = 0.15f;
					float wave_onetime_delay = 0.05f;
					int pos_x = 50;
					int pos_y = 40;
					int pos_x_diff = 85;
					int pos_y_diff = 50;
					int pos_x_base = TelvefenUtility.RAND_MM( -pos_x, pos_x );
					int pos_y_base = TelvefenUtility.RAND_MM( -pos_y, pos_y );
					const int num_wave = 6;
					
					for( int i = 0 ; i < num_wave ; i++ )
					{
						// Larger than in the damage-wave case: scale 1.2 with spread 0.2.
						addKeyList_DamageWave( wave_base_delay, pos_x_base, pos_y_base, res_sd_id, 1.2f, 0.2f, AppDef.COLOR_NORMAL );
						wave_base_delay += wave_onetime_delay;
						pos_x_base += pos_x_diff;
						if( pos_x_base >= pos_x )
						{
							pos_x_base -= pos_x * 2;
						}
						pos_y_base += pos_y_diff;
						if( pos_y_base >= pos_y )
						{
							pos_y_base -= pos_y * 2;
						}
					}
				}
				
				// Four shocks starting at 0.3 and spaced 0.1 apart, with spread 50 in X and 40 in
				// Z. The case uses 2 + 6 + 4 = 12 of the 16 slots.
				addKeyList_DamageThunder_Shock( 0.3f, 0.1f, 50, 40, 4 );
			}
			break;
			
		case EffectID.LightningLite:
			{
				// Built the same way as Lightning, but with alpha keys at 2.5, 2.5 and 5 steps of
				// 0.034 instead of 3, 3 and 6, three waves instead of six, and two shocks instead
				// of four, seven slots in all.
				int sd_id_interval = TelvefenUtility.RAND_MM( 0, 2 );
				int col_diff = TelvefenUtility.RAND_MM( 1, 2 );
				const int num = 2;
				for( int i = 0 ; i < num ; i++ )
				{
					int base_sd_id = ( i == 0 ) ? SpriteDataID.EFFECT_LIGHTNING_01 : SpriteDataID.EFFECT_LIGHTNING_01_ADD;
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 489 + sd_id_interval );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 256.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f );
					key_list.setIgnoreEnd( true );
					
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.5f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.5f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 5.0f, 0.0f );
					key_list.setIgnoreEnd( true );

					key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f, base_sd_id + sd_id_interval );
					sd_id_interval = ( sd_id_interval + col_diff ) % 3;
					key_list.setIgnoreEnd( true );
				}
				
				{
					int res_sd_id = 436;//EffectID.DamageThunder_Wave;
					float wave_base_delay = 0.15f;
					float wave_onetime_delay = 0.05f;
					int pos_x = 50;
					int pos_y = 40;
					int pos_x_diff = 85;
					int pos_y_diff = 50;
					int pos_x_base = TelvefenUtility.RAND_MM( -pos_x, pos_x );
					int pos_y_base = TelvefenUtility.RAND_MM( -pos_y, pos_y );
					const int num_wave = 3;
					
					for( int i = 0 ; i < num_wave ; i++ )
					{
						addKeyList_DamageWave( wave_base_delay, pos_x_base, pos_y_base, res_sd_id, 1.2f, 0.2f, AppDef.COLOR_NORMAL );
						wave_base_delay += wave_onetime_delay;
						pos_x_base += pos_x_diff;
						if( pos_x_base >= pos_x )
						{
							pos_x_base -= pos_x * 2;
						}
						pos_y_base += pos_y_diff;
						if( pos_y_base >= pos_y )
						{
							pos_y_base -= pos_y * 2;
						}
					}
				}
				
				addKeyList_DamageThunder_Shock( 0.3f, 0.1f, 50, 40, 2 );
			}
			break;
		
		case EffectID.LightningNotice:
			spr = getUsableSprite();
			// One non-looping sprite. Alpha goes from 0 to 0.4 at key time 0.3, holds for 1.0, and
			// fades over 0.5. FirePillarNotice below is identical except for its sprite data ID.
			spr.onInitFromSpriteDataID( 498 );
			spr.setLoop( false );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.4f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.4f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.0f, 0.0f );
			break;
			
		case EffectID.FirePillarNotice:
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 499 );
			spr.setLoop( false );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 0.0f, 0.4f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.4f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.0f, 0.0f );
			break;
			
		case EffectID.HellFireGround:
			// One looping sprite. Alpha aims for 0.8 in Begin, then alternates 0.4 and 0.8 with
			// 1.0-long keys that have a 0.5 time spread, and fades to 0 at End.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 500 );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 0.5f, 0.4f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 0.5f, 0.8f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.0f, 0.0f );
			break;
		
		
		case EffectID.AbnormalStatus_Slow_Begin:
		case EffectID.AbnormalStatus_Slow:
			{
				// num is 1 for the steady AbnormalStatus_Slow and 5 for the _Begin burst. On each
				// step x moves by 1.2 times its half-range and y by 1.35 times its own, each plus
				// RAND_MM(−5, 5). Either one is pulled back by its full range once it reaches its
				// upper bound.
				int pos_x = 30;
				int pos_y_1 = 5;
				int pos_y_2 = 0;
				int pos_diff = 5;
				
				int num = ( effect_id == EffectID.AbnormalStatus_Slow ) ? 1 : 5;
				
				float delay = 0.0f;
				// With pos_y_2 at 0, y starts between −5 and 5.
				float x = TelvefenUtility.RAND_MM( -pos_x, pos_x );
				float y = TelvefenUtility.RAND_MM( pos_y_2 - pos_y_1, pos_y_2 + pos_y_1 );
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 501 );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffset );
					key_list.setDelayTime( delay );
					// y goes into the third value of addKeyData3, the slot the other offset cases
					// use for Z; the middle value stays 0.
					key_list.addKeyData3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, x, 0.0f, y );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 12.0f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 0.0f, 0.0f );
					key_list.setIgnoreEnd( true );
					
					key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
					key_list.setDelayTime( delay );
					// Seven frames, 501 to 507, each 0.068 long, for 0.476 in all.
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 501 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 502 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 503 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 504 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 505 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 506 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 507 );
					key_list.setIgnoreEnd( true );
					
					delay += 0.1f;
					// Example: x = −10 with a RAND_MM draw of 4 gives −10 + 36 + 4 = 30, which is
					// ≥ 30, so x becomes −30.
					x += pos_x * 1.2f + TelvefenUtility.RAND_MM( -pos_diff, pos_diff );
					if( x >= pos_x )
					{
						x -= pos_x * 2;
					}
					y += pos_y_1 * 1.35f + TelvefenUtility.RAND_MM( -pos_diff, pos_diff );
					if( y >= pos_y_1 )
					{
						y -= pos_y_1 * 2;
					}
				}
			}
			break;
		
		case EffectID.AbnormalStatus_Poison_Begin:
		case EffectID.AbnormalStatus_Poison:
			{
				// Same stepping as Slow with wider bounds. x wraps within ±30, and y starts 0 to
				// 20, steps by 13.5 ± 5 and wraps by 20 at 10. Five bubbles are spaced 0.3 apart
				// for _Begin, one for the steady state.
				int pos_x = 30;
				int pos_y_1 = 10;
				int pos_z = 50;
				int pos_y_2 = 10;
				int pos_diff = 5;
				
				int num = ( effect_id == EffectID.AbnormalStatus_Poison ) ? 1 : 5;
				
				float delay = 0.0f;
				float x = TelvefenUtility.RAND_MM( -pos_x, pos_x );
				float y = TelvefenUtility.RAND_MM( pos_y_2 - pos_y_1, pos_y_2 + pos_y_1 );
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 508 );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, x );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, y );
					// Z rises from y to y + 35 (0.7·50) and then to y + 50; the two later keys
					// have times 0.5 and 0.3.
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f * 0.5f, y + pos_z * 0.7f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f * 0.3f, y + pos_z );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.3f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
					// Scale goes 0, then 1.5 at key time 0.7, then 6.0 at key time 0.1.
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.7f, 1.5f );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 6.0f );
					key_list.setIgnoreEnd( true );
					
					delay += 0.3f;
					x += pos_x * 1.2f + TelvefenUtility.RAND_MM( -pos_diff, pos_diff );
					if( x >= pos_x )
					{
						x -= pos_x * 2;
					}
					y += pos_y_1 * 1.35f + TelvefenUtility.RAND_MM( -pos_diff, pos_diff );
					if( y >= pos_y_1 )
					{
						y -= pos_y_1 * 2;
					}
				}
			}
			break;
		
		case EffectID.AbnormalStatus_Freeze:
			{
				float delay = 0.0f;
				const int num = 2;
				for( int i = 0 ; i < num ; i++ )
				{
					// Two non-looping chills, 0.4 apart, at scale 0.7 with a narrower Z range than
					// DamageIce_Chill.
					addKeyList_Chill( 435, delay, 0.7f, 10, 20, 0, 0, 20, -5, 3, 5, false );
					delay += 0.4f;
				}
			}
			break;
		
		case EffectID.AbnormalStatus_Paralysis:
			// Same shock builder as DamageThunder_Shock, with four sprites instead of six.
			addKeyList_DamageThunder_Shock( 0.0f, 0.2f, 20, SPR_NUM, 4 );
			break;
		
		case EffectID.AbnormalStatus_Burn:
			addKeyList_Explode( 0.75f );
			break;
		
		
		case EffectID.Smoke_01:
			{
				// Three sprites with identical keys, started together; only the random spreads
				// make them differ.
				const int num = 3;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 405 );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.5f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.7f, 0.1f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 90, 30 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.0f, 20 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.0f, 10 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.0f, 0.0f, 25.0f, 15 );
				}
			}
			break;
		
		case EffectID.DashSmoke_01:
			// A single puff built like one Smoke_01 sprite, but using 406, a wider scale range
			// (0.8 to 1.4, spread 0.3) and a lower rise (15, spread 10).
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 406 );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.8f, 0.3f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 1.4f, 0.3f );
			key_list = spr.createKeyList( SpriteAnimType.Rotate );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 90, 30 );
			key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.0f, 20 );
			key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.0f, 10 );
			key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.0f, 0.0f, 15.0f, 10 );
			break;
		
		case EffectID.GasPoison_Lite_U:
		case EffectID.GasPoison_Lite_D:
			{
				// num is m_Spr.Length / 3 with integer division: 16 / 3 = 5, so angle_diff is 36
				// degrees across a half turn. _U starts at 180 and _D at 0, so the two variants
				// cover opposite halves.
				int num = m_Spr.Length / 3;
				float fade_delay = 0.0f;
				int angle_base = ( effect_id == EffectID.GasPoison_Lite_U ) ? 180 : 0;
				float angle_diff = 180.0f / num;
				
				Vector2 pos_start_dir = TelvefenWork.Vector2.work1;
				Vector2 pos_start = TelvefenWork.Vector2.work2;
				Vector2 pos_end = TelvefenWork.Vector2.work3;
				
				for( int i = 0 ; i < num ; i++ )
				{
					float angle = angle_base + angle_diff * i + angle_diff * TelvefenUtility.getRandRate() * 0.1f;
					float len = TelvefenUtility.RAND_F_BS( 12, 8 );
					float len_2 = TelvefenUtility.RAND_F_BS( 8, 6 );
					// The end point extends the start radius by a further 48 ± 16 in X and 32 ± 12
					// in Y along the same direction.
					float len_end = TelvefenUtility.RAND_F_BS( 48, 16 );
					float len_end_2 = TelvefenUtility.RAND_F_BS( 32, 12 );
					
					pos_start_dir.X = 1.0f;
					pos_start_dir.Y = 0.0f;
					TelvefenMath.Vector2.rotate(	ref pos_start_dir, TelvefenUtility.DegToRad( angle ) );
					TelvefenMath.Vector2.normalize( ref pos_start_dir );
					
					pos_start.X = pos_start_dir.X * len;
					pos_start.Y = pos_start_dir.Y * len_2;
					
					pos_end.X   = pos_start_dir.X * ( len + len_end );
					pos_end.Y   = pos_start_dir.Y * ( len_2 + len_end_2 );
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 407 );
					spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.3f, 0.5f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.2f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.5f, 0.2f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.3f, 1.0f, 0.2f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 0.7f, 0.2f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.7f, 0.0f, 90, 60 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_start.X );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.7f, pos_end.X );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_start.Y );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.7f, pos_end.Y );
				}
			}
			break;
		
		case EffectID.HellFireWall:
			{
				// Same frame-swap layout as Icicle with frames 473 to 476. The End frames last
				// 0.051 each, and the alpha End fade of 3·0.051 = 0.153 matches them.
				float ofs_time = 0.034f;
				float ofs_time_2 = 0.051f;
				
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 469 );
				spr.setAlpha( 1.0f );
				spr.setLoop( true );
				key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, ofs_time, 473 );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, ofs_time, 474 );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, ofs_time, 475 );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 476 );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time_2, 475 );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time_2, 474 );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time_2, 473 );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 1.0f, 1.0f );
				key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, ofs_time_2 * 3.0f, 0.0f );
			}
			break;
		
		case EffectID.HellFireWallSmoke_U:
		case EffectID.HellFireWallSmoke_D:
			{
				// Five slots as in GasPoison, from sprite data ID 408. Start radii are larger
				// (about 20 and 13), and end distances come from RAND_F_MM(36, 132) and
				// RAND_F_MM(24, 88), with travel keys at 1.2.
				int num = m_Spr.Length / 3;
				float fade_delay = 0.0f;
				float min_len = 20.0f;
				float min_len_2 = 13.0f;
				int angle_base = ( effect_id == EffectID.HellFireWallSmoke_U ) ? 180 : 0;
				float angle_diff = 180.0f / num;
				
				Vector2 pos_start_dir = TelvefenWork.Vector2.work1;
				Vector2 pos_start = TelvefenWork.Vector2.work2;
				Vector2 pos_end = TelvefenWork.Vector2.work3;
				
				for( int i = 0 ; i < num ; i++ )
				{
					float angle = angle_base + angle_diff * i + angle_diff * TelvefenUtility.getRandRate() * 0.1f;
					float len = TelvefenUtility.RAND_F_BS( min_len, 12 );
					float len_2 = TelvefenUtility.RAND_F_BS( min_len_2, 8 );
					float len_end = TelvefenUtility.RAND_F_MM( 36, 132 );
					float len_end_2 = TelvefenUtility.RAND_F_MM( 24, 88 );
					
					pos_start_dir.X = 1.0f;
					pos_start_dir.Y = 0.0f;
					TelvefenMath.Vector2.rotate(	ref pos_start_dir, TelvefenUtility.DegToRad( angle ) );
					TelvefenMath.Vector2.normalize( ref pos_start_dir );
					
					pos_start.X = pos_start_dir.X * len;
					pos_start.Y = pos_start_dir.Y * len_2;
					
					pos_end.X   = pos_start_dir.X * ( len + len_end );
					pos_end.Y   = pos_start_dir.Y * ( len_2 + len_end_2 );
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 408 );
					spr.setRotate( TelvefenUtility.RAND_BS( 0, 360 ) );
					spr.setAlpha( 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.35f, 0.0f, 0.3f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.2f, 0.2f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.25f, 0.0f, 0.6f, 0.05f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 0.8f, 0.05f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 45, 48 );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_start.X );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.2f, pos_end.X );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, pos_start.Y );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.2f, pos_end.Y );
				}
			}
			break;
		
		case EffectID.IceBall:
			// A single looping spinner: the Loop keys take rotation from 0 to 360 at key time 0.2.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 467 );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Rotate );
			key_list.addKeyData1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 360.0f );
			break;
		
		case EffectID.IcicleChill:
			{
				// Four non-looping chills, 0.3 apart, with X spreads 10 and 40 and Y spreads 7 and
				// 30, rising from Z 10 to 0.
				float delay = 0.0f;
				const int num = 4;
				for( int i = 0 ; i < num ; i++ )
				{
					addKeyList_Chill( 435, delay, 0.75f, 10, 40, 7, 30, 10, 0, 5, 3, false );
					delay += 0.3f;
				}
			}
			break;

		
		case EffectID.PlayerFind:
			// The Scale1 list uses addKeyData2, which carries two values per key: 0.5/0, then
			// 1.0/1.5, then 1.0/1.0. Meanwhile Z hops to 24 and settles at 16.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 409 );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f,  1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  0.0f );
			key_list = spr.createKeyList( SpriteAnimType.Scale1 );
			key_list.addKeyData2( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.5f, 0.0f );
			key_list.addKeyData2( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f, 1.5f );
			key_list.addKeyData2( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f, 1.0f );
			key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.15f, 24.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 16.0f );
			break;
		
		case EffectID.PlayerLost:
			// Fades in over 0.5, holds for 1.0, and fades over 0.5 while Z sinks from 24 to 8.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 410 );
			spr.setScale( 1.0f );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f,  1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  0.0f );
			key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 24.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 16.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 16.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f, 8.0f );
			break;
		
		case EffectID.Balloon_Exclamation:
		case EffectID.Balloon_Anger:
		case EffectID.Balloon_Dot:
			// All three IDs share a base sprite (887) whose alpha holds 1 for 2.0. The inner
			// switch then adds the sprite or sprites specific to each ID.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 887 );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 2.0f,  1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  0.0f );
			switch( effect_id )
			{
			case EffectID.Balloon_Exclamation:
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 888 );
				// Shifted −19 on Y; it pops up to Z 24, drops back, and bounces once to 5.
				spr.setPosOffset( 0.0f, -19.0f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.8f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.5f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f );
				key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 24.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.15f, 0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 5.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.07f, 0.0f );
				break;
			case EffectID.Balloon_Anger:
				spr = getUsableSprite();
				spr.onInitFromSpriteDataID( 889 );
				spr.setPosOffset( 0.0f, -19.0f, 0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Alpha );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.8f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  0.0f );
				key_list = spr.createKeyList( SpriteAnimType.Scale1 );
				// Scale pulses between 0.5 and 1.0 three times, every 0.2, then holds at 1.0.
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.5f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  0.5f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  0.5f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  1.0f );
				key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f,  1.0f );
				break;
			case EffectID.Balloon_Dot:
				{
					float pos_x = -7.0f;
					float delay = 0.3f;
					// delay + ofs_time is 1.7 for every dot (0.3 + 1.4, 0.6 + 1.1, 0.9 + 0.8). The
					// dots appear one after another at x = −7, 0 and 7, yet their hold keys end at
					// the same total.
					float ofs_time = 1.7f - delay;
					const int num = 3;
					for( int i = 0 ; i < num ; i++ )
					{
						spr = getUsableSprite();
						spr.onInitFromSpriteDataID( 890 );
						spr.setPosOffset( pos_x, -20.0f, 0.0f );
						key_list = spr.createKeyList( SpriteAnimType.Alpha );
						key_list.setDelayTime( delay );
						key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f,  0.0f );
						key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  1.0f );
						key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time,  1.0f );
						key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.5f,  0.0f );
						
						pos_x += 7.0f;
						delay += 0.3f;
						ofs_time -= 0.3f;
					}
				}
				break;
			}
			break;
		
		
		case EffectID.DemonAura:
			{
				// Three looping sprites using ChangeSpriteFlipH over frames 522 to 526, with the
				// last frame repeated. Six frames of 0.136 make 0.816. The Loop alpha keys also
				// total 24·0.034 = 0.816, and successive sprites start 16·0.034 = 0.544 apart.
				float delay = 0.0f;
				const int num = 3;
				for( int i = 0 ; i < num ; i++ )
				{
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 522 );
					spr.setScale( 1.0f );
					spr.setAlpha( 1.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.ChangeSpriteFlipH );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 522 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 523 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 524 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 525 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 526 );
					key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 526 );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 12.0f, 1.0f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 4.0f, 0.0f );
					key_list.addKeyData1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay );
					// X (spread 20), Z (20 ± 20) and scale (0.8 ± 0.4) are each set by one key per
					// sprite.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 20.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 20.0f, 20.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.8f, 0.4f );
					
					delay += 34.0f / 1000.0f * 16.0f;
				}
			}
			{
				float delay_diff = 0.0f;
				
				// Five rising particles built like EnemyDisappear. offset_x_1 and offset_x_2 are
				// both 0, so both is_inverse branches pass base 0 with spread 20, and the X
				// position comes from the spread alone. Only i = 4 meets is_three and accelerates.
				int offset_x_1 = 0;
				int offset_x_2 = 0;
				int offset_x_rnd_1 = 20;
				int offset_x_rnd_2 = 20;
				int offset_z_1 = 0;
				int offset_z_2 = 100;
				int offset_z_rnd = 5;
				
				const int num = 5;
				const int num_three = 4;
				delay_diff = 0.0f;
				for( int i = 0 ; i < num ; i++ )
				{
					bool is_inverse = ( i & 1 ) == 1;
					bool is_three = ( i >= num_three );
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 447 );
					spr.setAlpha( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.8f, 0.3f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.6f, 0.0f, 0.3f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Rotate );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, 330, 30.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					if( is_inverse )
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_x_1, offset_x_rnd_1 );
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, offset_x_2, offset_x_rnd_2 );
					}
					else
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, -offset_x_1, offset_x_rnd_1 );
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, -offset_x_2, offset_x_rnd_2 );
					}
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay_diff );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, offset_z_1, offset_z_rnd );
					if( is_three )
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Accelerate, 1.0f, 0.0f, offset_z_2, offset_z_rnd );
					}
					else
					{
						key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, offset_z_2, offset_z_rnd );
					}
					delay_diff += 0.1f;
				}
			}
			break;
		
		case EffectID.GoalPortal_Base:
			// Two looping layers (411 and 413) with slow alpha swings, plus five rising particles
			// started 0.5 apart, seven slots in all.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 411 );
			spr.setScale( 1.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.8f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.6f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.8f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End,   TelvefenInterpolate.Type.Normal, 1.0f, 0.0f,	0.0f, 0.0f );
			
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 413 );
			spr.setScale( 1.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.5f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.3f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.5f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End,   TelvefenInterpolate.Type.Normal, 1.0f, 0.0f,	0.0f, 0.0f );
			
			{
				const int num = 5;
				for( int i = 0 ; i < num ; i++ )
				{
					float delay = 0.5f * i;
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 412 );
					spr.setAlpha( 0.0f );
					spr.setScale( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.05f, 0.7f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.05f, 0.4f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.05f, 0.7f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.4f, 0.05f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.4f, 0.05f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 1.0f, 0.5f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 30.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 20.0f );
					// Particles rise from Z 0 (spread 20) to 100 (spread 20) at key time 2.5 ±
					// 0.5.
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 2.5f, 0.5f, 100.0f, 20.0f );
				}
			}
			break;
		
		case EffectID.GoalPortal_Add:
			// A faster overlay: one 413 sprite plus eight particles 0.3 apart. The particles use
			// 0.08 alpha keys and rise to Z 150 (spread 50) at key time 0.5.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 413 );
			spr.setScale( 1.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f,	0.4f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 0.25f, 0.1f,	0.4f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 0.25f, 0.1f,	0.6f, 0.05f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End,   TelvefenInterpolate.Type.Normal, 0.25f, 0.0f,	0.0f, 0.0f );
			
			{
				const int num = 8;
				for( int i = 0 ; i < num ; i++ )
				{
					float delay = 0.3f * i;
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 412 );
					spr.setAlpha( 0.0f );
					spr.setScale( 0.0f );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.08f, 0.02f, 0.7f, 0.05f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.08f, 0.02f, 0.5f, 0.05f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.08f, 0.02f, 0.7f, 0.05f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.08f, 0.02f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.08f, 0.02f, 0.0f, 0.0f );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 1.5f, 0.5f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
					key_list.setDelayTime( delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 30.0f );
					key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
					key_list.setDelayTime( delay );
					key_list.setIgnoreEnd( true );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 20.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.5f, 0.0f, 150.0f, 50.0f );
				}
			}
			break;
		
		case EffectID.WarpPortal_Base:
			// A single looping layer from sprite data ID 414 with the same alpha timing as the
			// first GoalPortal_Base layer.
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 414 );
			spr.setScale( 1.0f );
			spr.setAlpha( 0.0f );
			spr.setLoop( true );
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.8f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.6f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.Loop,  TelvefenInterpolate.Type.Normal, 1.0f, 0.1f,	0.8f, 0.1f );
			key_list.addKeyDataRnd1( SpriteAnimCategory.End,   TelvefenInterpolate.Type.Normal, 1.0f, 0.0f,	0.0f, 0.0f );
			break;
		
		case EffectID.ResultTreasureBox:
			{
				// Uses all 16 slots. Each particle's direction is a fresh unit vector at
				// start_angle. The angle then advances by RAND_BS(125, 20) and wraps below 360; a
				// draw of 125 from 300 gives 425, which becomes 65.
				float start_angle = TelvefenUtility.RAND_BS( 0, 360 );
				
				const int num = SPR_NUM;
				
				int offset_z   = 10;
				int offset_z_2 = 30;
				
				float fade_delay = 0.0f;
				float fade_delay_diff = 0.05f;
				
				Vector2 pos_start = TelvefenWork.Vector2.work1;
				for( int i = 0 ; i < num ; i++ )
				{
					pos_start.X = 1.0f;
					pos_start.Y = 0.0f;
					TelvefenMath.Vector2.rotate( ref pos_start, TelvefenUtility.DegToRad( start_angle ) );
					TelvefenMath.Vector2.normalize( ref pos_start );
					
					// Start radius 10 and end radius 120 along that direction.
					float start_x = pos_start.X * 10;
					float start_y = pos_start.Y * 10;
					float end_x   = pos_start.X * 120;
					float end_y   = pos_start.Y * 120;
					
					spr = getUsableSprite();
					spr.onInitFromSpriteDataID( 748 );
					spr.setLoop( true );
					key_list = spr.createKeyList( SpriteAnimType.Alpha );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.9f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.0f, 0.0f );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.Scale1 );
					key_list.setDelayTime( fade_delay );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.5f, 0.1f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.2f, 0.2f );
					key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 1.0f, 0.2f );
					key_list.setIgnoreEnd( true );
					key_list = spr.createKeyList( SpriteAnimType.PosOffset );
					key_list.setDelayTime( fade_delay );
					// The vector's Y component goes in the third value slot, the Z slot given
					// addKeyData3's x, y, z order elsewhere in this file, and the middle value is
					// fixed at 0. offset_z and offset_z_2 are the spreads for X and for that third
					// value.
					key_list.addKeyDataRnd3( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f,
								 start_x,  offset_z,   0.0f, 0.0f, start_y,  offset_z );
					key_list.addKeyDataRnd3( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.6f, 0.2f,
								 end_x,  offset_z_2,   0.0f, 0.0f,  end_y,  offset_z_2 );
					key_list.setIgnoreEnd( true );
					
					start_angle += TelvefenUtility.RAND_BS( 125, 20 );
					if( start_angle >= 360.0f )
					{
						start_angle -= 360.0f;
					}
					
					// A 0.05 stagger, so the last of the 16 particles starts at 0.75.
					fade_delay += fade_delay_diff;
				}
				break;
			}
		}
	}
	
	
	//----------------------------------------------------------------
	//! @brief Added key list by function
	//----------------------------------------------------------------
	private void addKeyList_Explode( float scale )
	{
		// Claims one non-looping slot at a random rotation of getRandRate()·360. It steps through
		// frames 426 to 433, eight keys of 0.0255 each, 0.204 in all. Callers pass 1.0 for
		// DamageFire_Explode and 0.75 for AbnormalStatus_Burn.
		TelvefenSpriteEx spr = getUsableSprite();
		spr.onInitFromSpriteDataID( 426 );
		spr.setScale( scale );
		spr.setAlpha( 1.0f );
		spr.setRotate( TelvefenUtility.getRandRate() * 360.0f );
		spr.setLoop( false );
		TelvefenSpriteExAnimKeyList key_list;
		float ofs_time = 0.0255f;
		key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 426 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 427 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 428 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 429 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 430 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 431 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 432 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, ofs_time, 433 );
		key_list.setIgnoreEnd( true );
	}
	
	/// <summary>
	/// Claims one slot, tints it with col and gives it a random rotation. Alpha reaches 1 at key
	/// time 0.04, holds for 0.08 and falls over 0.08. Those times sum to 0.2, the time of the scale
	/// key that grows it from 0 to scale ± scale_rnd. The X and Y offsets are fixed at pos_x and
	/// pos_y, and every list shares delay so the parts stay aligned.
	/// </summary>
	private void addKeyList_DamageWave( float delay, int pos_x, int pos_y, int sd_id, float scale, float scale_rnd, Vector4 col )
	{
		TelvefenSpriteEx spr = getUsableSprite();
		spr.onInitFromSpriteDataID( sd_id );
		spr.setColor( col );
		spr.setRotate( TelvefenUtility.getRandRate() * 360 );
		TelvefenSpriteExAnimKeyList key_list = spr.createKeyList( SpriteAnimType.Alpha );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal,  0.04f,  1f );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal,  0.08f,  1f );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal,  0.08f,  0f );
		key_list = spr.createKeyList( SpriteAnimType.Scale1 );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0, 0 );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f,  0, scale, scale_rnd );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0, pos_x );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0, pos_y );
	}
	
	private void addKeyList_DamageThunder_Shock( float delay, float interval, int pos_x_rnd, int pos_z_rnd, int num )
	{
		TelvefenSpriteEx spr;
		TelvefenSpriteExAnimKeyList key_list;
		// Draws one starting angle and offset, then steps them on fixed increments for each of the
		// num sprites instead of drawing new values. Delay grows by interval, X by 0.65·pos_x_rnd
		// and Z by 0.85·pos_z_rnd, each wrapped back by twice its bound once it reaches it. The
		// angle grows by 135 and wraps at 360. The caller must leave num free slots.
		float angle = 360 * TelvefenUtility.getRandRate();
		
		float offset_x   = TelvefenUtility.RAND_MM( -pos_x_rnd, pos_x_rnd );
		float offset_z   = TelvefenUtility.RAND_MM( -pos_z_rnd, pos_z_rnd );
		
		for( int i = 0 ; i < num ; i++ )
		{
			// A coin flip per sprite chooses between the plain frame set and the _R frame set.
			bool is_1 =	( TelvefenUtility.RAND_BS( 0, 2 ) != 0 );
			
			spr = getUsableSprite();
			spr.onInitFromSpriteDataID( 437 );
			spr.setAlpha( 0.0f );
			key_list = spr.createKeyList( SpriteAnimType.PosOffset );
			key_list.setDelayTime( delay );
			key_list.addKeyData3( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, offset_x, 0.0f, offset_z );
			key_list.setIgnoreEnd( true );
			
			key_list = spr.createKeyList( SpriteAnimType.Rotate );
			key_list.setDelayTime( delay );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, angle );
			key_list.setIgnoreEnd( true );
			
			key_list = spr.createKeyList( SpriteAnimType.Alpha );
			key_list.setDelayTime( delay );
			// Alpha keys at 2, 6 and 2 steps of 0.034 (0.068, 0.204, 0.068) add up to 0.34, the
			// same as the five 0.068 frame keys below.
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 6.0f, 1.0f );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, 0.0f );
			key_list.setIgnoreEnd( true );
			
			key_list = spr.createKeyList( SpriteAnimType.ChangeSprite );
			key_list.setDelayTime( delay );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, ( is_1 ) ? SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_01 : SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_R_01 );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, ( is_1 ) ? SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_02 : SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_R_02 );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, ( is_1 ) ? SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_03 : SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_R_03 );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, ( is_1 ) ? SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_04 : SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_R_04 );
			key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 34.0f / 1000.0f * 2.0f, ( is_1 ) ? SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_05 : SpriteDataID.EFFECT_DAMAGE_THUNDER_SHOCK_R_05 );
			key_list.setIgnoreEnd( true );    
			
			delay += interval;
			// Example with pos_x_rnd 20: from 10, adding 13 gives 23, which is ≥ 20, so it becomes
			// 23 − 40 = −17. The next values are −4 and then 9.
			offset_x += pos_x_rnd * 0.65f;
			if( offset_x >= pos_x_rnd )
			{
				offset_x -= pos_x_rnd * 2;
			}
			offset_z += pos_z_rnd * 0.85f;
			if( offset_z >= pos_z_rnd )
			{
				offset_z -= pos_z_rnd * 2;
			}
			// Example: 300 + 135 = 435 becomes 75, then 210, then 345.
			angle += 90 * 1.5f;
			if( angle >= 360 )
			{
				angle -= 360;
			}
		}
	}
	
	/// <summary>
	/// Claims one slot and delays every list by delay. Alpha aims for 0.8 twice, then 0 in the Loop
	/// group, then 0 in a final End key. Scale goes 0, then 0.5·scale, then 1.5·scale with 0.1
	/// spread, and rotation reaches 90 ± 30. For X and Y, the _rnd_1 and _rnd_2 pairs are the start
	/// and end spreads around 0. Z has explicit start and end values, pos_z_1 and pos_z_2, each
	/// with its own spread. bLoop sets the sprite's loop flag.
	/// </summary>
	private void addKeyList_Chill( int sd_id, float delay
										, float scale, int pos_x_rnd_1, int pos_x_rnd_2, int pos_y_rnd_1, int pos_y_rnd_2, int pos_z_1, int pos_z_2, int pos_z_rnd_1, int pos_z_rnd_2
										, bool bLoop )
	{
		TelvefenSpriteEx spr = getUsableSprite();
		spr.onInitFromSpriteDataID( sd_id );
		spr.setAlpha( 0.0f );
		spr.setLoop( bLoop );
		TelvefenSpriteExAnimKeyList key_list;
		key_list = spr.createKeyList( SpriteAnimType.Alpha );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Begin, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.15f, 0.0f, 0.80f, 0.10f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.15f, 0.0f, 0.80f, 0.10f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.30f, 0.0f, 0.00f, 0.0f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.End, TelvefenInterpolate.Type.Normal, 0.50f, 0.0f, 0.00f, 0.0f );
		key_list = spr.createKeyList( SpriteAnimType.Scale1 );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0.0f, 0.0f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f, 0.50f * scale, 0.10f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Loop, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f, 1.50f * scale, 0.10f );
		key_list.setIgnoreEnd( true );
		key_list = spr.createKeyList( SpriteAnimType.Rotate );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0, 0.0f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f, 90, 30.0f );
		key_list.setIgnoreEnd( true );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0,	pos_x_rnd_1 );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f, 0,	pos_x_rnd_2 );
		key_list.setIgnoreEnd( true );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetY );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, 0,	pos_y_rnd_1 );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f, 0,	pos_y_rnd_2 );
		key_list.setIgnoreEnd( true );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, 0.0f, pos_z_1,	pos_z_rnd_1 );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.7f, 0.0f, pos_z_2,	pos_z_rnd_2 );
		key_list.setIgnoreEnd( true );
	}
	
	/// <summary>
	/// Claims one slot. Alpha aims for 0.8, holds, and fades; scale goes 0, then scale_1, then
	/// scale_2; rotation reaches rotate ± rotate_rnd. X stays at pos_x while Z moves from pos_z to
	/// pos_z + pos_z_shift, reaching the end keys at time 1.0 after the shared delay.
	/// </summary>
	private void addKeyList_Recovery( int sd_id, float delay
											, int pos_x, int pos_z, int pos_z_shift
											, int rotate, int rotate_rnd
											, float scale_1, float scale_2 )
	{
		TelvefenSpriteEx spr = getUsableSprite();
		spr.onInitFromSpriteDataID( sd_id );
		spr.setAlpha( 0.0f );
		TelvefenSpriteExAnimKeyList key_list;
		key_list = spr.createKeyList( SpriteAnimType.Alpha );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f, 0.8f, 0.1f );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f, 0.0f, 0.0f, 0.0f );
		key_list = spr.createKeyList( SpriteAnimType.Scale1 );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f,  0.0f );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f,  scale_1 );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.4f,  scale_2 );
		key_list = spr.createKeyList( SpriteAnimType.Rotate );
		key_list.setDelayTime( delay );
		key_list.addKeyDataRnd1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f, 0.0f, rotate, rotate_rnd );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetX );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0,  pos_x );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f,  pos_x );
		key_list = spr.createKeyList( SpriteAnimType.PosOffsetZ );
		key_list.setDelayTime( delay );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0,  pos_z );
		key_list.addKeyData1( SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.0f,  ( pos_z + pos_z_shift ) );
	}
	
	
	//========================================================================
	// Valiables
	//========================================================================
	private const int	SPR_NUM = 16;
	
	/// <summary>
	/// Fixed pool filled in the constructor. Slot order sets both the order getUsableSprite claims
	/// slots in and the order onRender draws them in.
	/// </summary>
	private TelvefenSpriteEx[]	m_Spr;
	/// <summary>
	/// Starts as Invalid; onInit overwrites it before addKeyList reads it.
	/// </summary>
	private EffectID		m_EffectID = EffectID.Invalid;
}
