/*
 * Converts game settings and per-slot play progress to binary files and back, through one static
 * 1152-byte buffer and a byte cursor that the typed set/get helpers advance. The common file holds
 * 128 bytes: a header value, the volume, operate type and language settings, the selected slot and
 * a summary of three slots. For a slot file, setSaveData packs the play data into the buffer.
 * procThread_SaveFile then encrypts those bytes and writes a 16-bit length followed by the
 * ciphertext. _LoadFile reads that length, decrypts the ciphertext and parses the fields in the
 * same order they were packed. Every public load or save first calls wait() and then clear(), so a
 * background write finishes before the shared buffer is reused.
 */
using System;
using System.Threading;


/*===========================================================================*/
/* セーブ関係 */
/*===========================================================================*/
/** セーブデータ */
public class SaveData
{
	/// <summary>
	/// Both slot file reads and writes use the whole buffer length, while the common file reads and
	/// writes only its first 128 bytes.
	/// </summary>
	private const int BUFFER_SIZE = 1152;

	/** テンポラリバッファ*/
	static private byte[] m_Data = new byte[BUFFER_SIZE];
	/// <summary>
	/// Each helper reads or writes at this offset and then advances it by the field's width, so a
	/// parse must call the getters in exactly the order the setters ran.
	/// </summary>
	static private int m_DataSize = 0;

	/** セーブ用のスレッド */
	static private WaitCallback m_WaitCallback = new WaitCallback(procThread_SaveFile);
	/// <summary>
	/// Set before the write starts and read by procThread_SaveFile to build the path, so index 1
	/// becomes "/Documents/file2.bin".
	/// </summary>
	static private int m_SaveFileIndex = 0;
	/// <summary>
	/// Holds the outcome of the last slot file write, and is Invalid until a write completes or
	/// after clear() and resetResult().
	/// </summary>
	static private Result m_Result = Result.Invalid;
	/// <summary>
	/// True from startSaveFile until the worker finishes, and wait() and isBusy() poll it.
	/// </summary>
	static private bool m_bBusy = false;
	
	/** アイテム生成用 */
	static private ItemData m_ItemDataWork = new ItemData();

	/** リザルト */
	public enum Result
	{
		/// <summary>
		/// Also returned for any file result that getResultFromFileResult does not map. Broken
		/// comes only from this class's own header, length and decryption checks.
		/// </summary>
		Invalid = -1,
		Success = 0,
		FileNotFound,
		Failed,		/** 失敗 */
		Broken,		/** 破損 */
		Exception,	/** 予期せぬエラー */
		Num,
	}

	/** クリア */
	static public void clear()
	{
		// Zeroing the buffer means any bytes past the written fields go out as zeros, for example
		// bytes 68 to 127 of the common file.
		for(int i=0; i < m_Data.Length; i++)
		{
			m_Data[i] = 0;
		}
		m_DataSize = 0;
		m_Result = Result.Invalid;
		
	}
	/** ロード（バイナリ形式） */
	static public Result loadCommon()
	{
		wait();
		clear();
		return _LoadCommon();
	}
	static public Result loadFile()
	{
		wait();
		clear();
		// Loads the currently selected slot, and an index outside 0 to 2 returns Success without
		// changing play data.
		return _LoadFile(GameData.getSaveDataIndex());
	}
	/** セーブ */
	static public Result saveCommon()
	{
		wait();
		clear();
		return _SaveCommon();
	}
	/// <summary>
	/// With bWait true, the encrypted write runs on the calling thread before returning. Otherwise
	/// it is queued and its outcome must be read later with getResult().
	/// </summary>
	static public void saveFile(bool bWait)
	{
		wait();
		clear();
		
		int idx = GameData.getSaveDataIndex();
		m_SaveFileIndex = idx;
		setSaveData(idx);
		
		if(bWait)
		{
			//待機
			procThread_SaveFile(null);
		}
		else
		{
			//セーブデータの書き込み開始
			startSaveFile();
		}
	}
	/** プレイデータからセーブ */
	static public Result save()
	{
		// Refreshes the slot summaries from the current play data first, so the common file
		// describes the slot about to be written.
		wait();
		clear();
		
		//プレイデータから【共通セーブデータ】を更新
		GameData.setSaveDataInfoFromPlayData();

		// The slot write starts only if the common file saved, and the method returns the common
		// file's result while the slot write's result arrives later through getResult().
		Result res = _SaveCommon();
		
		if(res == Result.Success)
		{
			//プレイデータから【セーブデータ】を更新
			int idx = GameData.getSaveDataIndex();
			m_SaveFileIndex = idx;
			setSaveData(idx);

			//セーブデータの書き込み開始
			startSaveFile();
		}
		
		return res;
	}
	
