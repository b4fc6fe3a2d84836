/*
 * Carries one progress report: the kind of step, the items done out of a total, and a Stop flag.
 */
using System;

namespace JalvoRia.VBReport
{
	public class AutomationProgressEventArgs : EventArgs
	{
		private readonly ProgressType progressType;
		private readonly int count;
		private readonly int total;
		private bool stop;

		public AutomationProgressEventArgs(ProgressType progressType, int count, int total, bool stop)
		{
			this.progressType = progressType;
			this.count = count;
			this.total = total;
			this.stop = stop;
		}

		public ProgressType Type
		{
			get { return progressType; }
		}

		public ProgressType _Type
		{
			get { return progressType; }
		}

		public int Count
		{
			get { return count; }
		}

		public int Total
		{
			get { return total; }
		}

		/// <summary>
		/// Stop is the only member that can change after construction, so a handler may set it and
		/// the code raising the event can read it back.
		/// </summary>
		public bool Stop
		{
			get { return stop; }
			set { stop = value; }
		}
	}
}
