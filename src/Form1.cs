/*
 * Runs a four-player trick-taking card game in one window, with three computer seats and the user
 * at seat index 3. Rounds 1 to 5 are driven by the A1 state machine and round 6 by A2. Timer
 * ticks, mouse clicks and the pass button each send a TimerState code into whichever machine the
 * current round selects, and the public state field holds the step between calls. StartRound shows
 * the round's rule dialog and then sends START, which deals the cards and picks the first seat.
 * The form also saves and loads games by binary serialization, keeps names and language in an INI
 * file, loads all UI text from a per-language INI file, and asks a web service for newer versions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Web.Services;
using Velvotec.VelvotecWebVersion;

namespace Velvotec
{
	/// <summary>
	/// The game's only form. It holds all game state in its fields and paints the table itself in
	/// DrawDesk.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region DesignerVariables
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem scoreToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpTopicsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.ComponentModel.IContainer components = null;
		internal System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Button passButton;
		private System.Windows.Forms.ToolStripMenuItem newGameToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem roundRulesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem changeAppearanceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem changeLanguageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem playQuabalaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveGameToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadGameToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem BackgroundToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuGameSettingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem velvotecRulesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem playingVelvotecToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem changeNameToolStripMenuItem;
		#endregion

		/// <summary>
		/// Source of cards. Z5 and Z2_5 shuffle it and deal from it, and the appearance dialog
		/// replaces its CardBack.
		/// </summary>
		private Shoe shoe;
		/// <summary>
		/// Current round, from 1 to 6. Values below 6 route events to A1 and 6 routes them to A2;
		/// Z7 increments it after each round.
		/// </summary>
		public int round;
		/// <summary>
		/// Last mouse click in client coordinates. Form1_MouseClick writes it, X1 reads it and Z4_2
		/// resets it to 0,0.
		/// </summary>
		private int x;
		private int y;

		/// <summary>
		/// Table for the current round. It is rebuilt as Desk15 for rounds 1 to 5 and as Desk61 for
		/// round 6, and it is saved together with the players.
		/// </summary>
		public Desc desk = null;
		/// <summary>
		/// Starts empty, so the paint code has nothing to loop over until InitializePlayers fills
		/// four seats.
		/// </summary>
		public Player[] players = new Player[0];
		/// <summary>
		/// Seat to move, counted from 1: Z1 to Z4 set 1 to 4 for players[0] to players[3].
		/// </summary>
		public  int currentPlayer = 3;
		/// <summary>
		/// Each member's number doubles as the resource key of its background image.
		/// </summary>
		public enum Background { Background = 80, Background_Rustic = 81, Blank = 82 };

		/// <summary>
		/// When true, each paint moves AnimationPos one fifth of the way from AnimationBegPos
		/// toward AnimationEndPos.
		/// </summary>
		private bool AnimationDirection;
		private Player AnimationPlayer;
		private Card AnimationCard = null;
		public Point AnimationBegPos = new Point();
		public Point AnimationPos = new Point();
		public Point AnimationEndPos = new Point();
		private int AnimationStep;
		/// <summary>
		/// Pass flags for the three computer seats. A2 sets a flag when a seat that still has cards
		/// cannot play; DrawDesk then shows the pass text once, scores the pass and clears the
		/// flag.
		/// </summary>
		private bool[] pass = new bool[3];
		/// <summary>
		/// Counts drawn passes; DrawDesk sets it back to 0 once it goes above 75.
		/// </summary>
		private int passcount = 0;
		/// <summary>
		/// Step of the active state machine: 0 waits for START, 1 to 3 are computer seats, 4 is the
		/// user, 5 updates the table, and 6 (round 6 only) waits for the pass button. It is public
		/// and is also set by the load and new-game handlers.
		/// </summary>
		public int state = 0;
		/// <summary>
		/// Language file name without its extension. It is read from and written to the settings
		/// INI and added to help link queries.
		/// </summary>
		private string _Lang = "English";
		internal string NpcPlayer1 = "";
		internal string NpcPlayer2 = "";
		internal string NpcPlayer3 = "";
		internal string PlayerName = "";
		/// <summary>
		/// Folder the executable started from; save files and the Lang folder are kept here.
		/// </summary>
		internal string _AppLocation = Application.StartupPath;
		internal string _CommonAppDataDir = Application.CommonAppDataPath;
		/// <summary>
		/// Per-user roaming data folder; the settings INI lives in a subfolder named after the
		/// product.
		/// </summary>
		internal string _UserAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		internal string _ApplicationName = Application.ProductName;
		/// <summary>
		/// Set to true each time a saved game is loaded.
		/// </summary>
		bool flag_save = false;

		#region Languages
		/// <summary>
		/// English defaults, shown until SetLanguage replaces them from a language file. The
		/// internal strings are also read by other forms.
		/// </summary>
		private string db_LanguageHeader = "Languages";
		private string db_LanguageText = "Choose Language";
		private string db_ChangeAppearanceHeader = "Change Appearance";
		private string db_SelectCardDeckText = "Select Card Deck";
		private string db_RandomlyDeck = "Randomly choose deck";
		private string db_ChangeBackgroundHeader = "Choose Background";
		private string db_SelectBackgroundText = "Select Background";
		private string db_Options_A1 = "Options";
		private string db_Options_A2 = "Animation speed";
		private string db_Options_A3 = "Slow";
		private string db_Options_A4 = "Normal";
		private string db_Options_A5 = "Fast";
		private string db_Options_A6 = "Computer player name";
		internal string db_Score_A0 = "Hand";
		internal string db_Score_A1 = "Score";
		internal string db_Score_A2 = "Total:";
		internal string db_Score_A3 = "Round 1";
		internal string db_Score_A4 = "Round 2";
		internal string db_Score_A5 = "Round 3";
		internal string db_Score_A6 = "Round 4";
		internal string db_Score_A7 = "Round 5";
		internal string db_Score_A8 = "Round 6";
		internal string db_Score_A9 = "Round 7";
		private string db_Score_A3_Details = "Don't get any rounds of Tricks";
		private string db_Score_A4_Details = "Don't get any Clubs";
		private string db_Score_A5_Details = "Don't get any Queens";
		private string db_Score_A6_Details = "Don't get the King of Clubs";
		private string db_Score_A7_Details = "Don't get the last Trick";
		private string db_Score_A8_Details = "The Quabala";
		internal string Current_Game_A1 = "Current Game Score";
		internal string Current_Game_A2 = "First Place";
		internal string Current_Game_A3 = "Second Place";
		internal string Current_Game_A4 = "Third Place";
		internal string Current_Game_A5 = "Last Place";
		internal string Current_Game_A6 = "Play Next Round";
		private string db_Restart_A1 = "Warning";
		private string db_Restart_A2 = "Do you want to restart?";
		private string db_CloseApp_A1 = "Save Game";
		private string db_CloseApp_A2 = "Do you want to save the game in progress?";
		private string db_LoadGame_A1 = "Load Game";
		private string db_LoadGame_A2 = "Do you want to load the game?";
		private string db_Button_OK = "OK";
		private string db_Button_Cancel = "Cancel";
		private string db_Button_Quit = "Quit";
		private string db_Name_A1 = "Velvotec";
		private string db_Name_A2 = "What is your Name?";
		private string db_PassMessage = "PASS!!";
		private string db_Upgrade_NewVersion = "There is a new version available for download. Do you wish to upgrade now?";
		private string db_Upgrade_CurrentVersion = "You have the latest version installed";
		private string db_NoSaved = "No saved game";
		internal string db_PlayerScore_Header = "Velvotec - Round Score";
		internal string db_PlayerScore_GameOverHeader = "Game over - Thank you for playing";
		internal string db_PlayerScore_NextRound = "Next Round";
		internal string db_PlayerScore_SaveExit = "Save & Exit Game";
		internal string db_PlayerScore_Exit = "Exit Game";
		internal string db_PlayerScore_NewGame = "New Game";
		internal string db_PlayerScore_Winner = "You won this round!";
		internal string db_PlayerScore_And = "and";
		/// <summary>
		/// Z2_7 replaces the [points] marker with the absolute point value;
		/// db_PlayerScore_LostPoints works the same way.
		/// </summary>
		internal string db_PlayerScore_Gained = "gained [points] points to your score";
		internal string db_PlayerScore_GameOver = "and is game over!";
		internal string db_PlayerScore_ExitWoSave = "Are you sure you wish to exit the game without saving?";
		internal string db_PlayerScore_ExitGame = "Are you sure you wish to exit the game?";
		internal string db_PlayerScore_Exit_2 = "Exit Game";
		internal string db_PlayerScore_RoundWinner = "You won the round";
		internal string db_PlayerScore_RoundSecond = "You became the runner up";
		internal string db_PlayerScore_RoundThird = "3rd place is not bad";
		internal string db_PlayerScore_RoundLost = "You lost the round!";
		internal string db_PlayerScore_LostPoints = "You lost [points] on your score";
		#endregion
		
		/// <summary>
		/// The shoe must exist before Form1_Shown starts the first round and deals from it.
		/// </summary>
		public Form1()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			shoe = new Shoe();
		}

		/// <summary>
		/// Releases the designer components, the timer among them, only when called through Dispose
		/// and not from a finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the menus, timer and pass button, applies text and layout from the form's
		/// resources and wires every handler. Menu text set here is overwritten by SetLanguage when
		/// a language file is found. Nothing sets the timer's Interval, so it keeps the WinForms
		/// default of 100 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playQuabalaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.roundRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.scoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.BackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeAppearanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpTopicsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGameSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.velvotecRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playingVelvotecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.passButton = new System.Windows.Forms.Button();
			this.changeNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.helpToolStripMenuItem});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.newGameToolStripMenuItem,
				this.playQuabalaToolStripMenuItem,
				this.saveGameToolStripMenuItem,
				this.loadGameToolStripMenuItem,
				this.toolStripMenuItem5,
				this.roundRulesToolStripMenuItem,
				this.scoreToolStripMenuItem,
				this.toolStripMenuItem6,
				this.optionsToolStripMenuItem,
				this.BackgroundToolStripMenuItem,
				this.changeAppearanceToolStripMenuItem,
				this.changeLanguageToolStripMenuItem,
				this.changeNameToolStripMenuItem,
				this.toolStripMenuItem1,
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// newGameToolStripMenuItem
			// 
			this.newGameToolStripMenuItem.Name = "newGameToolStripMenuItem";
			resources.ApplyResources(this.newGameToolStripMenuItem, "newGameToolStripMenuItem");
			this.newGameToolStripMenuItem.Click += new System.EventHandler(this.newGameToolStripMenuItem_Click);
			// 
			// playQuabalaToolStripMenuItem
			// 
			this.playQuabalaToolStripMenuItem.Name = "playQuabalaToolStripMenuItem";
			resources.ApplyResources(this.playQuabalaToolStripMenuItem, "playQuabalaToolStripMenuItem");
			this.playQuabalaToolStripMenuItem.Click += new System.EventHandler(this.playQuabalaToolStripMenuItem_Click);
			// 
			// saveGameToolStripMenuItem
			// 
			this.saveGameToolStripMenuItem.Name = "saveGameToolStripMenuItem";
			resources.ApplyResources(this.saveGameToolStripMenuItem, "saveGameToolStripMenuItem");
			this.saveGameToolStripMenuItem.Click += new System.EventHandler(this.saveGameToolStripMenuItem_Click);
			// 
			// loadGameToolStripMenuItem
			// 
			this.loadGameToolStripMenuItem.Name = "loadGameToolStripMenuItem";
			resources.ApplyResources(this.loadGameToolStripMenuItem, "loadGameToolStripMenuItem");
			this.loadGameToolStripMenuItem.Click += new System.EventHandler(this.loadGameToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			// 
			// roundRulesToolStripMenuItem
			// 
			this.roundRulesToolStripMenuItem.Name = "roundRulesToolStripMenuItem";
			resources.ApplyResources(this.roundRulesToolStripMenuItem, "roundRulesToolStripMenuItem");
			this.roundRulesToolStripMenuItem.Click += new System.EventHandler(this.roundRulesToolStripMenuItem_Click);
			// 
			// scoreToolStripMenuItem
			// 
			this.scoreToolStripMenuItem.Name = "scoreToolStripMenuItem";
			resources.ApplyResources(this.scoreToolStripMenuItem, "scoreToolStripMenuItem");
			this.scoreToolStripMenuItem.Click += new System.EventHandler(this.scoreToolStripMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			// 
			// BackgroundToolStripMenuItem
			// 
			this.BackgroundToolStripMenuItem.Name = "BackgroundToolStripMenuItem";
			resources.ApplyResources(this.BackgroundToolStripMenuItem, "BackgroundToolStripMenuItem");
			this.BackgroundToolStripMenuItem.Click += new System.EventHandler(this.BackgroundToolStripMenuItem_Click);
			// 
			// changeAppearanceToolStripMenuItem
			// 
			this.changeAppearanceToolStripMenuItem.Name = "changeAppearanceToolStripMenuItem";
			resources.ApplyResources(this.changeAppearanceToolStripMenuItem, "changeAppearanceToolStripMenuItem");
			this.changeAppearanceToolStripMenuItem.Click += new System.EventHandler(this.changeAppearanceToolStripMenuItem_Click);
			// 
			// changeLanguageToolStripMenuItem
			// 
			this.changeLanguageToolStripMenuItem.Name = "changeLanguageToolStripMenuItem";
			resources.ApplyResources(this.changeLanguageToolStripMenuItem, "changeLanguageToolStripMenuItem");
			this.changeLanguageToolStripMenuItem.Click += new System.EventHandler(this.changeLanguageToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.helpTopicsToolStripMenuItem,
				this.toolStripMenuItem2,
				this.checkForUpdatesToolStripMenuItem,
				this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// helpTopicsToolStripMenuItem
			// 
			this.helpTopicsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuGameSettingsToolStripMenuItem,
				this.velvotecRulesToolStripMenuItem,
				this.playingVelvotecToolStripMenuItem});
			this.helpTopicsToolStripMenuItem.Name = "helpTopicsToolStripMenuItem";
			resources.ApplyResources(this.helpTopicsToolStripMenuItem, "helpTopicsToolStripMenuItem");
			this.helpTopicsToolStripMenuItem.Click += new System.EventHandler(this.helpTopicsToolStripMenuItem_Click);
			// 
			// menuGameSettingsToolStripMenuItem
			// 
			this.menuGameSettingsToolStripMenuItem.Name = "menuGameSettingsToolStripMenuItem";
			resources.ApplyResources(this.menuGameSettingsToolStripMenuItem, "menuGameSettingsToolStripMenuItem");
			this.menuGameSettingsToolStripMenuItem.Click += new System.EventHandler(this.menuGameSettingsToolStripMenuItem_Click);
			// 
			// velvotecRulesToolStripMenuItem
			// 
			this.velvotecRulesToolStripMenuItem.Name = "velvotecRulesToolStripMenuItem";
			resources.ApplyResources(this.velvotecRulesToolStripMenuItem, "velvotecRulesToolStripMenuItem");
			this.velvotecRulesToolStripMenuItem.Click += new System.EventHandler(this.velvotecRulesToolStripMenuItem_Click);
			// 
			// playingVelvotecToolStripMenuItem
			// 
			this.playingVelvotecToolStripMenuItem.Name = "playingVelvotecToolStripMenuItem";
			resources.ApplyResources(this.playingVelvotecToolStripMenuItem, "playingVelvotecToolStripMenuItem");
			this.playingVelvotecToolStripMenuItem.Click += new System.EventHandler(this.playingVelvotecToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// checkForUpdatesToolStripMenuItem
			// 
			this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
			resources.ApplyResources(this.checkForUpdatesToolStripMenuItem, "checkForUpdatesToolStripMenuItem");
			this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// passButton
			// 
			this.passButton.BackColor = System.Drawing.Color.Gray;
			resources.ApplyResources(this.passButton, "passButton");
			this.passButton.Name = "passButton";
			this.passButton.UseVisualStyleBackColor = false;
			this.passButton.Click += new System.EventHandler(this.passButton_Click);
			// 
			// changeNameToolStripMenuItem
			// 
			this.changeNameToolStripMenuItem.Name = "changeNameToolStripMenuItem";
			resources.ApplyResources(this.changeNameToolStripMenuItem, "changeNameToolStripMenuItem");
			this.changeNameToolStripMenuItem.Click += new System.EventHandler(this.changeNameToolStripMenuItem_Click);
			// 
			// Form1
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Green;
			this.Controls.Add(this.passButton);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseClick);
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Actions and conditions
		/// <summary>
		/// Starts rounds 1 to 5. It creates a fresh Desk15 for the current round, resets every
		/// player and shuffles the shoe before dealing. SetCurrentPlayer1 writes the first seat
		/// into state, so it has to run after the hands are full.
		/// </summary>
		private void Z5()
		{
			desk = new Desk15();
			desk.SetRound(round);
			foreach(Player p in players)
			{
				p.Reset();
			}
			shoe.Shuffle();
			// Thirteen passes, each giving one card to every active seat in turn, so four active
			// seats receive 52 cards. The Refresh after each card paints the deal as it happens.
			for(int x = 0; x < 13; x++)
			{
				foreach(Player player in players)
				{
					if(player.Active)
					{
						player.GetHands()[0].Add(shoe.Next());
						this.Refresh();
					}
				}
				this.Refresh();
			}
			// Calculate who goes first
			SetCurrentPlayer1();
		}

		/// <summary>
		/// Computer seat players[0] plays. currentPlayer becomes 1 and the seat chooses a card for
		/// the round against the table. If a card comes back, the seat's hand display is cleared
		/// and the card is put on the desk; a null card leaves the table unchanged.
		/// </summary>
		private void Z1()
		{
			Card card = null;
			currentPlayer = 1;
			card = players[0].GetCardForRound(round, desk);
			if(card != null)
			{
				// Erase the player's hands
				players[0].Clear();
				desk.PutCard(players[0], card);
			}
			this.Refresh();
		}

		/// <summary>
		/// Same steps as Z1 for players[1], with currentPlayer 2.
		/// </summary>
		private void Z2()
		{
			currentPlayer = 2;
			Card card = null;
			card = players[1].GetCardForRound(round, desk);
			if(card != null)
			{
				// Erase the player's hands
				players[1].Clear();
				desk.PutCard(players[1], card);
			}
			this.Refresh();
		}

		/// <summary>
		/// Same steps as Z1 for players[2], with currentPlayer 3.
		/// </summary>
		private void Z3()
		{
			currentPlayer = 3;
			Card card = null;
			card = players[2].GetCardForRound(round, desk);
			if(card != null)
			{
				// Erase the player's hands
				players[2].Clear();
				desk.PutCard(players[2], card);
			}
			this.Refresh();
		}

		/// <summary>
		/// Plays the card the user selected through X1 instead of asking the seat to choose one.
		/// </summary>
		private void Z4()
		{
			Card card = null;
			currentPlayer = 4;
			card = players[3].GetSelected();
			if(card != null)
			{
				// Erase the player's hands
				players[3].Clear();
				desk.PutCard(players[3], card);
			}
			this.Refresh();
		}
		
		/// <summary>
		/// Clears the user's selection after a click on a card the desk refuses.
		/// </summary>
		private void Z4_1()
		{
			players[3].UnMark();
		}

		/// <summary>
		/// Forgets the click position so a later event cannot reuse it.
		/// </summary>
		private void Z4_2()
		{
			x = 0;
			y = 0;
		}

		/// <summary>
		/// Lets the desk process the cards on the table, then repaints.
		/// </summary>
		private void Z6()
		{
			desk.SetPlayerMove();
			this.Refresh();
		}

		/// <summary>
		/// Round is over. Go to next round.
		/// </summary>
		private void Z7()
		{
			// Go to next round
			round++;
			// The dialog gets the round just finished, because round was incremented first:
			// finishing round 3 shows 3, then StartRound starts round 4. After round 5 the value
			// reaches 6, so StartRound hands control to A2.
			frmCurrentGame dlg = new frmCurrentGame(round-1);
			dlg.setHorizontalFormSize();
			dlg.ShowDialog(this);
			Program.form1.StartRound(Program.form1.round);
		}

		/// <summary>
		/// Check to see if at pos y, x is a card
		/// </summary>
		private bool X1()
		{
			// GetCard selects the user's card under the stored click, if there is one. X1 is true
			// only when a card is selected and the desk lets that seat play it.
			players[3].GetCard(x, y);
			Card card = players[3].GetSelected();
			if(card != null)
				return desk.CanMove(players[3], card);
			return false;
		}

		/// <summary>
		/// Check to see if round is over
		/// </summary>
		private bool X2()
		{
			// True only when the CurrentHand count of all four seats is -1. Any other count, 0
			// included, keeps the round going.
			if(players[0].CurrentHand.Count == -1 && players[1].CurrentHand.Count == -1 && players[2].CurrentHand.Count == -1 && players[3].CurrentHand.Count == -1)
				return true;
			return false;
		}

		/// <summary>
		/// Stores the card, direction and player and starts the path at the player's location. It
		/// then repaints five times with 1 ms pauses while DrawDesk draws the card at AnimationPos.
		/// AnimationCard goes back to null at the end so the card stops being drawn.
		/// </summary>
		public void AnimateCard(Card card, bool direction, Player player)
		{
			AnimationCard = card;
			AnimationDirection = direction;
			AnimationPlayer = player;
			AnimationBegPos = player.location;
			AnimationPos = player.location;
			for(int x = 0; x < 5; x++)
			{
				System.Threading.Thread.Sleep(1);
				AnimationStep = x;
				this.Refresh();
			}
			AnimationCard = null;
		}
		#endregion
		#region State machine Round 1-5
		/// <summary>
		/// State machine for rounds 1 to 5, called with a TimerState code. Computer seats act on
		/// any event, while the user seat reacts only to clicks. Each move leads to state 5, which
		/// updates the table and stays there until X2 reports the round over; it then resets to 0
		/// and runs Z7.
		/// </summary>
		public void A1(int e)
		{
			switch(state)
			{
				case 0:
					// Only START deals; state 0 ignores every other event until StartRound sends
					// one.
					if(e == (int)TimerState.START) // Start event
					{
						Z5();
					}
					break;
				case 1: // Player1 state
					Z1();
					state = 5;
					break;
				case 2: // Player2 state
					Z2();
					state = 5;
					break;
				case 3: // Player3 state
					Z3();
					state = 5;
					break;
				case 4: // User state
					// A click on a card the desk refuses only unselects it, so the user stays in
					// state 4 and can click again. Any non-click event here clears the stored
					// click position.
					if(e == (int)TimerState.MOUSECLICK) // Mouse down
					{
						if(X1()) // Move is ok ?
						{
							Z4(); // Put down and again write to screen
							state = 5; // Goto state after move
						}
						else
							Z4_1(); // Unselect card
					}
					else
						Z4_2();
					break;
				case 5: // Updatedesktop
					Z6();
					if(X2())
					{
						// state is reset before Z7 because Z7 starts the next round at once, and
						// its START must find state 0.
						state = 0; // Go back to the init phase for next round
						Z7();
					}
					break;
				default:
					break;
			}
		}
		#endregion
		#region State machine Quabala (Player1, Player2, Player3, Player4seq,  playerWorst, UpdateDesktop, EndPhase)
		/// <summary>
		/// Sets up round 6 with a Desk61 table and deals 13 rounds of cards the same way as Z5.
		/// After the deal, each seat runs AlgorithmNinePosValue on its hand. SetCurrentPlayer6 then
		/// picks the first seat from the dealt hands.
		/// </summary>
		private void Z2_5()
		{
			desk = new Desk61();
			desk.SetRound(round);
			foreach(Player p in players)
			{
				p.Reset();
			}
			shoe.Shuffle();
			for(int x = 0; x < 13; x++)
			{
				foreach(Player player in players)
				{
					if(player.Active)
					{
						player.GetHands()[0].Add(shoe.Next());
						this.Refresh();
					}
				}
				this.Refresh();
			}
			// Calculate Position & Value foreach card
			foreach(Player p in players)
			{
				p.AlgorithmNinePosValue();
			}
			// Calculate who goes first
			SetCurrentPlayer6();
		}

		/// <summary>
		/// Same as Z6: the desk processes the table, then the form repaints.
		/// </summary>
		private void Z2_6()
		{
			desk.SetPlayerMove();
			this.Refresh();
		}

		/// <summary>
		/// Ends round 6. Each seat's total comes from Score[6]. GetRank places the user's total
		/// among the four, lower totals ranking higher, and GetPoints turns rank and total into
		/// game points added to gameScore. Example: totals 4, 6, 8, 2 make the user rank 1 of a sum
		/// of 20, and 0.5 × 20 − 2 = 8 points.
		/// </summary>
		private void Z2_7()
		{
			// Calculate winner
			int score1 = players[0].Score[6];
			int score2 = players[1].Score[6];
			int score3 = players[2].Score[6];
			int score4 = players[3].Score[6];
			int totSum = score1 + score2 + score3 + score4;
			// find rank of the user (player 4)
			int rank = GetRank(4, score1, score2, score3, score4);

			// Update gameScore
			players[3].gameScore += GetPoints(rank, score4, totSum);

			string message;
			// Round Banner
			#region RoundCheck
			if(rank == 1)	// 1st
			{
				message = db_PlayerScore_RoundWinner;
			}
			else if(rank == 2)	// 2nd
			{
				message = db_PlayerScore_RoundSecond;
			}
			else if(rank == 3)	// 3rd
			{
				message = db_PlayerScore_RoundThird;
			}
			else
			{
				message = db_PlayerScore_RoundLost;
			}
			#endregion

			// The rank picks the banner text and the sign of the points picks the gained or lost
			// text; 0 points counts as lost.
			string score_message = string.Empty;

			// Point check
			#region PointCheck
			int points = GetPoints(rank, score4, totSum);
			// Same inputs as the gameScore update, so the number shown equals the amount added.
			if(points > 0)	// Won Round
			{
				score_message = db_PlayerScore_Gained.Replace("[points]", Convert.ToString(Math.Abs(points)));
			}
			else	// Lost
			{
				score_message = db_PlayerScore_LostPoints.Replace("[points]", Convert.ToString(Math.Abs(points)));
			}
			#endregion

			// Show Player Score
			frmPlayerScore dlg = new frmPlayerScore(message, score_message, players[3].gameScore);
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Always returns false.
		/// </summary>
		private bool X2_1()
		{
			return false;
		}

		/// <summary>
		/// Same test as X2: true only when all four hand counts are -1.
		/// </summary>
		private bool X2_2()
		{
			if(players[0].CurrentHand.Count == -1 && players[1].CurrentHand.Count == -1 && players[2].CurrentHand.Count == -1 && players[3].CurrentHand.Count == -1)
				return true;
			return false;
		}

		/// <summary>
		/// Checks whether the user has a playable round-6 card. A hand count below 0 also counts as
		/// true. UnMark runs after the check so the user's hand starts without a marked card.
		/// </summary>
		private bool X2_4()
		{
			this.currentPlayer = 4;
			bool result = players[3].GetCardForRound(6, this.desk) != null;
			if(players[3].CurrentHand.Count < 0)
				result = true;
			players[3].UnMark();
			return result;
		}

		/// <summary>
		/// Check for players[0], with currentPlayer 1. When it returns true, Z1 asks the seat again
		/// for the card to play.
		/// </summary>
		private bool X2_5()
		{
			currentPlayer = 1;
			bool result = players[0].GetCardForRound(6, desk) != null;
			players[0].UnMark();
			return result;
		}

		/// <summary>
		/// Same check for players[1], with currentPlayer 2.
		/// </summary>
		private bool X2_6()
		{
			this.currentPlayer = 2;
			bool result = players[1].GetCardForRound(6, this.desk) != null;
			players[1].UnMark();
			return result;
		}

		/// <summary>
		/// Same check for players[2], with currentPlayer 3.
		/// </summary>
		private bool X2_7()
		{
			this.currentPlayer = 3;
			bool result = players[2].GetCardForRound(6, this.desk) != null;
			players[2].UnMark();
			return result;
		}

		/// <summary>
		/// Hides the pass button once the user has confirmed the pass.
		/// </summary>
		private void Z2_9()
		{
			passButton.Visible = false;
		}

		/// <summary>
		/// Shows the pass button and charges the user one point in slot 5 and in the total slot 6.
		/// The visibility check stops repeated timer ticks from charging again while the button is
		/// already showing.
		/// </summary>
		private void Z2_8()
		{
			if(!passButton.Visible)
			{
				passButton.Visible = true;
				players[3].Score[5]++;
				players[3].Score[6]++;
			}
		}

		/// <summary>
		/// State machine for round 6. Computer seats 1 to 3 check for a playable card and play it;
		/// if they cannot but still hold cards, their pass flag is set for DrawDesk. The user seat
		/// is checked on each timer tick: with no playable card it shows the pass button and waits
		/// in state 6 for BUTTONPUSHED, otherwise clicks play cards as in A1. State 5 updates the
		/// table and, at round end, resets to 0 and runs Z2_7.
		/// </summary>
		public void A2(int e)
		{
			switch(state)
			{
				case 0: // Init
					if(e == (int)TimerState.START) // Start event
					{
						Z2_5();
					}
					break;
				case 1: // Player1 state
					if (X2_5())
						Z1();
					else
					{
						// A seat whose hand count is 0 or less is not flagged, so it neither shows
						// the pass text nor gets charged.
						if(players[0].CurrentHand.Count > 0) // If player is out of all cards is it disqualified
							pass[0] = true;
					}
					state = 5;
					break;
				case 2: // Player2 state
					if (X2_6())	
						Z2();
					else
					{
						if(players[1].CurrentHand.Count > 0) // If player is out of all cards is it disqualified
							pass[1] = true;
					}
					state = 5;
					break;
				case 3: // Player3 state
					if(X2_7())
						Z3();
					else
					{
						if(players[2].CurrentHand.Count > 0) // If player is out of all cards is it disqualified
							pass[2] = true;
					}
					state = 5;
					break;
				case 4: // User state
					if(e == (int)TimerState.TIMEOUT)
					{
						// X2_4 runs first and sets currentPlayer to 4. A hand count below 0 means
						// the user has nothing left, so the machine goes straight to the update
						// state.
						if(!(X2_4() || players[3].CurrentHand.Count < 0)) // No card to play
						{
							Z2_8();
							state = 6;
							break;
						}
						else if (players[3].CurrentHand.Count < 0)
							state = 5;
					}
					// Also reached after a timeout that stayed in state 4; there it falls to Z4_2
					// and clears the click position.
					if(e == (int)TimerState.MOUSECLICK) // Mouse down
					{
						if(X1())
						{
							Z4();
							state = 5;
						}
						else
							Z4_1();
					}
					else
						Z4_2();
					break;
				case 5: // Update desktop
					Z2_6();
					if(X2_2()) // Round is over
					{
						state = 0; // Go back to the init phase for next round
						Z2_7();
					}
					break;
				// Any event other than the button press leaves the machine waiting here.
				case 6: // Do you have a 7 of Clubs ?
					if(e == (int)TimerState.BUTTONPUSHED)
					{
						Z2_9();
						state = 5;
					}
					break;
				default:
					break;
			}
		}
		#endregion

		private void OnIdle(object sender, System.EventArgs e)
		{
		}

		#region Determine who is first player
		/// <summary>
		/// Sets state to the first seat's Number + 1. In round 1 the seat holding the Two of Clubs
		/// starts; if no hand holds it, state is left unchanged. Later rounds start with the seat
		/// that scored least in the previous round, read from Score[round-2], so round 2 reads
		/// Score[0].
		/// </summary>
		public void SetCurrentPlayer1()
		{
			if(round == 1)	//Check for 2 Club
			{
				foreach (Player player in this.players)
				{
					foreach(Card card in player.CurrentHand)
					{
						if(card.Suit == Card.Suits.Clubs && card.FaceValue == Card.CardType.Two)
						{
							this.state = player.Number + 1;
							return;
						}
					}
				}
			}
			else	//Check for round 2...5
			{
				int lastPlayer = players[0].Number;
				int playerScore = players[0].Score[round-2];
				foreach (Player player in players)
				{
					// Only a strictly lower score takes the lead, so a tie keeps the earlier seat.
					// Example: previous scores 3, 1, 1, 5 pick seat 1, and state becomes 2.
					if (player.Score[round-2] < playerScore)
					{
						lastPlayer = player.Number;
						playerScore = player.Score[round-2];
					}
				}
				state = lastPlayer + 1;
			}
		}

		public void SetCurrentPlayer6()
		{
			// If any seat has a nonzero total, each seat whose Score[round-2] is not above the
			// running minimum is checked for a Seven. A seat holding one takes the lead and lowers
			// the minimum; in round 6 that slot is Score[4].
			if(players[0].Score[6] != 0 || players[1].Score[6] != 0 || players[2].Score[6] != 0 || players[3].Score[6] != 0)
			{
				// Set lastplayer to player[1]
				int lastPlayer = players[0].Number + 1;
				// The start value players[0].Number + 1 is 1, so when no seat qualifies, state
				// ends as 2.
				int playerScore = players[0].Score[round-2];
				foreach (Player player in players)
				{
					// If one player have no more score than the last found, lastPlayer is assigned
					if(player.Score[round-2] <= playerScore)
					{
						// Search the hand of the player for a Seven
						foreach(Card card in player.CurrentHand)
						{
							if(card.FaceValue == Card.CardType.Seven)
							{
								lastPlayer = player.Number;
								playerScore = player.Score[round-2];
								// Break out if we found the Seven
								break;
							}
						}
					}
				}
				state = lastPlayer + 1;
			}
			else
			{
				// First round, starts with the Seven of club
				foreach(Player player in this.players)
				{
					// Seek for the Seven of Clubs ...
					foreach(Card card in player.CurrentHand)
					{
						// With every total at 0, the holder of the Seven of Clubs starts. If
						// nobody holds it, state is left unchanged.
						if(card.Suit == Card.Suits.Clubs && card.FaceValue == Card.CardType.Seven)
						{
							state = player.Number + 1;
							return;
						}
					}
				}
			}
		}
		#endregion

		#region Start a round
		/// <summary>
		/// Shows the rule dialog for rounds 1 to 6 and, once it closes, sends START to A1 for
		/// rounds 1 to 5 or to A2 for round 6. Any other number creates the dialog but shows
		/// nothing and sends no event. START deals only when state is 0, so callers set state
		/// first.
		/// </summary>
		public void StartRound(int numround)
		{
			Form2 Dlg = new Form2();
			switch(numround)
			{
				case 1:
					Dlg.Text = db_Score_A3;
					Dlg.SetInfo(db_Score_A3_Details);
					Dlg.ShowDialog(this);
					A1((int)TimerState.START);
					break;
				case 2:
					Dlg.Text = db_Score_A4;
					Dlg.SetInfo(db_Score_A4_Details);
					Dlg.ShowDialog(this);
					A1((int)TimerState.START);
					break;
				case 3:
					Dlg.Text = db_Score_A5;
					Dlg.SetInfo(db_Score_A5_Details);
					Dlg.ShowDialog(this);
					A1((int)TimerState.START);
					break;
				case 4:
					Dlg.Text = db_Score_A6;
					Dlg.SetInfo(db_Score_A6_Details);
					Dlg.ShowDialog(this);
					A1((int)TimerState.START);
					break;
				case 5:
					Dlg.Text = db_Score_A7;
					Dlg.SetInfo(db_Score_A7_Details);
					Dlg.ShowDialog(this);
					A1((int)TimerState.START);
					break;
				case 6:
					Dlg.Text = db_Score_A8;
					Dlg.SetInfo(db_Score_A8_Details);
					Dlg.ShowDialog(this);
					A2((int)TimerState.START);
					break;
			}
		}
		#endregion

		/// <summary>
		/// On Yes, the four players and the desk are serialized, in that order, to a file named
		/// after the user in the startup folder, and the game exits. No exits without saving, and
		/// Cancel leaves the game running. Both exit paths first remove the Closing handler so
		/// Application.Exit does not ask the same question again.
		/// </summary>
		internal void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DialogResult answer = MessageBox.Show(db_CloseApp_A2, db_CloseApp_A1, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (answer == DialogResult.Yes)
			{
				ArrayList objArray = new ArrayList();
				objArray.Add(players[0]);
				objArray.Add(players[1]);
				objArray.Add(players[2]);
				objArray.Add(players[3]);
				objArray.Add(desk);
				BinaryFormatter formatter = new BinaryFormatter();
				// FileMode.Create replaces any earlier save under the same user name.
				Stream stream = new FileStream(_AppLocation + "\\" + players[3].name + ".dat", FileMode.Create, FileAccess.Write, FileShare.None);
				formatter.Serialize(stream, objArray);
				stream.Close();
				this.Closing -= new System.ComponentModel.CancelEventHandler(this.Form1_Closing); // Answered already
				Application.Exit();
			}
			else if (answer == DialogResult.No)
			{
				this.Closing -= new System.ComponentModel.CancelEventHandler(this.Form1_Closing); // Answered already
				Application.Exit();
			}
			else if (answer == DialogResult.Cancel)
			{

			}
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmAbout dlg = new frmAbout();
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Creates the seats: three computer players and the human at index 3, each with a fixed
		/// screen position and a named back image. Number is set to the index, so state = Number +
		/// 1 maps each seat to Z1 to Z4. Only indexes 0 to 3 have a case; callers in this class
		/// pass 4.
		/// </summary>
		private void InitializePlayers(int numPlayers)
		{
			players = new Player[numPlayers];
			for(int x = 0; x < numPlayers; x++)
			{
				NumericUpDown op = null;
				switch(x)
				{
					case 0:
						players[x] = new Player(new Point(15, 220), "player1_back", 5000, op, Player.playerType.computer);
						players[x].Active = true;
						break;
					case 1:
						players[x] = new Player(new Point(250, 35), "player2_back", 5000, op, Player.playerType.computer);
						players[x].Active = true;
						break;
					case 2:
						players[x] = new Player(new Point(520, 220), "player3_back", 5000, op, Player.playerType.computer);
						players[x].Active = true;
						break;
					case 3:
						players[x] = new Player(new Point(250, 530), "player4_back", 5000, op, Player.playerType.human);
						players[x].Active = true;
						break;
				}
				players[x].Number = x;
			}
			this.Refresh();
		}

		/// <summary>
		/// Labels the options dialog with the current language strings before showing it.
		/// </summary>
		private void optionsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frm_Options settingsDlg = new frm_Options();
			settingsDlg.btnCancel.Text = db_Button_Cancel;
			settingsDlg.btnOK.Text = db_Button_OK;
			settingsDlg.Text = db_Options_A1;
			settingsDlg.groupBox1.Text = db_Options_A2;
			settingsDlg.radioButton1.Text = db_Options_A3;
			settingsDlg.radioButton2.Text = db_Options_A4;
			settingsDlg.radioButton3.Text = db_Options_A5;
			settingsDlg.groupBox2.Text = db_Options_A6;
			settingsDlg.ShowDialog(this);
		}

		/// <summary>
		/// Shows the score dialog for the current round.
		/// </summary>
		private void scoreToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmCurrentGame dlg = new frmCurrentGame(round, 1);
			dlg.setHorizontalFormSize();
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// DoubleBuffered smooths the many Refresh calls made during dealing and animation.
		/// Enabling the timer starts TIMEOUT events, which state 0 ignores until Form1_Shown starts
		/// a round.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			round = 1;
			this.DoubleBuffered = true;
			this.timer1.Enabled = true;
		}

		/// <summary>
		/// Asks the same three-way question as the Exit menu when the window is closed. Yes saves
		/// in the same layout; Cancel sets e.Cancel so the window stays open.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DialogResult answer = MessageBox.Show(db_CloseApp_A2, db_CloseApp_A1, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (answer == DialogResult.Yes)
			{
				ArrayList objArray = new ArrayList();
				objArray.Add(players[0]);
				objArray.Add(players[1]);
				objArray.Add(players[2]);
				objArray.Add(players[3]);
				objArray.Add(desk);
				BinaryFormatter formatter = new BinaryFormatter();
				Stream stream = new FileStream(_AppLocation + "\\" + players[3].name + ".dat", FileMode.Create, FileAccess.Write, FileShare.None);
				formatter.Serialize(stream, objArray);
				stream.Close();
				e.Cancel = false;
			}
			else if (answer == DialogResult.No)
			{
				e.Cancel = false;
			}
			else if (answer == DialogResult.Cancel)
			{
				e.Cancel = true;
			}
		}	
		#region Draw Desk
		/// <summary>
		/// Paints all hands, then pass messages for flagged computer seats, then the table, then
		/// the moving card on top. Drawing a pass message also adds one to that seat's slots 5 and
		/// 6 and clears its flag, so each pass is shown for a single paint and scored once.
		/// </summary>
		private void DrawDesk(Graphics drawingSurface)
		{
			foreach (Player player in players)
				player.DrawHands(drawingSurface, false);

			System.Drawing.Font Msgfont = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Bold);
			for(int x = 0; x < 3; x++)
			{
				if(pass[x] == true)
				{
					switch(x)
					{
						case 0:
							// Seats 0 and 2 put the text above their location and seat 1 puts it
							// to the left, offset by the measured text size plus a small gap.
							drawingSurface.DrawString(db_PassMessage, Msgfont, Brushes.Red, players[x].location.X, players[x].location.Y-drawingSurface.MeasureString(db_PassMessage, Msgfont).Height - 5);
							break;
						case 1:
							drawingSurface.DrawString(db_PassMessage, Msgfont, Brushes.Red, players[x].location.X-drawingSurface.MeasureString(db_PassMessage, Msgfont).Width - 10 , players[x].location.Y);
							break;
						case 2:
							drawingSurface.DrawString(db_PassMessage, Msgfont, Brushes.Red, players[x].location.X, players[x].location.Y-drawingSurface.MeasureString(db_PassMessage, Msgfont).Height - 5);
							break;
					}
					players[x].Score[5]++;	// The Quabala
					players[x].Score[6]++;	// The total
					pass[x] = false;
					passcount++;
				}
			}
			Msgfont.Dispose();
			if (passcount > 75)
				passcount = 0;
			// desk stays null until the first deal.
			if (desk != null) 
				desk.Draw(drawingSurface);
			if (AnimationDirection)
			{
				// Each paint moves one fifth of the full distance, give or take integer division.
				// Example: begin 0 and end 100 on X give 20, 40, 60, 80, 100.
				AnimationPos.X = AnimationPos.X + (AnimationEndPos.X - AnimationBegPos.X) / 5;
				AnimationPos.Y = AnimationPos.Y + (AnimationEndPos.Y - AnimationBegPos.Y) / 5;
			}
			if (AnimationCard != null)
				AnimationCard.Draw(drawingSurface, AnimationPos, true, false, false);
		}
		#endregion
		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawDesk(e.Graphics);
		}

		/// <summary>
		/// Stores the click position for X1, sends MOUSECLICK to the machine for the current round,
		/// then repaints.
		/// </summary>
		private void Form1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			x = e.X;
			y = e.Y;
			if (round < 6)
				A1((int)TimerState.MOUSECLICK);
			else
				A2((int)TimerState.MOUSECLICK);
			this.Refresh();
		}

		/// <summary>
		/// Shows the current score, then starts round 6.
		/// </summary>
		private void EndRound()
		{
			frmCurrentGame dlg = new frmCurrentGame(round);
			dlg.setHorizontalFormSize();
			dlg.ShowDialog(this);
			StartRound(6);
		}

		#region Timer
		/// <summary>
		/// Each tick sends TIMEOUT. This moves the computer seats and the table update forward, and
		/// in round 6 it checks whether the user must pass.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (round < 6)
				A1((int)TimerState.TIMEOUT);
			else
				A2((int)TimerState.TIMEOUT);
		}
		#endregion

		private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}

		/// <summary>
		/// Startup order matters: seats must exist before ReadFromIni writes names into them, and
		/// the language is applied only after _Lang has been read. An empty user name opens the
		/// name dialog, and the settings are then written back. If a save file for that name
		/// exists, the user can resume it; otherwise round 1 starts. The update check then runs on
		/// a background thread.
		/// </summary>
		private void Form1_Shown(object sender, EventArgs e)
		{
			LicenseControl.Reg.RegStart ("LICENSE_APP_ID", 1);
			InitializePlayers(4);
			ReadFromIni();
			SetLanguage();
			if (players[3].name.Length < 1)
			{
				frm_Name dlg = new frm_Name(0);
				dlg.Text = db_Name_A1;
				dlg.label1.Text = db_Name_A2;
				dlg.btnQuit.Text = db_Button_Quit;
				dlg.btnOK.Text = db_Button_OK;
				dlg.ShowDialog(this);
			}
			WriteToIni();
			if (File.Exists(_AppLocation + "\\" + players[3].name + ".dat"))
			{
				DialogResult answer = MessageBox.Show(db_LoadGame_A2, db_LoadGame_A1, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (answer == DialogResult.Yes)
				{
					ArrayList objArray = new ArrayList();
					BinaryFormatter formatter = new BinaryFormatter();
					Stream stream = File.OpenRead(_AppLocation + "\\" + players[3].name + ".dat");
					// The casts must follow the save layout: indexes 0 to 3 are players and index
					// 4 is the desk.
					objArray = (ArrayList)formatter.Deserialize(stream);
					stream.Close();
					flag_save = true;
					players[0] = (Player)objArray[0];
					players[1] = (Player)objArray[1];
					players[2] = (Player)objArray[2];
					players[3] = (Player)objArray[3];
					desk = (Desc)objArray[4];
					round = desk.GetRound();
					// With state 5, the START sent by StartRound updates the table instead of
					// dealing.
					state = 5;
					this.Refresh();
					StartRound(desk.GetRound());
				}
				else
				{
					// Declining deletes the save, so it cannot be resumed later.
					File.Delete(_AppLocation + "\\" + players[3].name + ".dat");
					round = 1;
					StartRound(1);
				}
			}
			else
			{
				round = 1;
				StartRound(1);
			}
			Thread updateCheck = new Thread(CheckForUpdatesAfterStart);
            updateCheck.IsBackground = true; // Ends with the game
            updateCheck.Start();
		}

        /// <summary>
        /// Waits three seconds, asks the version web service for the latest version, and offers the
        /// download page if that version is newer by System.Version comparison. The method is
        /// static, so it reads the message text through Program.form1. Every exception is
        /// swallowed, including a network failure or an unparsable version.
        /// </summary>
        private static void CheckForUpdatesAfterStart()
        {
            try
            {
                Thread.Sleep(3000);
                string machineName = Environment.MachineName;
                string version = Application.ProductVersion;
                VelvotecNewVersion version_check = new VelvotecNewVersion();
                string check_version = version_check.CheckVersion(version, machineName).ToString();
                if (new Version(check_version) > new Version(version))
                {
                    if (MessageBox.Show(Program.form1.db_Upgrade_NewVersion, "Velvotec", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        try
                        {
                            System.Diagnostics.Process.Start("http://www.cardgame.example/dl.aspx");
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Hides the button and sends BUTTONPUSHED; A2 acts on it only in state 6.
        /// </summary>
        private void passButton_Click(object sender, EventArgs e)
        {
            passButton.Visible = false;
            A2((int)TimerState.BUTTONPUSHED);
        }

		private void quoteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{

		}
        /// <summary>
        /// After confirmation, returns to round 1 with state 0 so StartRound's START deals. It also
        /// hides the pass button, builds new seats and reloads names from the INI.
        /// </summary>
        internal void newGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(db_Restart_A2, db_Restart_A1, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                round = 1;
                state = 0;
                passButton.Visible = false;
                InitializePlayers(4);
                ReadFromIni();
                StartRound(1);
            }
        }
        #region Read/Write INI
        /// <summary>
        /// Reads the four seat names and the language from cards.ini in the per-user folder,
        /// creating the folder if needed. If the file is missing, it sets default computer names
        /// and an empty user name, which makes Form1_Shown ask for a name, and writes the file.
        /// </summary>
        internal void ReadFromIni()
        {
            string DIR = _UserAppDataFolder + "\\" + _ApplicationName;
            IniFile myIni = new IniFile(DIR + "\\cards.ini");
            if (!Directory.Exists(DIR))
            {
                Directory.CreateDirectory(DIR);
            }
            if (File.Exists(DIR + "\\cards.ini"))
            {
                players[0].name = myIni.IniReadValue("Players", "P0");
                players[1].name = myIni.IniReadValue("Players", "P1");
                players[2].name = myIni.IniReadValue("Players", "P2");
                players[3].name = myIni.IniReadValue("Players", "P3");
                _Lang = myIni.IniReadValue("Language", "Default");
            }
            else
            {
                players[0].name = "Joe";
                players[1].name = "Averal";
                players[2].name = "William";
                players[3].name = "";
                WriteToIni();
            }
        }

        /// <summary>
        /// Writes the four seat names and the language. If the folder had to be created,
        /// placeholder names go in first and the try block then overwrites them with the current
        /// names; write errors there are ignored.
        /// </summary>
        internal void WriteToIni()
        {
            string DIR = _UserAppDataFolder + "\\" + _ApplicationName;
            IniFile myIni = new IniFile(DIR + "\\cards.ini");
            if (!Directory.Exists(DIR))
            {
                Directory.CreateDirectory(DIR);
                myIni.IniWriteValue("Players", "P0", "West");
                myIni.IniWriteValue("Players", "P1", "North");
                myIni.IniWriteValue("Players", "P2", "East");
                myIni.IniWriteValue("Players", "P3", Program.form1.players[3].name);
                myIni.IniWriteValue("Language", "Default", _Lang);
            }
            try
            {
                myIni.IniWriteValue("Players", "P0", Program.form1.players[0].name);
                myIni.IniWriteValue("Players", "P1", Program.form1.players[1].name);
                myIni.IniWriteValue("Players", "P2", Program.form1.players[2].name);
                myIni.IniWriteValue("Players", "P3", Program.form1.players[3].name);
                myIni.IniWriteValue("Language", "Default", _Lang);
            }
            catch
            {
            }
        }
        #endregion
        #region Menu Item Events
        /// <summary>
        /// Shows the rule dialog for the current round without sending any event.
        /// </summary>
        private void roundRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form2 Dlg = new Form2();
            switch (round)
            {
                case 1:
                    Dlg.Text = db_Score_A3;
                    Dlg.SetInfo(db_Score_A3_Details);
                    Dlg.ShowDialog(this);
                    break;
                case 2:
                    Dlg.Text = db_Score_A4;
                    Dlg.SetInfo(db_Score_A4_Details);
                    Dlg.ShowDialog(this);
                    break;
                case 3:
                    Dlg.Text = db_Score_A5;
                    Dlg.SetInfo(db_Score_A5_Details);
                    Dlg.ShowDialog(this);
                    break;
                case 4:
                    Dlg.Text = db_Score_A6;
                    Dlg.SetInfo(db_Score_A6_Details);
                    Dlg.ShowDialog(this);
                    break;
                case 5:
                    Dlg.Text = db_Score_A7;
                    Dlg.SetInfo(db_Score_A7_Details);
                    Dlg.ShowDialog(this);
                    break;
                case 6:
                    Dlg.Text = db_Score_A8;
                    Dlg.SetInfo(db_Score_A8_Details);
                    Dlg.ShowDialog(this);
                    break;
            }
        }

        /// <summary>
        /// Shoe.GetByName looks up the chosen item's text and the result becomes the card back.
        /// Nothing changes on Cancel or when no item is selected.
        /// </summary>
        private void changeAppearanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmChangeAppearance dlg = new frmChangeAppearance();
            dlg.btnCancel.Text = db_Button_Cancel;
            dlg.btnOK.Text = db_Button_OK;
            dlg.Text = db_ChangeAppearanceHeader;
            dlg.label1.Text = db_SelectCardDeckText;
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                if (dlg.lstvCardDeck.SelectedItems.Count > 0)
                {
                    shoe.CardBack = Shoe.GetByName(dlg.lstvCardDeck.SelectedItems[0].Text);
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Lists every .ini file in the Lang folder, creating the folder if it is absent, and cuts
        /// the last four characters so French.ini shows as French. On OK, the choice is applied and
        /// saved to the settings INI.
        /// </summary>
        private void changeLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frm_Languages dlg = new frm_Languages(_Lang);
            dlg.btnCancel.Text = db_Button_Cancel;
            dlg.btnOK.Text = db_Button_OK;
            dlg.Text = db_LanguageHeader;
            dlg.label1.Text = db_LanguageText;
            if (!Directory.Exists(_AppLocation + "//Lang"))
            {
                Directory.CreateDirectory(_AppLocation + "//Lang");
            }
            dlg.comboBox1.Items.Clear();
            DirectoryInfo dirInfo = new DirectoryInfo(_AppLocation + "//Lang");
            FileInfo[] Lang = dirInfo.GetFiles("*.ini");
            foreach (FileInfo file in Lang)
            {
                dlg.comboBox1.Items.Add(file.Name.Substring(0,file.Name.Length-4));
            }
            dlg.comboBox1.Text = _Lang;
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                _Lang = dlg.comboBox1.Text;
                // Update language
                SetLanguage();
                WriteToIni();
            }
        }

        /// <summary>
        /// Loads all menu and message text from Lang\&lt;_Lang&gt;.ini. If that file does not
        /// exist, it shows an error and sets _Lang back to English without reloading, so the
        /// current strings stay. Sections: Menu holds the top menus, A0 and A1 the File and Help
        /// items, A2 the round score text, A3 messages and the pass button, and Dialogs the rest.
        /// </summary>
        private void SetLanguage()
        {
                if (!File.Exists(_AppLocation + "\\Lang\\" + _Lang + ".ini"))
                {
                    MessageBox.Show("Language file have been removed or is unreadable", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _Lang = "English";
                }
                else
                {
                    #region New language code
                    string DIR = _AppLocation + "\\Lang";
                    IniFile myIni = new IniFile(DIR + "\\" + _Lang + ".ini");

                    fileToolStripMenuItem.Text = myIni.IniReadValue("Menu", "A0");
                    helpToolStripMenuItem.Text = myIni.IniReadValue("Menu", "A1");

                    newGameToolStripMenuItem.Text = myIni.IniReadValue("A0", "B1");
                    playQuabalaToolStripMenuItem.Text = myIni.IniReadValue("A0", "B2");
                    roundRulesToolStripMenuItem.Text = myIni.IniReadValue("A0", "B3");
                    scoreToolStripMenuItem.Text = myIni.IniReadValue("A0", "B4");
                    optionsToolStripMenuItem.Text = myIni.IniReadValue("A0", "B5");
                    changeAppearanceToolStripMenuItem.Text = myIni.IniReadValue("A0", "B6");
                    changeLanguageToolStripMenuItem.Text = myIni.IniReadValue("A0", "B7");
					changeNameToolStripMenuItem.Text = myIni.IniReadValue("Dialogs", "ChangeName");
                    exitToolStripMenuItem.Text = myIni.IniReadValue("A0", "B8");
                    saveGameToolStripMenuItem.Text = myIni.IniReadValue("A0", "B9");
                    loadGameToolStripMenuItem.Text = myIni.IniReadValue("A0", "B10");
                    BackgroundToolStripMenuItem.Text = myIni.IniReadValue("A0", "B11");
                    helpTopicsToolStripMenuItem.Text = myIni.IniReadValue("A1", "B1");
                    checkForUpdatesToolStripMenuItem.Text = myIni.IniReadValue("A1", "B2");
                    aboutToolStripMenuItem.Text = myIni.IniReadValue("A1", "B3");
                    velvotecRulesToolStripMenuItem.Text = myIni.IniReadValue("A1", "B4");
                    menuGameSettingsToolStripMenuItem.Text = myIni.IniReadValue("A1", "B5");
                    playingVelvotecToolStripMenuItem.Text = myIni.IniReadValue("A1", "B6");

                    //A2 PlayerScore
                    db_PlayerScore_Header = myIni.IniReadValue("A2", "B1");
                    db_PlayerScore_GameOverHeader = myIni.IniReadValue("A2", "B2");
                    db_PlayerScore_NextRound = myIni.IniReadValue("A2", "B3");
                    db_PlayerScore_SaveExit = myIni.IniReadValue("A2", "B4");
                    db_PlayerScore_Exit  = myIni.IniReadValue("A2", "B5");
                    db_PlayerScore_NewGame  = myIni.IniReadValue("A2", "B6");
                    db_PlayerScore_Winner = myIni.IniReadValue("A2", "B7");
                    db_PlayerScore_And = myIni.IniReadValue("A2", "B8");
                    db_PlayerScore_Gained = myIni.IniReadValue("A2", "B9");
                    db_PlayerScore_GameOver = myIni.IniReadValue("A2", "B10");
                    db_PlayerScore_ExitWoSave = myIni.IniReadValue("A2", "B11");
                    db_PlayerScore_ExitGame = myIni.IniReadValue("A2", "B12");
                    db_PlayerScore_Exit_2 = myIni.IniReadValue("A2", "B13");
                    db_PlayerScore_RoundWinner = myIni.IniReadValue("A2", "B14");
                    db_PlayerScore_RoundSecond = myIni.IniReadValue("A2", "B15");
                    db_PlayerScore_RoundThird = myIni.IniReadValue("A2", "B16");
                    db_PlayerScore_RoundLost = myIni.IniReadValue("A2", "B17");
                    db_PlayerScore_LostPoints = myIni.IniReadValue("A2", "B18");
                    

                    //A3 Messages to users
                    db_Upgrade_NewVersion = myIni.IniReadValue("A3", "B1");
                    db_Upgrade_CurrentVersion = myIni.IniReadValue("A3", "B2");
                    db_NoSaved = myIni.IniReadValue("A3", "B3");
					passButton.Text = myIni.IniReadValue("A3", "B4");
					db_PassMessage = myIni.IniReadValue("A3", "B5");
                    
                    //Dialogs

                    db_LanguageHeader = myIni.IniReadValue("Dialogs", "LanguageHeader");
                    db_LanguageText = myIni.IniReadValue("Dialogs", "LanguageLabel");

                    db_ChangeAppearanceHeader = myIni.IniReadValue("Dialogs", "ChangeAppearanceHeader");
                    db_SelectCardDeckText = myIni.IniReadValue("Dialogs", "SelectCardDeckText");
                    db_RandomlyDeck = myIni.IniReadValue("Dialogs", "RandomlyDeck");

                    db_ChangeBackgroundHeader = myIni.IniReadValue("Dialogs", "ChangeBackgroundHeader");
                    db_SelectBackgroundText = myIni.IniReadValue("Dialogs", "SelectBackgroundText");

                    db_Options_A1 = myIni.IniReadValue("Dialogs", "Options_A1");
                    db_Options_A2 = myIni.IniReadValue("Dialogs", "Options_A2");
                    db_Options_A3 = myIni.IniReadValue("Dialogs", "Options_A3");
                    db_Options_A4 = myIni.IniReadValue("Dialogs", "Options_A4");
                    db_Options_A5 = myIni.IniReadValue("Dialogs", "Options_A5");
                    db_Options_A6 = myIni.IniReadValue("Dialogs", "Options_A6");
                    db_Score_A0 = myIni.IniReadValue("Dialogs", "Score_A0");
                    db_Score_A1 = myIni.IniReadValue("Dialogs", "Score_A1");
                    db_Score_A2 = myIni.IniReadValue("Dialogs", "Score_A2");
                    db_Score_A3 = myIni.IniReadValue("Dialogs", "Score_A3");
                    db_Score_A4 = myIni.IniReadValue("Dialogs", "Score_A4");
                    db_Score_A5 = myIni.IniReadValue("Dialogs", "Score_A5");
                    db_Score_A6 = myIni.IniReadValue("Dialogs", "Score_A6");
                    db_Score_A7 = myIni.IniReadValue("Dialogs", "Score_A7");
                    db_Score_A8 = myIni.IniReadValue("Dialogs", "Score_A8");

                    db_Score_A3_Details = myIni.IniReadValue("Dialogs", "Score_A3_Details");
                    db_Score_A4_Details = myIni.IniReadValue("Dialogs", "Score_A4_Details");
                    db_Score_A5_Details = myIni.IniReadValue("Dialogs", "Score_A5_Details");
                    db_Score_A6_Details = myIni.IniReadValue("Dialogs", "Score_A6_Details");
                    db_Score_A7_Details = myIni.IniReadValue("Dialogs", "Score_A7_Details");
                    db_Score_A8_Details = myIni.IniReadValue("Dialogs", "Score_A8_Details");

                    Current_Game_A1 = myIni.IniReadValue("Dialogs", "Current_Game_A1");
                    Current_Game_A2 = myIni.IniReadValue("Dialogs", "Current_Game_A2");
                    Current_Game_A3 = myIni.IniReadValue("Dialogs", "Current_Game_A3");
                    Current_Game_A4 = myIni.IniReadValue("Dialogs", "Current_Game_A4");
                    Current_Game_A5 = myIni.IniReadValue("Dialogs", "Current_Game_A5");
                    Current_Game_A6 = myIni.IniReadValue("Dialogs", "Current_Game_A6");

                    db_Restart_A1 = myIni.IniReadValue("Dialogs", "Restart_A1");
                    db_Restart_A2 = myIni.IniReadValue("Dialogs", "Restart_A2");
                    db_CloseApp_A1 = myIni.IniReadValue("Dialogs", "CloseApp_A1");
                    db_CloseApp_A2 = myIni.IniReadValue("Dialogs", "CloseApp_A2");
                    db_LoadGame_A1 = myIni.IniReadValue("Dialogs", "LoadGame_A1");
                    db_LoadGame_A2 = myIni.IniReadValue("Dialogs", "LoadGame_A2");

                    db_Button_OK = myIni.IniReadValue("Dialogs", "Button_OK");
                    db_Button_Cancel = myIni.IniReadValue("Dialogs", "Button_Cancel");
                    db_Button_Quit = myIni.IniReadValue("Dialogs", "Button_Quit");

                    db_Name_A1 = myIni.IniReadValue("Dialogs", "Name_A1");
                    db_Name_A2 = myIni.IniReadValue("Dialogs", "Name_A2");
                    #endregion
                }
        }

        private void playerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the face value of the card at index 1 in the user's current hand.
            MessageBox.Show(players[3].CurrentHand.cards[1].FaceValue.ToString());
        }

        /// <summary>
        /// Like New Game, but starts directly at round 6.
        /// </summary>
        private void playQuabalaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(db_Restart_A2, db_Restart_A1, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                round = 6;
                state = 0;
                passButton.Visible = false;
                InitializePlayers(4);
                ReadFromIni();
                StartRound(6);
            }
        }
        #endregion

        /// <summary>
        /// Reads the user's save file back in the order it was written, players 0 to 3 then the
        /// desk, and takes the round from the desk. Without a save file, it shows the no-save
        /// message.
        /// </summary>
        private void loadGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult answer = MessageBox.Show(db_LoadGame_A2, db_LoadGame_A1, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (answer == DialogResult.Yes)
            {
                passButton.Visible = false;
                ArrayList objArray = new ArrayList();
                BinaryFormatter formatter = new BinaryFormatter();
                if (File.Exists(_AppLocation + "\\" + players[3].name + ".dat"))
                {
                    Stream stream = File.OpenRead(_AppLocation + "\\" + players[3].name + ".dat");
                    objArray = (ArrayList)formatter.Deserialize(stream);
                    stream.Close();
                    flag_save = true;
                    players[0] = (Player)objArray[0];
                    players[1] = (Player)objArray[1];
                    players[2] = (Player)objArray[2];
                    players[3] = (Player)objArray[3];
                    desk = (Desc)objArray[4];
                    round = desk.GetRound();
                    // State 4 is the user's turn, so the START from StartRound and the second
                    // START sent below only clear the click position.
                    state = 4;
                    this.Refresh();
                    StartRound(round);
                    if (round < 6)
                        A1((int)TimerState.START);
                    else
                        A2((int)TimerState.START);
                }
                else
                {
                    MessageBox.Show(db_NoSaved);
                }
            }
        }

        private void helpTopicsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the same layout as on exit, but play continues.
        /// </summary>
        private void saveGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult answer = MessageBox.Show(db_CloseApp_A2, db_CloseApp_A1, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (answer == DialogResult.Yes)
            {
                ArrayList objArray = new ArrayList();
                objArray.Add(players[0]);
                objArray.Add(players[1]);
                objArray.Add(players[2]);
                objArray.Add(players[3]);
                objArray.Add(desk);
                BinaryFormatter formatter = new BinaryFormatter();
                Stream stream = new FileStream(_AppLocation + "\\" + players[3].name + ".dat", FileMode.Create, FileAccess.Write, FileShare.None);
                formatter.Serialize(stream, objArray);
                stream.Close();
            }
            
        }

        /// <summary>
        /// Choosing Blank clears the background image. Any other choice is matched against the
        /// Background enum names, and the matching image is stretched over the window.
        /// </summary>
        private void BackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frm_ChangeBackground dlg = new frm_ChangeBackground();
            dlg.btnCancel.Text = db_Button_Cancel;
            dlg.btnOK.Text = db_Button_OK;
            dlg.Text = db_ChangeBackgroundHeader;
            dlg.label1.Text = db_SelectBackgroundText;
            dlg.ShowDialog(this);
            
            if (dlg.DialogResult == DialogResult.OK)
            {
                if (dlg.lstvBackground.SelectedItems.Count > 0)
                {
                    if (dlg.lstvBackground.SelectedItems[0].Text == Background.Blank.ToString())
                    {
                        this.BackgroundImage = null;
                    }
                    else
                    {
                        Background value;
                        for (value = Background.Background; value <= Background.Blank; ++value)
                        {
                            if (value.ToString() == dlg.lstvBackground.SelectedItems[0].Text)
                            {
                                break;
                            }
                        }
                        // The enum member's number, as invariant-culture text, is the resource
                        // key: Background_Rustic loads "81".
                        this.BackgroundImage = Velvotec.Resources.GetImage(((Int32)value).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        this.BackgroundImageLayout = ImageLayout.Stretch;
                    }
                }
            }
        }

        /// <summary>
        /// Get rank of a player
        /// </summary>
        internal static int GetRank(int value, int pl1, int pl2, int pl3, int pl4)
        {
            // Correct value must be between 1 and 4
            if (value < 1 || value > 4)
                return -1;

            // Sorts a copy of the four values in ascending order and returns the 1-based position
            // of the chosen seat's value, so the lowest total ranks 1. Ties share the better rank
            // because IndexOf finds the first match: totals 3, 1, 4, 1 with value 4 sort to 1, 1,
            // 3, 4 and give rank 1. A value outside 1 to 4 returns -1.
            int[] pls = {pl1, pl2, pl3, pl4};
            int[] pls_values = { pl1, pl2, pl3, pl4};
            Array.Sort(pls_values);
            return Array.IndexOf(pls_values, pls[value - 1]) + 1;
        }
        /// <summary>
        /// A share of the total minus the seat's own score: half for rank 1, a quarter for rank 2,
        /// 15 percent for rank 3 and nothing otherwise. Math.Round rounds a .5 result to the
        /// nearest even number, so a total of 30 at rank 3 with score 0 gives 4.5 and then 4. Rank
        /// 4, or -1, yields minus the seat's own score.
        /// </summary>
        int GetPoints(int rank, int score, int TotalSum)
        {
            int result = 0;
            if (rank == 1)
            {
                result = Convert.ToInt32(Math.Round((0.5 * TotalSum) - score, 0));
            }
            else if (rank == 2)
            {
                result = Convert.ToInt32(Math.Round((0.25 * TotalSum) - score, 0));
            }
            else if (rank == 3)
            {
                result = Convert.ToInt32(Math.Round((0.15 * TotalSum) - score, 0));
            }
            else	// #4 player
            {
                result = Convert.ToInt32(Math.Round((0.0 * TotalSum) - score, 0));
            }
            return result;
        }

        /// <summary>
        /// Same version check as at startup, but run on demand. It tells the user when the
        /// installed version is current and shows the message of any exception from the service or
        /// from version parsing.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string machineName = Environment.MachineName;
            string version = Application.ProductVersion;
            try
            {
                VelvotecNewVersion version_check = new VelvotecNewVersion();
                string check_version = version_check.CheckVersion(version, machineName).ToString();
                if (new Version(check_version) > new Version(version))
                {
                    if (MessageBox.Show(db_Upgrade_NewVersion, "Velvotec", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        try
                        {
                            System.Diagnostics.Process.Start("http://www.cardgame.example/dl.aspx");
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    MessageBox.Show(db_Upgrade_CurrentVersion, "Velvotec");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Velvotec");
            }
        }

        private void menuGameSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the game settings help page in the default browser, passing the product
            // version, game type and current language in the query.
            System.Diagnostics.Process.Start("http://www.cardgame.example/09_9.aspx?type=rules&version=" + Application.ProductVersion + "&game=singleplayer&lang="+_Lang);
        }

        private void velvotecRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the card rules page with the same query values.
            System.Diagnostics.Process.Start("http://www.cardgame.example/03.aspx?type=cardrules&version=" + Application.ProductVersion + "&game=singleplayer&lang=" + _Lang);
        }

        private void playingVelvotecToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the menus help page with the same query values.
            System.Diagnostics.Process.Start("http://www.cardgame.example/09.aspx?type=menus&version=" + Application.ProductVersion + "&game=singleplayer&lang=" + _Lang);
        }

        private void changeNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mode 1 of the name dialog, whose button reads Cancel where startup mode 0 reads
            // Quit. The form repaints afterwards so a new name shows.
            frm_Name dlg = new frm_Name(1);
			dlg.Text = db_Name_A1;
			dlg.label1.Text = db_Name_A2;
			dlg.btnQuit.Text = db_Button_Cancel;
			dlg.btnOK.Text = db_Button_OK;
			dlg.ShowDialog(this);
            this.Refresh();
        }
    }
}