	/** 状態確認 */
	static public bool isBusy()
	{
		return m_bBusy;
	}
	static public void wait()
	{
		// Blocks the caller and checks the flag once a second until the background write clears
		// it.
		while(m_bBusy)
		{
			Thread.Sleep(1000);
		}
	}
	/** リザルトの取得 */
	static public Result getResult()
	{
		return m_Result;
	}
	static public void resetResult()
	{
		m_Result = Result.Invalid;
	}
	/// <summary>
	/// Maps file results one-to-one by name, and any other value stays Invalid.
	/// </summary>
	private static Result getResultFromFileResult(TelvefenFile.Result fileRes)
	{
		Result res = Result.Invalid;
		switch(fileRes)
		{
		case TelvefenFile.Result.Success:		res = Result.Success;			break;
		case TelvefenFile.Result.FileNotFound:	res = Result.FileNotFound;		break;
		case TelvefenFile.Result.Failed:			res = Result.Failed;			break;
		case TelvefenFile.Result.Exception:		res = Result.Exception;			break;
		}
		return res;
	}
	
	/** ロード */
	private static Result _LoadCommon()
	{
		Result res = Result.Success;
		// Only 68 bytes are parsed: 4 for the header, 12 for settings, 4 for the slot index and 16
		// for each of the three slots.
		int readSize = 128;
		
		// ファイルパス生成
		// プラットフォームに合わせたファイルパスルートが合成される
		string path = "/Documents/common.bin";

		TelvefenFile file = new TelvefenFile();
		
		TelvefenFile.Result fRes = file.open(TelvefenFile.AccessType.BinaryRead, path);
		if(fRes == TelvefenFile.Result.Success)
		{
			fRes = file.read(ref m_Data, 0, readSize);
			if(fRes == TelvefenFile.Result.Success)
			{
				resetDataCount();
				// Returns Broken before applying any setting if the header does not match the
				// value _SaveCommon writes.
				int hash = (int)getDataU32();
				if(hash != 0x15010801)
				{
					return Result.Broken;
				}
				
				//環境設定
				ConfigData.m_Volume_Bgm = getDataF32();
				ConfigData.m_Volume_Se = getDataF32();
				ConfigData.m_OperateType = (OperateType)getDataS16();
				ConfigData.initLanguageIDSave( (LanguageID)getDataS16() );

				//セーブデータ
				GameData.setSaveDataIndex( getDataS32() );
				for(int i=0; i < 3; i++)
				{
					GameData.setSaveDataInfo( i,
							(GameProgress)getDataS32(), getDataS16(), getDataS16(), getDataS32(),
							getDataU32() );
				}
			}
			file.close();
		}
		file = null;
			
		// A failed open or read leaves settings untouched and reports the mapped file result.
		if(fRes != TelvefenFile.Result.Success)
		{
			res = getResultFromFileResult(fRes);
		}
		
		return res;
	}
	private static Result _LoadFile(int idx)
	{
		// Slot indices 0 to 2 map to file1 to file3.
		if( !((idx >= 0)&&(idx < 3)) )
		{
			return Result.Success;
		}
		
		Result res = Result.Success;
		int readSize = BUFFER_SIZE;
		
		//パス
		string path = "/Documents/file" + (idx+1) + ".bin";
		
		//アイテムリストはクリア
		PlayData.clear();
		
		// Play data has already been cleared at this point, so a failed open or read, or a file
		// flagged as a new game, leaves it in the cleared state.
		TelvefenFile file = new TelvefenFile();
		
		TelvefenFile.Result fRes = file.open(TelvefenFile.AccessType.BinaryRead, path);
		if(fRes == TelvefenFile.Result.Success)
		{
			fRes = file.read(ref m_Data, 0, readSize);
			if(fRes == TelvefenFile.Result.Success)
			{
				resetDataCount();
				
				//暗号領域読み込み
				UInt16 enData_Size = getDataU16();
				// The first two bytes give the ciphertext length, and it is rejected if it is
				// larger than the buffer.
				if(enData_Size > readSize)
				{
					return Result.Broken;
				}
				// Decrypts starting at offset 2, just past the length prefix.
				byte[] enData = TelvefenEncrypt.decrypt(m_Data, getCount(), enData_Size, "PLACEHOLDER_SAVE_DATA_KEY_32CHAR");
				if(enData != null)
				{
					// Writes the plaintext back over the buffer from offset 2 and zeros the rest,
					// so the cursor, still at 2, continues parsing from the plaintext's header.
					for(int i=0; i < enData.Length; i++)
					{
						m_Data[m_DataSize + i] = enData[i];
					}
					//残りはゼロクリア
					for(int i = m_DataSize + enData.Length; i < m_Data.Length; i++)
					{
						m_Data[i] = 0;
					}
				}
				else
				{
					//復号化エラー
					return Result.Broken;
				}
				
				//ハッシュ
				int hash = (int)getDataU32();
				if(hash != 0x15010801)
				{
					return Result.Broken;
				}
				
				//ニューゲームか
				bool bNewGame = (getDataU32() == 1) ? true:false;
				// A new-game slot stores only the header and this flag, and everything else is
				// skipped.
				PlayData.setNewGameFlag(bNewGame);
				
				if( !bNewGame )
				{
					//プレイ時間
					PlayData.setPlayTime_Total( getDataU32() );
					//進行度
					PlayData.setStageProgress((StageID)getDataS32());
					
					//ステージクリア情報
					int num = 14;
					// Stages 0 to 13 take 4 bytes per difficulty: a 2-byte time, a 1-byte rank and
					// a padding byte.
					for(int i=0; i < num; i++)
					{
						for(int j=0; j < 2; j++)
						{
							PlayData.setRecordTime( (StageID)i, (DifficultyType)j, getDataU16() );
							PlayData.setResultRank( (StageID)i, (DifficultyType)j, (ResultRank)getDataS8() );
							// Matches the 0xff byte that setSaveData writes after each rank.
							getDataU8();	//アーカイブで使わないのでスキップ
						}
					}
					
					//グロー値
					int num2 = 9-5;
					// 9-5 gives 4 grades, each with a 2-byte skill ID and a 2-byte action type.
					for(int i=0; i < num2; i++)
					{
						ActionGrade action = (ActionGrade)i;
						PlayData.setSkillID(action, (SkillID)getDataS16());
						PlayData.setActionType(action, (ActionType)getDataS16());
					}
					
					//プレイヤーパラメータ
					PlayerStatusData psd = PlayData.getPlayerStatusData();
					// An equipped slot that was stored as an invalid item ID is not equipped.
					if(getData_ItemData(m_ItemDataWork))
					{
						psd.equipGlobe(m_ItemDataWork);
					}
					for(int i=0; i < 4; i++)
					{
						if(getData_ItemData(m_ItemDataWork))
						{
							psd.equipStone(i, m_ItemDataWork);
						}
					}
					psd.equipExpendItem((ExpendItemID)getDataS8());
					
					// One byte per skill ID 0 to 35, and any positive value marks the skill as
					// acquired.
					for(int i=0; i < 36; i++)
					{
						SkillID skill = (SkillID)i;
						sbyte bAcquired = getDataS8();
						if(bAcquired > 0)
						{
							PlayData.acquireSkill(skill);
						}
					}
					
					//アイテムリスト
					//グレイス
					{
						ItemList itemlist = PlayData.getItemList(ItemType.GLOBE);
						itemlist.clear();
						// Exactly 100 entries of 4 bytes each are always read so the offsets stay
						// fixed, and only entries that are not Invalid are added.
						for(int i=0; i < 100; i++)
						{
							if(getData_ItemData(m_ItemDataWork))
							{
								PlayData.addItem(m_ItemDataWork);
							}
						}
					}
					//ストーン
					{
						ItemList itemlist = PlayData.getItemList(ItemType.STONE);
						itemlist.clear();
						for(int i=0; i < 100; i++)
						{
							if(getData_ItemData(m_ItemDataWork))
							{
								PlayData.addItem(m_ItemDataWork);
							}
						}
					}
					
					//消費アイテム
					for(int i=0; i < 6; i++)
					{
						// Each of the 6 items takes two bytes: the count held, then a flag where
						// any nonzero value means true.
						PlayData.setExpendItemHaveNum((ExpendItemID)i, getDataS8());
						PlayData.setGetExpendItemFlag( (ExpendItemID)i, (getDataS8()==0)?false:true );
					}
					//お金
					PlayData.setMoney( getDataS32() );
					
					//イベント変数
					for(int i=0; i < 16; i++)
					{
						PlayData.setEventVariable( (EventVariableID)i, (EventVariableValue)getDataS8() );
					}
				
					//ステージクリア情報
					{
						// Stages 14 and 15 are stored here, after the other fields, rather than
						// alongside stages 0 to 13, and the reader must keep this position.
						int num3 = 2;
						for(int i=0; i < num3; i++)
						{
							StageID stageID = (StageID)(14+i);
							for(int j=0; j < 2; j++)
							{
								PlayData.setRecordTime( stageID, (DifficultyType)j, getDataU16() );
								PlayData.setResultRank( stageID, (DifficultyType)j, (ResultRank)getDataS8() );
								getDataU8();	//アーカイブで使わないのでスキップ
							}
						}
					}
					
					//アンロックフラグ
					for(int i=0; i < 9; i++)
					{
						PlayData.setUnlockFlag( (UnlockID)i, (getDataU8()==0)?false:true );
					}
				}
			}
			file.close();
		}
		file = null;
	    // プレイヤー状態を再計算
		PlayData.getPlayerStatusData().calcPlayerParam();
		// The player parameters are recalculated even after a failed or new-game load, so they
		// reflect whatever equipment is loaded.
		PlayData.getPlayerStatusData().resetPlayerParam();

		
		if(fRes != TelvefenFile.Result.Success)
		{
			res = getResultFromFileResult(fRes);
		}

		// After a successful load, a slot that has cleared EX1 on Hard and whose SP1Begin variable
		// is still None gets it set to EnableBoot, and clearVer120 is called.
		if(	(res == Result.Success)&&
			PlayData.isClearedStage(StageID.EX1, DifficultyType.Hard)&&
			(PlayData.getEventVariable(EventVariableID.SP1Begin)==EventVariableValue.None))
		{
			PlayData.setEventVariable(EventVariableID.SP1Begin, EventVariableValue.EnableBoot);
			PlayData.clearVer120();
		}

		return res;
	}
	
