/*
 * Plays one Effect as a scene object, picking which effect from the object's sub ID at init and
 * forwarding start, position, scale and alpha to it. Each post-update advances the effect and ends
 * the object once the effect reports finished. Non-abort end requests only ask the effect to
 * finish, so the object ends later through that update check.
 */
using Sce.PlayStation.Core;

public class Object_Effect : ObjectBase
{
	private Effect m_Effect;
	private EffectID m_EffectID= EffectID.Invalid;

	public Object_Effect(): base(7)
	{
		m_Effect= new Effect();
	}
	
	public override void onInit()
	{
		base.onInit();
		m_EffectID= (EffectID)getSubID();
		m_Effect.onInit(m_EffectID);
	}

	public override void onExit()
	{
		m_EffectID= EffectID.Invalid;
		m_Effect.onExit();
		base.onExit();
	}

	public override void onStart()
	{
		m_Effect.start();
		base.onStart();
	}

	public override void onUpdatePre()
	{
		if(isEnd()){return;}

		base.onUpdatePre();
	}

	public override void onUpdatePost()
	{
		if(isEnd()){return;}

		base.onUpdatePost();
		m_Effect.onUpdate();
		if(m_Effect.isEnd())
		{
			// The effect is already finished here, so this end call reaches base.end through the
			// isEnd branch below.
			end(ObjectBase.EndType.None);
		}
	}

	public override void onRender()
	{
		if(isEnd()){return;}
		if(!m_bVisible){return;}
		if(!m_ObjData.m_bDisp){return;}

		base.onRender();


		Vector3 vecShift= Camera.getPosShift();
		float posx= vecShift.X + m_Pos.X + m_PosOffset.X;
		float posy= vecShift.Y + m_Pos.Y + m_PosOffset.Y;
		float posz= vecShift.Z + m_Pos.Z + m_PosOffset.Z;
		m_Effect.setPos(posx, posy, posz);

		m_Effect.onRender();
	}

	public override void end(EndType type, ObjectBase obj= null)
	{
		// Abort stops a playing effect and ends the object at once.
		if(type == EndType.Abort)
		{
			if(m_Effect.isPlay()){ m_Effect.abort(); }
			base.end(type, obj);
			return;
		}

		if(m_Effect.isEnd())
		{
			base.end(type, obj);
			return;
		}

		// The object keeps running until onUpdatePost sees the effect finish.
		m_Effect.end();
	}
	public override void setScale(float x, float y)
	{
		base.setScale(x, y);

		// Uses m_Scale as stored by the base, not the raw arguments.
		m_Effect.setScale(m_Scale.X, m_Scale.Y);
	}
	public override void setAlpha(float alpha)
	{
		base.setAlpha(alpha);

		m_Effect.setAlpha(alpha);
	}

}
