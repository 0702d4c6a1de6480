/*
 * Lets the user edit the owning MainForm's clock settings in a dialog. On load it copies the
 * owner's values into the controls, with one tab per clock. The clock-count combo adds or removes
 * tabs, and new tabs are cloned from the layout of the first tab. Apply walks the tabs in order,
 * writes each control's value back into the owner's matching array element, and then saves and
 * applies the configuration through the owner. A tab's position is the clock's index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using AnalogClock;
using System.Resources;
using System.Threading;
using System.Globalization;

namespace WorldClock {
	/// <summary>
	/// ConfigForm_Load and butApply_Click cast Owner to MainForm, so the form must be shown with a
	/// MainForm owner. Otherwise those handlers throw.
	/// </summary>
	public class ConfigForm : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button butApply;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.TabControl tabConfig;
        /// <summary>
        /// This tab is the template for clock 1: AddTabPage copies its controls' sizes, locations,
        /// texts, tags and colours for every further clock tab.
        /// </summary>
        private System.Windows.Forms.TabPage tabClock1;
        private System.Windows.Forms.GroupBox groupClock1;
        private System.Windows.Forms.ComboBox cmbTimeZone1;
        private System.Windows.Forms.Label lblTimeZone1;
        private System.Windows.Forms.TextBox txtName1;
        private System.Windows.Forms.Label lblName1;

        private System.Windows.Forms.Label lblNumClocks;
        private System.Windows.Forms.ComboBox cmbNumClocks;
        private System.Windows.Forms.CheckBox chkAutoHide;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.ComboBox cmbPosition;
        private System.Windows.Forms.Label lblAlign;
        private System.Windows.Forms.ComboBox cmbAlign;
        private System.Windows.Forms.Label lblInnerColour1;
        private System.Windows.Forms.ColorDialog colourDialog1;
        /// <summary>
        /// The Tag values "inner", "outer" and "hands" set below are what the load and apply
        /// switches match on. A picture box without one of these tags is ignored.
        /// </summary>
        private System.Windows.Forms.PictureBox picInnerColour1;
        private System.Windows.Forms.PictureBox picOuterColour1;
        private System.Windows.Forms.Label lblOuterColour1;
        private System.Windows.Forms.PictureBox picHandsColour1;
        private System.Windows.Forms.Label lblHandsColour1;
        private System.Windows.Forms.ComboBox cmbClocksStyle;
        private System.Windows.Forms.Label lblClocksStyle;
        private System.Windows.Forms.ComboBox cmbHandsStyle;
        private System.Windows.Forms.Label lblHandsStyle;
        private System.Windows.Forms.ComboBox cmbClocksSize;
        private System.Windows.Forms.Label lblClocksSize;

        private System.Windows.Forms.CheckBox chkAutoStart;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.butApply = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.tabConfig = new System.Windows.Forms.TabControl();
            this.tabClock1 = new System.Windows.Forms.TabPage();
            this.picHandsColour1 = new System.Windows.Forms.PictureBox();
            this.lblHandsColour1 = new System.Windows.Forms.Label();
            this.picOuterColour1 = new System.Windows.Forms.PictureBox();
            this.lblOuterColour1 = new System.Windows.Forms.Label();
            this.picInnerColour1 = new System.Windows.Forms.PictureBox();
            this.lblInnerColour1 = new System.Windows.Forms.Label();
            this.groupClock1 = new System.Windows.Forms.GroupBox();
            this.cmbTimeZone1 = new System.Windows.Forms.ComboBox();
            this.lblTimeZone1 = new System.Windows.Forms.Label();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.lblName1 = new System.Windows.Forms.Label();
            this.lblNumClocks = new System.Windows.Forms.Label();
            this.cmbNumClocks = new System.Windows.Forms.ComboBox();
            this.chkAutoHide = new System.Windows.Forms.CheckBox();
            this.lblPosition = new System.Windows.Forms.Label();
            this.cmbPosition = new System.Windows.Forms.ComboBox();
            this.lblAlign = new System.Windows.Forms.Label();
            this.cmbAlign = new System.Windows.Forms.ComboBox();
            this.colourDialog1 = new System.Windows.Forms.ColorDialog();
            this.cmbClocksStyle = new System.Windows.Forms.ComboBox();
            this.lblClocksStyle = new System.Windows.Forms.Label();
            this.cmbHandsStyle = new System.Windows.Forms.ComboBox();
            this.lblHandsStyle = new System.Windows.Forms.Label();
            this.cmbClocksSize = new System.Windows.Forms.ComboBox();
            this.lblClocksSize = new System.Windows.Forms.Label();
            this.chkAutoStart = new System.Windows.Forms.CheckBox();
            this.tabConfig.SuspendLayout();
            this.tabClock1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHandsColour1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOuterColour1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInnerColour1)).BeginInit();
            this.groupClock1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butApply
            // 
            this.butApply.AccessibleDescription = null;
            this.butApply.AccessibleName = null;
            resources.ApplyResources(this.butApply, "butApply");
            this.butApply.BackgroundImage = null;
            this.butApply.Font = null;
            this.butApply.Name = "butApply";
            this.butApply.UseVisualStyleBackColor = true;
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            // 
            // butCancel
            // 
            this.butCancel.AccessibleDescription = null;
            this.butCancel.AccessibleName = null;
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.BackgroundImage = null;
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Font = null;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butOk
            // 
            this.butOk.AccessibleDescription = null;
            this.butOk.AccessibleName = null;
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.BackgroundImage = null;
            this.butOk.Font = null;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // tabConfig
            // 
            this.tabConfig.AccessibleDescription = null;
            this.tabConfig.AccessibleName = null;
            resources.ApplyResources(this.tabConfig, "tabConfig");
            this.tabConfig.BackgroundImage = null;
            this.tabConfig.Controls.Add(this.tabClock1);
            this.tabConfig.Font = null;
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.SelectedIndex = 0;
            // 
            // tabClock1
            // 
            this.tabClock1.AccessibleDescription = null;
            this.tabClock1.AccessibleName = null;
            resources.ApplyResources(this.tabClock1, "tabClock1");
            this.tabClock1.BackgroundImage = null;
            this.tabClock1.Controls.Add(this.picHandsColour1);
            this.tabClock1.Controls.Add(this.lblHandsColour1);
            this.tabClock1.Controls.Add(this.picOuterColour1);
            this.tabClock1.Controls.Add(this.lblOuterColour1);
            this.tabClock1.Controls.Add(this.picInnerColour1);
            this.tabClock1.Controls.Add(this.lblInnerColour1);
            this.tabClock1.Controls.Add(this.groupClock1);
            this.tabClock1.Font = null;
            this.tabClock1.Name = "tabClock1";
            this.tabClock1.UseVisualStyleBackColor = true;
            // 
            // picHandsColour1
            // 
            this.picHandsColour1.AccessibleDescription = null;
            this.picHandsColour1.AccessibleName = null;
            resources.ApplyResources(this.picHandsColour1, "picHandsColour1");
            this.picHandsColour1.BackColor = System.Drawing.Color.Black;
            this.picHandsColour1.BackgroundImage = null;
            this.picHandsColour1.Font = null;
            this.picHandsColour1.ImageLocation = null;
            this.picHandsColour1.Name = "picHandsColour1";
            this.picHandsColour1.TabStop = false;
            this.picHandsColour1.Tag = "hands";
            this.picHandsColour1.Click += new System.EventHandler(this.picColour_Click);
            // 
            // lblHandsColour1
            // 
            this.lblHandsColour1.AccessibleDescription = null;
            this.lblHandsColour1.AccessibleName = null;
            resources.ApplyResources(this.lblHandsColour1, "lblHandsColour1");
            this.lblHandsColour1.Font = null;
            this.lblHandsColour1.Name = "lblHandsColour1";
            // 
            // picOuterColour1
            // 
            this.picOuterColour1.AccessibleDescription = null;
            this.picOuterColour1.AccessibleName = null;
            resources.ApplyResources(this.picOuterColour1, "picOuterColour1");
            this.picOuterColour1.BackColor = System.Drawing.Color.SteelBlue;
            this.picOuterColour1.BackgroundImage = null;
            this.picOuterColour1.Font = null;
            this.picOuterColour1.ImageLocation = null;
            this.picOuterColour1.Name = "picOuterColour1";
            this.picOuterColour1.TabStop = false;
            this.picOuterColour1.Tag = "outer";
            this.picOuterColour1.Click += new System.EventHandler(this.picColour_Click);
            // 
            // lblOuterColour1
            // 
            this.lblOuterColour1.AccessibleDescription = null;
            this.lblOuterColour1.AccessibleName = null;
            resources.ApplyResources(this.lblOuterColour1, "lblOuterColour1");
            this.lblOuterColour1.Font = null;
            this.lblOuterColour1.Name = "lblOuterColour1";
            // 
            // picInnerColour1
            // 
            this.picInnerColour1.AccessibleDescription = null;
            this.picInnerColour1.AccessibleName = null;
            resources.ApplyResources(this.picInnerColour1, "picInnerColour1");
            this.picInnerColour1.BackColor = System.Drawing.Color.SkyBlue;
            this.picInnerColour1.BackgroundImage = null;
            this.picInnerColour1.Font = null;
            this.picInnerColour1.ImageLocation = null;
            this.picInnerColour1.Name = "picInnerColour1";
            this.picInnerColour1.TabStop = false;
            this.picInnerColour1.Tag = "inner";
            this.picInnerColour1.Click += new System.EventHandler(this.picColour_Click);
            // 
            // lblInnerColour1
            // 
            this.lblInnerColour1.AccessibleDescription = null;
            this.lblInnerColour1.AccessibleName = null;
            resources.ApplyResources(this.lblInnerColour1, "lblInnerColour1");
            this.lblInnerColour1.Font = null;
            this.lblInnerColour1.Name = "lblInnerColour1";
            // 
            // groupClock1
            // 
            this.groupClock1.AccessibleDescription = null;
            this.groupClock1.AccessibleName = null;
            resources.ApplyResources(this.groupClock1, "groupClock1");
            this.groupClock1.BackgroundImage = null;
            this.groupClock1.Controls.Add(this.cmbTimeZone1);
            this.groupClock1.Controls.Add(this.lblTimeZone1);
            this.groupClock1.Controls.Add(this.txtName1);
            this.groupClock1.Controls.Add(this.lblName1);
            this.groupClock1.Font = null;
            this.groupClock1.Name = "groupClock1";
            this.groupClock1.TabStop = false;
            // 
            // cmbTimeZone1
            // 
            this.cmbTimeZone1.AccessibleDescription = null;
            this.cmbTimeZone1.AccessibleName = null;
            resources.ApplyResources(this.cmbTimeZone1, "cmbTimeZone1");
            this.cmbTimeZone1.BackgroundImage = null;
            this.cmbTimeZone1.DisplayMember = "DisplayName";
            this.cmbTimeZone1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTimeZone1.Font = null;
            this.cmbTimeZone1.FormattingEnabled = true;
            this.cmbTimeZone1.Name = "cmbTimeZone1";
            this.cmbTimeZone1.ValueMember = "Index";
            // 
            // lblTimeZone1
            // 
            this.lblTimeZone1.AccessibleDescription = null;
            this.lblTimeZone1.AccessibleName = null;
            resources.ApplyResources(this.lblTimeZone1, "lblTimeZone1");
            this.lblTimeZone1.Font = null;
            this.lblTimeZone1.Name = "lblTimeZone1";
            // 
            // txtName1
            // 
            this.txtName1.AccessibleDescription = null;
            this.txtName1.AccessibleName = null;
            resources.ApplyResources(this.txtName1, "txtName1");
            this.txtName1.BackgroundImage = null;
            this.txtName1.Font = null;
            this.txtName1.Name = "txtName1";
            // 
            // lblName1
            // 
            this.lblName1.AccessibleDescription = null;
            this.lblName1.AccessibleName = null;
            resources.ApplyResources(this.lblName1, "lblName1");
            this.lblName1.Font = null;
            this.lblName1.Name = "lblName1";
            // 
            // lblNumClocks
            // 
            this.lblNumClocks.AccessibleDescription = null;
            this.lblNumClocks.AccessibleName = null;
            resources.ApplyResources(this.lblNumClocks, "lblNumClocks");
            this.lblNumClocks.Font = null;
            this.lblNumClocks.Name = "lblNumClocks";
            // 
            // cmbNumClocks
            // 
            this.cmbNumClocks.AccessibleDescription = null;
            this.cmbNumClocks.AccessibleName = null;
            resources.ApplyResources(this.cmbNumClocks, "cmbNumClocks");
            this.cmbNumClocks.BackgroundImage = null;
            this.cmbNumClocks.Font = null;
            this.cmbNumClocks.FormattingEnabled = true;
            this.cmbNumClocks.Name = "cmbNumClocks";
            this.cmbNumClocks.SelectedIndexChanged += new System.EventHandler(this.cmbNumClocks_SelectedIndexChanged);
            // 
            // chkAutoHide
            // 
            this.chkAutoHide.AccessibleDescription = null;
            this.chkAutoHide.AccessibleName = null;
            resources.ApplyResources(this.chkAutoHide, "chkAutoHide");
            this.chkAutoHide.BackgroundImage = null;
            this.chkAutoHide.Checked = true;
            this.chkAutoHide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoHide.Font = null;
            this.chkAutoHide.Name = "chkAutoHide";
            this.chkAutoHide.UseVisualStyleBackColor = true;
            // 
            // lblPosition
            // 
            this.lblPosition.AccessibleDescription = null;
            this.lblPosition.AccessibleName = null;
            resources.ApplyResources(this.lblPosition, "lblPosition");
            this.lblPosition.Font = null;
            this.lblPosition.Name = "lblPosition";
            // 
            // cmbPosition
            // 
            this.cmbPosition.AccessibleDescription = null;
            this.cmbPosition.AccessibleName = null;
            resources.ApplyResources(this.cmbPosition, "cmbPosition");
            this.cmbPosition.BackgroundImage = null;
            this.cmbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPosition.Font = null;
            this.cmbPosition.FormattingEnabled = true;
            this.cmbPosition.Items.AddRange(new object[] {
            resources.GetString("cmbPosition.Items"),
            resources.GetString("cmbPosition.Items1")});
            this.cmbPosition.Name = "cmbPosition";
            // 
            // lblAlign
            // 
            this.lblAlign.AccessibleDescription = null;
            this.lblAlign.AccessibleName = null;
            resources.ApplyResources(this.lblAlign, "lblAlign");
            this.lblAlign.Font = null;
            this.lblAlign.Name = "lblAlign";
            // 
            // cmbAlign
            // 
            this.cmbAlign.AccessibleDescription = null;
            this.cmbAlign.AccessibleName = null;
            resources.ApplyResources(this.cmbAlign, "cmbAlign");
            this.cmbAlign.BackgroundImage = null;
            this.cmbAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAlign.Font = null;
            this.cmbAlign.FormattingEnabled = true;
            this.cmbAlign.Items.AddRange(new object[] {
            resources.GetString("cmbAlign.Items"),
            resources.GetString("cmbAlign.Items1"),
            resources.GetString("cmbAlign.Items2")});
            this.cmbAlign.Name = "cmbAlign";
            // 
            // colourDialog1
            // 
            this.colourDialog1.AnyColor = true;
            this.colourDialog1.FullOpen = true;
            // 
            // cmbClocksStyle
            // 
            this.cmbClocksStyle.AccessibleDescription = null;
            this.cmbClocksStyle.AccessibleName = null;
            resources.ApplyResources(this.cmbClocksStyle, "cmbClocksStyle");
            this.cmbClocksStyle.BackgroundImage = null;
            this.cmbClocksStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClocksStyle.Font = null;
            this.cmbClocksStyle.FormattingEnabled = true;
            this.cmbClocksStyle.Items.AddRange(new object[] {
            resources.GetString("cmbClocksStyle.Items"),
            resources.GetString("cmbClocksStyle.Items1")});
            this.cmbClocksStyle.Name = "cmbClocksStyle";
            // 
            // lblClocksStyle
            // 
            this.lblClocksStyle.AccessibleDescription = null;
            this.lblClocksStyle.AccessibleName = null;
            resources.ApplyResources(this.lblClocksStyle, "lblClocksStyle");
            this.lblClocksStyle.Font = null;
            this.lblClocksStyle.Name = "lblClocksStyle";
            // 
            // cmbHandsStyle
            // 
            this.cmbHandsStyle.AccessibleDescription = null;
            this.cmbHandsStyle.AccessibleName = null;
            resources.ApplyResources(this.cmbHandsStyle, "cmbHandsStyle");
            this.cmbHandsStyle.BackgroundImage = null;
            this.cmbHandsStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHandsStyle.Font = null;
            this.cmbHandsStyle.FormattingEnabled = true;
            this.cmbHandsStyle.Items.AddRange(new object[] {
            resources.GetString("cmbHandsStyle.Items"),
            resources.GetString("cmbHandsStyle.Items1")});
            this.cmbHandsStyle.Name = "cmbHandsStyle";
            // 
            // lblHandsStyle
            // 
            this.lblHandsStyle.AccessibleDescription = null;
            this.lblHandsStyle.AccessibleName = null;
            resources.ApplyResources(this.lblHandsStyle, "lblHandsStyle");
            this.lblHandsStyle.Font = null;
            this.lblHandsStyle.Name = "lblHandsStyle";
            // 
            // cmbClocksSize
            // 
            this.cmbClocksSize.AccessibleDescription = null;
            this.cmbClocksSize.AccessibleName = null;
            resources.ApplyResources(this.cmbClocksSize, "cmbClocksSize");
            this.cmbClocksSize.BackgroundImage = null;
            this.cmbClocksSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClocksSize.Font = null;
            this.cmbClocksSize.FormattingEnabled = true;
            this.cmbClocksSize.Items.AddRange(new object[] {
            resources.GetString("cmbClocksSize.Items"),
            resources.GetString("cmbClocksSize.Items1")});
            this.cmbClocksSize.Name = "cmbClocksSize";
            // 
            // lblClocksSize
            // 
            this.lblClocksSize.AccessibleDescription = null;
            this.lblClocksSize.AccessibleName = null;
            resources.ApplyResources(this.lblClocksSize, "lblClocksSize");
            this.lblClocksSize.Font = null;
            this.lblClocksSize.Name = "lblClocksSize";
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AccessibleDescription = null;
            this.chkAutoStart.AccessibleName = null;
            resources.ApplyResources(this.chkAutoStart, "chkAutoStart");
            this.chkAutoStart.BackgroundImage = null;
            this.chkAutoStart.Checked = true;
            this.chkAutoStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoStart.Font = null;
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            // 
            // ConfigForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.chkAutoStart);
            this.Controls.Add(this.cmbClocksSize);
            this.Controls.Add(this.lblClocksSize);
            this.Controls.Add(this.cmbHandsStyle);
            this.Controls.Add(this.lblHandsStyle);
            this.Controls.Add(this.cmbClocksStyle);
            this.Controls.Add(this.lblClocksStyle);
            this.Controls.Add(this.cmbAlign);
            this.Controls.Add(this.lblAlign);
            this.Controls.Add(this.cmbPosition);
            this.Controls.Add(this.lblPosition);
            this.Controls.Add(this.chkAutoHide);
            this.Controls.Add(this.cmbNumClocks);
            this.Controls.Add(this.lblNumClocks);
            this.Controls.Add(this.tabConfig);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butApply);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "ConfigForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ConfigForm_Load);
            this.tabConfig.ResumeLayout(false);
            this.tabClock1.ResumeLayout(false);
            this.tabClock1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHandsColour1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOuterColour1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInnerColour1)).EndInit();
            this.groupClock1.ResumeLayout(false);
            this.groupClock1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        /// <summary>
        /// Enumerated once and sorted in the constructor. Each time-zone combo holds this sorted
        /// array, so the stored ClockTimeZones values are indexes into this sort order.
        /// </summary>
        private TimeZoneInformation[] timeZones = TimeZoneInformation.EnumZones();

        /// <summary>
        /// Supplies the localized "Clock" word for tab titles, read from the assembly that contains
        /// MainForm.
        /// </summary>
        System.Resources.ResourceManager resourcesWorldClock = new System.Resources.ResourceManager("WorldClock.Resources", typeof(MainForm).Assembly);

        public ConfigForm() {           
            // This is set before InitializeComponent so that ApplyResources loads the resources
            // for the user's regional culture, not the default UI culture.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
            InitializeComponent();
            Array.Sort(timeZones, new TimeZoneComparer());
        }

        /// <summary>
        /// Builds one more clock tab that mirrors tabClock1 and appends it to tabConfig. The
        /// time-zone combo is left empty; callers fill it. The colour boxes start with whatever
        /// colours clock 1's boxes show at that moment.
        /// </summary>
        private void AddTabPage(String text) {
            TabPage tp = new TabPage(text);
            tp.UseVisualStyleBackColor = true;
            TextBox txtBox = new TextBox();
            ComboBox cmbBox = new ComboBox();
            GroupBox grpBox = new GroupBox();
            Label lblName = new Label();
            Label lblTimeZone = new Label();
            Label lblInner = new Label();
            Label lblOuter = new Label();
            Label lblHands = new Label();
            PictureBox picInner = new PictureBox();
            PictureBox picHands = new PictureBox();
            PictureBox picOuter = new PictureBox();

            grpBox.Controls.Add(txtBox);
            grpBox.Controls.Add(cmbBox);
            grpBox.Controls.Add(lblName);
            grpBox.Controls.Add(lblTimeZone);
            tp.Controls.Add(grpBox);
            tp.Controls.Add(lblHands);
            tp.Controls.Add(lblInner);
            tp.Controls.Add(lblOuter);
            tp.Controls.Add(picHands);
            tp.Controls.Add(picInner);
            tp.Controls.Add(picOuter);
            tabConfig.TabPages.Add(tp);

            // Layout comes from the template controls rather than from resources, so moving a
            // control on tabClock1 in the designer moves it on every added tab too.
            lblName.Size = lblName1.Size;
            lblName.Location = lblName1.Location;
            lblName.Text = lblName1.Text;
            lblTimeZone.Size = lblTimeZone1.Size;
            lblTimeZone.Location = lblTimeZone1.Location;
            lblTimeZone.Text = lblTimeZone1.Text;
            txtBox.Size = txtName1.Size;
            txtBox.Location = txtName1.Location;
            cmbBox.Size = cmbTimeZone1.Size;
            cmbBox.Location = cmbTimeZone1.Location;
            cmbBox.DropDownStyle = cmbTimeZone1.DropDownStyle;
            grpBox.Size = groupClock1.Size;
            grpBox.Location = groupClock1.Location;
            lblHands.Size = lblHandsColour1.Size;
            lblHands.Location = lblHandsColour1.Location;
            lblHands.Text = lblHandsColour1.Text;
            lblInner.Size = lblInnerColour1.Size;
            lblInner.Location = lblInnerColour1.Location;
            lblInner.Text = lblInnerColour1.Text;
            lblOuter.Size = lblOuterColour1.Size;
            lblOuter.Location = lblOuterColour1.Location;
            lblOuter.Text = lblOuterColour1.Text;
            picHands.Size = picHandsColour1.Size;
            picHands.Location = picHandsColour1.Location;
            // Copying the Tag is required, because the load and apply loops identify colour boxes
            // only by Tag.
            picHands.Tag = picHandsColour1.Tag;
            picHands.BackColor = picHandsColour1.BackColor;
            picHands.Click += new EventHandler(picColour_Click);
            picInner.Size = picInnerColour1.Size;
            picInner.Location = picInnerColour1.Location;
            picInner.Tag = picInnerColour1.Tag;
            picInner.BackColor = picInnerColour1.BackColor;
            picInner.Click += new EventHandler(picColour_Click);
            picOuter.Size = picOuterColour1.Size;
            picOuter.Location = picOuterColour1.Location;
            picOuter.Tag = picOuterColour1.Tag;
            picOuter.BackColor = picOuterColour1.BackColor;
            picOuter.Click += new EventHandler(picColour_Click);
        }

        private void ConfigForm_Load(object sender, System.EventArgs e) {
            // Each owner value is read through a cast to MainForm.
            int numClocks = ((MainForm)Owner).NumClocks;

            this.cmbNumClocks.Items.Clear();
            for (int j = 1; j <= 10; j++) {
                cmbNumClocks.Items.Add(j.ToString());
            }
            // The combo holds "1" to "10", so NumClocks must be 1 to 10. Setting SelectedIndex
            // fires cmbNumClocks_SelectedIndexChanged, which creates the tabs. For example,
            // NumClocks 3 gives index 2, and the handler adds "Clock 2" and "Clock 3", so the loop
            // below finds three tabs.
            cmbNumClocks.SelectedIndex = (numClocks - 1);

            chkAutoHide.Checked = ((MainForm)Owner).AutoHide;

            chkAutoStart.Checked = ((MainForm)Owner).AutoStart;

            cmbPosition.SelectedIndex = ((MainForm)Owner).Position;
            cmbAlign.SelectedIndex = ((MainForm)Owner).Align;
            // The enum value is converted to its integer to pick the combo item. butApply_Click
            // casts the index back, so the item order must follow the enum order.
            cmbClocksStyle.SelectedIndex = Convert.ToInt32(((MainForm)Owner).ClocksStyle);
            cmbHandsStyle.SelectedIndex = Convert.ToInt32(((MainForm)Owner).HandsStyle);
            cmbClocksSize.SelectedIndex = ((MainForm)Owner).ClocksSize;

            // clockIndex follows tab order, so tab i reads element i of each owner array. The name
            // and zone controls sit in the tab's GroupBox, while the colour boxes sit on the tab
            // itself.
            int clockIndex = 0;
            foreach (TabPage tp in tabConfig.TabPages) {
                foreach (Control ctrl in tp.Controls) {
                    if (ctrl.GetType() == typeof(GroupBox)) {
                        foreach (Control ctrl2 in ctrl.Controls) {
                            if (ctrl2.GetType() == typeof(ComboBox)) {
                                ((ComboBox)ctrl2).Items.Clear();
                                ((ComboBox)ctrl2).Items.AddRange(timeZones);
                                ((ComboBox)ctrl2).SelectedIndex = ((MainForm)Owner).ClockTimeZones[clockIndex];
                            }
                            else if (ctrl2.GetType() == typeof(TextBox)) {
                                ((TextBox)ctrl2).Text = ((MainForm)Owner).ClockNames[clockIndex];
                            }
                        }
                    }
                    // Only PictureBoxes are switched on Tag, so the labels' null tags are never
                    // read.
                    if (ctrl.GetType() == typeof(PictureBox)) {
                        switch (((PictureBox)ctrl).Tag.ToString()) {
                            case "inner":
                                ((PictureBox)ctrl).BackColor = ((MainForm)Owner).ClockInnerColours[clockIndex];
                                break;
                            case "outer":
                                ((PictureBox)ctrl).BackColor = ((MainForm)Owner).ClockOuterColours[clockIndex];
                                break;
                            case "hands":
                                ((PictureBox)ctrl).BackColor = ((MainForm)Owner).ClockHandsColours[clockIndex];
                                break;
                        }
                    }
                }
                // This advances once per tab, whatever the tab holds.
                clockIndex++;
            }
        }

        /// <summary>
        /// Edits stay in the controls and are not written to the owner.
        /// </summary>
        private void butCancel_Click(object sender, System.EventArgs e) {
            Close();
        }

        /// <summary>
        /// Scalar settings are written first, then the per-tab values in tab order, with the same
        /// control lookup as ConfigForm_Load.
        /// </summary>
        private void butApply_Click(object sender, System.EventArgs e) {
            ((MainForm)Owner).NumClocks = cmbNumClocks.SelectedIndex + 1;
            ((MainForm)Owner).AutoHide = chkAutoHide.Checked;
            ((MainForm)Owner).AutoStart = chkAutoStart.Checked;
            ((MainForm)Owner).Position = cmbPosition.SelectedIndex;
            ((MainForm)Owner).Align = cmbAlign.SelectedIndex;
            ((MainForm)Owner).ClocksStyle = (AnalogClock.AnalogClock.ClockStyles)cmbClocksStyle.SelectedIndex;
            ((MainForm)Owner).HandsStyle = (AnalogClock.AnalogClock.HandStyles)cmbHandsStyle.SelectedIndex;
            ((MainForm)Owner).ClocksSize = cmbClocksSize.SelectedIndex;

            // Tab i writes element i of the owner's arrays, one element per tab currently shown.
            int clockIndex = 0;
            foreach (TabPage tp in tabConfig.TabPages) {
                foreach (Control ctrl in tp.Controls) {
                    if (ctrl.GetType() == typeof(GroupBox)) {
                        foreach (Control ctrl2 in ctrl.Controls) {
                            if (ctrl2.GetType() == typeof(ComboBox)) {
                                ((MainForm)Owner).ClockTimeZones[clockIndex] = ((ComboBox)ctrl2).SelectedIndex;
                            }
                            else if (ctrl2.GetType() == typeof(TextBox)) {
                                ((MainForm)Owner).ClockNames[clockIndex] = ((TextBox)ctrl2).Text;
                            }
                        }
                    }
                    if (ctrl.GetType() == typeof(PictureBox)) {
                        switch (((PictureBox)ctrl).Tag.ToString()) {
                            case "inner":
                                ((MainForm)Owner).ClockInnerColours[clockIndex] = ((PictureBox)ctrl).BackColor;
                                break;
                            case "outer":
                                ((MainForm)Owner).ClockOuterColours[clockIndex] = ((PictureBox)ctrl).BackColor;
                                break;
                            case "hands":
                                ((MainForm)Owner).ClockHandsColours[clockIndex] = ((PictureBox)ctrl).BackColor;
                                break;
                        }
                    }
                }
                clockIndex++;
            }

            ((MainForm)Owner).SaveConfigToRegistry();
            ((MainForm)Owner).ApplyConfigToClocks();
        }

        /// <summary>
        /// This reuses Apply so that OK and Apply store identical values, then closes the form.
        /// </summary>
        private void butOk_Click(object sender, System.EventArgs e) {
            butApply_Click(sender, e);
            Close();
        }

        /// <summary>
        /// Selected index k asks for k+1 tabs. Removal always takes the last tab, so a removed
        /// clock's unapplied edits are lost. If the count equals k+1, the else loop runs zero
        /// times.
        /// </summary>
        private void cmbNumClocks_SelectedIndexChanged(object sender, System.EventArgs e) {
            int numTabs = tabConfig.TabPages.Count;
            if (cmbNumClocks.SelectedIndex < numTabs - 1) {
                for (int j = numTabs - 1; j > cmbNumClocks.SelectedIndex; j--) {
                    tabConfig.TabPages.Remove(tabConfig.TabPages[tabConfig.TabPages.Count - 1]);
                }
            }
            else {
                // Example: with 2 tabs and index 4 chosen, j runs 1 to 3 and adds "Clock 3",
                // "Clock 4" and "Clock 5", because the title number is j+2.
                for (int j = numTabs - 1; j < cmbNumClocks.SelectedIndex; j++) {
                    AddTabPage(resourcesWorldClock.GetString("Clock") + " " + (j + 2).ToString());
                    foreach (Control ctrl in tabConfig.TabPages[tabConfig.TabPages.Count - 1].Controls) {
                        if (ctrl.GetType() == typeof(GroupBox)) {                            
                            foreach (Control ctrl2 in ctrl.Controls) {
                                // A new tab's zone defaults to the first sorted zone with
                                // StandardBias 0. FindIndex returns -1 if there is none, and that
                                // leaves the combo with no selection.
                                if (ctrl2.GetType() == typeof(ComboBox)) {
                                    ((ComboBox)ctrl2).Items.Clear();
                                    ((ComboBox)ctrl2).Items.AddRange(timeZones);
                                    ((ComboBox)ctrl2).SelectedIndex = Array.FindIndex(timeZones, zone => zone.StandardBias == 0);
                                }
                                else if (ctrl2.GetType() == typeof(TextBox)) {
                                    ((TextBox)ctrl2).Text = "GMT";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The dialog is seeded with the box's colour. Because Color keeps that value when the
        /// dialog is cancelled, cancelling leaves the box unchanged.
        /// </summary>
        private void picColour_Click(Object sender, EventArgs e) {
            colourDialog1.Color = ((PictureBox)sender).BackColor;
            colourDialog1.ShowDialog(this);
            ((PictureBox)sender).BackColor = colourDialog1.Color;
        }

    }
}
