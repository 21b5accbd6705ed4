/*
 * Holds an IArchivServiceAction with an interval and a countdown that starts equal to it; the
 * constructor links the action back to this container, and setting Interval also restarts the
 * countdown.
 */
namespace Dralalio.UACommon
{
	public class ArchivServiceContainer
	{
		private IArchivServiceAction _action = null;
		private double _interval = 0;
		private double _countdown = 0;

		public ArchivServiceContainer(double Interval, IArchivServiceAction action)
		{
			this._interval = Interval;
			this._action = action;
			this._countdown = this._interval;
            action.Container = this;
        }

		public IArchivServiceAction ArchivServiceAction { get { return this._action; } }
		
		public double Interval
		{
			get { return this._interval; }
			set
			{
				this._interval = value;
				this._countdown = value;
			}
		}

		public double CountDown
		{
			get { return this._countdown; }
			set { this._countdown = value; }
		}

		public bool CanStart
		{
			// Exact match: a countdown stepped below zero never reports ready.
			get { return this._countdown == 0; }
		}

    }
}
