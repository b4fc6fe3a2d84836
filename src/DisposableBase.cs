using System;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// Base of the wrappers: Dispose() runs the subclass's Dispose(bool), which checks and sets
	/// disposed.
	/// </summary>
	public abstract class DisposableBase : IDisposable
	{
		protected bool disposed;

		/// <summary>
		/// Releases the resources of this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		protected abstract void Dispose(bool disposing);
	}
}
