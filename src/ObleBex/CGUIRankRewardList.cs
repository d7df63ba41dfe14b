/*
 * Builds an NGUI information window with two tabs, each showing a scrollable list of rows whose
 * labels hold localized text from COtherGameTextXml. Init looks up and caches the close button,
 * the two tab toggles, and two sets of scroll view, grid and scroll bar by child path, and fills
 * every row's labels once, some through string.Format with fixed numbers. Open resets the window
 * to the left tab and registers Close with CNGUIMngr under the window name, and Close removes that
 * registration again. A tab click goes through ClickDelegate, which calls TabSetting only when the
 * tab actually changes; TabSetting shows one set, hides the other, and restyles both tab buttons.
 * Init must run before Open, because TabSetting dereferences the fields that only Init assigns.
 */
namespace ObleBex
{
	using UnityEngine;

	/// <summary>
	/// ランクリワードリスト
	/// </summary>
	public class CGUIRankRewardList : INGUIWin
	{
		#region "eTabState":ウィンドウ描画タイプ
		/// <summary>
		/// ウィンドウ描画タイプ
		/// </summary>
		private enum eTabState
		{
			/// <summary>
			/// TabSetting has no case for NONE, so passing it leaves the window's visibility and
			/// styling as they are.
			/// </summary>
			NONE  = 0,	// 存在しない
			LEFT  = 1,	// リワード
			RIGHT = 2,	// グレード
		}
		#endregion

		/// <summary>
		/// Currently shown tab, compared in ClickDelegate to skip redundant switches; as an enum
		/// field it starts as NONE (value 0) until Open sets LEFT.
		/// </summary>
		private eTabState MemTabState;
		private UIButton  MemCloseBtn;
		/// <summary>
		/// The GameObjects behind these toggles are found by the names "Left" and "Right", which
		/// are the exact strings ClickDelegate compares against.
		/// </summary>
		private UIToggle  MemLeftBtn;
		private UIToggle  MemRightBtn;
		/// <summary>
		/// Scroll view, grid and scroll bar of the left tab; TabSetting always switches these three
		/// on or off together.
		/// </summary>
		private UIScrollView MemRankRewardScroll;
		private UIGrid       MemRankRewardGrid;
		private UIScrollBar  MemRankScrollBar;
		/// <summary>
		/// Scroll view, grid and scroll bar of the right tab, handled as a mirror of the left-tab
		/// set.
		/// </summary>
		private UIScrollView MemGradeScroll;
		private UIGrid       MemGradeGrid;
		private UIScrollBar  MemGradeScrollBar;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CGUIRankRewardList()
		{
		}

		/// <summary>
		/// ロードチェック処理
		/// </summary>
		public override bool BeforeLoading() { return true; }

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void Init()
		{
			// Every lookup here is a slash-separated path relative to the window root; if a path
			// is missing, FindChild yields null and GetComponent throws, so Init stops and the
			// remaining fields stay unassigned. The title label is written once and not cached.
			this.MemWin.transform.FindChild("BattleReward/Title/text").GetComponent<UILabel>().text   = COtherGameTextXml.GetInstance.GetGameTextData(2068);
			this.MemCloseBtn = this.MemWin.transform.FindChild("BattleReward/BattleReward_Close").GetComponent<UIButton>();
			// Assigning onClick with = replaces any handler already on that listener rather than
			// adding another one.
			UIEventListener.Get(this.MemCloseBtn.gameObject).onClick = this.CloseDelegate;
			this.MemLeftBtn = this.MemWin.transform.FindChild("BattleReward/BattleReward_Toggle/Left").GetComponent<UIToggle>();
			this.MemLeftBtn.transform.FindChild("Label").GetComponent<UILabel>().text  = COtherGameTextXml.GetInstance.GetGameTextData(2069);
			this.MemRightBtn = this.MemWin.transform.FindChild("BattleReward/BattleReward_Toggle/Right").GetComponent<UIToggle>();
			this.MemRightBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2093);
			// Both toggles share one handler, which tells them apart only by GameObject name.
			UIEventListener.Get(this.MemLeftBtn.gameObject).onClick  = this.ClickDelegate;
			UIEventListener.Get(this.MemRightBtn.gameObject).onClick = this.ClickDelegate;

