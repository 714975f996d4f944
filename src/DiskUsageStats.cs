namespace DiskLight {
	/// <summary>
	/// One sample of the machine's disks, summed over the whole disks.
	/// </summary>
	public struct DiskUsageStats {
		public float readBytesPerSec;
		public float writeBytesPerSec;
		/// <summary>Time spent doing I/O per elapsed time, in percent (0 to 100).</summary>
		public float diskUsagePercent;
		/// <summary>I/Os in progress at the time of the sample.</summary>
		public int diskQueueLength;
	}
}
