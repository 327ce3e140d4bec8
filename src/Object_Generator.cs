/*
 * Spawns enemies as a character. onInit sets its live-enemy cap and interval from difficulty and
 * from whether its object ID marks a boss generator, loads a weighted spawn table from the current
 * map's difficulty data and schedules the first spawn. In Idle it counts the enemies tagged with
 * its serial number and either spawns a weighted-random enemy nearby or waits. It also emits
 * DarkBall effects on a randomized timer. It takes damage only in Idle, and on death it drops
 * items, counts the kill, squashes and fades, then ends.
 */
using System;
using Sce.PlayStation.Core;

public class Object_Generator : Object_Character{
	public class GenerateObjectData{
		public int		m_ObjectID;
		public int		m_RandomValue;
	}
	
	/// <summary>
	/// The 16 spawn-table entries are allocated once here; onInit resets them on every init.
	/// </summary>
	public Object_Generator()
	:base((int)ObjectType.Generator){
		m_GenObjData = new GenerateObjectData[16];
		for(int key = 0 ; key < m_GenObjData.Length ; key++){
			m_GenObjData[key] = new GenerateObjectData();
		}
	}
	
	public override void onInit(){
		base.onInit();
		
		m_MoveDir.X = 0.0f;
		m_MoveDir.Y = 0.0f;
		for(int key = 0 ; key < m_GenObjData.Length ; key++){
			m_GenObjData[key].m_ObjectID = -1;
			m_GenObjData[key].m_RandomValue = 0;
		}
		m_GenObjDataNum = 0;
		m_TotalRandomValue = 0;
		m_GenerateTimer = 0.0f;
		m_bGenerateWait = false;
		
		m_EffectTimer = EFFECT_GENERATE_TIME;

		// Odd IDs 227 to 247 and 251 to 257 are boss generators; the listed even IDs and any other
		// ID leave the flag false.
		m_bBossGenerator = false;
		switch(m_ObjectID){
		case 227:
		case 229:
		case 231:
		case 233:
		case 235:
		case 237:
		case 239:
		case 241:
		case 243:
		case 245:
		case 247:
		
		case 251:
		case 253:
		case 255:
		case 257:
			
			m_bBossGenerator = true;
			break;
			
		case 228:
		case 230:
		case 232:
		case 234:
		case 236:
		case 238:
		case 240:
		case 242:
		case 244:
		case 246:
			
		case 252:
		case 254:
		case 256:
		
			break;
		}
		
		DifficultyType difficulty_type = PlayData.getDifficultyType();
		// At the same difficulty a boss generator allows one more live enemy and waits 12 instead
		// of 10. Any other difficulty gets a cap of 1 and an interval of 10.
		switch(difficulty_type){
		case DifficultyType.Normal:
			if(m_bBossGenerator == true){
				m_GenerateNum = 3;
				m_GenerateInterval = 12.0f;
			}
			else{
				m_GenerateNum = 2;
				m_GenerateInterval = 10.0f;
			}
			break;
		case DifficultyType.Hard:
			if(m_bBossGenerator == true){
				m_GenerateNum = 4;
				m_GenerateInterval = 12.0f;
			}
			else{
				m_GenerateNum = 3;
				m_GenerateInterval = 10.0f;
			}
			break;
		default:
			m_GenerateNum = 1;
			m_GenerateInterval = 10.0f;
			break;
		}
		
		// On map SP2P4, generators 253, 255 and 257 allow one fewer live enemy.
		if(
			m_ObjectID == 253 ||
			m_ObjectID == 255 ||
			m_ObjectID == 257
		){
			MapID map_id = PlayData.getMapID();
			if(map_id == MapID.SP2P4){
				m_GenerateNum--;
			}
		}
		
		MapID now_map = PlayData.getMapID();
		DBMapData.DifficultyData dd = DBParam.getMapDifficultyData(now_map, difficulty_type);
		// Only entries with a positive rate and an object ID other than -1 join the weighted
		// table.
		for(int gen_cnt = 0 ; gen_cnt < dd.m_EnemyGenerateData.Length ; gen_cnt++){
			DBMapData.EnemyGenerateData egd = dd.m_EnemyGenerateData[gen_cnt];
			if(egd.m_Rate > 0 && egd.m_ObjectID != -1){
				addGenerateObjectID(egd.m_ObjectID, egd.m_Rate);
			}
		}
		
		m_GenerateTimer = getGenerateTimeRandom(true);
		
		// A boss generator carries a light effect that rides on it. It is registered as a
		// reference object so procReleaseReferenceObject can end it.
		if(m_bBossGenerator == true){
			Object_Effect effect
			  = ObjectMan.getInstance().addEffect(EffectID.EnemyLight_Generator, 1000, 0.0f) as Object_Effect;
			if(effect != null){
				effect.setScale(m_ObjData.m_BaseScale);
				effect.setRideObject(this);
				setReferenceObject(RefObjID.Effect_EnemyCommon, effect);
			}
		}

		setObjectForce(ObjectForce.ENEMY);
		
		m_ObjAtkData.m_Attack = m_ObjData.m_Attack_Main;
		m_ObjAtkData.setBlowParam(10.0f, 4.0f, 0.0f);
		
		changeState(State.Idle);
	}
	
