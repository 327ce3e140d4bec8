/*
 * Pools 256 digit objects in two linked lists. onInit fills the stock list, addNumber splits a
 * value into digits and moves one stock object per digit to the active list, onUpdate returns
 * finished objects to stock, and abort returns them all. The instance set in onInit and cleared in
 * onExit is reached through getInstance. When stock is empty, the remaining digits are not shown.
 */
using System;
using Sce.PlayStation.Core;

public class NumberObjectMan{
	public const int NUM_OBJ_NUM = 256;

	public NumberObjectMan(){
	}

	public void onInit(){
		s_Instance = this; //èâä˙âªÇ©ÇÁégÇ¶ÇÈÇÊÇ§Ç…

		m_List_Stock  = new NumberObjectList();//âÒéÜÉäÉXÉgìoò^
		m_List_Active = new NumberObjectList();//ífìoò^

		//çÏê¨
		for(int cnt = 0 ; cnt < NUM_OBJ_NUM ; cnt++){
			NumberObject obj = new NumberObject();
			m_List_Stock.push_back(obj);
		}
	}
	
	public void onExit(){
		abort();
		
		m_List_Active = null;
		
		//ç◊Ç©Ç¢ÉäÉXÉgÇè¡Ç∑
		NumberObject obj_s = m_List_Stock.begin();
		NumberObject obj_e = m_List_Stock.end();
		NumberObject release_obj = null;
		// Saves each node's successor before removing the node, and stops after the node whose
		// successor is the object that end() returned.
		while(true){
			release_obj = obj_s.m_Next;

			m_List_Stock.removeObject(obj_s);
			obj_s.onExit();
			if((object)release_obj == (object)obj_e){
				break;
			}

			obj_s = release_obj;
		}

		m_List_Stock  = null;
		m_List_Active = null;
		
		s_Instance = null;
	}
	
	public void onUpdate(){
		// The count is read before the walk and the successor is saved before onUpdate, so a
		// finished object can be moved to stock without breaking the traversal.
		int num		= m_List_Active.getNum();
		NumberObject obj    = m_List_Active.begin();
		NumberObject tail   = m_List_Active.end();

		NumberObject next_obj = null;

		for(int cnt = 0 ; cnt < num ; cnt++){

			next_obj = obj.m_Next;//åÎÇçÌèúÇ∑ÇÈâ¬îîê´Ç–Ç©

			obj.onUpdate();
			if(obj.isEnd() == true){
				m_List_Active.removeObject(obj);
				m_List_Stock.push_back(obj);
			}

			if((object)next_obj == (object)tail){
				break;
			}
			
			obj = next_obj;
		}
	}
	
	public void onRender(){
		int num		= m_List_Active.getNum();
		NumberObject obj    = m_List_Active.begin();
		NumberObject tail   = m_List_Active.end();

		for(int cnt = 0 ; cnt < num ; cnt++){
			obj.onRender();
			obj = obj.m_Next;
		}
	}
	
	public void abort(){
		int num		= m_List_Active.getNum();
		NumberObject obj    = m_List_Active.begin();
		NumberObject tail   = m_List_Active.end();

		NumberObject next_obj = null;

		// Every active object is aborted and moved back to stock, each successor being saved
		// before its node is removed.
		for(int cnt = 0 ; cnt < num ; cnt++){
			next_obj = obj.m_Next;
			
			m_List_Active.removeObject(obj);
			
			obj.abort();
			m_List_Stock.push_back(obj);

			obj	= next_obj;
		}
	}
	
	public void addNumber(float x, float y, float z, NumberObject.Type type, int val, float delay = 0.0f, bool bRandomPos = false){
		int num_keta = 0;
		int temp = val;
		// Counts digits by dividing by 10: 345 gives 3 (345, 34, 3), and 0 gives 1.
		do{
			num_keta++;
			if(temp <= 9){
				break;
			}
			temp /= 10;
		}while(true);
		
		float time_sub = 0.0f;
		temp = val;
		NumberObject.Type tgt_type = type;
		switch(type){
		case NumberObject.Type.Damage_White:
		case NumberObject.Type.Damage_Red:
		case NumberObject.Type.Damage_Purple:
			//ê∫îsÇ∑Çõå¸Ç´
			x += (num_keta * 16.0f) * 0.5f;
			// Damage digits are delayed 0.1 more per place from the ones digit, so the number
			// appears right to left; recovery digits all start together.
			time_sub = 0.1f;
			break;
			
		case NumberObject.Type.Recovery_Green:
		case NumberObject.Type.Recovery_Blue:
			//ç∂îsÇ∑Çõå¸Ç´
			x += (num_keta * 16.0f) * 0.5f;
			time_sub = 0.0f;
			break;
		}
		
		if(bRandomPos == true){
			x += TelvefenUtility.RAND_MM(-10, 20);
			y += TelvefenUtility.RAND_MM(-10, 20);
		}
		
		for(int cnt = 0 ; cnt < num_keta ; cnt++){
			x -= 11.0f;

			NumberObject obj = addObject();
			if(obj != null){
				obj.onInit(tgt_type, (temp % 10), x, y, z, 1.0f, (delay + time_sub * cnt));
			}
			
			temp /= 10;
		}
	}

	//ìoò^
	public static NumberObjectMan getInstance(){
		return s_Instance;
	}
	
	/// <summary>
	/// Moves the first stock object to the end of the active list; returns null when stock is
	/// empty, and addNumber then skips that digit.
	/// </summary>
	private NumberObject addObject(){//í«â¡Ç≥ÇÍÇΩObjectÇì`î≠Ç∑ÇÈ
		NumberObject obj = null;
		if(m_List_Stock.getNum() > 0){//óÃóÕÇÕÅH
			obj = m_List_Stock.begin();//êÊì™âÒé˚

			m_List_Stock.removeObject(obj);//óÃóÕÉäÉXÉgÇ©ÇÁçÌèú
			m_List_Active.push_back(obj);

		}
		return obj;
	}
	
	private NumberObjectList		m_List_Stock;
	private NumberObjectList		m_List_Active;
	
	private static NumberObjectMan	s_Instance;
}