			// The grid is looked up under the scroll view, not under the window root, so its path
			// is relative to the scroll.
			this.MemRankRewardScroll = this.MemWin.transform.FindChild("RankRewardScroll").GetComponent<UIScrollView>();
			this.MemRankRewardGrid   = this.MemRankRewardScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
			// Row 01's title is plain text, while rows 02 to 10 format their titles with two
			// numbers.
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_01/Title_Text").GetComponent<UILabel>().text   = COtherGameTextXml.GetInstance.GetGameTextData(2070);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_01/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			// string.Format puts 7 into {0} and 150 into {1} of the fetched template; a template
			// that refers to an index above {1} would throw FormatException here.
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_01/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 7, 150);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_01/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			// Rows 02 to 04 share title template 2071 with argument pairs (2,10), (11,50) and
			// (51,100); their Reward_Text2 pairs go (6,100), (5,80), (4,70).
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_02/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2071), 2, 10);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_02/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_02/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 6, 100);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_02/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_03/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2071), 11, 50);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_03/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_03/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 5, 80);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_03/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_04/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2071), 51, 100);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_04/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_04/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 4, 70);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_04/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			// Row 04_1 has only a single Label and no title or reward texts; it sits between row
			// 04 and row 05 in the grid.
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_04_1/Label").GetComponent<UILabel>().text       = COtherGameTextXml.GetInstance.GetGameTextData(2138);
			// Rows 05 to 10 switch to title template 2072 with pairs (0,1), (2,5), (6,10),
			// (11,20), (21,60), (61,100), and their Reward_Text2 pairs fall from (3,60) to (1,10).
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_05/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 0, 1);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_05/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_05/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 3, 60);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_05/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_06/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 2, 5);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_06/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_06/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 3, 50);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_06/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_07/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 6, 10);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_07/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_07/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 2, 40);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_07/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_08/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 11, 20);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_08/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_08/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 2, 30);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_08/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_09/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 21, 60);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_09/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_09/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 1, 20);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_09/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_10/Title_Text").GetComponent<UILabel>().text   = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 61, 100);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_10/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2073);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_10/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2075), 1, 10);
			this.MemRankRewardGrid.transform.FindChild("BattleReward_Bar_10/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2077);
			// The scroll bar is a sibling of the scroll view under the window root, found by a
			// name that contains a space.
			this.MemRankScrollBar = this.MemWin.transform.FindChild("RankRewardScroll Bar").GetComponent<UIScrollBar>();

			// The grade set follows the same lookup pattern: scroll from the root, grid as the
			// scroll's "Grid" child.
			this.MemGradeScroll = this.MemWin.transform.FindChild("GradeScroll").GetComponent<UIScrollView>();
			this.MemGradeGrid   = this.MemGradeScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
			// Grade rows set no Title_Text; each fills three reward labels, and only row 01 uses
			// template 2089 for Reward_Text2, the rest use 2090.
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_01/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2079);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_01/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2089), 4000);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_01/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2070);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_02/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2080);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_02/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 4000);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_02/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2091);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_03/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2081);
			// From row 03 to row 09, Reward_Text2 gets a lower number and Reward_Text3 an upper
			// one through template 2092, each pair 500 below the previous: 3500/3999, 3000/3499,
			// down to 500/999.
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_03/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 3500);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_03/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 3999);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_04/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2082);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_04/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 3000);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_04/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 3499);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_05/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2083);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_05/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 2500);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_05/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 2999);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_06/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2084);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_06/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 2000);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_06/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 2499);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_07/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2085);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_07/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 1500);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_07/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 1999);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_08/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2086);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_08/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 1000);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_08/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 1499);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_09/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2087);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_09/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 500);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_09/Reward_Text3").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2092), 999);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_10/Reward_Text1").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2088);
			// Row 10 passes 0 as its lower number and, like row 02, uses the unformatted text 2091
			// for Reward_Text3.
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_10/Reward_Text2").GetComponent<UILabel>().text = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2090), 0);
			this.MemGradeGrid.transform.FindChild("BattleReward_Bar_10/Reward_Text3").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2091);
			// Found by the same naming pattern as the rank scroll bar.
			this.MemGradeScrollBar = this.MemWin.transform.FindChild("GradeScroll Bar").GetComponent<UIScrollBar>();
		}

		/// <summary>
		/// オープン処理
		/// </summary>
		public override void Open()
		{
			base.Open();

			// The tab is reset to the left one on every open, so a reopened window does not keep
			// the tab chosen last time.
			this.MemTabState = eTabState.LEFT;
			// TabSetting is called directly because ClickDelegate would skip the work when the
			// state is already LEFT, as it is after an earlier open.
			this.TabSetting(this.MemTabState);

			// The close delegate is keyed by the window's GameObject name; Close removes it with
			// the same name, so that name must not change while the window is open.
			CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name, this.Close);
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public override void Update() {}

		/// <summary>
		/// 閉じる処理
		/// </summary>
		public override void Close()
		{
			// Removal uses the same key that Open registered with.
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(this.MemWin.name);

			base.Close();
		}

		/// <summary>
		/// 閉じるボタンイベント
		/// </summary>
		/// <param name="obj_">GUIウィンドウバックボタンデリゲート</param>
		/// <param name="data_">Param.</param>
		private void CloseDelegate(GameObject obj_, object data_)
		{
			// Both event arguments are ignored; going through Close ensures the CNGUIMngr
			// registration is removed as well.
			this.Close();
		}

		/// <summary>
		/// クリック処理
		/// </summary>
		private void ClickDelegate(GameObject obj_, object data_)
		{
			// Only the names "Left" and "Right" do anything; a click from any other object falls
			// through both branches with no effect.
			if(obj_.name == "Left")
			{
				// Clicking the tab that is already active skips TabSetting, so no visibility
				// change or grid Reposition happens.
				if(this.MemTabState != eTabState.LEFT)
				{
					this.MemTabState = eTabState.LEFT;
					this.TabSetting(this.MemTabState);
				}
			}
			else if(obj_.name == "Right")
			{
				if(this.MemTabState != eTabState.RIGHT)
				{
					this.MemTabState = eTabState.RIGHT;
					this.TabSetting(this.MemTabState);
				}
			}
		}

		/// <summary>
		/// 表示TAB制御
		/// </summary>
		private void TabSetting(eTabState state_)
		{
			// There is no default case, so any state other than LEFT or RIGHT leaves everything
			// unchanged.
			switch(state_)
			{
				case eTabState.LEFT:
				{
					// Show all three parts of the rank set and hide all three parts of the grade
					// set.
					this.MemRankRewardScroll.gameObject.SetActive(true);
					this.MemRankRewardGrid.gameObject.SetActive(true);
					this.MemRankScrollBar.gameObject.SetActive(true);
					this.MemGradeScroll.gameObject.SetActive(false);
					this.MemGradeGrid.gameObject.SetActive(false);
					this.MemGradeScrollBar.gameObject.SetActive(false);
					// Re-lays out the rank grid's rows each time this tab is shown, after its
					// GameObject has been activated.
					this.MemRankRewardGrid.Reposition();
					// The toggle values are set explicitly so the active tab reads true and the
					// other false, whether the switch came from Open or from a click.
					this.MemLeftBtn.gameObject.GetComponent<UIToggle>().value = true;
					this.MemRightBtn.gameObject.GetComponent<UIToggle>().value = false;
					// Active tab style: gradation shown, label at its local origin, color (1,
					// 226/255, 164/255), roughly (1, 0.886, 0.643); the three-argument Color
					// constructor leaves alpha at 1.
					this.MemLeftBtn.transform.FindChild("Gradation").gameObject.SetActive(true);
					this.MemLeftBtn.transform.FindChild("Label").transform.localPosition    = Vector3.zero;
					this.MemLeftBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1.0f, (226.0f/255.0f), (164.0f/255.0f));
					this.MemRightBtn.transform.FindChild("Gradation").gameObject.SetActive(false);
					// Inactive tab style: gradation hidden, label moved 4 units down on y, color
					// (111/255, 90/255, 72/255), roughly (0.435, 0.353, 0.282).
					this.MemRightBtn.transform.FindChild("Label").transform.localPosition    = new Vector3(0.0f, -4.0f, -0.0f);
					this.MemRightBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color((111.0f/255.0f), (90.0f/255.0f), (72.0f/255.0f));
				}
				break;
				case eTabState.RIGHT:
				{
					// Mirror of the LEFT case: hide the rank set and show the grade set.
					this.MemRankRewardScroll.gameObject.SetActive(false);
					this.MemRankRewardGrid.gameObject.SetActive(false);
					this.MemRankScrollBar.gameObject.SetActive(false);
					this.MemGradeScroll.gameObject.SetActive(true);
					this.MemGradeGrid.gameObject.SetActive(true);
					this.MemGradeScrollBar.gameObject.SetActive(true);
					// Re-lays out the grade grid's rows after its GameObject has been activated.
					this.MemGradeGrid.Reposition();
					this.MemLeftBtn.gameObject.GetComponent<UIToggle>().value = false;
					this.MemRightBtn.gameObject.GetComponent<UIToggle>().value = true;
					// Uses the same style values as the LEFT case with the buttons swapped, so a
					// style change must be made in both cases to keep the tabs consistent.
					this.MemRightBtn.transform.FindChild("Gradation").gameObject.SetActive(true);
					this.MemRightBtn.transform.FindChild("Label").transform.localPosition    = Vector3.zero;
					this.MemRightBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1.0f, (226.0f/255.0f), (164.0f/255.0f));
					this.MemLeftBtn.transform.FindChild("Gradation").gameObject.SetActive(false);
					this.MemLeftBtn.transform.FindChild("Label").transform.localPosition    = new Vector3(0.0f, -4.0f, -0.0f);
					this.MemLeftBtn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color((111.0f/255.0f), (90.0f/255.0f), (72.0f/255.0f));
				}
				break;
			}
		}
	}
}
