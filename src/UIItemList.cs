/*
 * Builds and drives a scrolling vertical list of up to 101 reusable UiObject_Common rows on a
 * TelvefenUiMan, with a cursor frame drawn over the selected row. onInit must run first to create
 * the manager, the preallocated row pool and the frame. onUpdate and onRender then run each frame,
 * and onExit releases everything. setItemList picks a list type and moves the cursor to the top;
 * resetItemList clears the manager and refills it from PlayData or shop data by reusing pool
 * slots, then sorts rows of the same type by ID before adjusting the scroll offset. The other
 * public methods pass cursor, count and activity queries through to the manager.
 */
using System;

public class UIItemList
{
	/// <summary>
	/// Screen origin of the list; the cursor frame is placed relative to this same point.
	/// </summary>
	public const int LIST_X = 212;
	public const int LIST_Y = 90;

	// リストの要素の幅・高さ
	public const int LIST_ITEM_W = 400;
	/// <summary>
	/// The cursor frame is one row tall, while rows are spaced LIST_ITEM_INTERVAL_Y (89) apart,
	/// which leaves a 5 pixel gap between rows.
	/// </summary>
	public const int LIST_ITEM_H = 84;

	// リストの要素の間隔
	public const int LIST_ITEM_INTERVAL_Y = 89;

	// リストの表示要素数
	public const int LIST_ITEM_NUM = 5;

	/// <summary>
	/// Size of the row pool: every list type indexes m_UiObj directly, so one fill can use slots 0
	/// to 100 only, and a higher slot index throws IndexOutOfRangeException.
	/// </summary>
	public const int UI_OBJ_NUM = 101;

	// UI管理オブジェクト
	private TelvefenUiMan			m_UiMan;

	// UIオブジェクト
	private UiObject_Common[]	m_UiObj;

	// カーソル枠
	private CursorFrame m_CursorFrame;

	// トグルリストタイプ
	private Type m_Type = Type.Invalid;

	// ステート
	private State m_State = State.Invalid;

	// 外せるフラグ
	private bool m_bEnableUnequip;

	// アクティブ状態フラグ
	private bool m_bActive = true;

	// カーソルID
	public enum CursorID
	{
		Invalid = -1,

		List1 = 0,
		List2,
		List3,
		List4,
		List5,

		Num
	}

	// タイプ
	public enum Type
	{
		Invalid = -1,

		/// <summary>
		/// Each value selects its own branch in resetItemList; Invalid and Num match no branch, so
		/// the list is left empty after it is cleared.
		/// </summary>
		Have_Globe = 0,
		Have_Stone,
		Have_Expend,
		Have_Skill,

		Buy_Globe,
		Buy_Stone,
		Buy_Expend,
		Buy_Grimoire,

		Sell_Globe,
		Sell_Stone,
		Sell_Expend,

		Num
	}

	// ステート
	private enum State
	{
		Invalid = -1,

		End = 0,
		Open,
		Close,

		Wait,

		Num
	}

	/**
	 * コンストラクタ
	 */
	public UIItemList()
	{
	}

	/**
	 * 初期化
	 */
	public void onInit() {
		// UI管理生成.
		m_UiMan = new TelvefenUiMan(null, 0);
		// The manager must be initialised before the pool size, position, item and flick
		// parameters below are applied to it.
		m_UiMan.onInit(TelvefenUiMan.Type.Vertical);

		// UIオブジェクト最大数を指定.
		m_UiMan.createObjectList(UI_OBJ_NUM);

		// UI座標設定.
		m_UiMan.setPos(LIST_X, LIST_Y);
		// The visible area height passed next is 89 * 5 = 445, which is five row intervals.
		m_UiMan.setAlpha(1.0f);

		// リストパラメータ設定.
		m_UiMan.setItemParam(LIST_ITEM_INTERVAL_Y, LIST_ITEM_NUM, LIST_ITEM_W, LIST_ITEM_INTERVAL_Y * LIST_ITEM_NUM);

		// フリック情報.
		m_UiMan.setFlickParam(0.9f, 30.0f, 8.0f);

		// 初期有効.
		m_UiMan.setValid(true);

		// 最大要素分のオブジェクトインスタンス生成.
		m_UiObj = new UiObject_Common[UI_OBJ_NUM];

		// オブジェクト初期化.
		for (int i = 0; i < m_UiObj.Length; i++) {
			// オブジェクト生成.
			m_UiObj[i] = new UiObject_Common(m_UiMan, i);

			// オブジェクト初期化.
			m_UiObj[i].onInit();
		}

		// カーソル枠
		m_CursorFrame = new CursorFrame();
		// The frame is sized to one row and starts at the list origin, so it sits on the first row
		// until updateCursorFramePos moves it.
		m_CursorFrame.onInit(CursorFrame.Type.Common, SpriteListID.Main_Interface_3);
		m_CursorFrame.startChange_Size(LIST_ITEM_W, LIST_ITEM_H, true);
		m_CursorFrame.startChange_Pos(LIST_X, LIST_Y, true);

		// アクティブ状態にする
		m_bActive = true;
	}

