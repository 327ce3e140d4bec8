/*
 * Draws one HUD gauge for HP, MP or mana as a set of child sprites. onInit picks background and
 * bar sprites by type and places the digit or grade sprites. Each onUpdate reads the player status
 * from PlayData, sizes the bar to the current-to-maximum ratio, and rewrites the digit sprites.
 * onRender and setAlpha walk the same sprite array, and onExit destroys it. onInit must run before
 * onUpdate, onRender or setAlpha, because those index m_Spr without a null check.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

//案内ゲージ
public class GuidanceGauge {
	
	//スプライトID
	public enum SprID {
		/// <summary>
		/// Indexes into m_Spr; Num is the array length, and entries a type does not use stay null.
		/// </summary>
		Invalid = -1,
		
		GaugeBg = 0,
		Gauge,
		
		Value1,
		Value2,
		Value3,
		Slash,
		ValueMax1,
		ValueMax2,
		ValueMax3,
		
		GradeText,
		GradeValue,
		
		
		Num,
	};
	
	public enum Type {
		Invalid		= -1,
		
		Hp			= 0,
		Mp						,
		Mana					,
		Num						,
	};
	

	
	/// <summary>
	/// Only GAUGE_FADE_TIME is read in the code shown, and there it serves as the yellow HP
	/// threshold.
	/// </summary>
	public const float GAUGE_FADE_WAIT_TIME	= 0.5f;
	public const float GAUGE_FADE_TIME		= 0.25f;
	
	public const int GAUGE_FADE_TYPE_INVALID = -1;
	public const int GAUGE_FADE_TYPE_USE	 = 0;
	public const int GAUGE_FADE_TYPE_RESET	 = 1;
	
	//ゲージの長さ
	public const int GAUGE_SIZE_W			 = 252;
	
	//ゲージの幅
	public const int GAUGE_SIZE_H			 = 12;
	
	//現在値（数字）の描画オフセット
	public const int VALUE_OFFSET_X			 = 166;	//白ゲージ左位置に対して
	public const int VALUE_OFFSET_Y			 = -2;	//白ゲージ左位置に対して
	
	//数字表示のシフト量
	public const int VALUE_SHIFT_X			 = 12;
	public const int VALUE_SHIFT_Y			 = 14;
	
	//数字/の描画オフセット
	public const int SLASH_OFFSET_X			 = 202;	//白ゲージ左位置に対して
	public const int SLASH_OFFSET_Y			 = -2;	//白ゲージ左位置に対して
	
	//最大数の描画オフセット
	public const int VALUE_MAX_OFFSET_X		 = 218;	//白ゲージ左位置に対して
	public const int VALUE_MAX_OFFSET_Y		 = -2;	//白ゲージ左位置に対して
	
	public const int VALUE_MAX_SHIFT_X		 = 12;
	public const int VALUE_MAX_SHIFT_Y		 = 14;
	
	//マナゲージのチャージランクの位置
	public const int GRADE_TEXT_OFFSET_X	 = 198;
	public const int GRADE_TEXT_OFFSET_Y	 = -2;
	
	//マナゲージのチャージランク値（数値）の位置
	public const int GRADE_VALUE_OFFSET_X	 = 242;
	public const int GRADE_VALUE_OFFSET_Y	 = -2;
	
	//ゲージスプライト
	private TelvefenSpriteChildSimple[]	m_Spr;
	
	
	//ゲージのタイプ
	//現在値/最大値(hp,mp)でも現在値ランク(mana)でも使用
	private Type					m_Type = Type.Invalid;
	/// <summary>
	/// Top-left of the bar; onUpdate uses it to re-place the maximum-value digits every frame.
	/// </summary>
	private Vector2					m_Pos = new Vector2();
	
	public	void	onInit( Type type , int x , int y ){
		m_Type  = type;
		m_Pos.X = x;
		m_Pos.Y = y;

		// Sprites not needed by the chosen type stay null; onRender, setAlpha and onExit skip
		// them.
		m_Spr = new TelvefenSpriteChildSimple[(int)SprID.Num];
		
		//白ゲージと裏ゲージとゲージに描画する内容で見た目が決定
		int bg_spr_id = -1;
		int ga_spr_id = -1;
		
		switch( m_Type ){
		case GuidanceGauge.Type.Hp:
			bg_spr_id = 690;
			ga_spr_id = 691;
			break;
		case GuidanceGauge.Type.Mp:
			bg_spr_id = 692;
			ga_spr_id = 693;
			break;
		case GuidanceGauge.Type.Mana:
			bg_spr_id = 694;
			ga_spr_id = 695;
			break;
		}
		TelvefenSpriteChildSimple spr;
		
		//背景ゲージ
		spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(bg_spr_id);
		spr.setPos(x,y);
		m_Spr[(int)SprID.GaugeBg]  = spr;
		
		//白ゲージ
		spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(ga_spr_id);
		spr.setPos(x,y);
		m_Spr[(int)SprID.Gauge]  = spr;		
		
		// Initial digit positions are x + 166 + 12·i for the current value and x + 218 + 12·i for
		// the maximum; onUpdate later moves the maximum digits.
		int i;
		//HP/MP
		switch( m_Type ){
		case GuidanceGauge.Type.Hp:
		case GuidanceGauge.Type.Mp:
			//現在値
			for( i=0; i<3; i++ ){
				// Each digit slot starts with sprite data 921; onUpdate replaces it with 921 plus
				// the digit.
				spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(921);
				spr.setPos(x+VALUE_OFFSET_X+VALUE_SHIFT_X*i,y+VALUE_OFFSET_Y);
				m_Spr[(int)SprID.Value1+i] = spr;
			}
			//スラッシュ
			spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(931);
			spr.setPos(x+SLASH_OFFSET_X,y+SLASH_OFFSET_Y);
			m_Spr[(int)SprID.Slash] = spr;
			//最大値
			for( i=0; i<3; i++ ){
				spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(921);
				spr.setPos(x+VALUE_MAX_OFFSET_X+VALUE_MAX_SHIFT_X*i,y+VALUE_MAX_OFFSET_Y);
				m_Spr[(int)SprID.ValueMax1+i] = spr;
			}
			break;
		case GuidanceGauge.Type.Mana:
			spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(702);
			spr.setPos( x+GRADE_TEXT_OFFSET_X , y+GRADE_TEXT_OFFSET_Y);
			m_Spr[(int)SprID.GradeText]= spr;
			
			spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(921);
			spr.setPos( x+GRADE_VALUE_OFFSET_X , y+GRADE_VALUE_OFFSET_Y);
			m_Spr[(int)SprID.GradeValue]= spr;
			break;
		}
	}

	public	void	onExit(){
		int i;
		if( m_Spr != null ){
			for( i=0; i<m_Spr.Length; i++ ){
				if( m_Spr[i] != null ){
					m_Spr[i].onDestroy();
					m_Spr[i]=null;
				}
			}
		}
		m_Spr = null;
	}

	public	void	onUpdate(){
		int		cur_val = 0;
		int		max_val = 0;
		float	val_rate = 0.0f;
		var data = PlayData.getPlayerStatusData();
		switch( m_Type ){
		case GuidanceGauge.Type.Hp:
			// HP and MP are fractional, so 0.1 is added before truncating. For example 49.95 shows
			// as 50, while 49.5 shows as 49.
			cur_val  = (int)(data.m_Hp + 0.1f);
			max_val  = data.m_HpMax;
			val_rate = (float)cur_val/(float)max_val;
			break;
		case GuidanceGauge.Type.Mp:
			cur_val  = (int)(data.m_Mp + 0.1f);
			max_val  = data.m_MpMax;
			val_rate = (float)cur_val/(float)max_val;
			break;
		case GuidanceGauge.Type.Mana:
			cur_val  = (int)data.getManaPoint();
			max_val  = (int)data.getNecessaryManaPoint();
			//Grade4では必要マナポイントが減って割合がおかしくなるので満タン扱いにする
			if( data.getGrade() == ActionGrade.G4 ){
				val_rate = 1.0f;
			}else{
				val_rate = (float)cur_val/(float)max_val;
			}
			break;
		}
		bool flag;
		int v;
		int size_w;
		TelvefenSpriteChildSimple spr;
		
		//ゲージの割合
		size_w = (int)(GAUGE_SIZE_W * val_rate);
		var spr_gauge = m_Spr[(int)SprID.Gauge];
		spr_gauge.setSize( size_w , GAUGE_SIZE_H );
		
		Vector4 color;
		float px,py;
		switch( m_Type ){
		case GuidanceGauge.Type.Hp:
		case GuidanceGauge.Type.Mp:
			//色の変更はHpだけ
			color = TelvefenDef.COLOR_WHITE;
			if( m_Type == Type.Hp ){
				// HP colour: ratio below 0.1 is red, below 0.25 is yellow, otherwise white; MP
				// always stays white.
				if( val_rate < 0.1f ){
					color = TelvefenDef.COLOR_RED;
				}else if( val_rate < GAUGE_FADE_TIME ){
					color = TelvefenDef.COLOR_YELLOW;
				}else{
					color = TelvefenDef.COLOR_WHITE;
				}
			}
			//現在値
			spr = m_Spr[(int)SprID.Value1];
			// Current value is drawn right-aligned in three fixed slots, with leading zeros
			// hidden. For 57, Value1 is hidden, Value2 shows 5 and Value3 shows 7. Only the lowest
			// three digits are shown, because each is taken modulo 10.
			flag = (cur_val >= 100);
			if( flag ){
				v = cur_val / 100 % 10;
				spr.setFromSpriteDataID(921+v);
				spr.setColor(color);
			}
			spr.setVisible(flag);
			spr = m_Spr[(int)SprID.Value2];
			flag = (cur_val >=  10);
			if( flag ){
				v = cur_val /  10 % 10;
				spr.setFromSpriteDataID(921+v);
				spr.setColor(color);
			}
			spr.setVisible(flag);
			
			spr = m_Spr[(int)SprID.Value3];
			v = cur_val % 10;
			spr.setFromSpriteDataID(921+v);
			spr.setColor(color);
			
			
			//最大値
			if( max_val >= 0 ){
				px = m_Pos.X + VALUE_MAX_OFFSET_X;
				py = m_Pos.Y + VALUE_MAX_OFFSET_Y;
				if( max_val >= 100 ){
					v = max_val / 100 % 10;
					spr = m_Spr[(int)SprID.ValueMax1];
					spr.setFromSpriteDataID(921+v);
					spr.setPos(px,py);
					spr.setVisible(true);
					px+= VALUE_MAX_SHIFT_X;
				}else{
					m_Spr[(int)SprID.ValueMax1].setVisible(false);
				}
				if( max_val >=  10 ){
					v = max_val /  10 % 10;
					spr = m_Spr[(int)SprID.ValueMax2];
					spr.setFromSpriteDataID(921+v);
					spr.setPos(px,py);
					px+= VALUE_MAX_SHIFT_X;
				}
				v = max_val % 10;
				spr = m_Spr[(int)SprID.ValueMax3];
				spr.setFromSpriteDataID(921+v);
				spr.setPos(px,py);
				
	
			}else{
				m_Spr[(int)SprID.ValueMax1].setVisible(false);
				m_Spr[(int)SprID.ValueMax2].setVisible(false);
				m_Spr[(int)SprID.ValueMax3].setVisible(false);
			}
			break;
		case GuidanceGauge.Type.Mana:
			ActionGrade grade = PlayData.getPlayerStatusData().getGrade();
			spr = m_Spr[(int)SprID.GradeValue];
			// Grade digit is sprite 921 + grade + 1, so the enum value shown is one higher than
			// its number.
			spr.setFromSpriteDataID(921+(int)grade+1);
			break;
		}
	}

	public	void	onRender(){
		for( int i=0; i<m_Spr.Length; i++ ){
			if( m_Spr[i] != null ){
				m_Spr[i].onRender();
			}
		}
	}

	public	void	setAlpha( float alpha ){
		int i;
		for( i=0; i<m_Spr.Length; i++ ){
			if( m_Spr[i] != null ){
				m_Spr[i].setAlpha( alpha );
			}
		}
	}

}
