/*
 * Stand-in for user32.dll, which is not here: only DestroyIcon, the one member the program calls.
 * An icon handle from the shell32 stand-in is a libgdiplus GpBitmap*, so destroying it disposes
 * that image. Built by src/SysIconApp.csproj and copied beside the exe as libuser32.so.
 */
extern int GdipDisposeImage(void *image);

int DestroyIcon(void *icon)
{
	return icon && GdipDisposeImage(icon) == 0;
}
