/*
 * Holds the one-letter string codes for master and additional dongle keys.
 */
using System.Windows.Forms;

namespace ServiceManagerApp
{
	public static class  DongleKeyType
	{
		public static string	MasterKey		= "M";
		public static string	AdditionalKey	= "A";
	}
}