	/** セーブ（バイナリ形式）	*/
	private static Result _SaveCommon()
	{
		Result res = Result.Success;
		// Only 68 bytes are filled, and the rest of the 128 bytes are zeros from clear().
		int writeSize = 128;
		
		// ファイルパス生成
		// プラットフォームに合わせたファイルパスルートが合成される
		string path = "/Documents/common.bin";
		
		TelvefenFile file = new TelvefenFile();
		TelvefenFile.Result fRes = file.open(TelvefenFile.AccessType.BinaryWrite, path);
		if(fRes == TelvefenFile.Result.Success)
		{
			resetDataCount();
			//ハッシュ
			setDataU32(0x15010801);

			//環境設定
			setDataF32(ConfigData.m_Volume_Bgm);
			setDataF32(ConfigData.m_Volume_Se);
			setDataS16((short)ConfigData.m_OperateType);
			setDataS16( (short)ConfigData.getLanguageIDSave() );
			
			//セーブデータのパラメータ
			setDataS32(GameData.getSaveDataIndex());
			// Each slot summary takes 16 bytes in the order that _LoadCommon reads them.
			for(int i=0; i < 3; i++)
			{
				GameData.SaveDataInfo saveInfo = GameData.getSaveDataInfo(i);
				setDataS32( (short)saveInfo.m_GameProgress );
				setDataS16( saveInfo.m_ItemNum_Weapon );
				setDataS16( saveInfo.m_ItemNum_Stone );
				setDataS32( saveInfo.m_Money );
				setDataU32( saveInfo.m_TotalPlayTime );
			}
			
			// The file result of the write replaces the open result, so a failed write is what
			// gets reported.
			fRes = file.write(m_Data, 0, writeSize);
			file.close();
		}
		file = null;
			
		if(fRes != TelvefenFile.Result.Success)
		{
			res = getResultFromFileResult(fRes);
		}
		
		return res;
	}
	/** セーブデータメモリ上に格納 */
	private static void setSaveData(int idx)
	{
		// Packs 1058 plaintext bytes from offset 0: 16 for the header, flag, time and progress,
		// 112 for stages 0 to 13, 16 for grades, 21 for equipment, 36 for skills, 800 for items,
		// 12 for consumables, 4 for money, 16 for event variables, 16 for stages 14 and 15, and 9
		// for unlock flags.
		resetDataCount();
		
		setDataU32(0x15010801);

		//ニューゲームか
		setDataU32( PlayData.isNewGame() ? (uint)1:0 );
		//プレイ時間
		setDataU32( (uint)PlayData.getPlayTime_Total() );
		//進行度
		setDataS32( (int)PlayData.getStageProgress() );
		
		//ステージクリア情報
		{
			int num = 14;
			for(int i=0; i < num; i++)
			{
				for(int j=0; j < 2; j++)
				{
					setDataU16( PlayData.getRecordTime((StageID)i, (DifficultyType)j ) );
					setDataS8( (sbyte)PlayData.getResultRank((StageID)i, (DifficultyType)j) );
					// A filler byte that keeps each stage and difficulty record at 4 bytes.
					setDataU8(0xff);	//アーカイブ予備
				}
			}
		}
		
		//グロー値
		{
			int num = 9-5;
			for(int i=0; i < num; i++)
			{
				ActionGrade action = (ActionGrade)i;
				setDataS16( (short)PlayData.getSkillIDFromActionGrade(action) );
				setDataS16( (short)PlayData.getActionType(action) );
			}
		}
		
		//プレイヤーパラメータ
		{
			PlayerStatusData psd = PlayData.getPlayerStatusData();
			// The globe and the 4 stones take 4 bytes each, and an empty equipment slot is written
			// as a cleared item.
			setData_ItemData( psd.getEquipGlobe() );
			for(int i=0; i < 4; i++)
			{
				setData_ItemData( psd.getEquipStone(i) );
			}
			setDataS8( (sbyte)psd.getEquipExpendItem() );

			for(int i=0; i < 36; i++)
			{
				SkillID skill = (SkillID)i;
				bool bAcquired = PlayData.isAcquiredSkill(skill);
				setDataS8( (sbyte)((bAcquired==true)?1:0) );
			}
		}

		//アイテムリスト
		//グレイス
		{
			ItemList itemlist = PlayData.getItemList(ItemType.GLOBE);
			// Always writes 100 entries even when the list is shorter, so the item section is a
			// fixed 400 bytes.
			for(int i=0; i < 100; i++)
			{
				setData_ItemData(itemlist.getItemDataFromIndex(i));
			}
		}
		//ストーン
		{
			ItemList itemlist = PlayData.getItemList(ItemType.STONE);
			for(int i=0; i < 100; i++)
			{
				setData_ItemData(itemlist.getItemDataFromIndex(i));
			}
		}
		
		//消費アイテム
		for(int i=0; i < 6; i++)
		{
			setDataS8( (sbyte)PlayData.getExpendItemHaveNum((ExpendItemID)i) );
			setDataS8( (sbyte)(PlayData.isGetExpendItem((ExpendItemID)i)==true ? 1:0) );
		}
		//お金
		setDataS32( PlayData.getMoney() );
		
		//イベント変数
		for(int i=0; i < 16; i++)
		{
			setDataS8( (sbyte)PlayData.getEventVariable( (EventVariableID)i ) );
		}
		
		//ステージクリア情報
		{
			int num = 2;
			for(int i=0; i < num; i++)
			{
				StageID stageID = (StageID)(14+i);
				for(int j=0; j < 2; j++)
				{
					setDataU16( PlayData.getRecordTime(stageID, (DifficultyType)j ) );
					setDataS8( (sbyte)PlayData.getResultRank(stageID, (DifficultyType)j) );
					setDataU8(0xff);	//アーカイブ予備
				}
			}
		}
		
		//アンロックフラグ
		{
			for(int i=0; i < 9; i++)
			{
				int setNum = (PlayData.getUnlockFlag((UnlockID)i) == true) ? 1:0;
				setDataU8( (byte)setNum );
			}
		}
	}
	
