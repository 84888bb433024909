using System;
using System.Runtime.InteropServices;

namespace SysIconApp
{
	/// <summary>
	/// Declarations for the shell32 icon extraction functions, and user32's to destroy the icons.
	/// </summary>
	class Icons
	{
		/// <summary>
		/// This is used to extract an icon from a DLL, etc.
		/// </summary>
		/// <param name="hInst">The module handle to be used. Use <see cref="O:LoadLibrary"/> to load a DLL's handle. Use NULL if you want to use the image of your current application instance.</param>
		/// <param name="lpszExeFileName">The file to extract the icon from.</param>
		/// <param name="nIconIndex">The index relating to the icon you want to extract.</param>
		/// <returns>Returns the requested icon's identifier, which can be used by the <see cref="O:LoadImage"/> method.</returns>
		[DllImport("shell32.dll", EntryPoint = "ExtractIcon", CharSet = CharSet.Auto)]
		public static extern int ExtractIcon(IntPtr hInst, string lpszExeFileName, uint nIconIndex);

		/// <summary>
		/// This is used to extract an icon from a DLL, etc.
		/// </summary>
		/// <param name="lpszFile">The file to extract the icon from.</param>
		/// <param name="nIconIndex">The index relating the the icon you want to extract.</param>
		/// <param name="phiconLarge">An array of <i>IntPtr</i> that will receive pointers to the large icons. This array can be <b>NULL</b>.</param>
		/// <param name="phiconSmall">An array of <i>IntPtr</i> that will receive pointers to the small icons. This array can be <b>NULL</b>.</param>
		/// <param name="nIcons">The amount of icons to get.</param>
		/// <returns>If there are executable files specified and no errors occur, the return value is the number of icons extracted. If there are no executable files specified in the return value, the return value is <see cref="uint.MaxValue"/>. If no icons are found in the file, the return value is 0.</returns>
		[DllImport("shell32.dll", EntryPoint = "ExtractIconEx", CharSet = CharSet.Auto)]
		public static extern int ExtractIconEx(string lpszFile, int nIconIndex, [Out] IntPtr[] phiconLarge, [Out] IntPtr[] phiconSmall, uint nIcons);

		/// <summary>
		/// Destroys an icon handle, such as one that <see cref="ExtractIconEx"/> returned.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool DestroyIcon(IntPtr hIcon);
	}
}
