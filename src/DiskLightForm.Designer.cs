using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DiskLight {
    public partial class DiskLightForm: Form {
        private System.ComponentModel.IContainer components;
        private NotifyIcon diskLightNotifyIcon;
        private ContextMenuStrip notifyIconContextMenu;
        private ToolStripMenuItem exitMenuItem;
        private Label lblDriveName;
        private Label lblRead;
        private Label lblQueueLength;
        private Label lblWrite;
        private Label lblIdlePercent;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskLightForm));
            this.diskLightNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDriveName = new System.Windows.Forms.Label();
            this.lblRead = new System.Windows.Forms.Label();
            this.lblQueueLength = new System.Windows.Forms.Label();
            this.lblWrite = new System.Windows.Forms.Label();
            this.lblIdlePercent = new System.Windows.Forms.Label();
            this.notifyIconContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // diskLightNotifyIcon
            // 
            this.diskLightNotifyIcon.BalloonTipTitle = "DiskLight.NET";
            this.diskLightNotifyIcon.ContextMenuStrip = this.notifyIconContextMenu;
            this.diskLightNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("diskLightNotifyIcon.Icon")));
            this.diskLightNotifyIcon.Text = "DiskLight.NET";
            this.diskLightNotifyIcon.Visible = true;
            // 
            // notifyIconContextMenu
            // 
            this.notifyIconContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitMenuItem});
            this.notifyIconContextMenu.Name = "notifyIconContextMenu";
            this.notifyIconContextMenu.Size = new System.Drawing.Size(104, 26);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // lblDriveName
            // 
            this.lblDriveName.AutoSize = true;
            this.lblDriveName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDriveName.Location = new System.Drawing.Point(39, 38);
            this.lblDriveName.Name = "lblDriveName";
            this.lblDriveName.Size = new System.Drawing.Size(53, 13);
            this.lblDriveName.TabIndex = 1;
            this.lblDriveName.Text = "Dirve C:";
            // 
            // lblRead
            // 
            this.lblRead.AutoSize = true;
            this.lblRead.Location = new System.Drawing.Point(52, 114);
            this.lblRead.Name = "lblRead";
            this.lblRead.Size = new System.Drawing.Size(74, 13);
            this.lblRead.TabIndex = 2;
            this.lblRead.Text = "Read kB/sec:";
            // 
            // lblQueueLength
            // 
            this.lblQueueLength.AutoSize = true;
            this.lblQueueLength.Location = new System.Drawing.Point(52, 170);
            this.lblQueueLength.Name = "lblQueueLength";
            this.lblQueueLength.Size = new System.Drawing.Size(102, 13);
            this.lblQueueLength.TabIndex = 3;
            this.lblQueueLength.Text = "Disk Queue Length:";
            // 
            // lblWrite
            // 
            this.lblWrite.AutoSize = true;
            this.lblWrite.Location = new System.Drawing.Point(52, 141);
            this.lblWrite.Name = "lblWrite";
            this.lblWrite.Size = new System.Drawing.Size(73, 13);
            this.lblWrite.TabIndex = 4;
            this.lblWrite.Text = "Write kB/sec:";
            // 
            // lblIdlePercent
            // 
            this.lblIdlePercent.AutoSize = true;
            this.lblIdlePercent.Location = new System.Drawing.Point(52, 85);
            this.lblIdlePercent.Name = "lblIdlePercent";
            this.lblIdlePercent.Size = new System.Drawing.Size(65, 13);
            this.lblIdlePercent.TabIndex = 5;
            this.lblIdlePercent.Text = "Disk Usage:";
            // 
            // DiskLightForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 244);
            this.Controls.Add(this.lblIdlePercent);
            this.Controls.Add(this.lblWrite);
            this.Controls.Add(this.lblDriveName);
            this.Controls.Add(this.lblQueueLength);
            this.Controls.Add(this.lblRead);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DiskLightForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "DiskLight.NET";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.DiskLightForm_Load);
            this.SizeChanged += new System.EventHandler(this.DiskLightForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiskLightForm_FormClosing);
            this.notifyIconContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
