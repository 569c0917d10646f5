// Stand-in for the engine's device and input services: a desktop whose mouse (a single touch) the host works, a fixed screen.
using System;

namespace UnityEngine
{
	public enum KeyCode { Space = 32 }
	public enum DeviceType { Desktop = 3 }
	public enum SystemLanguage { English = 10 }

	public static class Input
	{
		static bool pressed;
		static int changedFrame = -1;
		public static Vector3 mousePosition { get; private set; }
		public static bool multiTouchEnabled { get; set; } = true;
		// The host presses or lifts the button (the finger) at a screen point; the next frame reports the change.
		public static void SetMouse(bool down, Vector3 screenPoint)
		{
			pressed = down;
			mousePosition = screenPoint;
			changedFrame = Time.frameCount + 1;
		}
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed && changedFrame == Time.frameCount;
		public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && changedFrame == Time.frameCount;
		public static bool GetKeyUp(KeyCode key) => false;
	}

	public static class SystemInfo
	{
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static string deviceModel => Environment.MachineName;
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public static class QualitySettings
	{
		public static string[] names { get; } = { "Low", "Medium", "High" };
		public static int antiAliasing { get; set; }
		public static void SetQualityLevel(int index) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public struct NetworkPlayer
	{
		public string ipAddress => "127.0.0.1";
	}

	public static class Network
	{
		public static NetworkPlayer player => new NetworkPlayer();
	}

	// Only the engine's built-in layers exist.
	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
	}

	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args) => default;
		public T Get<T>(string fieldName) => default;
	}

	// Only on the device: off it, as here, the Java bridge is not there.
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) => throw new PlatformNotSupportedException("AndroidJavaClass " + className);
		public T GetStatic<T>(string fieldName) => default;
	}
}