	/** セーブデータ書き込み開始 */
	private static void startSaveFile()
	{
		// The flag is set before queueing, so a wait() called right after this returns still
		// blocks.
		m_bBusy = true;
		ThreadPool.QueueUserWorkItem(m_WaitCallback);
	}
	private static void procThread_SaveFile(object obj)
	{
		// The busy flag is also set when the work is queued, so isBusy already returns true once
		// startSaveFile returns.
		m_bBusy = true;
		// Clears the previous outcome so that getResult() shows Invalid while the write is in
		// progress.
		m_Result = Result.Invalid;
		
		TelvefenFile.Result fRes = TelvefenFile.Result.Invalid;
		int writeSize = BUFFER_SIZE;

		// ファイルパス生成
		// プラットフォームに合わせたファイルパスルートが合成される
		string path = "/Documents/file" + (m_SaveFileIndex+1) + ".bin";
	
		TelvefenFile file = new TelvefenFile();
		fRes = file.open(TelvefenFile.AccessType.BinaryWrite, path);
		if(fRes == TelvefenFile.Result.Success)
		{
			byte[] enData = null;
			// Encrypts the m_DataSize bytes packed by setSaveData, which is 1058 bytes.
			enData = TelvefenEncrypt.encrypt(m_Data, 0, m_DataSize, "PLACEHOLDER_SAVE_DATA_KEY_32CHAR");
			resetDataCount();
			// Reuses the buffer: a 2-byte length at offset 0, then the ciphertext from offset 2,
			// with the cursor ending at 2 plus the length.
			setDataU16((ushort)enData.Length);
			for(int i=0; i < enData.Length; i++)
			{
				m_Data[m_DataSize + i] = enData[i];
			}
			m_DataSize += enData.Length;

			// Writes the full 1152 bytes, so bytes past the ciphertext are whatever the buffer
			// holds.
			fRes = file.write(m_Data, 0, writeSize);
			file.close();
		}
		file = null;
		
		if(fRes != TelvefenFile.Result.Success)
		{
			m_Result = getResultFromFileResult(fRes);
		}
		else
		{
			m_Result = Result.Success;
		}
		// Cleared last, after the result is stored, so a caller that sees the flag false can read
		// a final result.
		m_bBusy = false;
	}
	
