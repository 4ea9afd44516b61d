/*
 * Names the two database provider kinds: OleDb and SqlServer.
 */
#region Names Space
#endregion

namespace RoadBudget.DataAccess.Common
{
	/// <summary>
	/// 数据类型
	/// </summary>
	public enum DataProviderType : int 
	{
		OleDb,
		SqlServer
	}
}
