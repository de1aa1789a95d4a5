using UnityEngine;

public class ReviewState
{
	private static string KEY_FORMAT_STRING = "Rating_{0}";

	public static int sessions
	{
		get
		{
			string data = Load("sessions");
			return data != null ? int.Parse(data) : 0;
		}

		set
		{
			Save("sessions", value.ToString());
		}
	}

	public static string appVersionReviewed
	{
		get
		{
			string data = Load("appVersionReviewed");
			return data != null ? data : "-1";
		}

		set
		{
			Save("appVersionReviewed", value);
		}
	}

	public static bool ShouldReview()
	{
#if UNITY_EDITOR
		return true;
#endif
		return sessions >= 2 && appVersionReviewed != Application.version;
	}

	private static string Load(string id)
	{
		string key = IdToKey(id);
		string data = null;
		if(PlayerPrefs.HasKey(key))
		{
			Debug.LogFormat("[StorageService::Load] Loading data for key = {0}", key);
			data = PlayerPrefs.GetString(key);
		}
		return data;
	}

	private static void Save(string id, string data)
	{
		string key = IdToKey(id);
		Debug.LogFormat("[StorageService::Save] Saving data with key = {0}", key);
		PlayerPrefs.SetString(key, data);
		PlayerPrefs.Save();
	}

	private static string IdToKey(string id)
	{
		return string.Format(KEY_FORMAT_STRING, id);
	}
}
