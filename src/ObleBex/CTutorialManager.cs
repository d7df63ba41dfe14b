using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Runs the guided tutorial: it sits on the "TutorialManager" object (kept across scenes) and
	/// shows the steps of CTutorialDataBase one at a time in the "TutorialWin" window. A step ends
	/// when the window reports it done (text read, target clicked) or, in the tutorial battle, when
	/// the battle calls WaitClear; each end moves the tutorial one step on. After the last step the
	/// tutorial's end is sent to the server, whose reply destroys this object.
	///
	/// In the tutorial battle the battle manager pauses for a guided action (SetBattleAction,
	/// SetBattlePause); the battle steps wait for that pause, and ending one lets the battle go on.
	/// </summary>
	public class CTutorialManager : MonoBehaviour
	{
		private const string WINDOW_NAME = "TutorialWin";

		private CTutorialDataBase MemDataBase;
		private CGUITutorial MemWindow;

		// A step is shown and waits for its end.
		private bool MemStepOn;
		private eTutorialDataType MemStepType = eTutorialDataType.None;
		private bool MemEndSent;

		// Tutorial battle.
		public bool MemBattleIng;
		private bool MemBattleAction;
		private bool MemBattlePause;
		private bool MemBattleEnd;
		private bool MemMentEnd;
		private int MemBattleSlot;

		void Start()
		{
			MemDataBase = new CTutorialDataBase(this);
			MemDataBase.SetStartPoint(CPlayerManager.GetInstance.MyPlayerData.MemTutorial);
			WindowOpen();
		}

		/// <summary>
		/// Shows the tutorial window (registering it when the UI has none).
		/// </summary>
		public void WindowOpen()
		{
			if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey(WINDOW_NAME))
			{
				MemWindow = new CGUITutorial();
				MemWindow.DelegateClear(StepClear);
				CNGUIMngr.GetInstance.SetUIClass(WINDOW_NAME, MemWindow, (int)CNGUIMngr.LayerNumber.FIRST, UIAnchor.Side.Center);
			}
			else
			{
				MemWindow = CNGUIMngr.GetInstance.MemGUIList[WINDOW_NAME] as CGUITutorial;
				if (null != MemWindow)
				{
					MemWindow.DelegateClear(StepClear);
				}
			}

			// A step that was shown is shown again on the new window.
			MemStepOn = false;
			// The guide's cover takes over from the town's touch lock: what its finger points at answers.
			CRankBattleManager.GetInstance.MemTownNonTouchUI = false;
			CNGUIMngr.GetInstance.OpenGUI(WINDOW_NAME);
		}

		void Update()
		{
			if (null == MemDataBase || MemEndSent)
			{
				return;
			}

			// The loading screen takes the UI root, and the window's object, with it.
			if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey(WINDOW_NAME) || null == MemWindow || null == MemWindow.MemWin)
			{
				WindowOpen();
				return;
			}

			if (false == MemWindow.MemInit)
			{
				return;
			}

			if (MemStepOn)
			{
				return;
			}

			if (false == MemDataBase.NextDataBeing())
			{
				MemEndSent = true;
				AsyncSocketSampleApp.FrmClient.GetInstance.TutorialSendState((byte)eTutorialState.END);
				return;
			}

			// The step's window or battle state is not there yet.
			if (MemDataBase.NextDataLoadState())
			{
				return;
			}

			// Its target button is not there yet: tried again next frame.
			if (false == MemDataBase.NextDataSetting())
			{
				return;
			}

			CTutorialData data = MemDataBase.GetNextData();
			if (null == data || eTutorialDataType.None == data.MemDataType)
			{
				// A step that shows nothing (it only waited) ends at once.
				StepClear();
				return;
			}

			MemStepOn = true;
			MemStepType = data.MemDataType;
			if (eTutorialDataType.Text != MemStepType)
			{
				MemMentEnd = false;
			}
			MemWindow.SetNextData(data);
		}

		/// <summary>
		/// The shown step ended: the tutorial moves one step on.
		/// </summary>
		private void StepClear()
		{
			MemStepOn = false;

			if (MemBattleIng)
			{
				switch (MemStepType)
				{
					case eTutorialDataType.Text:
						MemMentEnd = true;
						break;
					case eTutorialDataType.BattleAuto:
						MemBattleEnd = true;
						break;
				}
			}

			MemStepType = eTutorialDataType.None;
			MemDataBase.Relese();
			MemDataBase.SavePointCheck();
			MemDataBase.PlusPoint();
		}

		/// <summary>
		/// The current step index.
		/// </summary>
		public int GetPoint()
		{
			return null == MemDataBase ? 0 : MemDataBase.GetPoint();
		}

		/// <summary>
		/// The tutorial is over (the server's reply): the window closes and this object goes.
		/// </summary>
		public void DestroyTutorial()
		{
			MemEndSent = true;
			if (null != MemWindow && null != MemWindow.MemWin)
			{
				MemWindow.Close();
			}
			Destroy(gameObject);
		}

		/// <summary>
		/// Position of target_ in its window's frame, where the finger is placed.
		/// </summary>
		public Vector3 ParentVector(GameObject target_)
		{
			if (null == MemWindow || null == target_)
			{
				return Vector3.zero;
			}
			return MemWindow.ParentVec(target_);
		}

		/// <summary>
		/// The guided action of the battle was done (a skill chosen, an attack over): the battle step
		/// shown ends and the battle goes on.
		/// </summary>
		public void WaitClear()
		{
			if (false == MemStepOn)
			{
				return;
			}

			eTutorialDataType type = MemStepType;
			if (null != MemWindow)
			{
				MemWindow.ReleseData(type);
			}

			// Text, finger and auto steps report their own end through the window.
			if (MemStepOn)
			{
				StepClear();
			}

			if (eTutorialDataType.Text != type)
			{
				MemBattleAction = false;
			}
		}

		public void SubTextOff()
		{
			if (null != MemWindow)
			{
				MemWindow.ActiveSubText(false);
			}
		}

		/// <summary>
		/// Covers the battle's auto button so that it only tells why it is locked.
		/// </summary>
		public bool BattleAutoBackOn()
		{
			if (null == MemWindow || null == MemWindow.MemWin)
			{
				return false;
			}
			return MemWindow.SetAutoBack(true);
		}

		public bool GetBattleAction()
		{
			return MemBattleAction;
		}

		public void SetBattleAction(bool action_)
		{
			MemBattleAction = action_;
		}

		public bool GetBattlePause()
		{
			return MemBattlePause;
		}

		public void SetBattlePause(bool pause_)
		{
			MemBattlePause = pause_;
		}

		public bool GetBattleEnd()
		{
			return MemBattleEnd;
		}

		public void SetBattleEnd(bool end_)
		{
			MemBattleEnd = end_;
		}

		/// <summary>
		/// True once the hint after the guided special attack has been read.
		/// </summary>
		public bool GetMentEnd()
		{
			if (MemMentEnd)
			{
				MemMentEnd = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The ally whose turn the guided step points at, by battle order (1 is slot 0).
		/// </summary>
		public void SetBattleSlot(int order_)
		{
			MemBattleSlot = Mathf.Max(0, order_ - 1);
		}

		public int GetBattleSlot()
		{
			return MemBattleSlot;
		}
	}
}
