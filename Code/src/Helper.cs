/*
 * Holds one process-wide static flag, CheckBoxSign, which starts out false.
 */
namespace Code
{
	public class Helper
	{
		public static bool CheckBoxSign = false;
	}
}
