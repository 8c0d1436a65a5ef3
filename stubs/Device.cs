// Plain stand-in for the device's native root check, the Java class com.garvovan.checkrooted.Root
// that AndroidJavaClass reaches. Its answer is a setting of the start command (--rooted).
namespace com.garvovan.checkrooted {
	public static class Root {
		public static bool Rooted;
		public static bool isDeviceRooted() { return Rooted; }
	}
}
