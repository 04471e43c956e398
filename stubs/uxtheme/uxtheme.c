/*
 * Stand-in for Windows' uxtheme.dll, for running ObbeRa.DrawControls under Mono on Linux.
 * ControlPaint (005_ObbeRaDrawControls/src/ControlPaint.cs) asks IsAppThemed() before every theme
 * call; this library answers "not themed", so the controls take their own classic drawing path
 * and the other theme functions are never reached.
 * Built into libuxtheme.so by ObbeRa.DrawControls.csproj (gcc); ObbeRa.DrawControls.dll.config maps
 * uxtheme.dll to it.
 */
int IsAppThemed(void)
{
	return 0;
}
