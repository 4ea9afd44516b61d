/*
 * Carries two levels of progress for a report event, main and slave, each given as a length, an
 * index and a message. All six values are set once in the constructor and exposed read-only, so a
 * handler cannot change what the sender reported.
 */
using System;

namespace RoadBudget.BusinessObjects
{
	public class ReportEventArgs : EventArgs
	{
		#region 数据成员
		private int _mainLength;
		private int _mainIndex;
		private string _mainMsg;
		private int _slaveLength;
		private int _slaveIndex;
		private string _slaveMsg;
		#endregion

		public ReportEventArgs(int mainLength, int mainIndex, string mainMsg,
			int slaveLength, int slaveIndex, string slaveMsg)
		{
			_mainLength = mainLength;
			_mainIndex = mainIndex;

			_slaveLength = slaveLength;
			_slaveIndex = slaveIndex;

			_mainMsg = mainMsg;
			_slaveMsg = slaveMsg;
		}

		public int MainLength
		{
			get{return _mainLength;}
		}
		public int MainIndex
		{
			get{return _mainIndex;}
		}
		public int SlaveLength
		{
			get{return _slaveLength;}
		}
		public int SlaveIndex
		{
			get{return _slaveIndex;}
		}
		public string MainMsg
		{
			get{return _mainMsg;}
		}
		public string SlaveMsg
		{
			get{return _slaveMsg;}
		}
	}
}
