/*
 * Reports device facts: Android API level, free cache storage in megabytes and a platform code.
 * The API level and platform values are cached in static fields after the first call. For the API
 * fields, -2 means not yet queried and -1 means unknown.
 */
using UnityEngine;

public class SystemData
{
	public static int GetAndroidAPI()
	{
		if (SystemData._tandroidapi == -2)
		{
			// Setting -1 before the Java call means a failure stays cached, so the lookup is never
			// retried.
			SystemData._tandroidapi = -1;
			try
			{
				AndroidJavaClass buildVersion = new AndroidJavaClass("android.os.Build$VERSION");
				SystemData._tandroidapi = buildVersion.GetStatic<int>("SDK_INT");
			}
			catch
			{
				return SystemData._tandroidapi;
			}
		}
		return SystemData._tandroidapi;
	}

	public static float GetAkiryouryouMB()
	{
		float result;
		try
		{
			using AndroidJavaObject statFs = new AndroidJavaObject("android.os.StatFs", new object[]
			{
				Application.temporaryCachePath
			});
			float availableBlocks = (float)statFs.Call<int>("getAvailableBlocks", new object[0]);
			float blockSize = (float)statFs.Call<int>("getBlockSize", new object[0]);
			// Not cached, and -1 on failure. For example, 1000 blocks × 4096 bytes ÷ 1,048,576 ≈
			// 3.9 MB.
			result = availableBlocks * blockSize / 1048576f;
		}
		catch
		{
			result = -1f;
		}
		return result;
	}

	public static int GetOSInt()
	{
		if (SystemData.tOS <= -1)
		{
			int os = 1;
			// Android maps to 2, and every other platform to 1.
			if (Application.platform == RuntimePlatform.Android)
			{
				os = 2;
			}
			SystemData.tOS = os;
		}
		return SystemData.tOS;
	}

	public static string GetOSStr()
	{
		// An empty string means the value has not been built yet.
		if (SystemData.tOSStr.Length == 0)
		{
			SystemData.tOSStr = SystemData.GetOSInt().ToString();
		}
		return SystemData.tOSStr;
	}

	public static int GetiOSVersion()
	{
		if (SystemData._tiosapi == -2)
		{
			// No query is made, so after the first call this always returns -1.
			SystemData._tiosapi = -1;
		}
		return SystemData._tiosapi;
	}

	public static bool IsIphoneX()
	{
		return false;
	}

	public static bool IsUnityEditor()
	{
		return false;
	}

	private static int _tandroidapi = -2;

	private static int _tiosapi = -2;

	private static int tOS = -1;

	private static string tOSStr = string.Empty;

	private static int _isIphoneX = -2;
}
