/*
 * Drives GetIconForm through its private controls, which it reads by reflection. Typing a path
 * fills the count label, the spinner picks the icon previewed in both sizes, and a missing file
 * gives a count of 0.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static SysIconApp.Tests.MainFormDriver;

namespace SysIconApp.Tests
{
	public class GetIconFormTests
	{
		[Fact]
		public void GetIconCountsTheIconsOfAFileAndPreviewsTheChosenOne()
		{
			using (GetIconForm form = new GetIconForm())
			{
				form.Show();
				T Get<T>(string field) => (T)typeof(GetIconForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

				Get<TextBox>("textBox1").Text = Path.Combine(TestDir, @"Windows\System32\shell32.dll");
				Assert.Equal("35", Get<Label>("label1").Text);

				Get<NumericUpDown>("numericUpDown1").Value = 34;
				Assert.Equal(32, Get<PictureBox>("largeIcon").Image.Width);
				Assert.Equal(16, Get<PictureBox>("smallIcon").Image.Width);

				Get<NumericUpDown>("numericUpDown1").Value = 35;
				// With 35 icons the valid numbers are 0 to 34, so 35 shows no image.
				Assert.Null(Get<PictureBox>("largeIcon").Image);

				Get<TextBox>("textBox1").Text = Path.Combine(TestDir, "missing.ico");
				Assert.Equal("0", Get<Label>("label1").Text);
				Pump(100);
			}
		}
	}
}