	public override void onExit(){
		if(m_bInit == false){
			return;
		}
		
		base.onExit();
	}
	
	public override void onStart(){
		base.onStart();
	}
	
	public override void onUpdatePre(){
		if(isEnd() == true){
			return;
		}
		
		base.onUpdatePre();
		
		switch(m_State){
		case State.Idle:updateState_Idle();break;
		
		case State.Die:	updateState_Die();break;
		}
		
		// This timer runs in every state and during game pause. It resets to EFFECT_GENERATE_TIME
		// plus EFFECT_GENERATE_TIME_RND times getRandRate.
		m_EffectTimer -= TelvefenSystem.getFrameTimeF();
		if(m_EffectTimer <= 0.0f){
			Object_Effect
			  effect = ObjectMan.getInstance().addEffect(EffectID.DarkBall, 1000, 0.0f) as Object_Effect;
			if(effect != null){
				effect.setPos(m_Pos.X, m_Pos.Y);
				effect.setScale(m_ObjData.m_BaseScale);
			}
			
			m_EffectTimer = EFFECT_GENERATE_TIME + EFFECT_GENERATE_TIME_RND * TelvefenUtility.getRandRate();
		}
	}
	
	public override void onUpdatePost(){
		if(isEnd() == true){
			return;
		}
		
		base.onUpdatePost();
	}
	
	public override void onRender(){
		base.onRender();
	}
	
	public override void onReceivedDamage(Sce.PlayStation.Core.Vector3 col_pos, ObjectBase obj, AttackData atk_data){
		base.onReceivedDamage(col_pos, obj, atk_data);
		
		// Reads the shared static damage record after the base handler has run; a dead result
		// switches to Die.
		DamageData dd = ObjectBase.s_DamageData;
		if(dd.m_bDead == true){
			changeState(State.Die);
		}
	}
	
	public override void onCollideMap(Vector3 col_vec){
		if(isEnd() == true){
			return;
		}
	}
	
	protected override void setAnimSet(){
		// Every ID from 226 to 257 plays the floating crystal animation for Wait in all four
		// directions; other IDs set nothing here.
		switch(m_ObjectID){
		case 226:
		case 227:
		case 228:
		case 229:
		case 230:
		case 231:
		case 232:
		case 233:
		case 234:
		case 235:
		case 236:
		case 237:
		case 238:
		case 239:
		case 240:
		case 241:
		case 242:
		case 243:
		case 244:
		case 245:
		case 246:
		case 247:
		case 248:
		case 249:
		case 250:
		case 251:
		case 252:
		case 253:
		case 254:
		case 255:
		case 256:
		case 257:
		
			AnimSet.Data data = m_AnimSet.m_Data[(int)AnimState.Wait];
			
			data.m_AnimID[(int)CharaDir.Left] = (short)DBAnimID.GeneratorCrystalFloat;
			data.m_AnimID[(int)CharaDir.Right] = (short)DBAnimID.GeneratorCrystalFloat;
			data.m_AnimID[(int)CharaDir.Up] = (short)DBAnimID.GeneratorCrystalFloat;
			data.m_AnimID[(int)CharaDir.Down] = (short)DBAnimID.GeneratorCrystalFloat;
			
			break;
		
		}
	}
	
	/// <summary>
	/// Both collision kinds also need isReceiveDamage, so they switch off outside Idle, as in Die.
	/// </summary>
	public override bool isValidColision_Attack(){
		return (
			base.isValidColision_Attack() &&
			isReceiveDamage()
		);
	}
	public override bool isValidColision_Damage(){
		return (
			base.isValidColision_Damage() &&
			isReceiveDamage()
		);
	}
	
