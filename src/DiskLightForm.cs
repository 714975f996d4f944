using System;
using System.Windows.Forms;
using System.Drawing;


namespace DiskLight {
	public partial class DiskLightForm: Form {
		private object syncLock = new object();

		private SingleProgramInstance spi = new SingleProgramInstance("DiskLight.spi");

		/// <summary>
		/// DiskUsageMonitor object
		/// </summary>
		private DiskUsageMonitor monitor;
		private Icon busyIcon;
		private Icon normalIcon;
		private bool closing = false;

		private int sampleCount = 0;
		private float cumulativeReadBytes = 0;
		private float cumulativeWriteBytes = 0;
		private float cumulativeUsagePercent = 0;
		private int diskQueueLength = 0;

		private DiskUsageMonitor.DiskUsageResultHander resultHandler = null;

		private delegate void UpdateStatsDelegate();

		public DiskLightForm() {
			InitializeComponent();
		}

		private void DiskLightForm_Load(object sender, EventArgs e) {
			busyIcon = new Icon(this.GetType(), "Resources.Hard_Drive_16x16_red.ico");
			normalIcon = new Icon(this.GetType(), "Resources.Hard_Drive_16x16.ico");

			Hide();

			monitor = new DiskUsageMonitor();
			resultHandler = new DiskUsageMonitor.DiskUsageResultHander(monitor_DiskUsageResult);
			monitor.DiskUsageResult += resultHandler;

			diskLightNotifyIcon.MouseClick += new MouseEventHandler(diskLightNotifyIcon_MouseClick);
			diskLightNotifyIcon.MouseDoubleClick += new MouseEventHandler(diskLightNotifyIcon_MouseDoubleClick);
		}

		/// <summary>
		/// Called per sample; syncLock with the closing flag makes sure no sample updates the icon
		/// or counters once Exit has begun.
		/// </summary>
		private void monitor_DiskUsageResult(DiskUsageStats stats) {
			lock (syncLock) {
				if (!closing) {
					if ((stats.readBytesPerSec + stats.writeBytesPerSec) > 0) {
						diskLightNotifyIcon.Icon = busyIcon;
					} else {
						diskLightNotifyIcon.Icon = normalIcon;
					}

					cumulativeReadBytes += stats.readBytesPerSec;
					cumulativeWriteBytes += stats.writeBytesPerSec;
					cumulativeUsagePercent += stats.diskUsagePercent;
					// Queue length is the latest sample, not an average.
					diskQueueLength = stats.diskQueueLength;

					sampleCount++;

					// Every tenth sample pushes averages to the labels through BeginInvoke, since the
					// labels belong to the form's thread; it does not wait for that thread while
					// syncLock is held, or Exit, waiting for syncLock there, would deadlock.
					if ((sampleCount % 10) == 0) {
						if (!this.IsDisposed) {
							this.BeginInvoke(new UpdateStatsDelegate(UpdateStatsToForm));
						}
					}
				}
			}
		}

		private void UpdateStatsToForm() {
			// The sampleCount check prevents division by zero. Counters reset only after a
			// successful update, so skipped updates widen the averaging window. syncLock keeps
			// the sampler from changing the counters while they are read and reset.
			lock (syncLock) {
				if (ShowInTaskbar && sampleCount > 0) {
					// P02 multiplies by 100, so the sum is scaled to a fraction first: 250 over 10
					// samples gives 0.25, shown as "25.00 %".
					lblIdlePercent.Text = "Disk Usage: " + String.Format("{0:P02}", ((cumulativeUsagePercent / 100) / sampleCount));
					lblRead.Text = "Read Bytes/sec: " + String.Format("{0:N}", (cumulativeReadBytes / sampleCount));
					lblWrite.Text = "Write Bytes/sec: " + String.Format("{0:N}", (cumulativeWriteBytes / sampleCount));
					lblQueueLength.Text = "Disk Queue Length: " + String.Format("{0:N}", diskQueueLength);

					// reset counters
					sampleCount = 0;
					cumulativeWriteBytes = 0;
					cumulativeReadBytes = 0;
					cumulativeUsagePercent = 0;
				}
			}
		}

		private void exitMenuItem_Click(object sender, EventArgs e) {
			Exit();
		}

		private void Exit() {
			try {
				monitor.DiskUsageResult -= resultHandler;

				Hide();

				lock (syncLock) {
					closing = true;
					if (monitor != null) {
						monitor.Close();
					}
					monitor = null;
				}

				// Takes the icon out of the tray while the message loop still runs; the designer's
				// container does not always hold it, and its finalizer would do it too late.
				diskLightNotifyIcon.Dispose();

				Close();
				Dispose();

			} catch {
			}
		}

		private void DiskLightForm_FormClosing(object sender, FormClosingEventArgs e) {
			Exit();
		}

		private void diskLightNotifyIcon_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				Show();
				WindowState = FormWindowState.Normal;
			}
		}

		private void diskLightNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e) {
			Show();
			WindowState = FormWindowState.Normal;
		}

		private void DiskLightForm_SizeChanged(object sender, EventArgs e) {

			// The form starts minimized, so minimizing hides it and leaves only the tray icon.
			if (WindowState == FormWindowState.Minimized) {
				Hide();
				return;
			}

			Show();

			// Refresh the labels at once rather than waiting for the next tenth sample.
			if (!closing) {
				try {
					this.Invoke(new UpdateStatsDelegate(UpdateStatsToForm));
				} catch {
				}
			}
		}


	}

}
