// Stand-in for the Unity engine's static services: Application, Screen, SystemInfo, Time, Debug,
// Resources, and the attributes, enums and small types the game's scripts use.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Application
	{
		private static string dataPath;

		/// <summary>The save folder: the setting GAME_DATA_PATH, else ./savedata; the start and the tests may set it.</summary>
		public static string persistentDataPath
		{
			get
			{
				dataPath ??= Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "savedata");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set => dataPath = value;
		}

		public static string temporaryCachePath
		{
			get { string p = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(p); return p; }
		}

		/// <summary>
		/// Fixed at Android here, unlike Unity, which reports the platform the player runs on, so
		/// every platform branch takes the Android path.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;

		/// <summary>The device's language: set by the start or a test, else taken from the setting GAME_LANGUAGE or the machine's culture.</summary>
		public static SystemLanguage systemLanguage { get; set; } = FromCulture(Environment.GetEnvironmentVariable("GAME_LANGUAGE"));

		/// <summary>
		/// GAME_LANGUAGE parses by enum name, ignoring case. Failing that, only Japanese, Chinese,
		/// Korean, Spanish and Indonesian cultures are told apart and all others give English,
		/// unlike Unity, which reports the device's language.
		/// </summary>
		private static SystemLanguage FromCulture(string name)
		{
			if (!string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out SystemLanguage l)) return l;
			switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "ja": return SystemLanguage.Japanese;
				case "zh": return CultureInfo.CurrentUICulture.Name.Contains("Hant") || CultureInfo.CurrentUICulture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				case "ko": return SystemLanguage.Korean;
				case "es": return SystemLanguage.Spanish;
				case "id": return SystemLanguage.Indonesian;
				default: return SystemLanguage.English;
			}
		}

		public static string identifier => "com.galbetia.tower";

		/// <summary>
		/// Settable here, and local network by default, unlike Unity, where it is read-only and
		/// follows the device.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static void Quit()
		{
			if (PlayerLoop.quitting) return;
			PlayerLoop.quitting = true;
			PlayerLoop.Broadcast("OnApplicationQuit");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here, with a 720 by 1280 default, unlike Unity, where width and height are
		/// read-only and come from the display.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Host";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount => PlayerLoop.frameCount;
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		private class Logger : ILogger
		{
			public bool logEnabled { get; set; } = true;
		}

		public static ILogger logger { get; } = new Logger();

		private static void Write(string kind, object message)
		{
			if (logger.logEnabled) Console.Error.WriteLine(kind + message);
		}

		public static void Log(object message) => Write("", message);
		/// <summary>
		/// The context is ignored here, while Unity uses it to point at the object in the editor's
		/// console.
		/// </summary>
		public static void Log(object message, Object context) => Write("", message);
		public static void LogError(object message) => Write("error: ", message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception ex) => Console.Error.WriteLine("exception: " + ex);
	}

	public static class Resources
	{
		/// <summary>Art is missing here: every sprite loaded is a blank placeholder named after its path.</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Any path gives a new blank sprite here, unlike Unity, which gives null when no asset
			// lies at the path.
			if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(Object)) return new Sprite { name = Path.GetFileName(path) } as T;
			return null;
		}

		/// <summary>The game loads its sprite prefabs this way (EnemyGraMane): an inactive prefab carrying a SpriteRenderer with the placeholder.</summary>
		public static Object Load(string path)
		{
			var prefab = new GameObject(Path.GetFileName(path));
			prefab.SetActive(false);
			prefab.AddComponent<SpriteRenderer>().sprite = Load<Sprite>(path);
			return prefab;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int l) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public class Sprite : Object
	{
		public Rect rect = new Rect(0f, 0f, 100f, 100f);
		public float pixelsPerUnit = 100f;
		/// <summary>
		/// With the fixed 100 by 100 rect at 100 pixels per unit, every sprite here is 1 by 1 world
		/// units.
		/// </summary>
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Nothing is drawn here, so the pixels read stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }

		public void Apply(bool updateMipmaps = true) { }

		/// <summary>A valid PNG of the texture's size, all black.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(new byte[width * 3], 0, width * 3); }
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			WriteBigEndian(ihdr, 0, (uint)width); WriteBigEndian(ihdr, 4, (uint)height);
			// Bit depth 8 and colour type 2, so RGB without alpha whatever the texture's format,
			// unlike Unity, which keeps alpha for RGBA32.
			ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteBigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		private static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			WriteBigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in new ArraySegment<byte>(head, 4, 4)) crc = Crc(crc, b);
			foreach (byte b in data) crc = Crc(crc, b);
			var tail = new byte[4];
			WriteBigEndian(tail, 0, ~crc);
			s.Write(tail, 0, 4);
		}

		private static uint Crc(uint c, byte b)
		{
			c ^= b;
			for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			return c;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public Bounds bounds
		{
			get
			{
				var s = sprite != null ? sprite.bounds.size : Vector3.one;
				return new Bounds(transform.position, Vector3.Scale(s, transform.lossyScale));
			}
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;
	}

	public class Rigidbody2D : Component
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>
		/// Treats every camera as orthographic and unrotated, unlike Unity. For example, size 5 at
		/// 720 by 1280 puts viewport (1, 1) at 2.8125, 5 from the camera.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var p = transform.position;
			return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var v = WorldToViewportPoint(w);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}

	/// <summary>There is no Java VM here: as off Android, these throw.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) => throw new Exception("AndroidJavaObject: no Java VM");
		public T Call<T>(string method, params object[] args) => throw new Exception("AndroidJavaObject: no Java VM");
		public void Call(string method, params object[] args) => throw new Exception("AndroidJavaObject: no Java VM");
		public T Get<T>(string field) => throw new Exception("AndroidJavaObject: no Java VM");
		public T GetStatic<T>(string field) => throw new Exception("AndroidJavaObject: no Java VM");
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Purchasing
{
	public class Product { }
}