	/** 読み書き便利関数 */
	private static void resetDataCount()
	{
		m_DataSize = 0;
	}
	private static int getCount()
	{
		return m_DataSize;
	}
	private static void setDataS8(sbyte val)
	{
		// Each setter writes at the cursor and then advances it by 1, 2 or 4 bytes, and the byte
		// layout is left to TelvefenUtility.
		TelvefenUtility.S8ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 1;
	}
	private static void setDataU8(byte val)
	{
		TelvefenUtility.U8ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 1;
	}
	private static void setDataS16(Int16 val)
	{
		TelvefenUtility.S16ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 2;
	}
	private static void setDataU16(UInt16 val)
	{
		TelvefenUtility.U16ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 2;
	}
	private static void setDataS32(Int32 val)
	{
		TelvefenUtility.S32ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 4;
	}
	private static void setDataU32(UInt32 val)
	{
		TelvefenUtility.U32ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 4;
	}
	private static void setDataF32(float val)
	{
		TelvefenUtility.F32ToBytes(m_Data, m_DataSize, val);
		m_DataSize += 4;
	}

	private static sbyte getDataS8()
	{
		// Each getter reads at the cursor and advances it by the same width its setter uses.
		sbyte val = TelvefenUtility.BytesToS8(m_Data, m_DataSize);
		m_DataSize += 1;
		return val;
	}
	private static byte getDataU8()
	{
		byte val = TelvefenUtility.BytesToU8(m_Data, m_DataSize);
		m_DataSize += 1;
		return val;
	}
	private static Int16 getDataS16()
	{
		Int16 val = TelvefenUtility.BytesToS16(m_Data, m_DataSize);
		m_DataSize += 2;
		return val;
	}
	private static UInt16 getDataU16()
	{
		UInt16 val = TelvefenUtility.BytesToU16(m_Data, m_DataSize);
		m_DataSize += 2;
		return val;
	}
	private static Int32 getDataS32()
	{
		Int32 val = TelvefenUtility.BytesToS32(m_Data, m_DataSize);
		m_DataSize += 4;
		return val;
	}
	private static UInt32 getDataU32()
	{
		UInt32 val = TelvefenUtility.BytesToU32(m_Data, m_DataSize);
		m_DataSize += 4;
		return val;
	}	
	private static float getDataF32()
	{
		float val = TelvefenUtility.BytesToF32(m_Data, m_DataSize);
		m_DataSize += 4;
		return val;
	}
	
	/** ItemData専用*/
	private static void setData_ItemData(ItemData item_data)
	{
		// A list's empty slots (null past its item count) are written as cleared items.
		if(item_data == null)
		{
			item_data = m_ItemDataWork;
			item_data.clear();
		}
		// Every item takes 4 bytes: a 2-byte item ID, then a 2-byte combine value.
		setDataS16( (short)item_data.getItemID() );
		setDataU16( item_data.getCombineValue() );
	}
	private static bool getData_ItemData(ItemData item_data)
	{
		item_data.clear();
		item_data.setItemID( (ItemID)getDataS16() );
		item_data.setCombineValue( getDataU16() );
		// Returns false for an Invalid ID, which is how stored empty slots are told apart from
		// real items.
		return (m_ItemDataWork.getItemID()==ItemID.Invalid) ? false:true;
	}
}
