using System;

namespace Code
{
	/// <summary>
	/// Helper类，用于描述主界面中的菜单项。
	/// </summary>
	public class HelperMasterMenuItem
	{
		/// <summary>
		/// 创建HelperMasterMenuItem类的新实例。
		/// </summary>
		public HelperMasterMenuItem()
		{
			// Defaults to this class's own type until a caller assigns another type.
			this.TargetType = typeof(HelperMasterMenuItem);
		}

		/// <summary>
		/// 获取或者设置菜单项的ID
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// 获取或者设置菜单项的标题
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 获取或者设置TargetType的类型
		/// </summary>
		public Type TargetType { get; set; }
	}
}
