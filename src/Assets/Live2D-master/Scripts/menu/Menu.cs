/*
 * Base menu animation state machine. chgAnime sets a state and a frame budget, and each Update
 * spends one frame calling the matching UpdateIn, UpdateLoop or UpdateOut hook until the budget
 * reaches zero.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class Menu : MonoBehaviour
	{
		public enum MenuState
		{
			STATE_INIT,
			STATE_IN,
			STATE_LOOP,
			STATE_OUT,
			STATE_END,
		}
		public MenuState State {
			get { return state; }
			set { state = value;}
		}
		public int Frame{
			get{return iFrame;}
		}

		public Menu ()
		{
		}
		/// <summary>
		/// Asking for the current state again is ignored and does not refill the frame count.
		/// </summary>
		public void chgAnime(MenuState _next,int _frame)
		{
			if(_next == State)
			{
				return;
			}
			State = _next;
			iFrame = _frame;
		}
		public void UpdateAnime()
		{
			// For example chgAnime(STATE_IN, 30) gives exactly 30 UpdateIn calls. STATE_INIT and
			// STATE_END have no hook, so their frames pass doing nothing.
			if(iFrame > 0)
			{
				iFrame--;
				UpdateExec();
			}
		}
		public void UpdateExec()
		{
			switch(State)
			{
				case MenuState.STATE_IN:
					UpdateIn();
					break;
				case MenuState.STATE_LOOP:
					UpdateLoop();
					break;
				case MenuState.STATE_OUT:
					UpdateOut();
					break;
			}
		}
		public virtual void UpdateIn(){}
		public virtual void UpdateLoop(){}
		public virtual void UpdateOut(){}
		/// <summary>
		/// Start this instance.
		/// </summary>
		public virtual void Start()
		{

		}
		/// <summary>
		/// Update this instance.
		/// </summary>
		public virtual void Update()
		{
			UpdateAnime ();
		}
		/// <summary>
		/// Raises the GU event.
		/// </summary>
		public virtual void OnGUI ()
		{

		}
		MenuState state = MenuState.STATE_INIT;		//	ステータス
		int iFrame = 0;								//	ステートフレーム
	}
}
