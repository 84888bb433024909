using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static SysIconApp.Tests.MainFormDriver;

namespace SysIconApp.Tests
{
	public class LocateIconDialogTests
	{
		/// <summary>
		/// Opened as Relocate opens it, with the file and the current index set before the window
		/// shows. (In the test host, Relocate itself looks for windows.icl beside the host.)
		/// </summary>
		[Fact]
		public void TheDialogOpensWithTheCurrentIconAloneSelectedAndTakesTheOnePicked()
		{
			using (LocateIconDialog dialog = new LocateIconDialog())
			{
				dialog.IconFile = Path.Combine(TestDir, "windows.icl");
				dialog.IconIndex = 3;
				dialog.Show();
				Pump(100);
				ListView icons = dialog.Controls.OfType<ListView>().Single();
				Assert.Equal(new[] { 3 }, icons.SelectedIndices.Cast<int>());
				Assert.True(dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").Enabled);

				icons.Items[5].Selected = true;
				Assert.Equal(new[] { 5 }, icons.SelectedIndices.Cast<int>());
				Assert.Equal(5, dialog.IconIndex);
			}
		}
	}
}