	//ìoò^å„ÅAInitñàÇ…ÉNÉäÉAÇ∑ÇÈÇ±Ç∆ÅI
	public void addGenerateObjectID(int obj_id, int rnd_val){
		// At most 16 entries fit; there is no bounds check. m_TotalRandomValue is only added to
		// here and is cleared again in onInit.
		m_GenObjData[m_GenObjDataNum].m_ObjectID = obj_id;
		m_GenObjData[m_GenObjDataNum].m_RandomValue = rnd_val;
		m_GenObjDataNum++;
		
		m_TotalRandomValue += rnd_val;
	}
	
	protected override bool isReceiveDamage(){
		if(isEnd() == true){
			return (false);
		}
		if(m_State != State.Idle){
			return (false);
		}
		return (true);
	}

	private void updateState_Idle(){
		if(PlayData.isGamePause() == true){
			return;
		}
		
		// A cap of zero or less stops spawning; for example, the default difficulty cap of 1 drops
		// to 0 for generators 253, 255 and 257 on SP2P4.
		if(m_GenerateNum <= 0){
			return;
		}
		
		float update_time = TelvefenSystem.getFrameTimeF();
		
		ObjectMan om = ObjectMan.getInstance();
		
		// Each expiry reloads the timer, so the checks below run only when it runs out, not every
		// frame.
		if(m_GenerateTimer > 0.0f){
			m_GenerateTimer -= update_time;
			if(m_GenerateTimer <= 0.0f){
				//ê∂ê¨ëŒè€îªíË
				int gen_num = om.getObjectNumFromObjectSubID((int)ObjectType.Enemy, getSerialNo());
				// In wait mode the count is rechecked every 1.0 while at the cap. Below the cap,
				// the next timer is computed before the flag is cleared, so it uses
				// ENEMY_GENERATE_INTERVAL_TIME_WAIT rather than m_GenerateInterval.
				if(m_bGenerateWait == true){
					if(gen_num < m_GenerateNum){//ëOâÒê∂ê¨å„ÅA0ÇÃèÍçáÅB
						m_GenerateTimer = getGenerateTimeRandom(false);
						m_bGenerateWait = false;
					}
					else{
						//Ç‹ÇæÉCÉìÉ^Å[ÉoÉãÇóPòa
						m_GenerateTimer = 1.0f;
					}
				}
				else{
					if(gen_num < m_GenerateNum){
						//ÉñÉìÉXÉ^Å[ê∂ê¨
						int gen_obj_id = -1;
						// Weighted pick: subtracts each weight until the remaining value fits.
						// With weights 3 and 5, a roll of 4 passes the first (4 > 3, leaving 1)
						// and picks the second. If nothing is picked, no enemy spawns but the
						// timer still resets.
						int random_val = TelvefenUtility.RAND_BS(0, m_TotalRandomValue);
						for(int cnt = 0 ; cnt < m_GenObjDataNum ; cnt++){
							if(random_val > m_GenObjData[cnt].m_RandomValue){
								random_val -= m_GenObjData[cnt].m_RandomValue;
							}
							else{
								gen_obj_id = m_GenObjData[cnt].m_ObjectID;
								break;
							}
						}
						if(gen_obj_id != -1){
							float rot = TelvefenUtility.RAND_BS(0, 360);
							// The spawn point lies at a random angle from the generator, at a
							// distance from RAND_F_MM(16, 32) times the base scale.
							float dist = TelvefenUtility.RAND_F_MM(16.0f, 32.0f);
							Vector2 pos = TelvefenWork.Vector2.work1;
							pos.X = 0.0f;
							pos.Y = dist * m_ObjData.m_BaseScale;
							pos = pos.Rotate(rot);
							pos.X += m_Pos.X;
							pos.Y += m_Pos.Y;
							
							ObjectBase obj = om.addObject((int)ObjectType.Enemy, gen_obj_id, 1000, 0.0f);
							if(obj != null){
								obj.setPos(pos.X, pos.Y);
								// The serial-number tag makes the count above include this enemy.
								obj.setSubID(getSerialNo());
							}
						}
						
						m_GenerateTimer = getGenerateTimeRandom(false);
					}
					else{
						//ÉCÉìÉ^Å[ÉoÉã
						m_GenerateTimer = 1.0f;
						m_bGenerateWait = true;
					}
				}
			}
		}
	}
	
