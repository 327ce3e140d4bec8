/*
 * Shows one decimal digit as a sprite that pops in and fades. onInit picks the digit sprite for
 * the color type, starts it transparent and attaches Z-offset and alpha key tracks delayed by
 * time_delay. onUpdate runs the sprite and exits it once its animation ends. Damage digits bounce
 * up 10, back, up 5, back and hold for 1.3; recovery digits jump from +50 to +80 and hold for 2.0.
 * m_Prev and m_Next link the object into the manager's lists.
 */
using Sce.PlayStation.Core;

public class NumberObject{
	public enum Type{
		Invalid = -1,

		Damage_White = 0,
		Damage_Red,
		Damage_Purple,
		Recovery_Green,
		Recovery_Blue,
		
		Num,
	}
	public NumberObject(){
		m_Spr = new TelvefenSpriteEx();
	}
	
	//val: 0 - 9
	public void onInit(Type type, int val, float x, float y, float z, float scale, float time_delay){
		// The sprite ID is the type's zero-digit sprite plus val. For Invalid or Num no case
		// matches, and -1 is passed on.
		int number_sprite_id = -1;
		switch(type){
		case Type.Damage_White:		number_sprite_id = SpriteDataID.Value_L_White_0 + val;break;
		case Type.Damage_Red:		number_sprite_id = SpriteDataID.Value_L_Red_0 + val;break;
		case Type.Damage_Purple:	number_sprite_id = SpriteDataID.Value_L_Purple_0 + val;break;
		case Type.Recovery_Green:	number_sprite_id = SpriteDataID.Value_L_Green_0 + val;break;
		case Type.Recovery_Blue:	number_sprite_id = SpriteDataID.Value_L_Blue_0 + val;break;
		}
		m_Spr.onInitFromSpriteDataID(number_sprite_id);
		
		m_Spr.setPosOffset(x, y, z);
		m_Spr.setScale(scale);
		m_Spr.setAlpha(0.0f);
		
		TelvefenSpriteExAnimKeyList kl;
		switch(type){
		case Type.Damage_White:
		case Type.Damage_Red:
		case Type.Damage_Purple:
			kl = m_Spr.createKeyList(SpriteAnimType.PosOffsetZ);
			kl.setDelayTime(time_delay);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, (z + 10.0f));
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, z);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.05f, (z + 5.0f));
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.05f, z);
			
			kl = m_Spr.createKeyList(SpriteAnimType.Alpha);
			kl.setDelayTime(time_delay);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 1.0f);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 1.3f, 1.0f);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.1f, 0.0f);
			break;
			
		case Type.Recovery_Green:
		case Type.Recovery_Blue:
			kl = m_Spr.createKeyList(SpriteAnimType.PosOffsetZ);
			kl.setDelayTime(time_delay);
			// A zero-time first key puts the digit at +50 at once, and then it rises to +80.
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.0f, (z + 50.0f));
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.15f, (z + 80.0f));
			
			kl = m_Spr.createKeyList(SpriteAnimType.Alpha);
			kl.setDelayTime(time_delay);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 1.0f);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 2.0f, 1.0f);
			kl.addKeyData1(SpriteAnimCategory.Invalid, TelvefenInterpolate.Type.Normal, 0.2f, 0.0f);
			break;
		}
		
		m_Spr.start();
	}
	
	public void onExit(){
		m_Spr.onExit();
	}
	
	public void onUpdate(){
		m_Spr.onUpdate();
		
		if(m_Spr.isEnd() == true){
			m_Spr.onExit();
		}
	}
	
	/// <summary>
	/// The camera shift becomes the base position on every render, while the digit's own placement
	/// stays in the offset set by onInit.
	/// </summary>
	public void onRender(){
		Vector3 shift = Camera.getPosShift();
		m_Spr.setPos(shift);
		
		m_Spr.onRender();
	}
	
	/// <summary>
	/// Does nothing for a sprite that has already ended; otherwise aborts its animation.
	/// </summary>
	public void abort(){
		if(isEnd() == true){
			return;
		}
		
		m_Spr.abort();
	}
	
	public bool isEnd(){
		return m_Spr.isEnd();
	}
	
	private TelvefenSpriteEx	m_Spr;
	
	public NumberObject	m_Prev = null;
	public NumberObject	m_Next = null;
}
