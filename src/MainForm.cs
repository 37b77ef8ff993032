/*
 * Runs the main MDI window of the bank preprocessing tool: a SandBar menu bar and toolbar, a
 * status bar with a one-second clock, and handlers that mostly open other forms as modal dialogs.
 * Backup, restore and the exit prompt share the Bak.ini settings file and the BackUp folder under
 * the startup path. GetMessage reads the backup folder, last backup name and prompt flag from
 * Bak.ini, and GetNewFileName turns the last name into the next one. Backup copies VelsaLia.mdb
 * out to the chosen file, and restore first checks the chosen file with CheckFile, then copies it
 * over VelsaLia.mdb. Toolbar buttons carry no handlers of their own and are routed to the menu
 * handlers by their Text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;

namespace netbank
{
	/// <summary>
	/// Top-level MDI container: InitializeComponent wires every event below, and closing the form
	/// can trigger a backup before the application exits.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		//主工具条
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		//菜单
		private TD.SandBar.MenuBar menuBar1;
		private TD.SandBar.MenuBarItem menuBarItem1;
		private TD.SandBar.MenuBarItem menuBarItem2;
		private TD.SandBar.MenuBarItem menuBarItem3;
		private TD.SandBar.MenuBarItem menuBarItem4;
		private TD.SandBar.MenuBarItem menuBarItem5;
		private TD.SandBar.MenuBarItem menuBarItem7;
		private TD.SandBar.MenuButtonItem Xtgl1;
		private TD.SandBar.MenuButtonItem Xtgl2;
		private TD.SandBar.MenuButtonItem Xtgl3;
		private TD.SandBar.MenuButtonItem Xtgl4;
		private TD.SandBar.MenuButtonItem Szkgl1;
		private TD.SandBar.MenuButtonItem Szkgl2;
		private TD.SandBar.MenuButtonItem Bz1;
		private TD.SandBar.MenuButtonItem Bz2;
		/// <summary>
		/// toolBar1_ButtonClick identifies toolbar buttons only by their Text, so changing a
		/// button's Text means changing the matching string there too.
		/// </summary>
		private TD.SandBar.ButtonItem buttonItem1;
		private TD.SandBar.ButtonItem buttonItem2;
		private TD.SandBar.ButtonItem buttonItem3;
		private TD.SandBar.ToolBar toolBar1;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private TD.SandBar.MenuButtonItem Zfzlgl1;
		private TD.SandBar.MenuButtonItem Zfzlgl4;
		private TD.SandBar.MenuButtonItem Gzzlgl1;
		private TD.SandBar.MenuButtonItem Gzzlgl2;
		private TD.SandBar.MenuButtonItem Plfygl1;
		private TD.SandBar.MenuButtonItem Plfygl4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private TD.SandBar.MenuButtonItem Zfzlgl2;
		private TD.SandBar.MenuButtonItem Plfygl2;
		private TD.SandBar.MenuButtonItem Zfzlgl3;
		private TD.SandBar.MenuButtonItem menuButtonItem1;
		private TD.SandBar.MenuButtonItem menuButtonItem2;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.StatusBarPanel statusBarPanel3;
		/// <summary>
		/// Ticks every 1000 ms from startup and rewrites the clock in statusBarPanel3.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private TD.SandBar.ButtonItem buttonItem5;
		private TD.SandBar.ButtonItem buttonItem4;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		//批量收款
		private TD.SandBar.MenuBarItem menuBarItem8;
		private TD.SandBar.MenuButtonItem Plskgl1;
		private TD.SandBar.MenuButtonItem Plskgl2;
		private TD.SandBar.MenuButtonItem Plskgl3;
		private TD.SandBar.MenuButtonItem Plskgl4;
		//E票通管理菜单
		private TD.SandBar.MenuBarItem menuBarItem9;
		private TD.SandBar.MenuButtonItem menuButtonItem4;
		private TD.SandBar.MenuButtonItem menuButtonItem3;
		private TD.SandBar.ButtonItem buttonItem6;
		private TD.SandBar.MenuButtonItem menuButtonItem5;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// kernel32 ini helpers: GetPrivateProfileInt returns nDefault when the key or file is
		/// missing, and GetPrivateProfileString copies at most nSize characters into the builder,
		/// falling back to lpDefault.
		/// </summary>
		[DllImport("kernel32")]
		//读取ini文件
		private static extern int GetPrivateProfileInt(string lpApplicationName,string lpKeyName,
			int nDefault,string lpFileName);
		[DllImport("kernel32")]
		//读取ini文件
		private static extern bool GetPrivateProfileString(string lpApplicationName,string lpKeyName,
			string lpDefault,StringBuilder lpReturnedString,int nSize,string lpFileName);
		[DllImport("kernel32")]
		//写ini文件
		private static extern bool WritePrivateProfileString(string lpApplicationgName,string lpKeyName,
			string lpString,string lpFileName);

		public MainForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.sandBarManager1 = new TD.SandBar.SandBarManager();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.menuBar1 = new TD.SandBar.MenuBar();
			this.menuBarItem1 = new TD.SandBar.MenuBarItem();
			this.Xtgl1 = new TD.SandBar.MenuButtonItem();
			this.Xtgl2 = new TD.SandBar.MenuButtonItem();
			this.Xtgl3 = new TD.SandBar.MenuButtonItem();
			this.menuButtonItem5 = new TD.SandBar.MenuButtonItem();
			this.Xtgl4 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem2 = new TD.SandBar.MenuBarItem();
			this.Zfzlgl1 = new TD.SandBar.MenuButtonItem();
			this.Zfzlgl2 = new TD.SandBar.MenuButtonItem();
			this.Zfzlgl3 = new TD.SandBar.MenuButtonItem();
			this.Zfzlgl4 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem8 = new TD.SandBar.MenuBarItem();
			this.Plskgl1 = new TD.SandBar.MenuButtonItem();
			this.Plskgl2 = new TD.SandBar.MenuButtonItem();
			this.Plskgl3 = new TD.SandBar.MenuButtonItem();
			this.Plskgl4 = new TD.SandBar.MenuButtonItem();
			this.menuButtonItem3 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem3 = new TD.SandBar.MenuBarItem();
			this.Plfygl1 = new TD.SandBar.MenuButtonItem();
			this.Plfygl2 = new TD.SandBar.MenuButtonItem();
			this.Plfygl4 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem4 = new TD.SandBar.MenuBarItem();
			this.Gzzlgl1 = new TD.SandBar.MenuButtonItem();
			this.Gzzlgl2 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem9 = new TD.SandBar.MenuBarItem();
			this.menuButtonItem4 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem5 = new TD.SandBar.MenuBarItem();
			this.Szkgl1 = new TD.SandBar.MenuButtonItem();
			this.Szkgl2 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem7 = new TD.SandBar.MenuBarItem();
			this.Bz1 = new TD.SandBar.MenuButtonItem();
			this.Bz2 = new TD.SandBar.MenuButtonItem();
			this.menuButtonItem1 = new TD.SandBar.MenuButtonItem();
			this.menuButtonItem2 = new TD.SandBar.MenuButtonItem();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.buttonItem1 = new TD.SandBar.ButtonItem();
			this.buttonItem2 = new TD.SandBar.ButtonItem();
			this.buttonItem3 = new TD.SandBar.ButtonItem();
			this.buttonItem4 = new TD.SandBar.ButtonItem();
			this.buttonItem6 = new TD.SandBar.ButtonItem();
			this.buttonItem5 = new TD.SandBar.ButtonItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.topSandBarDock.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			this.SuspendLayout();
			// 
			// sandBarManager1
			// 
			this.sandBarManager1.BottomContainer = this.bottomSandBarDock;
			this.sandBarManager1.LeftContainer = this.leftSandBarDock;
			this.sandBarManager1.OwnerForm = this;
			this.sandBarManager1.RightContainer = this.rightSandBarDock;
			this.sandBarManager1.TopContainer = this.topSandBarDock;
			// 
			// bottomSandBarDock
			// 
			this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSandBarDock.Location = new System.Drawing.Point(0, 485);
			this.bottomSandBarDock.Manager = this.sandBarManager1;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			this.bottomSandBarDock.Size = new System.Drawing.Size(890, 0);
			this.bottomSandBarDock.TabIndex = 2;
			// 
			// leftSandBarDock
			// 
			this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftSandBarDock.Location = new System.Drawing.Point(0, 0);
			this.leftSandBarDock.Manager = this.sandBarManager1;
			this.leftSandBarDock.Name = "leftSandBarDock";
			this.leftSandBarDock.Size = new System.Drawing.Size(0, 485);
			this.leftSandBarDock.TabIndex = 0;
			// 
			// rightSandBarDock
			// 
			this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSandBarDock.Location = new System.Drawing.Point(890, 0);
			this.rightSandBarDock.Manager = this.sandBarManager1;
			this.rightSandBarDock.Name = "rightSandBarDock";
			this.rightSandBarDock.Size = new System.Drawing.Size(0, 485);
			this.rightSandBarDock.TabIndex = 1;
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.menuBar1);
			this.topSandBarDock.Controls.Add(this.toolBar1);
			this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
			this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
			this.topSandBarDock.Manager = this.sandBarManager1;
			this.topSandBarDock.Name = "topSandBarDock";
			this.topSandBarDock.Size = new System.Drawing.Size(890, 52);
			this.topSandBarDock.TabIndex = 3;
			// 
			// menuBar1
			// 
			this.menuBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.menuBarItem1,
																				this.menuBarItem2,
																				this.menuBarItem8,
																				this.menuBarItem3,
																				this.menuBarItem4,
																				this.menuBarItem9,
																				this.menuBarItem5,
																				this.menuBarItem7});
			this.menuBar1.DockLine = 0;
			this.menuBar1.DockPosition = 0;
			this.menuBar1.DockRow = 0;
			this.menuBar1.FloatingSize = new System.Drawing.Size(900, 26);
			this.menuBar1.Guid = new System.Guid("37e8481f-aff2-487a-a1ae-dd652ad2ebd2");
			this.menuBar1.ImageList = null;
			this.menuBar1.Location = new System.Drawing.Point(2, 0);
			this.menuBar1.Name = "menuBar1";
			this.menuBar1.Size = new System.Drawing.Size(890, 26);
			this.menuBar1.TabIndex = 1;
			// 
			// menuBarItem1
			// 
			this.menuBarItem1.Icon = null;
			this.menuBarItem1.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Xtgl1,
																					 this.Xtgl2,
																					 this.Xtgl3,
																					 this.menuButtonItem5,
																					 this.Xtgl4});
			this.menuBarItem1.Text = "系统管理[&X]";
			this.menuBarItem1.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuBarItem1_BeforePopup);
			// 
			// Xtgl1
			// 
			this.Xtgl1.Icon = ((System.Drawing.Icon)(resources.GetObject("Xtgl1.Icon")));
			this.Xtgl1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Xtgl1.Text = "付款账户管理[&F]";
			this.Xtgl1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Xtgl1_Activate);
			// 
			// Xtgl2
			// 
			this.Xtgl2.Icon = ((System.Drawing.Icon)(resources.GetObject("Xtgl2.Icon")));
			this.Xtgl2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Xtgl2.Text = "备份设置[&B]";
			this.Xtgl2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Xtgl2_Activate);
			// 
			// Xtgl3
			// 
			this.Xtgl3.Icon = ((System.Drawing.Icon)(resources.GetObject("Xtgl3.Icon")));
			this.Xtgl3.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Xtgl3.Text = "密码修改[&M]";
			this.Xtgl3.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Xtgl3_Activate);
			// 
			// menuButtonItem5
			// 
			this.menuButtonItem5.Icon = ((System.Drawing.Icon)(resources.GetObject("menuButtonItem5.Icon")));
			this.menuButtonItem5.Shortcut = System.Windows.Forms.Shortcut.None;
			this.menuButtonItem5.Text = "备份数据导入";
			this.menuButtonItem5.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem5_Activate);
			// 
			// Xtgl4
			// 
			this.Xtgl4.Icon = ((System.Drawing.Icon)(resources.GetObject("Xtgl4.Icon")));
			this.Xtgl4.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Xtgl4.Text = "系统退出[&E]";
			this.Xtgl4.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Xtgl4_Activate);
			// 
			// menuBarItem2
			// 
			this.menuBarItem2.Icon = null;
			this.menuBarItem2.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Zfzlgl1,
																					 this.Zfzlgl2,
																					 this.Zfzlgl3,
																					 this.Zfzlgl4});
			this.menuBarItem2.Text = "支付指令管理[&Z]";
			this.menuBarItem2.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuBarItem2_BeforePopup);
			// 
			// Zfzlgl1
			// 
			this.Zfzlgl1.Icon = ((System.Drawing.Icon)(resources.GetObject("Zfzlgl1.Icon")));
			this.Zfzlgl1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Zfzlgl1.Text = "编辑批量支付[&B]";
			this.Zfzlgl1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Zfzlgl1_Activate);
			// 
			// Zfzlgl2
			// 
			this.Zfzlgl2.Icon = ((System.Drawing.Icon)(resources.GetObject("Zfzlgl2.Icon")));
			this.Zfzlgl2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Zfzlgl2.Text = "常用往来帐户[&W]";
			this.Zfzlgl2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Zfzlgl2_Activate);
			// 
			// Zfzlgl3
			// 
			this.Zfzlgl3.Icon = ((System.Drawing.Icon)(resources.GetObject("Zfzlgl3.Icon")));
			this.Zfzlgl3.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Zfzlgl3.Text = "常用支付用途[&Y]";
			this.Zfzlgl3.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Zfzlgl3_Activate);
			// 
			// Zfzlgl4
			// 
			this.Zfzlgl4.Icon = ((System.Drawing.Icon)(resources.GetObject("Zfzlgl4.Icon")));
			this.Zfzlgl4.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Zfzlgl4.Text = "支付账号分类[&F]";
			this.Zfzlgl4.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Zfzlgl4_Activate);
			// 
			// menuBarItem8
			// 
			this.menuBarItem8.Icon = null;
			this.menuBarItem8.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Plskgl1,
																					 this.Plskgl2,
																					 this.Plskgl3,
																					 this.Plskgl4,
																					 this.menuButtonItem3});
			this.menuBarItem8.Text = "批量收款管理[&K]";
			// 
			// Plskgl1
			// 
			this.Plskgl1.Icon = ((System.Drawing.Icon)(resources.GetObject("Plskgl1.Icon")));
			this.Plskgl1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plskgl1.Text = "编辑批量收款[&B]";
			this.Plskgl1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plskgl1_Activate);
			// 
			// Plskgl2
			// 
			this.Plskgl2.Icon = ((System.Drawing.Icon)(resources.GetObject("Plskgl2.Icon")));
			this.Plskgl2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plskgl2.Text = "常用往来帐户[&W]";
			this.Plskgl2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plskgl2_Activate);
			// 
			// Plskgl3
			// 
			this.Plskgl3.Icon = ((System.Drawing.Icon)(resources.GetObject("Plskgl3.Icon")));
			this.Plskgl3.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plskgl3.Text = "常用收款用途[&Y]";
			this.Plskgl3.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plskgl3_Activate);
			// 
			// Plskgl4
			// 
			this.Plskgl4.Icon = ((System.Drawing.Icon)(resources.GetObject("Plskgl4.Icon")));
			this.Plskgl4.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plskgl4.Text = "往来账户分类[&F]";
			this.Plskgl4.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plskgl4_Activate);
			// 
			// menuButtonItem3
			// 
			this.menuButtonItem3.Icon = ((System.Drawing.Icon)(resources.GetObject("menuButtonItem3.Icon")));
			this.menuButtonItem3.Shortcut = System.Windows.Forms.Shortcut.None;
			this.menuButtonItem3.Text = "报盘指令处理[&O]";
			this.menuButtonItem3.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem3_Activate);
			// 
			// menuBarItem3
			// 
			this.menuBarItem3.Icon = null;
			this.menuBarItem3.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Plfygl1,
																					 this.Plfygl2,
																					 this.Plfygl4});
			this.menuBarItem3.Text = "批量费用管理[&F]";
			this.menuBarItem3.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuBarItem3_BeforePopup);
			// 
			// Plfygl1
			// 
			this.Plfygl1.Icon = ((System.Drawing.Icon)(resources.GetObject("Plfygl1.Icon")));
			this.Plfygl1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plfygl1.Text = "编辑批量费用[&B]";
			this.Plfygl1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plfygl1_Activate);
			// 
			// Plfygl2
			// 
			this.Plfygl2.Icon = ((System.Drawing.Icon)(resources.GetObject("Plfygl2.Icon")));
			this.Plfygl2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plfygl2.Text = "常用往来帐户[&W]";
			this.Plfygl2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plfygl2_Activate);
			// 
			// Plfygl4
			// 
			this.Plfygl4.Icon = ((System.Drawing.Icon)(resources.GetObject("Plfygl4.Icon")));
			this.Plfygl4.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Plfygl4.Text = "费用账号分类[&F]";
			this.Plfygl4.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Plfygl4_Activate);
			// 
			// menuBarItem4
			// 
			this.menuBarItem4.Icon = null;
			this.menuBarItem4.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Gzzlgl1,
																					 this.Gzzlgl2});
			this.menuBarItem4.Text = "工资指令管理[&G]";
			this.menuBarItem4.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuBarItem4_BeforePopup);
			// 
			// Gzzlgl1
			// 
			this.Gzzlgl1.Icon = ((System.Drawing.Icon)(resources.GetObject("Gzzlgl1.Icon")));
			this.Gzzlgl1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Gzzlgl1.Text = "编辑工资指令[&B]";
			this.Gzzlgl1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Gzzlgl1_Activate);
			// 
			// Gzzlgl2
			// 
			this.Gzzlgl2.Icon = ((System.Drawing.Icon)(resources.GetObject("Gzzlgl2.Icon")));
			this.Gzzlgl2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Gzzlgl2.Text = "常用工资帐户[&C]";
			this.Gzzlgl2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Gzzlgl2_Activate);
			// 
			// menuBarItem9
			// 
			this.menuBarItem9.Icon = null;
			this.menuBarItem9.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.menuButtonItem4});
			this.menuBarItem9.Text = "E票通管理[&P]";
			// 
			// menuButtonItem4
			// 
			this.menuButtonItem4.Icon = ((System.Drawing.Icon)(resources.GetObject("menuButtonItem4.Icon")));
			this.menuButtonItem4.Shortcut = System.Windows.Forms.Shortcut.None;
			this.menuButtonItem4.Text = "编辑托管文件[&E]";
			this.menuButtonItem4.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem4_Activate);
			// 
			// menuBarItem5
			// 
			this.menuBarItem5.Icon = null;
			this.menuBarItem5.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Szkgl1,
																					 this.Szkgl2});
			this.menuBarItem5.Text = "数据库备份[&S]";
			this.menuBarItem5.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuBarItem5_BeforePopup);
			// 
			// Szkgl1
			// 
			this.Szkgl1.Icon = ((System.Drawing.Icon)(resources.GetObject("Szkgl1.Icon")));
			this.Szkgl1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Szkgl1.Text = "数据库备份[&B]";
			this.Szkgl1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Szkgl1_Activate);
			// 
			// Szkgl2
			// 
			this.Szkgl2.Icon = ((System.Drawing.Icon)(resources.GetObject("Szkgl2.Icon")));
			this.Szkgl2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Szkgl2.Text = "数据库恢复[&H]";
			this.Szkgl2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Szkgl2_Activate);
			// 
			// menuBarItem7
			// 
			this.menuBarItem7.Icon = null;
			this.menuBarItem7.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.Bz1,
																					 this.Bz2,
																					 this.menuButtonItem1,
																					 this.menuButtonItem2});
			this.menuBarItem7.Text = "帮助[&H]";
			this.menuBarItem7.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuBarItem7_BeforePopup);
			// 
			// Bz1
			// 
			this.Bz1.Icon = null;
			this.Bz1.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.Bz1.Text = "帮助主题[&Z]";
			this.Bz1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.Bz1_Activate);
			// 
			// Bz2
			// 
			this.Bz2.Icon = null;
			this.Bz2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.Bz2.Text = "关于预处理系统[&G]";
			// 
			// menuButtonItem1
			// 
			this.menuButtonItem1.Icon = null;
			this.menuButtonItem1.Shortcut = System.Windows.Forms.Shortcut.None;
			this.menuButtonItem1.Text = "示例银行网点分布[&W]";
			// 
			// menuButtonItem2
			// 
			this.menuButtonItem2.Icon = null;
			this.menuButtonItem2.Shortcut = System.Windows.Forms.Shortcut.None;
			this.menuButtonItem2.Text = "在线示例银行功能介绍[&J]";
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.buttonItem1,
																				this.buttonItem2,
																				this.buttonItem3,
																				this.buttonItem4,
																				this.buttonItem6,
																				this.buttonItem5});
			this.toolBar1.DockLine = 1;
			this.toolBar1.Guid = new System.Guid("a727d343-cce6-4761-bc79-5b2abddca642");
			this.toolBar1.ImageList = null;
			this.toolBar1.Location = new System.Drawing.Point(2, 26);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Size = new System.Drawing.Size(522, 26);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// buttonItem1
			// 
			this.buttonItem1.BuddyMenu = null;
			this.buttonItem1.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem1.Icon")));
			this.buttonItem1.Text = "备份设置";
			this.buttonItem1.ToolTipText = "备份设置";
			// 
			// buttonItem2
			// 
			this.buttonItem2.BuddyMenu = null;
			this.buttonItem2.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem2.Icon")));
			this.buttonItem2.Text = "数据备份";
			this.buttonItem2.ToolTipText = "数据备份";
			// 
			// buttonItem3
			// 
			this.buttonItem3.BuddyMenu = null;
			this.buttonItem3.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem3.Icon")));
			this.buttonItem3.Text = "数据恢复";
			this.buttonItem3.ToolTipText = "数据恢复";
			// 
			// buttonItem4
			// 
			this.buttonItem4.BuddyMenu = null;
			this.buttonItem4.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem4.Icon")));
			this.buttonItem4.Text = "密码修改";
			this.buttonItem4.ToolTipText = "密码修改";
			// 
			// buttonItem6
			// 
			this.buttonItem6.BuddyMenu = null;
			this.buttonItem6.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem6.Icon")));
			this.buttonItem6.Text = "备份数据导入";
			// 
			// buttonItem5
			// 
			this.buttonItem5.BuddyMenu = null;
			this.buttonItem5.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem5.Icon")));
			this.buttonItem5.Text = "系统退出";
			this.buttonItem5.ToolTipText = "系统退出";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 461);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2,
																						  this.statusBarPanel3});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(890, 24);
			this.statusBar1.TabIndex = 18;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Text = " 示例银行";
			this.statusBarPanel1.Width = 150;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel2.Text = " 开发单位：示例银行总行科技部";
			this.statusBarPanel2.Width = 564;
			// 
			// statusBarPanel3
			// 
			this.statusBarPanel3.Width = 160;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 52);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(890, 409);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 19;
			this.pictureBox1.TabStop = false;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.OverwritePrompt = false;
			this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Text = "notifyIcon1";
			this.notifyIcon1.Visible = true;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(890, 485);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.topSandBarDock);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "网银预处理系统";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.topSandBarDock.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void MainForm_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Each of these menu handlers builds a new form and shows it modally, so the main window
		/// takes no input until that form closes.
		/// </summary>
		public void Xtgl1_Activate(object sender, System.EventArgs e)
		{
			Fkzhgl xtgl = new Fkzhgl();
			xtgl.ShowDialog();
		}

		private void Xtgl2_Activate(object sender, System.EventArgs e)
		{
			Bfsz xtgl = new Bfsz();
			xtgl.ShowDialog();
		}

		private void Xtgl3_Activate(object sender, System.EventArgs e)
		{
			PassWordForm xtgl = new PassWordForm();
			xtgl.ShowDialog();
		}

		/// <summary>
		/// Close raises Closing, which may prompt for a backup, and then Closed, which already
		/// calls Application.Exit; the asked flag keeps the second pass from prompting again.
		/// </summary>
		private void Xtgl4_Activate(object sender, System.EventArgs e)
		{
			this.Close();		
            Application.Exit();
		}

		public void Zfzlgl1_Activate(object sender, System.EventArgs e)
		{
			Plzfgl zfzlgl = new Plzfgl();
			zfzlgl.ShowDialog();
		}

		public void Zfzlgl2_Activate(object sender, System.EventArgs e)
		{
			Cywlzh zfzlgl = new Cywlzh();
			zfzlgl.ShowDialog();
		}

		private void Zfzlgl3_Activate(object sender, System.EventArgs e)
		{
			Cyzfyt zfzlgl = new Cyzfyt();
			zfzlgl.ShowDialog();
		}

		private void Zfzlgl4_Activate(object sender, System.EventArgs e)
		{
			Zfzhfl zfzlgl = new Zfzhfl();
			zfzlgl.ShowDialog();
		}

		private void Plfygl1_Activate(object sender, System.EventArgs e)
		{
			Plfygl plfygl = new Plfygl();
			plfygl.ShowDialog();
		}

		public void Plfygl2_Activate(object sender, System.EventArgs e)
		{
			Cywlzh2 plfygl = new Cywlzh2();
			plfygl.ShowDialog();
		}

		private void Plfygl4_Activate(object sender, System.EventArgs e)
		{
			Fyzhfl plfygl = new Fyzhfl();
			plfygl.ShowDialog();
		}

		private void Gzzlgl1_Activate(object sender, System.EventArgs e)
		{
			Gzzlgl gzzlgl = new Gzzlgl();
			gzzlgl.ShowDialog();
		}

		private void Gzzlgl2_Activate(object sender, System.EventArgs e)
		{
			Cygzzhgl gzzlgl = new Cygzzhgl();
			gzzlgl.ShowDialog();
		}

		//读取备份信息
		private void GetMessage(ref string path, ref string lastFileName, ref int i, string FILE_NAME)
		{
			// Nothing is touched unless Bak.ini exists, so callers keep their own defaults; the
			// folder falls back to the path passed in, the name to empty and the Checked flag to
			// 1, and values past 255 characters are cut off by the 256-character buffers.
			if (File.Exists(FILE_NAME))
			{
				StringBuilder temp = new StringBuilder(256);
				StringBuilder temp1 = new StringBuilder(256);
				GetPrivateProfileString("Bak","Path",path,temp,temp.Capacity,FILE_NAME);
				GetPrivateProfileString("Bak","lastFileName","",temp1,temp1.Capacity,FILE_NAME);
				path = temp.ToString();
				lastFileName = temp1.ToString();
				i = GetPrivateProfileInt("Bak","Checked",1,FILE_NAME);
			}
		}

		//取备份文件名
		private string GetNewFileName(string lastFileName)
		{
			// Builds yyyyMMdd plus a two-digit counter. With today's stamp T: last name T+"07"
			// gives T+"08", while a name from another day, or one not exactly 10 characters long,
			// restarts at T+"01". After T+"99" the result is T+"100", which is 11 characters, so
			// the next call restarts at "01". A 10-character name that starts with T but has
			// non-digits in places 8 and 9 makes Int32.Parse throw.
			string fileName;

			//获取时间
			DateTime dt = System.DateTime.Now;
			
			// Invariant culture keeps the stamp in Gregorian ASCII digits whatever the user's
			// locale is.
			string time = dt.ToString("yyyyMMdd",DateTimeFormatInfo.InvariantInfo);

			if (lastFileName.Length != 10)
			{
				fileName = time + "01";
			}
			else if (lastFileName.Substring(0,8) != time)
			{
				fileName = time + "01";
			}
			else
			{
				//取序号
				string no = lastFileName.Substring(8,2);
				int sno = Int32.Parse(no) + 1;
				string esno = sno.ToString();
				// Pads to two digits so the next call can read the counter back with
				// Substring(8,2).
				if (sno < 10) 
				{
					esno = "0" + esno;
				}
				fileName = time + esno;
			}

			return fileName;
		}

		/// <summary>
		/// Backup flow: make sure the BackUp folder exists, read Bak.ini, suggest the next name in
		/// the saved folder, then copy the live database to the chosen file. Any copy failure is
		/// shown by its message only.
		/// </summary>
		private void Szkgl1_Activate(object sender, System.EventArgs e)
		{
			string IniPath = Application.StartupPath + @"\Bak.ini";
			Directory.CreateDirectory(Application.StartupPath + @"\BackUp");	//创建目录
			string bakPath = Application.StartupPath + @"\BackUp";
			string lastFileName = "";
			int i = 1;
			this.GetMessage(ref bakPath,ref lastFileName,ref i,IniPath);

			//默认文件名
			string file = GetNewFileName(lastFileName);
			// The suggestion has no extension; the dialog adds .mdb from the filter, which the
			// name check below relies on.
			saveFileDialog1.FileName = file;
			//默认路径
			saveFileDialog1.InitialDirectory = bakPath;
			//过滤
			saveFileDialog1.Filter = "Access数据库(*.mdb)|*.mdb";

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string SourcePath = Application.StartupPath;
					FileInfo sourceFile = new FileInfo(SourcePath + @"\VelsaLia.mdb");
					// Overwrite is passed as true because saveFileDialog1_FileOk has already asked
					// about an existing file (OverwritePrompt is off).
					sourceFile.CopyTo(saveFileDialog1.FileName,true);

					// The sequence is only recorded when the user kept both the suggested folder
					// and the suggested name. The comparison is an exact, case-sensitive string
					// match in which "/" and "\" count as the same separator (a file dialog off
					// Windows joins the folder and the name with "/"). Backups saved under other
					// names do not advance the counter.
					if (saveFileDialog1.FileName.Replace('/','\\') == (bakPath + "\\" + file + ".mdb").Replace('/','\\')) 
					{
						// This handler writes only lastFileName.
						WritePrivateProfileString("Bak","lastFileName",file,IniPath);
					}

					MessageBox.Show("备份成功！","成功",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Stands in for the dialog's own overwrite prompt: answering No cancels FileOk, so the
		/// dialog stays open for another name.
		/// </summary>
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FileInfo fi = new FileInfo(saveFileDialog1.FileName);
			if (fi.Exists)
			{
				DialogResult dr = MessageBox.Show(saveFileDialog1.FileName+"已经存在。\n是否替换它？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
				if (dr == DialogResult.No)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Restores by copying the chosen file over VelsaLia.mdb in the startup folder.
		/// </summary>
		private void Szkgl2_Activate(object sender, System.EventArgs e)
		{
			// Uses the same Bak.ini lookup as backup, so the open dialog starts in the configured
			// backup folder.
			string IniPath = Application.StartupPath + @"\Bak.ini";
			Directory.CreateDirectory(Application.StartupPath + @"\BackUp");	//创建目录
			string bakPath = Application.StartupPath + @"\BackUp";
			string lastFileName = "";
			int i = 1;
			this.GetMessage(ref bakPath,ref lastFileName,ref i,IniPath);

			//路径
			openFileDialog1.InitialDirectory = bakPath;
			//过滤
			openFileDialog1.Filter = "Access数据库 (*.mdb)|*.mdb";

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				//检查文件合法性
				if (!CheckFile(openFileDialog1.FileName))
				{
					MessageBox.Show("数据库文件不合法，恢复失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				try 
				{
					//数据库文件位置
					string DesPath = Application.StartupPath;
					FileInfo sourceFile = new FileInfo(openFileDialog1.FileName);
					// Overwrites the live database in place; an IO error, for example from a file
					// in use, ends in the catch and is shown as a message.
					sourceFile.CopyTo(DesPath + @"\VelsaLia.mdb",true);
					MessageBox.Show("数据库恢复成功！","成功",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Opens the file through the Jet 4.0 OLE DB provider with the database password and runs
		/// one query each against Login (column YHXM), Drawee and Use. The first query that throws
		/// makes the result false. Tables that exist but hold no rows still pass, because TOP 1 on
		/// them returns nothing without an error.
		/// </summary>
		private bool CheckFile(string fileName)
		{
			OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
			builder.Provider = "Microsoft.Jet.OLEDB.4.0";
			builder.DataSource = fileName;
			builder["Jet OLEDB:Database Password"] = "DB_PASSWORD_PLACEHOLDER";
			string connectionString = builder.ConnectionString;
			string[] strSql = new string[3]{"Select top 1 YHXM from Login","Select top 1 * from Drawee","Select top 1 * from Use"};
			DataSet myDataset = new DataSet();
			OleDbConnection dbCon = new OleDbConnection(connectionString);
			for (int i=0;i<strSql.Length;i++)
			{
				try
				{
				System.Data.OleDb.OleDbDataAdapter myadapter = new System.Data.OleDb.OleDbDataAdapter(strSql[i],dbCon);
				myadapter.Fill(myDataset);
				}
				catch
				{
					return false;
				}
				finally
				{
					// Runs after every query, whether it passed or failed; the DataSet is emptied
					// so rows from one query are not kept for the next.
					dbCon.Close();
					myDataset.Clear();
				}
			}
			return true;
		}

		// Application.Exit, called once the form has closed, raises Closing again for it: the
		// question is asked only the first time.
		private bool asked = false;

		/// <summary>
		/// The prompt appears only when Checked is 1, which is also the value when Bak.ini or the
		/// key is missing. Cancel is never set, so the form closes whether or not the backup ran or
		/// succeeded.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (asked) return;
			asked = true;
			string IniPath = Application.StartupPath + @"\Bak.ini";
			Directory.CreateDirectory(Application.StartupPath + @"\BackUp");	//创建目录
			string bakPath = Application.StartupPath + @"\BackUp";
			string lastFileName = "";
			int i = 1;
			this.GetMessage(ref bakPath,ref lastFileName,ref i,IniPath);

			if (i == 1) 
			{
				DialogResult dr = MessageBox.Show("是否进行数据库备份？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
				if (dr == DialogResult.Yes) 
				{
					// Runs the same backup flow as the menu item; passing null is fine because the
					// handler never reads sender or e.
					this.Szkgl1_Activate(null,null);
				}
			}
		}

		private void MainForm_Closed(object sender, System.EventArgs e)
		{
			// Ends the message loop for the whole application, which is why Closing can be raised
			// a second time.
			Application.Exit();
		}

		/// <summary>
		/// Matches the clicked button's Text against fixed strings; a button whose Text matches
		/// none of them does nothing.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{
			if (e.Item.Text == "备份设置") 
			{
				this.Xtgl2_Activate(null,null);
			}
			else if (e.Item.Text == "数据备份") 
			{
				this.Szkgl1_Activate(null,null);
			}
			else if (e.Item.Text == "数据恢复") 
			{
				this.Szkgl2_Activate(null,null);
			}
			else if (e.Item.Text == "密码修改") 
			{
				this.Xtgl3_Activate(null,null);
			}
			else if (e.Item.Text == "系统退出") 
			{
				this.Xtgl4_Activate(null,null);
			}
			else if (e.Item.Text == "备份数据导入") 
			{
			    this.menuButtonItem5_Activate(null,null);
			}
		}

		/// <summary>
		/// Characters in the custom format that are not specifiers, such as the leading space and
		/// 年月日, are copied as they are; "T" under invariant culture gives HH:mm:ss, so the panel
		/// reads " yyyy年MM月dd日  HH:mm:ss".
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			DateTime dt = System.DateTime.Now;
			string date = dt.ToString(" yyyy年MM月dd日",DateTimeFormatInfo.InvariantInfo);
			string time = dt.ToString("T",DateTimeFormatInfo.InvariantInfo);
			statusBarPanel3.Text = date +  "  " + time;
		}

		/// <summary>
		/// Each BeforePopup handler puts the menu's section name in statusBarPanel1, where it stays
		/// until another one runs; menuBarItem8 and menuBarItem9 have none attached, so opening
		/// them leaves the previous text.
		/// </summary>
		private void menuBarItem1_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			statusBarPanel1.Text = " 系统管理";
		}

		private void menuBarItem2_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			statusBarPanel1.Text = " 支付指令管理";
		}

		private void menuBarItem3_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			statusBarPanel1.Text = " 批量费用管理";
		}

		private void menuBarItem4_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			statusBarPanel1.Text = " 工资指令管理";
		}

		private void menuBarItem5_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			statusBarPanel1.Text = " 数据库备份";
		}

		private void menuBarItem7_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			statusBarPanel1.Text = " 帮助";
		}

		private void menuButtonItem3_Activate(object sender, System.EventArgs e)
		{
			Sbtsgl.Bpzlcl dwjejs = new Sbtsgl.Bpzlcl();
			dwjejs.ShowDialog();
		}

		/// <summary>
		/// Opens the help file by its bare file name; InitializeComponent binds F1 to this item.
		/// </summary>
		private void Bz1_Activate(object sender, System.EventArgs e)
		{
			string strChmPath = @"netBankHelp.chm";
			Help.ShowHelp(this, strChmPath);
		}

		private void Plskgl1_Activate(object sender, System.EventArgs e)
		{
			netbank.Plskgl.Plskgl plskgl = new netbank.Plskgl.Plskgl();
			plskgl.ShowDialog();
		}

		private void Plskgl2_Activate(object sender, System.EventArgs e)
		{
			netbank.Plskgl.Cywlzh3 plskgl = new netbank.Plskgl.Cywlzh3();
			plskgl.ShowDialog();
		}

		private void Plskgl3_Activate(object sender, System.EventArgs e)
		{
			netbank.Plskgl.Cyskyt plskgl = new netbank.Plskgl.Cyskyt();
			plskgl.ShowDialog();
		}

		private void Plskgl4_Activate(object sender, System.EventArgs e)
		{
			netbank.Plskgl.Skzhfl plskgl = new netbank.Plskgl.Skzhfl();
			plskgl.ShowDialog();
		}

		private void menuButtonItem4_Activate(object sender, System.EventArgs e)
		{
			netbank.Eptgl.Bjpjwj bjpjwj = new netbank.Eptgl.Bjpjwj();
			bjpjwj.ShowDialog();
		}

		/// <summary>
		/// Reuses openFileDialog1, setting its Filter and Title here, and passes the chosen path to
		/// Restore_Record without running CheckFile first.
		/// </summary>
		private void menuButtonItem5_Activate(object sender, System.EventArgs e)
		{
			this.openFileDialog1.Filter = "数据库文件|*.mdb";
			this.openFileDialog1.Title = "请选择要导入的数据源文件";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK) {
				netbank.Xtgl.Restore_Record r_r = new netbank.Xtgl.Restore_Record(this.openFileDialog1.FileName);
				r_r.ShowDialog();
			}
		}

		/// <summary>
		/// Extracts a zip read from args[0]; each entry is written to the full path of args[1] +
		/// entry name. Entries with no file name part, such as folder entries, are skipped, and so
		/// are entries that resolve outside the parent folder of args[1].
		/// </summary>
		public void UnZip(string[] args)                       
		{   
			//args[0] 表示要解压的zip档位置(绝对路径) 
			//args[1] 表示要解压到的目标位置(绝对路径)  
			ICSharpCode.SharpZipLib.Zip.ZipInputStream zipin = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(args[0]));   
			ICSharpCode.SharpZipLib.Zip.ZipEntry s;   
			try
			{
				while((s=zipin.GetNextEntry()) !=null)             
				{               
					// The parent folder of args[1] is created and used as the boundary for every
					// entry.
					string directoryName = System.IO.Path.GetDirectoryName(args[1]);         
					string fileName = System.IO.Path.GetFileName(s.Name);                   
					System.IO.Directory.CreateDirectory(directoryName);                       
					if (fileName != string.Empty)                       
					{                           
						// Plain concatenation: args[1] "C:\out\" with entry "a\b.txt" gives
						// "C:\out\a\b.txt"; args[1] "C:\out\x" with entry "b.txt" gives
						// "C:\out\xb.txt"; entry "..\z.txt" under "C:\out\" resolves to
						// "C:\z.txt", which is outside "C:\out" and skipped.
						string outPath = System.IO.Path.GetFullPath(args[1] + s.Name);
						if (!IsInsideFolder(outPath, directoryName))
						{
							continue;
						}
						// An entry in a subfolder needs that folder first.
						System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(outPath));
						System.IO.FileStream streamout = System.IO.File.Create(outPath);                           
						try
						{
							int size = 2048;                           
							byte[] data = new byte[2048];                           
							while (true)                           
							{                               
								// Read returns the decompressed bytes of the current entry only,
								// and 0 once that entry is done.
								size = zipin.Read(data, 0, data.Length);                             
								if (size > 0)                               
								{                                   
									streamout.Write(data, 0, size);                               
								}                              
								else                               
								{                                   
									break;                               
								}                           
							}                           
						}
						finally
						{
							streamout.Close();                       
						}
					}                                                               
				}                 
			}
			finally
			{
				zipin.Close();      
			}
		}

		/// <summary>
		/// Adds a trailing separator before the prefix test so that folder "C:\out" accepts
		/// "C:\out\f" but rejects "C:\outer\f"; the match ignores case and uses ordinal comparison.
		/// </summary>
		private static bool IsInsideFolder(string fullPath, string folder)
		{
			string root = System.IO.Path.GetFullPath(folder);
			if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				root += System.IO.Path.DirectorySeparatorChar;
			}
			return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Downloads the archive synchronously to a fixed local file, so the UI thread waits until
		/// it finishes; it does not call UnZip on the result.
		/// </summary>
		private void menuUpdateBankCode_Activate(object sender, System.EventArgs e)
		{
			string strUrl;   
			strUrl=@"http://www.bank.example/netbank/cn/download/cibset.zip"; 
			
			//实例化WebClient，下载zip文件
			System.Net.WebClient myWebClient=new System.Net.WebClient();   
			myWebClient.DownloadFile(strUrl,@"d:/测试aaa.zip");   
			MessageBox.Show("更新完成！","提示");
		}
	}
}
