using System.Threading;

namespace DiskLight {
	/// <summary>
	/// Claims a named mutex for the given identifier and holds it as long as this object lives.
	/// </summary>
	public class SingleProgramInstance {
		private Mutex mutex;

		public SingleProgramInstance(string identifier) {
			mutex = new Mutex(true, identifier);
		}
	}
}