	/**
	 * 終了
	 */
	public void onExit() {
		// m_UiObj is used without a null check, so onExit must only follow a completed onInit.
		int i;

		// オブジェクト開放.
		for (i = 0; i < m_UiObj.Length; i++) {
			// オブジェクト解放.
			m_UiObj[i].onExit();
			// Rows are released before the manager that they were built with.
			m_UiObj[i] = null;
		}
		m_UiObj = null;

		// UI管理オブジェクト開放.
		if (m_UiMan != null) {
			m_UiMan.onExit();
			m_UiMan = null;
		}

		// カーソル枠開放
		if (m_CursorFrame != null) {
			m_CursorFrame.onExit();
			m_CursorFrame = null;
		}
	}

	/**
	 * 更新
	 */
	public void onUpdate () {
		// The manager updates first so that the cursor position read by updateCursorFramePos
		// reflects this frame's movement.
		m_UiMan.onUpdate();

		// カーソル枠の位置を更新
		this.updateCursorFramePos();

		// カーソル枠更新
		m_CursorFrame.onUpdate();
	}

	/**
	 * 描画
	 */
	public void onRender() {
		// The frame renders after the list.
		m_UiMan.onRender();

		// カーソル枠描画
		m_CursorFrame.onRender();
	}

	/** アイテムリストを設定する */
	public void setItemList(Type type, bool bUnequip) {
		// Stored before resetItemList, because resetItemList chooses its branch from m_Type.
		m_Type = type;

		// カーソルを先頭にする.
		m_UiMan.startAction_SetCursor(0, false, true);

		// カーソル枠の位置を更新
		this.updateCursorFramePos();

		// リストを再セットする
		this.resetItemList(bUnequip);
	}

