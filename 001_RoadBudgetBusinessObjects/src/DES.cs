using System.Security.Cryptography;


namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// DES 加密程序
	/// </summary>
	public struct DES
	{
		#region 静态属性变量

		/// <summary>
		/// DES key
		/// </summary>
		public const string KEY = "KEY_PLACEHOLDER";
		
		/// <summary>
		/// DES IV
		/// </summary>
		public const string IV = "IV_PLACEHOLDER";

		/// <summary>
		/// Joins the key and IV text into one string, key first.
		/// </summary>
		public const string HS_KEY = KEY + IV;

		#endregion // 静态属性变量
	}
}