	private void updateState_Die(){
		float update_time = TelvefenSystem.getFrameTimeF();
		
		switch(m_StatePhase){
		case 0:
			//ëÃóÕÉ~ÉjÇóêÇ≥Ç∏É_ÉÅÅ[ÉWÇó^Ç¶ÇÈÇ∆ÉAÉCÉeÉÄÇëçÇ§Ç¢íºÇ∑ÇÃÇ≈å„é•Ç®Ç»Ç¢
			dropItemAll();
			
			PlayData.incEnemyDestroyCount();
			
			//Disappear
			Object_Effect effect
			  = ObjectMan.getInstance().addEffect(EffectID.EnemyDisappear, 1000, 0.0f) as Object_Effect;
			if(effect != null){
				effect.setScale(m_ObjData.m_BaseScale);
				effect.setRideObject(this);
				setReferenceObject(RefObjID.Effect_Disappear, effect);
			}
			
			// Phase 0 runs once. Phases 1 and 2 each last ENEMY_GENERATE_INTERVAL_TIME_RND_RATE,
			// reused here as a duration.
			m_StateTimer = ENEMY_GENERATE_INTERVAL_TIME_RND_RATE;
			m_StatePhase++;
			break;
			
		case 1:
			m_StateTimer -= update_time;
			if(m_StateTimer > 0.0f){
				// Width shrinks from 1 to 0 and height grows from 1 to 2 while alpha fades.
				// Halfway, with 0.125 left, the rate is 0.5, giving scale (0.5, 1.5) and alpha
				// 0.5.
				float rate = 1.0f - (m_StateTimer / ENEMY_GENERATE_INTERVAL_TIME_RND_RATE);
				float x = 1.0f + (-1.0f * rate);
				float y = 1.0f + (1.0f * rate);
				float alpha = 1.0f - rate;
				setScale(x, y);
				setAlpha(alpha);
			}
			else{
				setScale(0.0f, 2.0f);
				setAlpha(0.0f);
				
				m_StateTimer = ENEMY_GENERATE_INTERVAL_TIME_RND_RATE;
				m_StatePhase++;
			}
			break;
			
		case 2:
			m_StateTimer -= update_time;
			// After the second wait, the disappear effect is released and the object ends as
			// defeated.
			if(m_StateTimer <= 0.0f){
				//ParticleéÊÇËèúÇ≠ÅB
				setReferenceObject(RefObjID.Effect_Disappear, null);
				
				end(EndType.Defeat);
			}
			break;
		}
	}
	
	private float getGenerateTimeRandom(bool bFirst){
		// The base interval is multiplied by 0.75 plus 0.25 times getRandRate. A rate of 0.5 gives
		// 0.875, so the first spawn comes after 3.0 × 0.875 = 2.625.
		float time = 1.0f - ENEMY_GENERATE_INTERVAL_TIME_RND_RATE + ENEMY_GENERATE_INTERVAL_TIME_RND_RATE * TelvefenUtility.getRandRate();
		if(bFirst == true){
			return (ENEMY_GENERATE_INTERVAL_TIME_FIRST * time);
		}
		else{
			if(m_bGenerateWait == true){
				return (ENEMY_GENERATE_INTERVAL_TIME_WAIT * time);
			}
			else{
				return (m_GenerateInterval * time);
			}
		}
	}
	
	protected override void procReleaseReferenceObject(RefObjID ro_id){
		switch(ro_id){
		// The effect held under Effect_EnemyCommon is ended here and the base handling is skipped;
		// other IDs go to the base.
		case RefObjID.Effect_EnemyCommon:
			ObjectBase obj = getReferenceObject(ro_id);
			obj.end(EndType.None);
			return;
		}
		base.procReleaseReferenceObject(ro_id);
	}
	
	public const float		ENEMY_GENERATE_INTERVAL_TIME_FIRST = 3.0f;
	public const float		ENEMY_GENERATE_INTERVAL_TIME_WAIT = 3.0f;
	public const float		ENEMY_GENERATE_WAIT_TIME = 1.0f;
	public const float		ENEMY_GENERATE_INTERVAL_TIME_RND_RATE = 0.25f;
	
	public const float		EFFECT_GENERATE_TIME = 0.6f;
	public const float		EFFECT_GENERATE_TIME_RND = 0.2f;
	
	public const int		GEN_OBJ_LIST_NUM = 16;
	protected GenerateObjectData[]	m_GenObjData;
	protected int			m_GenObjDataNum;
	protected int			m_TotalRandomValue;
	
	protected int			m_GenerateNum;
	protected float			m_GenerateInterval;
	protected float			m_GenerateTimer;
	protected bool			m_bGenerateWait;
	
	protected float			m_EffectTimer;
	
	protected bool			m_bBossGenerator;
}
