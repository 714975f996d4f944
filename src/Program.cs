/*
 * Starts the tray application by running DiskLightForm's message loop.
 */
using System;
using System.Windows.Forms;

namespace DiskLight {
	static class Program {
		[STAThread]
		static void Main() {
			Application.Run(new DiskLightForm());
		}
	}
}
