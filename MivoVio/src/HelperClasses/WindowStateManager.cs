/*
 * Stores whether the application window is normal or minimized in one static field shared across
 * threads, guarded by a reader-writer lock so reads can overlap while writes run alone.
 */
using System.Threading;

namespace MivoVio.HelperClasses
{
	/// <summary>
	/// Holds the current state of the application window.
	/// </summary>
	public class WindowStateManager
	{
		private static StateTypes		_CurrentState		= StateTypes.Normal;

		public static ReaderWriterLock	Locker				= new ReaderWriterLock();

		public enum StateTypes
		{
			Normal,
			Minimized
		}


		public WindowStateManager()
		{

		}

		public static StateTypes CurrentState
		{
			get 
			{ 
				// A timeout of -1 waits indefinitely for the lock.
				Locker.AcquireReaderLock(-1);
				StateTypes retVal = _CurrentState;
				Locker.ReleaseReaderLock();
				return(retVal); 
			}
			set 
			{ 
				Locker.AcquireWriterLock(-1);
				_CurrentState = value; 
				Locker.ReleaseWriterLock();
			}
		}
	}
}
