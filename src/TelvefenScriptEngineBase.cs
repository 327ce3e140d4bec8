/*
 * Runs a small command script. The addCommand methods fill a fixed table of command records in
 * order, and onUpdate steps through it every frame. onUpdate advances the running timers and the
 * wait countdown, then updateCommand executes commands in a loop until one waits or the script
 * ends, so any number of non-waiting commands can run in a single frame. Jumps and branches find
 * their target by scanning for a label command with the same number. Script variables live in int,
 * float, flag and timer arrays sized by the constructor, and command codes handled nowhere here go
 * to the virtual updateCommandUser and initCommandUser hooks.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// スクリプトエンジン(基底クラス)
/// </summary>
public class TelvefenScriptEngineBase
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="num_cmd">コマンド数</param>
	/// <param name="num_int">int型変数</param>
	/// <param name="num_float">float型変数</param>
	/// <param name="num_flag">bool型変数</param>
	/// <param name="num_timer">タイマー変数</param>
	public TelvefenScriptEngineBase( int num_cmd, int num_int, int num_float, int num_flag, int num_timer )
	{
		// 変数をインスタンス化
		m_CmdData	= new CommandData[ num_cmd ];
		
		// Every slot is allocated once here, and the add methods only overwrite slots, so capacity
		// stays at num_cmd.
		for( int i = 0; i < m_CmdData.Length; i++ )
		{
			m_CmdData[ i ]	= new CommandData();
		}

		m_ValueInt		= new int[ num_int ];
		m_ValueFloat	= new float[ num_float ];
		m_bFlag			= new bool[ num_flag ];
		m_Timer			= new float[ num_timer ];
		// This holds two entries, and setFileName_Bgm fills them.
		m_FileName_Bgm	= new string[ 2 ];

		// 初期化
		initScript();
	}

	// 毎フレーム呼び出す
	public void onUpdate()
	{
		if( m_bEnd )
		{
			// 終了時は更新しない
			return;
		}

		float frame_time = TelvefenSystem.getFrameTimeF();

		// タイマー更新
		for( int i = 0; i < m_Timer.Length; i++ )
		{
			// float.MaxValue marks a stopped timer. A running timer counts up, so one set to 0
			// reads the frame time summed since it was set.
			if( m_Timer[ i ] != float.MaxValue )
			{
				m_Timer[ i ] += frame_time;
			}
		}

		// 待ち時間
		if( m_WaitTimer > 0 )
		{
			// The wait countdown drops before updateCommand runs, so a waiting command sees this
			// frame's reduced value.
			m_WaitTimer -= frame_time;
			if( m_WaitTimer < 0 )
			{
				m_WaitTimer = 0;
			}
		}

		// コマンド更新
		updateCommand();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void initScript()
	{
		// コマンド初期化
		for( int i = 0; i < m_CmdData.Length; i++ )
		{
			m_CmdData[ i ].clear();
		}
		// Clearing the count lets add calls fill the table again from slot 0. initScript also
		// resets m_bEnd, m_WaitTimer and m_bInitEach.
		m_CmdDataNum	= 0;
		m_CmdDataIndex	= 0;
		m_bEnd			= false;
		m_WaitTimer		= 0;
		m_bInitEach		= false;

		// 変数初期化
		for( int i = 0; i < m_ValueInt.Length; i++ )
		{
			m_ValueInt[ i ] = 0;
		}
		for( int i = 0; i < m_ValueFloat.Length; i++ )
		{
			m_ValueFloat[ i ] = 0;
		}
		for( int i = 0; i < m_bFlag.Length; i++ )
		{
			m_bFlag[ i ] = false;
		}
		for( int i = 0; i < m_Timer.Length; i++ )
		{
			// All timers start stopped.
			m_Timer[ i ] = float.MaxValue;
		}
	}

	// コマンド更新
	public void updateCommand()
	{
		CommandData	cd		= null;

		// 初期化
		m_bContinue		= true;
		m_bNextCommand	= false;
		m_bResetParam	= false;

		// The loop ends only when a command clears m_bContinue: an end, an empty slot, or a wait
		// that is not finished.
		while( m_bContinue )
		{
			// This makes initCommand run once when a command becomes current, including the first
			// command after initScript. The wait commands depend on it to load m_WaitTimer once
			// rather than on every frame.
			if( !m_bInitEach )
			{
				initCommand();
				m_bInitEach = true;
			}

			// コマンド読み込み
			cd = m_CmdData[ m_CmdDataIndex ];

			int		label1		= -1;
			int		label2		= -1;
			int		val1_i		= 0;
			int		val2_i		= 0;
			int		val3_i		= 0;	// フラグ比較値
			int		val_int		= 0;
			int		index_dst1	= -1;
			float	val1_f		= 0;
			float	val2_f		= 0;

			switch( cd.m_Command )
			{
			// ========================================
			case CMD_INVALID:
				// Unused slots are cleared to CMD_INVALID, so running past the last added command
				// ends the script just like CMD_END.
				m_bContinue	= false;
				m_bEnd		= true;
				break;

			// ========================================
			case CMD_END:
				m_bContinue	= false;
				m_bEnd		= true;
				break;

			// ========================================
			case CMD_LABEL:
				// A label is only a marker, and running it just moves on.
				m_bNextCommand	= true;
				break;

			// ========================================
			case CMD_JUMP_LABEL:
				// 指定ラベルまでジャンプ
				m_CmdDataIndex	= getCommandDataIndexFromLabel( cd.m_ValueInt[ 0 ] );
				// The index is not incremented, so the label itself runs on the next pass.
				// m_bResetParam makes initCommand run for it first.
				m_bResetParam	= true;
				break;

			// ========================================
			case CMD_IF_VAL_INT_EQUAL:
			case CMD_IF_VAL_INT_LESS:
			case CMD_IF_VAL_INT_GREAGER:
				// 分岐コマンド(int)
				index_dst1	= -1;
				// Branch records hold the true label in [0], the false label in [1], the variable
				// index in [2] and the compared value in [3]. For IfValIntLess(0, 3, 5, -1),
				// m_ValueInt[0] = 2 jumps to label 5, while 4 selects -1 and falls through.
				label1		= cd.m_ValueInt[ 0 ];
				label2		= cd.m_ValueInt[ 1 ];
				val1_i		= m_ValueInt[ cd.m_ValueInt[ 2 ] ];
				val2_i		= cd.m_ValueInt[ 3 ];

				switch( cd.m_Command )
				{
				case CMD_IF_VAL_INT_EQUAL:		index_dst1	= (val1_i == val2_i) ? label1 : label2;	break;
				case CMD_IF_VAL_INT_LESS:		index_dst1	= (val1_i <  val2_i) ? label1 : label2;	break;
				case CMD_IF_VAL_INT_GREAGER:	index_dst1	= (val1_i >  val2_i) ? label1 : label2;	break;
				}

				// A selected label of -1 means no jump, so execution continues with the next
				// command.
				if( index_dst1 != -1 )
				{
					// 指定ラベルまでジャンプ
					m_CmdDataIndex	= getCommandDataIndexFromLabel( index_dst1 );
					m_bResetParam	= true;
				}
				else
				{
					// 分岐先指定なし、次のコマンドへ
					m_bNextCommand = true;
				}
				break;

			// ========================================
			case CMD_IF_VAL_FLOAT_LESS:
			case CMD_IF_VAL_FLOAT_GREAGER:
				// 分岐コマンド(float)
				index_dst1	= -1;
				label1		= cd.m_ValueInt[ 0 ];
				label2		= cd.m_ValueInt[ 1 ];
				// The float variants keep their compared value in m_ValueFloat[0] instead of
				// m_ValueInt[3].
				val1_f		= m_ValueFloat[ cd.m_ValueInt[ 2 ] ];
				val2_f		= cd.m_ValueFloat[ 0 ];

				switch( cd.m_Command )
				{
				case CMD_IF_VAL_FLOAT_LESS:		index_dst1	= (val1_f < val2_f) ? label1 : label2;	break;
				case CMD_IF_VAL_FLOAT_GREAGER:	index_dst1	= (val1_f > val2_f) ? label1 : label2;	break;
				}

				if( index_dst1 != -1 )
				{
					// 指定ラベルまでジャンプ
					m_CmdDataIndex	= getCommandDataIndexFromLabel( index_dst1 );
					m_bResetParam	= true;
				}
				else
				{
					// 分岐先指定なし、次のコマンドへ
					m_bNextCommand = true;
				}
				break;

			// ========================================
			case CMD_IF_FLAG_EQUAL:
				// 分岐コマンド
				index_dst1	= -1;
				label1		= cd.m_ValueInt[ 0 ];
				label2		= cd.m_ValueInt[ 1 ];
				val3_i		= cd.m_ValueInt[ 2 ];

				// The expected flag is stored as 1 or 0, and any nonzero value counts as true.
				index_dst1	= (m_bFlag[ val3_i ] == (cd.m_ValueInt[ 3 ] != 0)) ? label1 : label2;

				if( index_dst1 != -1 )
				{
					// 指定ラベルまでジャンプ
					m_CmdDataIndex	= getCommandDataIndexFromLabel( index_dst1 );
					m_bResetParam	= true;
				}
				else
				{
					// 分岐先指定なし、次のコマンドへ
					m_bNextCommand = true;
				}
				break;

			// ========================================
			case CMD_IF_TIMER_LESS:
			case CMD_IF_TIMER_GREATER:
				// タイマー時間分岐
				val_int		= -1;
				val1_i		= cd.m_ValueInt[ 0 ];
				val2_i		= cd.m_ValueInt[ 1 ];
				// A stopped timer holds float.MaxValue, so LESS is false for any finite limit and
				// GREATER is true for any limit below float.MaxValue.
				val1_f		= m_Timer[ cd.m_ValueInt[ 2 ] ];
				val2_f		= cd.m_ValueFloat[ 0 ];

				switch( cd.m_Command )
				{
				case CMD_IF_TIMER_LESS:		val_int = (val1_f < val2_f) ? val1_i : val2_i;	break;
				case CMD_IF_TIMER_GREATER:	val_int = (val1_f > val2_f) ? val1_i : val2_i;	break;
				}

				if( val_int != -1 )
				{
					// 指定ラベルまでジャンプ
					m_CmdDataIndex	= getCommandDataIndexFromLabel( val_int );
					m_bResetParam	= true;
				}
				else
				{
					// 分岐先指定なし、次のコマンドへ
					m_bNextCommand = true;
				}
				break;

			// ========================================
			case CMD_VAL_INT_SET:
				// 変数にintセット
				m_ValueInt[ cd.m_ValueInt[ 0 ] ] = cd.m_ValueInt[ 1 ];
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_VAL_INT_ADD:
				// 変数にint加算
				m_ValueInt[ cd.m_ValueInt[ 0 ] ] += cd.m_ValueInt[ 1 ];
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_VAL_FLOAT_SET:
				// 変数にfloatセット
				m_ValueFloat[ cd.m_ValueInt[ 0 ] ] = cd.m_ValueFloat[ 0 ];
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_VAL_FLOAT_ADD:
				// 変数にfloat加算
				m_ValueFloat[ cd.m_ValueInt[ 0 ] ] += cd.m_ValueFloat[ 0 ];
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_FLAG_SET:
				// 変数にフラグセット
				m_bFlag[ cd.m_ValueInt[ 0 ] ] = cd.m_ValueInt[ 1 ] != 0;
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_TIMER_SET:
				// タイマー値設定
				m_Timer[ cd.m_ValueInt[ 0 ] ] = cd.m_ValueFloat[ 0 ];
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_TIMER_START:
				// タイマースタート
				m_Timer[ cd.m_ValueInt[ 0 ] ] = cd.m_ValueFloat[ 0 ];
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_TIMER_END:
				// タイマー終了
				m_Timer[ cd.m_ValueInt[ 0 ] ] = float.MaxValue;
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_WAIT_TIME:
				// 待ち時間が終わったら次のコマンドへ
				if( m_WaitTimer <= 0 )
				{
					// 次のコマンドに進む
					m_bNextCommand = true;
				}
				else
				{
					// Clearing m_bContinue returns for this frame. m_bInitEach stays true, so next
					// frame the same command is checked again without reloading the timer. For
					// example, a 1.5 wait passes once the summed frame time reaches 1.5.
					m_bContinue = false;
				}
				break;

			// ========================================
			case CMD_WAIT_LOAD:
				// 終了したら次のコマンドへ
				if( m_WaitTimer <= 0 )
				{
					// 次のコマンドに進む
					m_bNextCommand = true;
				}
				else
				{
					// This uses the same mechanism, with the fixed 5.0 that initCommand loads.
					m_bContinue = false;
				}
				break;

// ========================================無視コマンド
			case CMD_LOAD_BGM:
				// BGM読み込み
				m_bNextCommand = true;
				// The load and unload commands only advance the script.
				break;

			// ========================================
			case CMD_UNLOAD_BGM:
				// BGM開放
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_PLAY_BGM:
				// Passes the stored index, together with 1 and true, to TelvefenSoundMan.playBgm.
				TelvefenSoundMan.playBgm( cd.m_ValueInt[ 0 ], 1, true );
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_STOP_BGM:
				// The stored fade time is passed through, and the command advances immediately
				// without waiting for the fade.
				TelvefenSoundMan.stopBgmAll( cd.m_ValueFloat[ 0 ] );
				m_bNextCommand = true;
				break;

			// ========================================
			case CMD_WAIT_STOP_BGM:
				// BGM終了?
				if( !TelvefenSoundMan.isPlayingBgmAll() )
				{
					m_bNextCommand = true;
				}
				else
				{
					// Holds the script frame after frame until no BGM reports playing.
					m_bContinue = false;
				}
				break;

			default:
				// A hook must advance, jump or clear m_bContinue. If it does none of these, the
				// loop runs the same command again inside the same call.
				updateCommandUser( cd );
				break;
			}

			// Advancing clears m_bInitEach and sets m_bResetParam, so the new command's
			// initCommand runs just below in the same pass, and m_bInitEach becomes true again.
			if( m_bNextCommand )
			{
				// コマンドポインタを次に進める
				m_CmdDataIndex++;
				m_bResetParam	= true;
				m_bNextCommand	= false;
				m_bInitEach		= false;
			}

			if( m_bResetParam )
			{
				// 各コマンドの初期処理
				initCommand();
				m_bResetParam = false;
				m_bInitEach = true;
			}
		}
	}

	// 各コマンドの初期設定
	public void initCommand()
	{
		// コマンド読み込み
		CommandData cd = m_CmdData[ m_CmdDataIndex ];

		switch( cd.m_Command )
		{
		case CMD_WAIT_TIME:
			// This runs only when the command becomes current, which makes the wait a single
			// countdown rather than one that restarts every frame.
			m_WaitTimer = cd.m_ValueFloat[ 0 ];
			break;

		case CMD_WAIT_LOAD:
			// The load wait is a fixed 5.0 in the units that getFrameTimeF returns.
			m_WaitTimer = 5.0f;
			break;

		default:
			initCommandUser( cd );
			break;
		}
	}

	// コマンド更新(拡張用)
	public virtual void updateCommandUser( CommandData cd )
	{
	}

	// 各コマンドを初期化(拡張用)
	public virtual void initCommandUser( CommandData cd )
	{
	}
	
	// 忙しいかどうか
	public bool isBusy()
	{
		// 終了でなければ忙しい
		return !m_bEnd;
	}
	
	// 終了しているか
	public bool isEnd()
	{
		return m_bEnd;
	}
	
	// 終了コマンド追加
	public void addCommand_End()
	{
		// Every add method takes the next free slot and writes its command code and operands into
		// it.
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command = CMD_END;
	}
	
	// ラベル追加
	public void addCommand_Label( int label )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		// ラベルの存在確認
		getCommandDataIndexFromLabel( label );
		
		cd.m_Command		= CMD_LABEL;
		cd.m_ValueInt[ 0 ]	= label;
	}
	
	// ラベルまでジャンプコマンド追加
	public void addCommand_JumpLabel( int label )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_JUMP_LABEL;
		cd.m_ValueInt[ 0 ]	= label;
	}

	// 現在の値がブール値trueならlabel1、falseならlabel2へジャンプ(int == int)
	public void addCommand_IfValIntEqual( int val_no, int val, int label1, int label2 )
	{
		// The public wrappers differ only in the command code they pass on.
		addCommand_IfValInt( CMD_IF_VAL_INT_EQUAL, val_no, val, label1, label2 );
	}

	// 現在の値がブール値trueならlabel1、falseならlabel2へジャンプ(int < int)
	public void addCommand_IfValIntLess( int val_no, int val, int label1, int label2 )
	{
		addCommand_IfValInt( CMD_IF_VAL_INT_LESS, val_no, val, label1, label2 );
	}

	// 現在の値がブール値trueならlabel1、falseならlabel2へジャンプ(int > int)
	public void addCommand_IfValIntGreater( int val_no, int val, int label1, int label2 )
	{
		addCommand_IfValInt( CMD_IF_VAL_INT_GREAGER, val_no, val, label1, label2 );
	}

	// 現在の値がブール値trueならlabel1、falseならlabel2へジャンプ(float < int)
	public void addCommand_IfValFloatLess( int val_no, int val, int label1, int label2 )
	{
		// The int val is converted to float and stored in m_ValueFloat[0], which the float branch
		// compares against.
		addCommand_IfValFloat( CMD_IF_VAL_FLOAT_LESS, val_no, val, label1, label2 );
	}

	// 現在の値がブール値trueならlabel1、falseならlabel2へジャンプ(float > int)
	public void addCommand_IfValFloatGreater( int val_no, int val, int label1, int label2 )
	{
		addCommand_IfValFloat( CMD_IF_VAL_FLOAT_GREAGER, val_no, val, label1, label2 );
	}

	// 現在の値がブール値trueならlabel1、falseならlabel2へジャンプ( value == BOOL )
	public void addCommand_IfFlagEqual( int val_no, bool bFlag, int label1, int label2 )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_IF_FLAG_EQUAL;
		cd.m_ValueInt[ 0 ]	= label1;
		cd.m_ValueInt[ 1 ]	= label2;
		cd.m_ValueInt[ 2 ]	= val_no;
		// The flag is stored as 1 or 0, since records only hold ints and floats.
		cd.m_ValueInt[ 3 ]	= (bFlag) ? 1 : 0;
	}
	
	// タイマー時間がint値より小さかったらlabel1、それ以外ならlabel2へジャンプ(int val_no, float val)
	public void addCommand_IfTimerLess( int val_no, int val, int label1, int label2 )
	{
		addCommand_IfTimer( CMD_IF_TIMER_LESS, val_no, val, label1, label2 );
	}

	// タイマー時間がint値より大きかったらlabel1、それ以外ならlabel2へジャンプ(int val_no, float val)
	public void addCommand_IfTimerGreater( int val_no, int val, int label1, int label2 )
	{
		addCommand_IfTimer( CMD_IF_TIMER_GREATER, val_no, val, label1, label2 );
	}

	// 値にint値セット(int val_no, int val)
	public void addCommand_ValIntSet( int val_no, int val )
	{
		addCommand_ValInt( CMD_VAL_INT_SET, val_no, val );
	}

	// 値にint値加算(int val_no, int val)
	public void addCommand_ValIntAdd( int val_no, int val )
	{
		addCommand_ValInt( CMD_VAL_INT_ADD, val_no, val );
	}

	// 値にfloat値セット(int val_no, float val)
	public void addCommand_ValFloatSet( int val_no, float val )
	{
		addCommand_ValFloat( CMD_VAL_FLOAT_SET, val_no, val );
	}

	// 値にfloat値加算(int val_no, float val)
	public void addCommand_ValFloatAdd( int val_no, float val )
	{
		addCommand_ValFloat( CMD_VAL_FLOAT_ADD, val_no, val );
	}

	// フラグ値セット(int val_no, bool bFlag)
	public void addCommand_FlagSet( int val_no, bool bFlag )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_FLAG_SET;
		cd.m_ValueInt[ 0 ]	= val_no;
		cd.m_ValueInt[ 1 ]	= (bFlag) ? 1 : 0;
	}

	// タイマー値をセット(int val_no, float val)
	public void addCommand_TimerSet( int val_no, float val )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= CMD_TIMER_SET;
		cd.m_ValueInt[ 0 ]		= val_no;
		cd.m_ValueFloat[ 0 ]	= val;
	}

	// タイマースタート(int val_no, float val)
	public void addCommand_TimerStart( int val_no, float val )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= CMD_TIMER_SET;
		cd.m_ValueInt[ 0 ]		= val_no;
		cd.m_ValueFloat[ 0 ]	= val;
	}

	// タイマー終了(int val_no)
	public void addCommand_TimerEnd( int val_no )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_TIMER_END;
		cd.m_ValueInt[ 0 ]	= val_no;
	}

	// 待ち時間(float time)
	public void addCommand_WaitTime( float time )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= CMD_WAIT_TIME;
		// initCommand reads this value into m_WaitTimer when the command starts.
		cd.m_ValueFloat[ 0 ]	= time;
	}

	// 読み込み待ち
	public void addCommand_WaitLoad()
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command = CMD_WAIT_LOAD;
	}

	// BGM読み込み(int idx)
	public void addCommand_LoadBgm( int idx )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_LOAD_BGM;
		cd.m_ValueInt[ 0 ]	= idx;
	}

	// BGM開放(int idx)
	public void addCommand_UnloadBgm( int idx )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_UNLOAD_BGM;
		cd.m_ValueInt[ 0 ]	= idx;
	}

	// BGM再生(int idx)
	public void addCommand_PlayBgm( int idx )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= CMD_PLAY_BGM;
		cd.m_ValueInt[ 0 ]	= idx;
	}

	// BGM停止(float fade_time)
	public void addCommand_StopBgm( float fade_time )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= CMD_STOP_BGM;
		cd.m_ValueFloat[ 0 ]	= fade_time;
	}

	// BGM停止待ち
	public void addCommand_WaitStopBgm()
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command = CMD_WAIT_STOP_BGM;
	}

	// BGMファイル名設定
	public void setFileName_Bgm( int idx, string cFileNameBgm )
	{
		// idx must be 0 or 1, because the array has two entries.
		m_FileName_Bgm[ idx ] = cFileNameBgm;
	}
	
	// 現在の値が分岐値であればlabel1、それ以外ならlabel2へジャンプ(cmd, int val_no, int val, int label1, int label2)
	private void addCommand_IfValInt( int cmd, int val_no, int val, int label1, int label2 )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= cmd;
		cd.m_ValueInt[ 0 ]	= label1;
		cd.m_ValueInt[ 1 ]	= label2;
		cd.m_ValueInt[ 2 ]	= val_no;
		cd.m_ValueInt[ 3 ]	= val;
	}
	
	// 現在のfloatの値が分岐値であればlabel1、それ以外ならlabel2へジャンプ(cmd, int val_no, float val, int label1, int label2)
	private void addCommand_IfValFloat( int cmd, int val_no, float val, int label1, int label2 )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= cmd;
		cd.m_ValueInt[ 0 ]		= label1;
		cd.m_ValueInt[ 1 ]		= label2;
		cd.m_ValueInt[ 2 ]		= val_no;
		cd.m_ValueFloat[ 0 ]	= val;
	}
	
	// タイマー時間が値より小さかったらlabel1、それ以外ならlabel2へジャンプ(cmd, int val_no, float val, int label1, int label2)
	private void addCommand_IfTimer( int cmd, int val_no, float val, int label1, int label2 )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= cmd;
		cd.m_ValueInt[ 0 ]		= label1;
		cd.m_ValueInt[ 1 ]		= label2;
		cd.m_ValueInt[ 2 ]		= val_no;
		cd.m_ValueFloat[ 0 ]	= val;
	}

	// デフォルト値へ値設定(cmd, int val_no, int val)
	private void addCommand_ValInt( int cmd, int val_no, int val )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command		= cmd;
		cd.m_ValueInt[ 0 ]	= val_no;
		cd.m_ValueInt[ 1 ]	= val;
	}

	// デフォルト値へ値設定(cmd, int val_no, float val)
	private void addCommand_ValFloat( int cmd, int val_no, float val )
	{
		CommandData cd = getUsableCommandData();
		if( cd == null )
		{
			return;
		}

		cd.m_Command			= cmd;
		cd.m_ValueInt[ 0 ]		= val_no;
		cd.m_ValueFloat[ 0 ]	= val;
	}

	// 使用していないコマンドを取得
	protected CommandData getUsableCommandData()
	{
		// Slots are handed out in order and are not reused until initScript. Once all num_cmd
		// slots are taken, the array access throws IndexOutOfRangeException.
		CommandData cd = m_CmdData[ m_CmdDataNum ];

		m_CmdDataNum++;

		return cd;
	}

	// ラベルからコマンド配列インデックスを取得
	protected int getCommandDataIndexFromLabel( int label )
	{
		int cmd_index = INVALID_LABEL;

		// A linear scan in which the first match wins, so duplicate labels resolve to the
		// earliest. It returns INVALID_LABEL when no label matches.
		for( int i = 0; i < m_CmdData.Length; i++ )
		{
			if( m_CmdData[ i ].m_Command == CMD_LABEL && m_CmdData[ i ].m_ValueInt[ 0 ] == label )
			{
				cmd_index = i;
				break;
			}
		}

		return cmd_index;
	}

	/// <summary>
	/// A record with a fixed four ints and four floats, whose meaning depends on m_Command as laid
	/// out by each add method.
	/// </summary>
	public class CommandData
	{
		/// <summary>
		/// Clearing resets the command to CMD_INVALID, which updateCommand treats as the end of the
		/// script.
		/// </summary>
		public void clear()
		{
			m_Command = CMD_INVALID;
			for( int i = 0; i < m_ValueInt.Length; i++ )
			{
				m_ValueInt[ i ] = 0;
			}
			for( int i = 0; i < m_ValueFloat.Length; i++ )
			{
				m_ValueFloat[ i ] = 0;
			}
		}
		public int		m_Command		= CMD_INVALID;
		public int[]	m_ValueInt		= new int[ 4 ];
		public float[]	m_ValueFloat	= new float[ 4 ];
	};

	// データ
	public const int INVALID_LABEL				= -1;

	/// <summary>
	/// CMD_INVALID marks an empty slot and CMD_END an explicit end, and both stop the script.
	/// </summary>
	protected const int CMD_INVALID				= -1;
	protected const int CMD_END					= 0;

	protected const int CMD_LABEL				= 10;
	protected const int CMD_JUMP_LABEL			= 11;

	protected const int CMD_IF_VAL_INT_EQUAL	= 20;
	protected const int CMD_IF_VAL_INT_LESS		= 21;
	protected const int CMD_IF_VAL_INT_GREAGER	= 22;
	protected const int CMD_IF_VAL_FLOAT_LESS	= 23;
	protected const int CMD_IF_VAL_FLOAT_GREAGER= 24;
	protected const int CMD_IF_FLAG_EQUAL		= 25;
	protected const int CMD_IF_TIMER_LESS		= 26;
	protected const int CMD_IF_TIMER_GREATER	= 27;

	protected const int CMD_VAL_INT_SET			= 30;
	protected const int CMD_VAL_INT_ADD			= 31;
	protected const int CMD_VAL_FLOAT_SET		= 40;
	protected const int CMD_VAL_FLOAT_ADD		= 41;
	protected const int CMD_FLAG_SET			= 50;
	protected const int CMD_TIMER_SET			= 60;
	protected const int CMD_TIMER_START			= 61;
	protected const int CMD_TIMER_END			= 62;

	protected const int CMD_WAIT_TIME			= 70;
	protected const int CMD_WAIT_LOAD			= 71;

	protected const int CMD_LOAD_BGM			= 101;
	protected const int CMD_UNLOAD_BGM			= 102;
	protected const int CMD_PLAY_BGM			= 103;
	protected const int CMD_STOP_BGM			= 104;
	protected const int CMD_WAIT_STOP_BGM		= 105;

	protected const int CMD_USER_TOP			= 10000;

#region _MEMBER_
	// コマンド
	protected CommandData[]			m_CmdData;			// コマンドデータ
	/// <summary>
	/// m_CmdDataNum is both the count of used slots and the next slot to fill, while m_CmdDataIndex
	/// is the command being run.
	/// </summary>
	protected int					m_CmdDataNum;		// 使用したコマンド数
	protected int					m_CmdDataIndex;		// コマンドデータインデックス
	
	protected int[]					m_ValueInt;			// int値
	protected float[]				m_ValueFloat;		// float値
	protected bool[]				m_bFlag;			// フラグ
	protected float[]				m_Timer;			// タイマー

	protected float					m_WaitTimer;		// 待ち時間

	/// <summary>
	/// Each case sets these flags, and the end of the loop body reads them to decide whether to
	/// advance, reinitialise or stop.
	/// </summary>
	protected bool					m_bContinue;		// スクリプト最後まで処理を続けるか
	protected bool					m_bNextCommand;		// 次のコマンドに進むかどうか
	protected bool					m_bResetParam;		// 次のコマンドに進むときに初期化を行うか
	protected bool					m_bInitEach;		// 各コマンド開始時の初期化を行ったかどうか

	protected string[]				m_FileName_Bgm;

	/// <summary>
	/// Set by CMD_END or an empty slot. Once it is true, onUpdate does nothing until initScript
	/// clears it.
	/// </summary>
	protected bool					m_bEnd;
#endregion
};
