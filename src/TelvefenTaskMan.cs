/*
 * Runs tasks through a two-stage lifecycle kept in two static linked lists. addTask initializes a
 * task and queues it in arrival order. Each onUpdate moves tasks that report ready into the main
 * list, which is sorted by priority, then updates them and drops those that report they have
 * ended. onLoad, onRender and onRenderEx walk the lists, and clear shuts every task down.
 */
using Sce.PlayStation.Core;

//タスクリストクラス
public class TelvefenTaskList
{
	/// <summary>
	/// m_Top and m_Tail are sentinel nodes holding no task. Real tasks sit between them, so
	/// insertion and removal never need a special case for an empty list.
	/// </summary>
	private TelvefenTask	m_Top;
	private TelvefenTask	m_Tail;

	//コンストラクタ
	public TelvefenTaskList()
	{
		m_Top = new TelvefenTask();
		m_Tail = new TelvefenTask();

		clear();
	}

	//クリア
	public void 	clear()
	{
		m_Top.m_Next = m_Tail;
		m_Top.m_Prev = null;
		m_Tail.m_Next = null;
		m_Tail.m_Prev = m_Top;
	}

	public TelvefenTask begin()	{ return m_Top.m_Next; }

	public TelvefenTask end()	{ return m_Tail; }

	//追加
	public void 	add( TelvefenTask task_new )
	{
		//優先度に従って挿入
		int	pri = task_new.getPriority();
		bool	bInsert = false;
		// A task is inserted before the first task with a strictly larger priority, so it goes
		// after existing tasks of equal priority. Adding a 3 to 1, 3, 5 gives 1, 3, 3, 5, with the
		// new task as the second 3.
		for( TelvefenTask task = begin();  task != end();  task = task.m_Next ){
			//優先度の値が小さい方が前に来る（手前に表示）
			if( pri < task.getPriority() ){
				//目標地点よりも手前又は手前の手前にくる
				insert( task, task_new );
				bInsert = true;
				break;
			}
		}

		//挿入できなかった場合は後尾に追加
		if( !bInsert ){
			push_back( task_new );
		}
	}

	//挿入
	public void 	insert( TelvefenTask task_target, TelvefenTask task_new )
	{
		//戻りタスクはtask_newが基準
		task_new.m_Prev = task_target.m_Prev;
		task_new.m_Next = task_target;
		// Order matters here: the old predecessor is relinked through task_target.m_Prev before
		// that field is overwritten.
		task_target.m_Prev.m_Next = task_new;
		task_target.m_Prev = task_new;
	}

	//最後尾
	public void 	push_back( TelvefenTask task )
	{
		task.m_Prev         = m_Tail.m_Prev;
		task.m_Next         = m_Tail;
		m_Tail.m_Prev.m_Next = task;
		m_Tail.m_Prev        = task;
	}

	//削除
	public bool 	remove( TelvefenTask task )
	{
		bool	bRemove = false;

		//リストの中にあるか確認
		for( TelvefenTask task_rem = begin();  task_rem != end();  task_rem = task_rem.m_Next ){
			if( task == task_rem ){			//リストにある
				//削除処理
				task.m_Next.m_Prev = task.m_Prev;
				task.m_Prev.m_Next = task.m_Next;
				// The links are cleared, so a caller that is iterating must read m_Next before
				// removing.
				task.m_Next        = null;
				task.m_Prev        = null;
				bRemove = true;
				break;
			}
		}
		return bRemove;
	}
}

//タスク管理のクラス
public class TelvefenTaskMan
{
	public static void 	onInit(){}

	public static void 	onExit()
	{
		clear();
	}

	public static void 	onLoad()
	{
		//新規で登録されたタスク
		for( TelvefenTask task = m_ListNew.begin();  task != m_ListNew.end();  task = task.m_Next ){
			if( task != null ){
				if( task.isInitialized() ){
					if( task.isLoading() ){
						task.onLoad();
					}
				}
			}
		}

		//管理されているタスク
		for( TelvefenTask task = m_List.begin();  task != m_List.end();  task = task.m_Next ){
			if( task != null ){
				if( task.isInitialized() ){
					if( task.isLoading() ){
						task.onLoad();
					}
				}
			}
		}
	}

	public static void 	onUpdate()
	{
		//新規で登録されたタスク
		for( TelvefenTask task = m_ListNew.begin();  task != m_ListNew.end();  ){
			//２回目以降の場合はこれ
			TelvefenTask		task_next = task.m_Next;
			// Promotion stops at the first task that is not ready, so ready tasks queued behind it
			// wait for a later update. task_next is read beforehand because remove clears the
			// links.
			if( !task.isReady() ){
				break;
			}
			m_ListNew.remove( task );

			// Moving a task into m_List places it by priority.
			m_List.add( task );

			task = task_next;
		}

		//管理されているタスク
		for( TelvefenTask task = m_List.begin();  task != m_List.end();  ){
			//２回目以降の場合はこれ
			TelvefenTask		task_next = task.m_Next;

			// A task that reports it has ended gets onExit and leaves the list in this same
			// update, after its final onUpdate.
			if( task.isReady() ){
				//処理を動かす
				task.onUpdate();

				//終了処理
				if( task.isEnd() ){
					task.onExit();
					m_List.remove( task );
				}
			}
			task = task_next;
		}
	}

	public static void 	onRender()
	{
		//管理されているタスク
		for( TelvefenTask task = m_List.begin();  task != m_List.end();  task = task.m_Next ){
			// Only ready tasks in the main list are drawn here, in priority order.
			if( task.isReady() ){
				//処理を動かす
				task.onRender();
			}
		}
	}

	public static void 	onRenderEx()
	{
		//新規で登録されたタスク
		for( TelvefenTask task = m_ListNew.begin();  task != m_ListNew.end();  task = task.m_Next ){
			// Every task in both lists is reached here, including queued tasks that are not yet
			// ready.
			task.onRenderEx();
		}

		//管理されているタスク
		for( TelvefenTask task = m_List.begin();  task != m_List.end();  task = task.m_Next ){
			task.onRenderEx();
		}
	}

	//追加
	public static void 	addTask( TelvefenTask task )
	{
		//初期化処理
		task.onInit();

		//新規で登録されたタスク
		m_ListNew.push_back( task );
	}

	public static void 	clear()
	{
		//管理されているタスク
		for( TelvefenTask task = m_List.begin();  task != m_List.end();  task = task.m_Next ){
			// Every task gets onExit before the lists' sentinels are relinked; the tasks' own
			// links are left as they were.
			task.onExit();
		}
		m_List.clear();
		//新規で登録されたタスク
		for( TelvefenTask task = m_ListNew.begin();  task != m_ListNew.end();  task = task.m_Next ){
			task.onExit();
		}
		m_ListNew.clear();
	}

	//--
	private static TelvefenTaskList	m_List    = new TelvefenTaskList();		//管理しているタスクたち
	/// <summary>
	/// Tasks wait here in arrival order until they report ready.
	/// </summary>
	private static TelvefenTaskList	m_ListNew = new TelvefenTaskList();		//新しく追加されたタスクたち
}
