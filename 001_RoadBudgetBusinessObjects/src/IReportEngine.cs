/*
 * Declares the contract for a report builder: callers set zoom factors, paper kind, margins,
 * report file id, report number and the date flag, then call BuildReports, which returns success;
 * ReportProcess lets listeners receive its report events.
 */
using System.Drawing.Printing;

namespace RoadBudget.BusinessObjects
{
	#region 委托

	public delegate void ReportEventHandler(object sender, ReportEventArgs e);

	#endregion // 委托


	/// <summary>
	/// 报表差生器接口
	/// </summary>
	public interface IReportEngine
	{
		event ReportEventHandler ReportProcess;

		float ZoomX { get; set; }
		float ZoomY { get; set; }
		float ZoomFont { get; set; }
		PaperKind PaperKind { get; set; }
		Margins PaperMargins { get; set; }
		string ReportFileId { get; set; }
		string ReportNo { get; set; }
		bool PrintDate { get; set; }

		bool BuildReports();
	}
}