	/** アイテムリストを再設定する */
	public void resetItemList(bool bUnequip) {
		// 外すフラグ
		m_bEnableUnequip = bUnequip;

		// リストをクリア
		m_UiMan.clearObjectList();

		switch (m_Type) {
		case Type.Have_Globe: {
			// Pool slot, object ID and loop index are the same here, so the row at slot i shows
			// owned globe i once reset fills it in.
			int num = PlayData.getItemKindNum(ItemType.GLOBE);
			for (int i = 0; i < num; i++) {
				// オブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[i];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Have_Globe);

				// オブジェクトIDを設定
				ui_obj.setObjectID(i);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);
			}
			break;
		}
		case Type.Have_Stone: {
			// Slot counter for the optional unequip row: with bUnequip true and 3 stones, the
			// unequip row takes slot 0 with ID -1, and the stones take slots 1 to 3 with IDs 0 to
			// 2.
			int index = 0;

			if (bUnequip) {
				// 外すオブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[index];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Unequip);

				// オブジェクトIDを設定
				ui_obj.setObjectID(-1);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);

				index++;
			}

			int num = PlayData.getItemKindNum(ItemType.STONE);
			ItemList item_array = PlayData.getItemList(ItemType.STONE);
			for (int i = 0; i < num; i++) {
				int ui_obj_index = index + i;

				// オブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[ui_obj_index];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Have_Stone);

				// オブジェクトIDを設定
				ui_obj.setObjectID(i);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);
			}
			break;
		}
		case Type.Have_Expend: {
			// Unowned consumables are skipped but keep their slot numbers, so slot equals
			// consumable ID: if only IDs 0 and 2 are owned, slots 0 and 2 are used and the list
			// has two rows.
			int num = PlayData.getItemKindNum(ItemType.EXPEND);
			for (int i = 0; i < num; i++) {
				// 所持していない消費アイテムはリストに表示しない
				if (!PlayData.isGetExpendItem((ExpendItemID)i)) {
					continue;
				}

				// オブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[i];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Have_Expend);

				// オブジェクトIDを設定
				ui_obj.setObjectID(i);
				
				// 所持数表示フラグオン
				ui_obj.setVisibleHaveNumFlag(true);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);
			}
			break;
		}
		case Type.Have_Skill: {
			// Checks skill IDs 0 to 35, and each acquired skill uses the pool slot matching its
			// ID.
			int size = 36;

			// すべてのスキルを調べる
			for (int i = 0; i < size; i++) {
				SkillID skill_id = (SkillID)i;

				// 取得済みのスキルならリストに追加
				if (PlayData.isAcquiredSkill(skill_id)) {
					// オブジェクトを取得
					UiObject_Common ui_obj = m_UiObj[i];
	
					// タイプ設定
					ui_obj.setType(UiObject_Common.Type.Skill);
	
					// オブジェクトIDを設定
					ui_obj.setObjectID(i);
	
					// スキルIDを設定
					ui_obj.setSkillID(skill_id);
	
					ui_obj.reset();
	
					// リストに追加
					m_UiMan.addObject(ui_obj);
				}
			}
			break;
		}
		case Type.Buy_Globe: {
			// Counts rows added across all lineups; it serves as both pool slot and object ID, so
			// rows are packed with no gaps.
			int index = 0;

			// クリアステージのデータを生成
			StageID stage_id = PlayData.getStageProgress();
			short clear_stage_num = PlayData.getClearStageNum();

			// One shared work object is cleared and refilled before each setItemData call.
			ItemData item_data = ItemData.getWork();

			// 購入可能なアイテムをすべてリストに登録
			for (int i = 0; i < 26; i++) {
				// ショップのパラメータを取得
				DBShopData data = DBParam.getShopData((ShopLineupID)i);

				// ショップが現在有効か
				if ((int)stage_id >= (int)data.getConditionStageID() &&
					clear_stage_num >= data.getConditionClearStageNum()) {
					// グローブパラメータを取得
					DBShopData.ParamGlobe param = data.getParamGlobe();

					// 全パラメータ分のループ
					for (int j = 0; j < param.m_ItemID.Length; j++) {
						// 有効アイテムか
						if (param.m_ItemID[j] != ItemID.Invalid) {
							// アイテムデータ初期化
							item_data.clear();
	
							// アイテムIDのみ指定
							item_data.setItemID(param.m_ItemID[j]);
	
							// オブジェクトを取得
							UiObject_Common ui_obj = m_UiObj[index];
	
							// タイプ設定
							ui_obj.setType(UiObject_Common.Type.Buy_Globe);
	
							// オブジェクトIDを設定
							ui_obj.setObjectID(index);
	
							// アイテムデータを設定
							ui_obj.setItemData(item_data);
	
							ui_obj.reset();
	
							// リストに追加
							m_UiMan.addObject(ui_obj);
	
							index++;
						}
					}
				}
			}
			break;
		}
		case Type.Buy_Stone: {
			// Same lineup scan as for globes, but each stone row also carries the rate stored at
			// the same position as its item ID.
			int index = 0;

			ItemData item_data = ItemData.getWork();

			// クリアステージのデータを生成
			StageID stage_id = PlayData.getStageProgress();
			short clear_stage_num = PlayData.getClearStageNum();

			// 購入可能なアイテムをすべてリストに登録
			for (int i = 0; i < 26; i++) {
				// ショップのパラメータを取得
				DBShopData data = DBParam.getShopData((ShopLineupID)i);

				// ショップが現在有効か
				if ((int)stage_id >= (int)data.getConditionStageID() &&
					clear_stage_num >= data.getConditionClearStageNum()) {

					// ストーンパラメータを取得
					DBShopData.ParamStone param = data.getParamStone();

					// 全パラメータ分のループ
					for (int j = 0; j < param.m_ItemID.Length; j++) {
						// 有効アイテムか
						if (param.m_ItemID[j] != ItemID.Invalid) {
							// アイテムデータ初期化
							item_data.clear();
	
							// アイテムIDのみ指定
							item_data.setItemID(param.m_ItemID[j]);
	
							// ストーンレート指定
							item_data.setStoneParam(param.m_Rate[j]);
	
							// オブジェクトを取得
							UiObject_Common ui_obj = m_UiObj[index];
	
							// タイプ設定
							ui_obj.setType(UiObject_Common.Type.Buy_Stone);
	
							// オブジェクトIDを設定
							ui_obj.setObjectID(index);
	
							// アイテムデータを設定
							ui_obj.setItemData(item_data);
	
							ui_obj.reset();
	
							// リストに追加
							m_UiMan.addObject(ui_obj);
	
							index++;
						}
					}
				}
			}
			break;
		}
		case Type.Buy_Expend: {
			int index = 0;

			// クリアステージのデータを生成
			StageID stage_id = PlayData.getStageProgress();
			short clear_stage_num = PlayData.getClearStageNum();

			ItemID item_id;
			ItemData item_data = ItemData.getWork();

			// 購入可能なアイテムをすべてリストに登録
			for (int i = 0; i < 26; i++) {
				// ショップのパラメータを取得
				DBShopData data = DBParam.getShopData((ShopLineupID)i);

				// ショップが現在有効か
				if ((int)stage_id >= (int)data.getConditionStageID() &&
					clear_stage_num >= data.getConditionClearStageNum()) {
					// A consumable lineup gives one item ID, so each qualifying lineup adds at
					// most one row.
					item_id = data.getParamExpend();

					// 有効アイテムか
					if (item_id != ItemID.Invalid) {
						// アイテムデータ初期化
						item_data.clear();

						// アイテムIDのみ指定
						item_data.setItemID(item_id);

						// オブジェクトを取得
						UiObject_Common ui_obj = m_UiObj[index];

						// タイプ設定
						ui_obj.setType(UiObject_Common.Type.Buy_Expend);

						// オブジェクトIDを設定
						ui_obj.setObjectID(index);

						// アイテムデータを設定
						ui_obj.setItemData(item_data);

						ui_obj.reset();

						// リストに追加
						m_UiMan.addObject(ui_obj);

						index++;
					}
				}
			}
			break;
		}
		case Type.Buy_Grimoire: {
			// Lists grimoire items only when their skill is not yet acquired, so a learned skill
			// drops out of the shop list on the next reset.
			int index = 0;

			// クリアステージのデータを生成
			StageID stage_id = PlayData.getStageProgress();
			short clear_stage_num = PlayData.getClearStageNum();

			// アイテムデータを生成
			ItemData item_data = ItemData.getWork();

			// 購入可能なアイテムをすべてリストに登録
			for (int i = 0; i < 26; i++) {
				// ショップのパラメータを取得
				DBShopData data = DBParam.getShopData((ShopLineupID)i);

				// ショップが現在有効か
				if ((int)stage_id >= (int)data.getConditionStageID() &&
					clear_stage_num >= data.getConditionClearStageNum()) {

					// グリモワールパラメータを取得
					DBShopData.ParamGrimoire param = data.getParamGrimoire();

					// 全パラメータ分のループ
					for (int j = 0; j < param.m_ItemID.Length; j++) {
						// 有効アイテムか
						if (param.m_ItemID[j] != ItemID.Invalid) {

							// スキルIDを取得
							SkillID skill_id = ItemData.getSkillIDFromItemID(param.m_ItemID[j]);

							// 未入手のスキルか
							if (!PlayData.isAcquiredSkill(skill_id)) {
								// アイテムデータ初期化
								item_data.clear();
	
								// アイテムIDのみ指定
								item_data.setItemID(param.m_ItemID[j]);
	
								// オブジェクトを取得
								UiObject_Common ui_obj = m_UiObj[index];
	
								// タイプ設定
								ui_obj.setType(UiObject_Common.Type.Buy_Grimoire);
	
								// オブジェクトIDを設定
								ui_obj.setObjectID(index);
	
								// アイテムデータを設定
								ui_obj.setItemData(item_data);
	
								ui_obj.reset();
	
								// リストに追加
								m_UiMan.addObject(ui_obj);
	
								index++;
							}
						}
					}
				}
			}
			break;
		}
		case Type.Sell_Globe: {
			// 所持アイテム数
			int num = PlayData.getItemKindNum(ItemType.GLOBE);

			for (int i = 0; i < num; i++) {
				// オブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[i];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Sell_Globe);

				// オブジェクトIDを設定
				ui_obj.setObjectID(i);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);
			}
			break;
		}
		case Type.Sell_Stone: {
			// 所持アイテム数
			int num = PlayData.getItemKindNum(ItemType.STONE);

			// 装備アイテムリスト
			ItemList item_array = PlayData.getItemList(ItemType.STONE);

			for (int i = 0; i < num; i++) {
				// オブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[i];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Sell_Stone);

				// オブジェクトIDを設定
				ui_obj.setObjectID(i);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);
			}
			break;
		}
		case Type.Sell_Expend: {
			// Skips unowned consumables in the same way as Have_Expend, keeping slot equal to
			// consumable ID.
			int num = PlayData.getItemKindNum(ItemType.EXPEND);
			for (int i = 0; i < num; i++) {
				// 所持していない消費アイテムはリストに表示しない
				if (!PlayData.isGetExpendItem((ExpendItemID)i)) {
					continue;
				}

				// オブジェクトを取得
				UiObject_Common ui_obj = m_UiObj[i];

				// タイプ設定
				ui_obj.setType(UiObject_Common.Type.Sell_Expend);

				// オブジェクトIDを設定
				ui_obj.setObjectID(i);
				
				// 所持数表示フラグオン
				ui_obj.setVisibleHaveNumFlag(true);

				ui_obj.reset();

				// リストに追加
				m_UiMan.addObject(ui_obj);
			}
			break;
		}
		}

		// リストに登録されているオブジェクト数
		int num_add_object = m_UiMan.getObjectNum();

		// ソート（バブルソート）を行う
		for (int i = 0; i < (num_add_object - 1); i++) {
			// Compares every pair i < j and swaps them in the manager when they are out of order.
			// Both rows are fetched again on each pass because earlier swaps change what each
			// index holds.
			for (int j = (i + 1); j < num_add_object; j++) {
				// オブジェクトを取得
				UiObject_Common ui_obj0 = (UiObject_Common)m_UiMan.getObjectFromIndex(i);
				UiObject_Common ui_obj1 = (UiObject_Common)m_UiMan.getObjectFromIndex(j);

				// タイプが同じか
				if (ui_obj0.getType() == ui_obj1.getType()) {
					// オブジェクト情報を入れ替えるか
					bool bSwap = false;

					// タイプ別に表示をする.
					switch (ui_obj0.getType()) {
					case UiObject_Common.Type.Have_Globe:
					case UiObject_Common.Type.Have_Stone:
					case UiObject_Common.Type.Have_Expend:
					case UiObject_Common.Type.Buy_Globe:
					case UiObject_Common.Type.Buy_Stone:
					case UiObject_Common.Type.Buy_Expend:
					case UiObject_Common.Type.Buy_Grimoire:
					case UiObject_Common.Type.Sell_Globe:
					case UiObject_Common.Type.Sell_Stone:
					case UiObject_Common.Type.Sell_Expend: {
						ItemData item_data0 = ui_obj0.getItemData();
						ItemData item_data1 = ui_obj1.getItemData();

						// Orders by item ID ascending; for example, IDs 5 then 3 are swapped. When
						// the IDs are equal, the pair is also swapped if the first additional
						// value is at least the second.
						if (item_data0.getItemID() > item_data1.getItemID()) {
							bSwap = true;
						} else if ((item_data0.getItemID() == item_data1.getItemID()) &&
									(item_data0.getAdditionalValue() >= item_data1.getAdditionalValue())) {
							bSwap = true;
						}
						break;
					}
					case UiObject_Common.Type.Skill: {
						SkillID skill_id0 = ui_obj0.getSkillID();
						SkillID skill_id1 = ui_obj1.getSkillID();

						// Skill rows are ordered by skill ID ascending.
						if (skill_id0 > skill_id1) {
							bSwap = true;
						}
						break;
					}
					}

					// The swap goes through the manager, so the change is seen by
					// getObjectFromIndex and by the cursor indexing.
					if (bSwap) {
						// リストのオブジェクト情報を入れ替える
						m_UiMan.swap(i, j);
					}
				}
			}
		}

		// 表示位置を調整する
		m_UiMan.startAction_AdjustOffset();
	}

	/** 表示情報を更新する */
	public void updateInfo() {
		// Refreshes the contents of each row through reset without rebuilding the list, so the
		// order and the number of rows stay the same.
		int num = m_UiMan.getObjectNum();
		for (int i = 0; i < num; i++) {
			UiObject_Common ui_obj = (UiObject_Common)m_UiMan.getObjectFromIndex(i);
			if (ui_obj != null) {
				ui_obj.reset();
			}
		}
	}

	/** カーソルを移動する */
	public bool moveCursor(int dir_type, bool bNow) {
		// Passes the direction type and immediacy flag on to the manager and returns its result
		// unchanged.
		return m_UiMan.startAction_MoveCursor(dir_type, bNow);
	}

	/** カーソルを相対位置で設定する */
	public bool setCursorRelative(int index, bool bNow) {
		// The false argument is passed where setItemList passes true in startAction_SetCursor.
		return m_UiMan.startAction_SetCursorRelative(index, false, bNow);
	}

	/** 現在のカーソル位置のオブジェクトを取得する */
	public UiObject_Common getCurrentObject() {
		// Returns the row at the manager's cursor index, which is the sorted position and not a
		// pool slot.
		int cursor = m_UiMan.getCursor();
		return (UiObject_Common)m_UiMan.getObjectFromIndex(cursor);
	}

	/** 現在のカーソル位置を取得する */
	public int getCursor() {
		return m_UiMan.getCursor();
	}

	/** カーソルオフセット値を取得する */
	public int getCursorOffset() {
		return m_UiMan.getCursorOffset();
	}

	/** オブジェクト数を取得する */
	public int getObjectNum() {
		return m_UiMan.getObjectNum();
	}

	/** リスト操作中か */
	public bool isBusyUI() {
		return m_UiMan.isBusyUI(true);
	}

	/** カーソル枠の表示位置を更新する */
	private void updateCursorFramePos() {
		// Gives the row position relative to the top visible row, as a float so the frame can
		// follow movement between rows. For example, a cursor of 2.5 with an offset of 1 gives
		// 1.5, so y = 90 + 1.5 * 89 = 223.5.
		float offset = m_UiMan.getCursorF() - m_UiMan.getCursorOffset();
		m_CursorFrame.startChange_Pos(LIST_X,
									  LIST_Y + (offset * (LIST_ITEM_INTERVAL_Y)), true);
	}

	/** カーソル枠を表示するか */
	public void setVisibleCursorFrame(bool bFlag) {
		m_CursorFrame.setVisible(bFlag);
	}

	/** カーソル枠を表示するか */
	public bool isVisibleCursorFrame() {
		return m_CursorFrame.isVisible();
	}

	/** 有効な状態にする */
	public void setActive(bool bFlag) {
		// Sets the manager's validity and tint together from one flag, using the normal colour
		// when active and the invalid colour when not.
		m_bActive = bFlag;
		m_UiMan.setValid(m_bActive);
		m_UiMan.setColor(m_bActive ? ItemDef.COLOR_NORMAL : ItemDef.COLOR_INVALID);
	}

	/** 外れるか */
	public bool isEnableUnequip() {
		// Reports the bUnequip value saved by the last resetItemList call.
		return m_bEnableUnequip;
	}

	/** 有効な状態か */
	public bool isActive() {
		return m_bActive;
	}

	/** 前回選択していた番号を取得する */
	public int getCursorPrev() {
		return m_UiMan.getCursorPrev();
	}

	/** ステートを変更する */
	private void changeState(State state) {
		m_State = state;
	}
}
