using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DiskLight {
	/// <summary>
	/// Reads the kernel's counters in /proc/diskstats ten times a second on a timer thread and
	/// raises DiskUsageResult with the rates since the previous reading.
	/// </summary>
	public class DiskUsageMonitor {
		public delegate void DiskUsageResultHander(DiskUsageStats stats);

		public event DiskUsageResultHander DiskUsageResult;

		private const int SampleMilliseconds = 100;
		private const int SectorBytes = 512;

		private object syncLock = new object();
		private Timer timer;
		private Stopwatch clock = Stopwatch.StartNew();
		private long[] previousCounters;
		private double previousMilliseconds;

		public DiskUsageMonitor() {
			previousCounters = ReadCounters();
			timer = new Timer(Sample, null, SampleMilliseconds, SampleMilliseconds);
		}

		public void Close() {
			timer.Dispose();
		}

		private void Sample(object state) {
			DiskUsageStats stats = new DiskUsageStats();
			lock (syncLock) {
				long[] counters = ReadCounters();
				double milliseconds = clock.Elapsed.TotalMilliseconds;
				double elapsed = milliseconds - previousMilliseconds;

				stats.readBytesPerSec = (float)((counters[0] - previousCounters[0]) * SectorBytes * 1000 / elapsed);
				stats.writeBytesPerSec = (float)((counters[1] - previousCounters[1]) * SectorBytes * 1000 / elapsed);
				stats.diskQueueLength = (int)counters[2];
				stats.diskUsagePercent = (float)Math.Min(100, (counters[3] - previousCounters[3]) * 100 / elapsed);

				previousCounters = counters;
				previousMilliseconds = milliseconds;
			}

			DiskUsageResultHander handler = DiskUsageResult;
			if (handler != null) {
				handler(stats);
			}
		}

		/// <summary>
		/// Sums over the whole disks (those in /sys/block, so partitions are not counted twice):
		/// sectors read, sectors written, I/Os in progress and milliseconds spent doing I/O.
		/// </summary>
		private static long[] ReadCounters() {
			long[] sums = new long[4];
			foreach (string line in File.ReadAllLines("/proc/diskstats")) {
				string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (Directory.Exists("/sys/block/" + fields[2])) {
					sums[0] += long.Parse(fields[5]);
					sums[1] += long.Parse(fields[9]);
					sums[2] += long.Parse(fields[11]);
					sums[3] += long.Parse(fields[12]);
				}
			}
			return sums;
		}
	}
}
