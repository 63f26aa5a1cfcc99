// Stand-in for the Google Play services plug-in (sign-in and saved games): the sign-in always
// connects, and saved games are kept by name as files in a folder of their own, as a cloud would keep them:
// the setting GAME_GOOGLEPLAY_PATH, else googleplay_saves beside the save folder (one for every save folder there).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GP_ConnectionResultCode { RESULT_SUCCESS, SIGN_IN_FAILED, NETWORK_ERROR }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
}

public class GooglePlayResult
{
	public bool IsSucceeded;
	public string Message = "";
}

public class GP_SnapshotMeta
{
	public string Title;
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta;
	public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot;
}

public class GooglePlayConnection
{
	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();

	public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

	public void Connect()
	{
		// Connects at once with success and fires both events inside the call; the plug-in's
		// sign-in finishes later and can fail.
		State = GPConnectionState.STATE_CONNECTED;
		ActionPlayerConnected?.Invoke();
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.RESULT_SUCCESS });
	}
}

public class GooglePlaySavedGamesManager
{
	public static event Action ActionNewGameSaveRequest;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;

	public static GooglePlaySavedGamesManager Instance { get; } = new GooglePlaySavedGamesManager();

	public List<GP_SnapshotMeta> AvailableGameSaves { get; } = new List<GP_SnapshotMeta>();

	private static string Folder
	{
		get { string d = Environment.GetEnvironmentVariable("GAME_GOOGLEPLAY_PATH") ?? Path.Combine(Path.GetDirectoryName(Application.persistentDataPath.TrimEnd('/', '\\')), "googleplay_saves"); Directory.CreateDirectory(d); return d; }
	}

	private static string FileOf(string name) => Path.Combine(Folder, Uri.EscapeDataString(name));

	public void LoadAvailableSavedGames()
	{
		AvailableGameSaves.Clear();
		AvailableGameSaves.AddRange(Directory.GetFiles(Folder)
			.OrderByDescending(File.GetLastWriteTimeUtc)
			.Select(f => new GP_SnapshotMeta { Title = Uri.UnescapeDataString(Path.GetFileName(f)) }));
		ActionAvailableGameSavesLoaded?.Invoke(new GooglePlayResult { IsSucceeded = true, Message = "OK" });
	}

	public void LoadSpanshotByName(string name)
	{
		var r = new GP_SpanshotLoadResult();
		if (File.Exists(FileOf(name)))
		{
			r.IsSucceeded = true;
			r.Message = "OK";
			r.Snapshot = new GP_Snapshot { meta = new GP_SnapshotMeta { Title = name }, stringData = File.ReadAllText(FileOf(name)) };
		}
		else r.Message = "no saved game " + name;
		ActionGameSaveLoaded?.Invoke(r);
	}

	public void CreateNewSnapshot(string name, string description, Texture2D image, string data, long playedTime)
	{
		// description, image and playedTime are dropped and only data is written, while Play saved
		// games keep them as the snapshot's metadata.
		File.WriteAllText(FileOf(name), data ?? "");
		ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult
		{
			IsSucceeded = true,
			Message = "OK",
			Snapshot = new GP_Snapshot { meta = new GP_SnapshotMeta { Title = name }, stringData = data }
		});
	}

	/// <summary>The picker is the phone's own screen; here it asks for a new save, as picking "new" would.</summary>
	public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow, bool allowAddButton, bool allowDelete) => ActionNewGameSaveRequest?.Invoke();
}
