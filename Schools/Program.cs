using System;
using System.Windows.Forms;

namespace Schools
{
	static class Program
	{
		/// <summary>
		/// Точка входа программы.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmMain());
		}
	}
}
