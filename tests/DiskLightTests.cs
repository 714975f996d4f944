/*
 * Tests the tray form and the disk monitor with xUnit. Each form test goes through RunForm, which
 * builds the form on its own STA thread, runs the test body there and then ends the form. Pump
 * lets that thread handle window messages for a set time. Field reads the form's private members
 * by reflection. The monitor test writes a real file and watches the samples arrive.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DiskLight.Tests {
	public class DiskLightTests {
		[Fact]
		public void StartShowsOnlyTheTrayIcon() {
			RunForm(form => {
				Assert.False(form.Visible);
				Assert.NotNull(Field<System.Drawing.Icon>(form, "busyIcon"));
				Assert.NotNull(Field<System.Drawing.Icon>(form, "normalIcon"));
				Assert.NotNull(Field<NotifyIcon>(form, "diskLightNotifyIcon").Icon);
			});
		}

		[Fact]
		public void TrayClickOpensTheWindowAndMinimizeHidesIt() {
			RunForm(form => {
				NotifyIcon icon = Field<NotifyIcon>(form, "diskLightNotifyIcon");
				// OnMouseClick is protected, so it is called by reflection to raise a left single
				// click without a real mouse.
				typeof(NotifyIcon).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(icon, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
				// The click's effects are handled as window messages, so they must be pumped
				// before the asserts.
				Pump(0.5);
				Assert.True(form.Visible);
				Assert.Equal(FormWindowState.Normal, form.WindowState);

				form.WindowState = FormWindowState.Minimized;
				Pump(0.5);
				Assert.False(form.Visible);
			});
		}

		[Fact]
		public void MonitorSamplesWritesUntilClosed() {
			DiskUsageMonitor monitor = new DiskUsageMonitor();
			int samples = 0;
			float writeBytes = 0;
			monitor.DiskUsageResult += stats => {
				Interlocked.Increment(ref samples);
				writeBytes = Math.Max(writeBytes, stats.writeBytesPerSec);
			};
			// 8 << 20 is 8,388,608 bytes, and Flush(true) pushes them to disk so the
			// sectors-written counter grows during the test.
			string path = Path.GetFullPath("monitor-test.bin");
			using (FileStream file = new FileStream(path, FileMode.Create)) {
				file.Write(new byte[8 << 20], 0, 8 << 20);
				file.Flush(true);
			}
			File.Delete(path);
			// One second spans about ten 100 ms samples.
			Thread.Sleep(1000);
			Assert.True(writeBytes > 0);

			monitor.Close();
			// The wait lets any sample already running finish. After that, samples must stop
			// counting up.
			Thread.Sleep(300);
			int closedAt = samples;
			Thread.Sleep(500);
			Assert.Equal(closedAt, samples);
		}

		[Fact]
		public void StatsWindowShowsAveragedSamples() {
			RunForm(form => {
				// 2.5 seconds covers about 25 samples. The patterns accept "." or "," as the
				// decimal separator.
				Pump(2.5);
				Assert.Matches(@"^Disk Usage: \d+[.,]\d\d ?%$", form.Controls["lblIdlePercent"].Text);
				Assert.Matches(@"^Read Bytes/sec: [\d.,]+$", form.Controls["lblRead"].Text);
				Assert.Matches(@"^Write Bytes/sec: [\d.,]+$", form.Controls["lblWrite"].Text);
				Assert.Matches(@"^Disk Queue Length: [\d.,]+$", form.Controls["lblQueueLength"].Text);
			});
		}

		[Fact]
		public void LightIsBusyWhileTheDiskReadsOrWrites() {
			RunForm(form => {
				NotifyIcon icon = Field<NotifyIcon>(form, "diskLightNotifyIcon");
				MethodInfo result = typeof(DiskLightForm).GetMethod("monitor_DiskUsageResult", BindingFlags.Instance | BindingFlags.NonPublic);
				// Holding syncLock keeps the real samples from changing the icon meanwhile.
				lock (Field<object>(form, "syncLock")) {
					// 512 bytes per second is one sector, the smallest nonzero rate.
					result.Invoke(form, new object[] { new DiskUsageStats { readBytesPerSec = 512 } });
					Assert.Same(Field<System.Drawing.Icon>(form, "busyIcon"), icon.Icon);
					result.Invoke(form, new object[] { new DiskUsageStats() });
					Assert.Same(Field<System.Drawing.Icon>(form, "normalIcon"), icon.Icon);
					result.Invoke(form, new object[] { new DiskUsageStats { writeBytesPerSec = 512 } });
					Assert.Same(Field<System.Drawing.Icon>(form, "busyIcon"), icon.Icon);
				}
			});
		}

		[Fact]
		public void ExitEndsTheFormWhileSamplesArrive() {
			RunForm(form => {
				// The form's thread stays busy while the tenth sample arrives, as when Exit is chosen.
				Thread.Sleep(1500);
				// PerformClick returns only after Exit has run, so the form must already be
				// disposed by then.
				Field<ToolStripMenuItem>(form, "exitMenuItem").PerformClick();
				Assert.True(form.IsDisposed);
			});
		}

		/// <summary>
		/// Shows the form as Program does, on a thread of its own, runs the job on that thread and
		/// ends the form through its Exit menu item; fails if that takes longer than 20 seconds.
		/// </summary>
		private static void RunForm(Action<DiskLightForm> job) {
			Exception failure = null;
			Thread thread = new Thread(() => {
				try {
					DiskLightForm form = new DiskLightForm();
					form.Show();
					Pump(0.5);
					job(form);
					// Skipped when the job has already ended the form.
					if (!form.IsDisposed) {
						Field<ToolStripMenuItem>(form, "exitMenuItem").PerformClick();
					}
				} catch (Exception e) {
					// An exception on this thread would not fail the test, so it is kept and
					// rethrown on the test thread.
					failure = e;
				}
			});
			// A background thread cannot keep the test process alive if the form hangs.
			thread.IsBackground = true;
			// Windows Forms needs an STA thread, and the apartment must be set before Start.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(20)), "the form's thread did not finish");
			if (failure != null) {
				throw new Exception("the form's thread failed", failure);
			}
		}

		/// <summary>
		/// Runs Application.DoEvents every 10 ms on the calling thread until the given seconds
		/// pass.
		/// </summary>
		private static void Pump(double seconds) {
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < seconds) {
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private static T Field<T>(object owner, string name) {
			// GetField returns null for an unknown name, so a misspelled field fails here with a
			// NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}
	}
}
