/*
 * Entry point: runs MainForm's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace SysIconApp
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
