/*
 * Wraps a Windows Forms notify icon and its context menu in a component that the rest of the
 * helper uses only through parameterless events. The constructor first builds the controls in
 * InitializeComponent, then loads the icon from a WPF pack resource, then sets localized menu
 * texts and click handlers. That order is required because the later steps use fields the first
 * one creates. Each menu click, and a click on the balloon shown by NotifyUpdate, is forwarded to
 * its own event; with no subscriber the click is ignored. Dispose releases the container that owns
 * the icon and the menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows;

namespace V5LiteHelper
{
    /// <summary>
    /// タスクトレイアイコン
    /// </summary>
    internal class TaskTrayIconComponent : Component
    {
        //  通知領域バルーンを表示する時間
        private static readonly int BALLOON_SHOW_TIMEOUT = 60000; // ms
        #region 外部通知用イベント        
        /// <summary>
        /// Each of these events is raised by the Click handler of one menu item, wired in
        /// SetupMenuItem, and none carries arguments.
        /// </summary>
        public event Action ConnectionStatusClicked;
        public event Action PreferenceClicked;
        public event Action UpdateClicked;
        public event Action HelpClicked;
        public event Action WebSiteClicked;
        public event Action ExitClicked;
        /// <summary>
        /// Raised from the balloon click that InitializeComponent wires, not from a menu item;
        /// UpdateClicked is the menu's update entry.
        /// </summary>
        public event Action UpdateNotifyClicked;
        public event Action AppInfoClicked;
        #endregion

        public TaskTrayIconComponent()
        {
            // Must come first, because SetupIcon and SetupMenuItem write to notifyIcon and the
            // menu items that this call creates.
            InitializeComponent();

            SetupIcon();
            // Replaces the designer placeholder texts with localized resource strings and attaches
            // the menu handlers; the balloon handler is already attached by InitializeComponent.
            SetupMenuItem();
        }

        /// <summary>
        /// アップデート可能な通知を行う
        /// </summary>
        public void NotifyUpdate()
        {
            // Title and text are set on each call before showing, so this balloon carries the
            // update message. Clicking it raises UpdateNotifyClicked through
            // notifyIcon_BalloonTipClicked.
            notifyIcon.BalloonTipTitle = V5LiteHelper.Properties.Resources.LABEL_UPDATE_AVAILABLE;
            notifyIcon.BalloonTipText = V5LiteHelper.Properties.Resources.LABEL_UPDATE_CLICK_TO_UPDATE;
            notifyIcon.ShowBalloonTip(BALLOON_SHOW_TIMEOUT);
        }

        /// <summary>
        /// タスクトレイアイコンセットアップ
        /// </summary>
        private void SetupIcon()
        {
            // Overrides the tooltip text set by InitializeComponent with the localized resource
            // string.
            notifyIcon.Text = V5LiteHelper.Properties.Resources.LABEL_V5_LITE;
            Uri iconURI = new Uri("pack://application:,,,/EVSATOR_Meeting_5_Lite;component/assets/V-MTG5.ico");
            // The icon bytes come from a WPF resource in the assembly named in the pack URI rather
            // than from a file, so that assembly has to be loadable with the resource at this
            // path.
            Stream ico = System.Windows.Application.GetResourceStream(iconURI).Stream;
            this.notifyIcon.Icon = new Icon(ico);
        }

        /// <summary>
        /// メニューアイテムのセットアップ
        /// </summary>
        private void SetupMenuItem()
        {
            toolStripMenuItemAppInfo.Text = V5LiteHelper.Properties.Resources.LABEL_TASKTRAY_APPINFO;
            // Each item gets its localized text and exactly one handler here; running this method
            // a second time would attach handlers again and raise each event twice per click.
            toolStripMenuItemAppInfo.Click += new EventHandler(toolStripMenuItemAppInfo_Click);

            toolStripMenuItemConnectionStatus.Text = V5LiteHelper.Properties.Resources.LABEL_VIEW_CONNCECTION_STATUS;
            toolStripMenuItemConnectionStatus.Click += new EventHandler(toolStripMenuItemConnectionStatus_Click);

            toolStripMenuItemPreference.Text = V5LiteHelper.Properties.Resources.LABEL_TASKTRAY_PREFERENCE;
            toolStripMenuItemPreference.Click += new EventHandler(toolStripMenuItemPreference_Click);

            toolStripMenuItemUpdate.Text = V5LiteHelper.Properties.Resources.LABEL_TASKTRAY_CHECK_FOR_UPDATE;
            toolStripMenuItemUpdate.Click += new EventHandler(toolStripMenuItemUpdate_Click);

            toolStripMenuItemHelp.Text = V5LiteHelper.Properties.Resources.LABEL_TASKTRAY_HELP;
            toolStripMenuItemHelp.Click += new EventHandler(toolStripMenuItemHelp_Click);

            toolStripMenuItemWebSite.Text = V5LiteHelper.Properties.Resources.LABEL_TASKTRAY_WEBSITE;
            toolStripMenuItemWebSite.Click += new EventHandler(toolStripMenuItemWebSite_Click);

            toolStripMenuItemExit.Text = V5LiteHelper.Properties.Resources.LABEL_TASKTRAY_QUIT;
            toolStripMenuItemExit.Click += new EventHandler(toolStripMenuItemExit_Click);
        }

        /// <summary>
        /// 接続状況表示メニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemConnectionStatus_Click(object sender, EventArgs e)
        {
            // The null check means that a click before any subscriber attaches does nothing; the
            // other menu handlers follow the same pattern.
            if (ConnectionStatusClicked != null)
            {
                ConnectionStatusClicked();
            }
        }

        /// <summary>
        /// 設定メニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemPreference_Click(object sender, EventArgs e)
        {
            if (PreferenceClicked != null)
            {
                PreferenceClicked();
            }
        }

        /// <summary>
        /// ソフトウェアアップデートメニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemUpdate_Click(object sender, EventArgs e)
        {
            if (UpdateClicked != null)
            {
                UpdateClicked();
            }
        }

        /// <summary>
        /// ヘルプメニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemHelp_Click(object sender, EventArgs e)
        {
            if (HelpClicked != null)
            {
                HelpClicked();
            }
        }

        /// <summary>
        /// Web サイトメニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemWebSite_Click(object sender, EventArgs e)
        {
            if (WebSiteClicked != null)
            {
                WebSiteClicked();
            }
        }

        /// <summary>
        /// 終了メニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            if (ExitClicked != null)
            {
                ExitClicked();
            }
        }

        /// <summary>
        /// 通知バルーンをクリックした場合のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // Reached only by clicking a balloon, which in this component is shown by NotifyUpdate
            // with the update texts.
            if (UpdateNotifyClicked != null)
            {
                UpdateNotifyClicked();
            }
        }

        /// <summary>
        /// アプリ情報メニューのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAppInfo_Click(object sender, EventArgs e)
        {
            if (AppInfoClicked != null)
            {
                AppInfoClicked();
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns notifyIcon and contextMenuStrip because both were created with it in
            // InitializeComponent, so disposing it removes the tray icon and frees the menu. This
            // step is skipped when disposing is false.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region プロパティの初期化
        /// <summary>
        /// These fields are created and wired in InitializeComponent. The menu order is app info,
        /// separator, connection status, preferences, update check, help, separator, web site,
        /// separator, exit.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConnectionStatus;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPreference;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpdate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWebSite;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAppInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Container passed to the NotifyIcon and ContextMenuStrip constructors, which makes it
        /// their owner for Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region 自動生成のコード

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemConnectionStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPreference = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemWebSite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAppInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
            this.notifyIcon.Text = "EVSATOR ミーティング 5";
            this.notifyIcon.Visible = true;
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAppInfo,
            this.toolStripSeparator3,
            this.toolStripMenuItemConnectionStatus,
            this.toolStripMenuItemPreference,
            this.toolStripMenuItemUpdate,
            this.toolStripMenuItemHelp,
            this.toolStripSeparator1,
            this.toolStripMenuItemWebSite,
            this.toolStripSeparator2,
            this.toolStripMenuItemExit});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(194, 148);
            // 
            // toolStripMenuItemConnectionStatus
            // 
            this.toolStripMenuItemConnectionStatus.Name = "toolStripMenuItemConnectionStatus";
            this.toolStripMenuItemConnectionStatus.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemConnectionStatus.Text = "toolStripMenuItem1";
            // 
            // toolStripMenuItemPreference
            // 
            this.toolStripMenuItemPreference.Name = "toolStripMenuItemPreference";
            this.toolStripMenuItemPreference.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemPreference.Text = "toolStripMenuItem1";
            // 
            // toolStripMenuItemUpdate
            // 
            this.toolStripMenuItemUpdate.Name = "toolStripMenuItemUpdate";
            this.toolStripMenuItemUpdate.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemUpdate.Text = "toolStripMenuItem1";
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.toolStripMenuItemHelp.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemHelp.Text = "toolStripMenuItem1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(188, 6);
            // 
            // toolStripMenuItemWebSite
            // 
            this.toolStripMenuItemWebSite.Name = "toolStripMenuItemWebSite";
            this.toolStripMenuItemWebSite.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemWebSite.Text = "toolStripMenuItem1";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(188, 6);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemExit.Text = "toolStripMenuItem1";
            // 
            // toolStripMenuItemAppInfo
            // 
            this.toolStripMenuItemAppInfo.Name = "toolStripMenuItemAppInfo";
            this.toolStripMenuItemAppInfo.Size = new System.Drawing.Size(191, 22);
            this.toolStripMenuItemAppInfo.Text = "toolStripMenuItem1";
            this.contextMenuStrip.ResumeLayout(false);

        }
        #endregion
    }
}
