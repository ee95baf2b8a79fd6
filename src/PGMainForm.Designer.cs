namespace PrinterGuard
{
    partial class PGMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PGMainForm));
            this.tray_notifyicon = new System.Windows.Forms.NotifyIcon(this.components);
            this.tray_menustrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printerGuardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.main_tabcontrol = new System.Windows.Forms.TabControl();
            this.printer_scheduling_tabpage = new System.Windows.Forms.TabPage();
            this.groupbox_printer_scheduling = new System.Windows.Forms.GroupBox();
            this.schedule_button = new System.Windows.Forms.Button();
            this.label_hrs = new System.Windows.Forms.Label();
            this.label_colon = new System.Windows.Forms.Label();
            this.mins_textbox = new System.Windows.Forms.TextBox();
            this.hrs_textbox = new System.Windows.Forms.TextBox();
            this.day_combobox = new System.Windows.Forms.ComboBox();
            this.schedule_printer_combobox = new System.Windows.Forms.ComboBox();
            this.label_time = new System.Windows.Forms.Label();
            this.label_day = new System.Windows.Forms.Label();
            this.label_printer_schedule = new System.Windows.Forms.Label();
            this.printer_validation_tabpage = new System.Windows.Forms.TabPage();
            this.groupbox_printervalidation = new System.Windows.Forms.GroupBox();
            this.label_max_printers = new System.Windows.Forms.Label();
            this.validate_button = new System.Windows.Forms.Button();
            this.subkey_textbox = new System.Windows.Forms.TextBox();
            this.subkeytype_combobox = new System.Windows.Forms.ComboBox();
            this.printer_validation_combobox = new System.Windows.Forms.ComboBox();
            this.label_subscription_key = new System.Windows.Forms.Label();
            this.label_sub_type = new System.Windows.Forms.Label();
            this.lable_printer_pval = new System.Windows.Forms.Label();
            this.about_tabpage = new System.Windows.Forms.TabPage();
            this.groupbox_about = new System.Windows.Forms.GroupBox();
            this.linkLabel_website = new System.Windows.Forms.LinkLabel();
            this.label_company_about = new System.Windows.Forms.Label();
            this.label_ver_about = new System.Windows.Forms.Label();
            this.label_pg_about = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.print_scheduler_timer = new System.Windows.Forms.Timer(this.components);
            this.tray_menustrip.SuspendLayout();
            this.main_tabcontrol.SuspendLayout();
            this.printer_scheduling_tabpage.SuspendLayout();
            this.groupbox_printer_scheduling.SuspendLayout();
            this.printer_validation_tabpage.SuspendLayout();
            this.groupbox_printervalidation.SuspendLayout();
            this.about_tabpage.SuspendLayout();
            this.groupbox_about.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tray_notifyicon
            // 
            this.tray_notifyicon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.tray_notifyicon.BalloonTipText = "Printer Guard has been minimized to system tray.";
            this.tray_notifyicon.BalloonTipTitle = "Printer Guard";
            this.tray_notifyicon.ContextMenuStrip = this.tray_menustrip;
            this.tray_notifyicon.Icon = ((System.Drawing.Icon)(resources.GetObject("tray_notifyicon.Icon")));
            this.tray_notifyicon.Text = "Printer Guard";
            this.tray_notifyicon.BalloonTipClicked += new System.EventHandler(this.tray_notifyicon_BalloonTipClicked);
            this.tray_notifyicon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tray_notifyicon_MouseDoubleClick);
            // 
            // tray_menustrip
            // 
            this.tray_menustrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerGuardToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.tray_menustrip.Name = "tray_menustrip";
            this.tray_menustrip.Size = new System.Drawing.Size(151, 48);
            // 
            // printerGuardToolStripMenuItem
            // 
            this.printerGuardToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.printerGuardToolStripMenuItem.Name = "printerGuardToolStripMenuItem";
            this.printerGuardToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.printerGuardToolStripMenuItem.Text = "Printer Guard";
            this.printerGuardToolStripMenuItem.Click += new System.EventHandler(this.printerGuardToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // main_tabcontrol
            // 
            this.main_tabcontrol.Controls.Add(this.printer_scheduling_tabpage);
            this.main_tabcontrol.Controls.Add(this.printer_validation_tabpage);
            this.main_tabcontrol.Controls.Add(this.about_tabpage);
            this.main_tabcontrol.Location = new System.Drawing.Point(12, 12);
            this.main_tabcontrol.Name = "main_tabcontrol";
            this.main_tabcontrol.SelectedIndex = 0;
            this.main_tabcontrol.Size = new System.Drawing.Size(393, 269);
            this.main_tabcontrol.TabIndex = 1;
            // 
            // printer_scheduling_tabpage
            // 
            this.printer_scheduling_tabpage.Controls.Add(this.groupbox_printer_scheduling);
            this.printer_scheduling_tabpage.Location = new System.Drawing.Point(4, 22);
            this.printer_scheduling_tabpage.Name = "printer_scheduling_tabpage";
            this.printer_scheduling_tabpage.Padding = new System.Windows.Forms.Padding(3);
            this.printer_scheduling_tabpage.Size = new System.Drawing.Size(385, 243);
            this.printer_scheduling_tabpage.TabIndex = 0;
            this.printer_scheduling_tabpage.Text = "Schedule Printer";
            this.printer_scheduling_tabpage.UseVisualStyleBackColor = true;
            // 
            // groupbox_printer_scheduling
            // 
            this.groupbox_printer_scheduling.Controls.Add(this.schedule_button);
            this.groupbox_printer_scheduling.Controls.Add(this.label_hrs);
            this.groupbox_printer_scheduling.Controls.Add(this.label_colon);
            this.groupbox_printer_scheduling.Controls.Add(this.mins_textbox);
            this.groupbox_printer_scheduling.Controls.Add(this.hrs_textbox);
            this.groupbox_printer_scheduling.Controls.Add(this.day_combobox);
            this.groupbox_printer_scheduling.Controls.Add(this.schedule_printer_combobox);
            this.groupbox_printer_scheduling.Controls.Add(this.label_time);
            this.groupbox_printer_scheduling.Controls.Add(this.label_day);
            this.groupbox_printer_scheduling.Controls.Add(this.label_printer_schedule);
            this.groupbox_printer_scheduling.Location = new System.Drawing.Point(6, 6);
            this.groupbox_printer_scheduling.Name = "groupbox_printer_scheduling";
            this.groupbox_printer_scheduling.Size = new System.Drawing.Size(373, 222);
            this.groupbox_printer_scheduling.TabIndex = 0;
            this.groupbox_printer_scheduling.TabStop = false;
            this.groupbox_printer_scheduling.Text = "Schedule Printer";
            // 
            // schedule_button
            // 
            this.schedule_button.Location = new System.Drawing.Point(138, 178);
            this.schedule_button.Name = "schedule_button";
            this.schedule_button.Size = new System.Drawing.Size(75, 23);
            this.schedule_button.TabIndex = 9;
            this.schedule_button.Text = "Schedule";
            this.schedule_button.UseVisualStyleBackColor = true;
            this.schedule_button.Click += new System.EventHandler(this.schedule_button_Click);
            // 
            // label_hrs
            // 
            this.label_hrs.AutoSize = true;
            this.label_hrs.Location = new System.Drawing.Point(230, 121);
            this.label_hrs.Name = "label_hrs";
            this.label_hrs.Size = new System.Drawing.Size(23, 13);
            this.label_hrs.TabIndex = 8;
            this.label_hrs.Text = "Hrs";
            this.label_hrs.Visible = false;
            // 
            // label_colon
            // 
            this.label_colon.AutoSize = true;
            this.label_colon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_colon.Location = new System.Drawing.Point(151, 121);
            this.label_colon.Name = "label_colon";
            this.label_colon.Size = new System.Drawing.Size(11, 13);
            this.label_colon.TabIndex = 7;
            this.label_colon.Text = ":";
            // 
            // mins_textbox
            // 
            this.mins_textbox.Enabled = false;
            this.mins_textbox.Location = new System.Drawing.Point(168, 118);
            this.mins_textbox.Name = "mins_textbox";
            this.mins_textbox.Size = new System.Drawing.Size(47, 20);
            this.mins_textbox.TabIndex = 6;
            this.mins_textbox.Text = "00";
            // 
            // hrs_textbox
            // 
            this.hrs_textbox.Enabled = false;
            this.hrs_textbox.Location = new System.Drawing.Point(96, 118);
            this.hrs_textbox.Name = "hrs_textbox";
            this.hrs_textbox.Size = new System.Drawing.Size(47, 20);
            this.hrs_textbox.TabIndex = 5;
            this.hrs_textbox.Text = "00";
            // 
            // day_combobox
            // 
            this.day_combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.day_combobox.FormattingEnabled = true;
            this.day_combobox.Items.AddRange(new object[] {
            "Sunday",
            "Monday",
            "Tuesday",
            "Wednesday",
            "Thursday",
            "Friday",
            "Saturday",
            "Reset"});
            this.day_combobox.Location = new System.Drawing.Point(96, 74);
            this.day_combobox.Name = "day_combobox";
            this.day_combobox.Size = new System.Drawing.Size(181, 21);
            this.day_combobox.TabIndex = 4;
            // 
            // schedule_printer_combobox
            // 
            this.schedule_printer_combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.schedule_printer_combobox.FormattingEnabled = true;
            this.schedule_printer_combobox.Location = new System.Drawing.Point(96, 25);
            this.schedule_printer_combobox.Name = "schedule_printer_combobox";
            this.schedule_printer_combobox.Size = new System.Drawing.Size(181, 21);
            this.schedule_printer_combobox.TabIndex = 3;
            this.schedule_printer_combobox.SelectedIndexChanged += new System.EventHandler(this.schedule_printer_combobox_SelectedIndexChanged);
            // 
            // label_time
            // 
            this.label_time.AutoSize = true;
            this.label_time.Location = new System.Drawing.Point(6, 126);
            this.label_time.Name = "label_time";
            this.label_time.Size = new System.Drawing.Size(33, 13);
            this.label_time.TabIndex = 2;
            this.label_time.Text = "Time:";
            // 
            // label_day
            // 
            this.label_day.AutoSize = true;
            this.label_day.Location = new System.Drawing.Point(6, 77);
            this.label_day.Name = "label_day";
            this.label_day.Size = new System.Drawing.Size(29, 13);
            this.label_day.TabIndex = 1;
            this.label_day.Text = "Day:";
            // 
            // label_printer_schedule
            // 
            this.label_printer_schedule.AutoSize = true;
            this.label_printer_schedule.Location = new System.Drawing.Point(6, 28);
            this.label_printer_schedule.Name = "label_printer_schedule";
            this.label_printer_schedule.Size = new System.Drawing.Size(40, 13);
            this.label_printer_schedule.TabIndex = 0;
            this.label_printer_schedule.Text = "Printer:";
            // 
            // printer_validation_tabpage
            // 
            this.printer_validation_tabpage.Controls.Add(this.groupbox_printervalidation);
            this.printer_validation_tabpage.Location = new System.Drawing.Point(4, 22);
            this.printer_validation_tabpage.Name = "printer_validation_tabpage";
            this.printer_validation_tabpage.Padding = new System.Windows.Forms.Padding(3);
            this.printer_validation_tabpage.Size = new System.Drawing.Size(385, 243);
            this.printer_validation_tabpage.TabIndex = 1;
            this.printer_validation_tabpage.Text = "Validate Printer";
            this.printer_validation_tabpage.UseVisualStyleBackColor = true;
            // 
            // groupbox_printervalidation
            // 
            this.groupbox_printervalidation.Controls.Add(this.label_max_printers);
            this.groupbox_printervalidation.Controls.Add(this.validate_button);
            this.groupbox_printervalidation.Controls.Add(this.subkey_textbox);
            this.groupbox_printervalidation.Controls.Add(this.subkeytype_combobox);
            this.groupbox_printervalidation.Controls.Add(this.printer_validation_combobox);
            this.groupbox_printervalidation.Controls.Add(this.label_subscription_key);
            this.groupbox_printervalidation.Controls.Add(this.label_sub_type);
            this.groupbox_printervalidation.Controls.Add(this.lable_printer_pval);
            this.groupbox_printervalidation.Location = new System.Drawing.Point(6, 6);
            this.groupbox_printervalidation.Name = "groupbox_printervalidation";
            this.groupbox_printervalidation.Size = new System.Drawing.Size(373, 222);
            this.groupbox_printervalidation.TabIndex = 7;
            this.groupbox_printervalidation.TabStop = false;
            this.groupbox_printervalidation.Text = "Validate Printer";
            // 
            // label_max_printers
            // 
            this.label_max_printers.AutoSize = true;
            this.label_max_printers.Location = new System.Drawing.Point(36, 155);
            this.label_max_printers.Name = "label_max_printers";
            this.label_max_printers.Size = new System.Drawing.Size(300, 13);
            this.label_max_printers.TabIndex = 7;
            this.label_max_printers.Text = "This version of Printer Guard supports a maximum of 3 printers.";
            this.label_max_printers.Visible = false;
            // 
            // validate_button
            // 
            this.validate_button.Location = new System.Drawing.Point(138, 178);
            this.validate_button.Name = "validate_button";
            this.validate_button.Size = new System.Drawing.Size(75, 23);
            this.validate_button.TabIndex = 6;
            this.validate_button.Text = "Validate";
            this.validate_button.UseVisualStyleBackColor = true;
            this.validate_button.Click += new System.EventHandler(this.validate_button_Click);
            // 
            // subkey_textbox
            // 
            this.subkey_textbox.Location = new System.Drawing.Point(118, 123);
            this.subkey_textbox.Name = "subkey_textbox";
            this.subkey_textbox.Size = new System.Drawing.Size(181, 20);
            this.subkey_textbox.TabIndex = 5;
            // 
            // subkeytype_combobox
            // 
            this.subkeytype_combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subkeytype_combobox.FormattingEnabled = true;
            this.subkeytype_combobox.Items.AddRange(new object[] {
            "1 Year Subscription"});
            this.subkeytype_combobox.Location = new System.Drawing.Point(118, 74);
            this.subkeytype_combobox.Name = "subkeytype_combobox";
            this.subkeytype_combobox.Size = new System.Drawing.Size(181, 21);
            this.subkeytype_combobox.TabIndex = 4;
            this.subkeytype_combobox.SelectedIndexChanged += new System.EventHandler(this.subkeytype_combobox_SelectedIndexChanged);
            // 
            // printer_validation_combobox
            // 
            this.printer_validation_combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printer_validation_combobox.FormattingEnabled = true;
            this.printer_validation_combobox.Location = new System.Drawing.Point(118, 25);
            this.printer_validation_combobox.Name = "printer_validation_combobox";
            this.printer_validation_combobox.Size = new System.Drawing.Size(181, 21);
            this.printer_validation_combobox.TabIndex = 3;
            // 
            // label_subscription_key
            // 
            this.label_subscription_key.AutoSize = true;
            this.label_subscription_key.Location = new System.Drawing.Point(6, 126);
            this.label_subscription_key.Name = "label_subscription_key";
            this.label_subscription_key.Size = new System.Drawing.Size(89, 13);
            this.label_subscription_key.TabIndex = 2;
            this.label_subscription_key.Text = "Subscription Key:";
            // 
            // label_sub_type
            // 
            this.label_sub_type.AutoSize = true;
            this.label_sub_type.Location = new System.Drawing.Point(6, 77);
            this.label_sub_type.Name = "label_sub_type";
            this.label_sub_type.Size = new System.Drawing.Size(95, 13);
            this.label_sub_type.TabIndex = 1;
            this.label_sub_type.Text = "Subscription Type:";
            // 
            // lable_printer_pval
            // 
            this.lable_printer_pval.AutoSize = true;
            this.lable_printer_pval.Location = new System.Drawing.Point(6, 28);
            this.lable_printer_pval.Name = "lable_printer_pval";
            this.lable_printer_pval.Size = new System.Drawing.Size(40, 13);
            this.lable_printer_pval.TabIndex = 0;
            this.lable_printer_pval.Text = "Printer:";
            // 
            // about_tabpage
            // 
            this.about_tabpage.Controls.Add(this.groupbox_about);
            this.about_tabpage.Location = new System.Drawing.Point(4, 22);
            this.about_tabpage.Name = "about_tabpage";
            this.about_tabpage.Size = new System.Drawing.Size(385, 243);
            this.about_tabpage.TabIndex = 2;
            this.about_tabpage.Text = "About";
            this.about_tabpage.UseVisualStyleBackColor = true;
            // 
            // groupbox_about
            // 
            this.groupbox_about.Controls.Add(this.linkLabel_website);
            this.groupbox_about.Controls.Add(this.label_company_about);
            this.groupbox_about.Controls.Add(this.label_ver_about);
            this.groupbox_about.Controls.Add(this.label_pg_about);
            this.groupbox_about.Controls.Add(this.pictureBox1);
            this.groupbox_about.Location = new System.Drawing.Point(6, 6);
            this.groupbox_about.Name = "groupbox_about";
            this.groupbox_about.Size = new System.Drawing.Size(369, 222);
            this.groupbox_about.TabIndex = 0;
            this.groupbox_about.TabStop = false;
            this.groupbox_about.Text = "About";
            // 
            // linkLabel_website
            // 
            this.linkLabel_website.AutoSize = true;
            this.linkLabel_website.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel_website.Location = new System.Drawing.Point(212, 94);
            this.linkLabel_website.Name = "linkLabel_website";
            this.linkLabel_website.Size = new System.Drawing.Size(86, 13);
            this.linkLabel_website.TabIndex = 4;
            this.linkLabel_website.TabStop = true;
            this.linkLabel_website.Text = "vendor.example";
            this.linkLabel_website.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_website_LinkClicked);
            // 
            // label_company_about
            // 
            this.label_company_about.AutoSize = true;
            this.label_company_about.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_company_about.Location = new System.Drawing.Point(212, 69);
            this.label_company_about.Name = "label_company_about";
            this.label_company_about.Size = new System.Drawing.Size(150, 13);
            this.label_company_about.TabIndex = 3;
            this.label_company_about.Text = "Example Software Co.";
            // 
            // label_ver_about
            // 
            this.label_ver_about.AutoSize = true;
            this.label_ver_about.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ver_about.Location = new System.Drawing.Point(212, 44);
            this.label_ver_about.Name = "label_ver_about";
            this.label_ver_about.Size = new System.Drawing.Size(28, 13);
            this.label_ver_about.TabIndex = 2;
            this.label_ver_about.Text = "v1.0";
            // 
            // label_pg_about
            // 
            this.label_pg_about.AutoSize = true;
            this.label_pg_about.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_pg_about.Location = new System.Drawing.Point(212, 19);
            this.label_pg_about.Name = "label_pg_about";
            this.label_pg_about.Size = new System.Drawing.Size(82, 13);
            this.label_pg_about.TabIndex = 1;
            this.label_pg_about.Text = "Printer Guard";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PrinterGuard.Properties.Resources.printer_guard_about;
            this.pictureBox1.Location = new System.Drawing.Point(6, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 150);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // print_scheduler_timer
            // 
            this.print_scheduler_timer.Interval = 60000;
            this.print_scheduler_timer.Tick += new System.EventHandler(this.print_scheduler_timer_Tick);
            // 
            // PGMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 293);
            this.Controls.Add(this.main_tabcontrol);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PGMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Printer Guard v1.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PGMainForm_FormClosing);
            this.Load += new System.EventHandler(this.PGMainForm_Load);
            this.Resize += new System.EventHandler(this.PGMainForm_Resize);
            this.tray_menustrip.ResumeLayout(false);
            this.main_tabcontrol.ResumeLayout(false);
            this.printer_scheduling_tabpage.ResumeLayout(false);
            this.groupbox_printer_scheduling.ResumeLayout(false);
            this.groupbox_printer_scheduling.PerformLayout();
            this.printer_validation_tabpage.ResumeLayout(false);
            this.groupbox_printervalidation.ResumeLayout(false);
            this.groupbox_printervalidation.PerformLayout();
            this.about_tabpage.ResumeLayout(false);
            this.groupbox_about.ResumeLayout(false);
            this.groupbox_about.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon tray_notifyicon;
        private System.Windows.Forms.ContextMenuStrip tray_menustrip;
        private System.Windows.Forms.ToolStripMenuItem printerGuardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.TabControl main_tabcontrol;
        private System.Windows.Forms.TabPage printer_scheduling_tabpage;
        private System.Windows.Forms.TabPage printer_validation_tabpage;
        private System.Windows.Forms.TabPage about_tabpage;
        private System.Windows.Forms.Label lable_printer_pval;
        private System.Windows.Forms.Label label_sub_type;
        private System.Windows.Forms.Label label_subscription_key;
        private System.Windows.Forms.ComboBox printer_validation_combobox;
        private System.Windows.Forms.TextBox subkey_textbox;
        private System.Windows.Forms.ComboBox subkeytype_combobox;
        private System.Windows.Forms.Button validate_button;
        private System.Windows.Forms.GroupBox groupbox_printervalidation;
        private System.Windows.Forms.GroupBox groupbox_printer_scheduling;
        private System.Windows.Forms.Label label_printer_schedule;
        private System.Windows.Forms.Label label_time;
        private System.Windows.Forms.Label label_day;
        private System.Windows.Forms.ComboBox day_combobox;
        private System.Windows.Forms.ComboBox schedule_printer_combobox;
        private System.Windows.Forms.TextBox mins_textbox;
        private System.Windows.Forms.TextBox hrs_textbox;
        private System.Windows.Forms.Label label_hrs;
        private System.Windows.Forms.Label label_colon;
        private System.Windows.Forms.Button schedule_button;
        private System.Windows.Forms.GroupBox groupbox_about;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label_company_about;
        private System.Windows.Forms.Label label_ver_about;
        private System.Windows.Forms.Label label_pg_about;
        private System.Windows.Forms.LinkLabel linkLabel_website;
        private System.Windows.Forms.Label label_max_printers;
        private System.Windows.Forms.Timer print_scheduler_timer;
    }
}
