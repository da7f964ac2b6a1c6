/*
 * Holds per-user static state. The login-method flags, a device GUID, the selected ball skin and
 * aim pointer, and an accessories list live in PlayerPrefs, while the PlayFab ID and player data
 * stay in memory. ParseUserData fills in the ID and player data after login. Getters for missing
 * keys write a default, so later reads return the same value.
 */
using PlayFab.ClientModels;
using UnityEngine;

public static class UserInfo
{
	/// <summary>
	/// Most keys carry this prefix, so changing it makes earlier saved values unreachable under the
	/// new keys.
	/// </summary>
	private const string prefsVersion = "v5";

	private static string prefsWasFBKey = prefsVersion + "wasfb";
	private static string prefsWasGPKey = prefsVersion + "wasgp";
	private static string prefsWasGCKey = prefsVersion + "wasgc";
	private static string prefsWasGuidKey = prefsVersion + "wasguid";
	private static string prefsGuidKey = prefsVersion + "guid";

	private static string prefsBallSkinKey = prefsVersion + "ballskin";
	private static string prefsAimPointerKey = prefsVersion + "aimpointer";
	private static string prefsAccessoriesString = "accessoriesString";
	private static PlayerData playerData;
	private static string accessoriesString;
    public static string ID { get; private set; }

    #region UserData

    /// <summary>
    /// The player data is created on first access, so this getter never returns null.
    /// </summary>
    public static PlayerData PlayerData
    {
		get
		{
			if(playerData == null)
			{
				playerData = new PlayerData ();
			}

			return playerData;
		}
		private set
		{
			playerData = value;
		}
    }

	/// <summary>
	/// Reads once from PlayerPrefs and caches the value. If nothing is stored, the default is each
	/// shop ID followed by 0, joined by a comma, and it stays only in memory until the setter runs.
	/// </summary>
	public static string AccessoriesString
	{
		get
		{
			if(string.IsNullOrEmpty(accessoriesString))
			{
				if (!PlayerPrefs.HasKey(prefsAccessoriesString))
				{
					accessoriesString = string.Format("{0}0,{1}0", ShopInfo.buyBallSkinShopId, ShopInfo.buyAimPointerShopId);
				}
				else
				{
					accessoriesString = PlayerPrefs.GetString(prefsAccessoriesString);
				}
			}

			return accessoriesString;
			
		}
		private set
		{
			accessoriesString = value;
			PlayerPrefs.SetString(prefsAccessoriesString, accessoriesString);
		}
	}

    /// <summary>
    /// A logged-in Facebook session takes priority over the stored player name, and a null name
    /// comes back as an empty string.
    /// </summary>
    public static string UserName
    {
        get
        {
            if (FacebookController.Instance.IsLoggedIn)
            {
                return FacebookController.Instance.Name;
            }

            if (PlayerData == null)
                return null;

            if (PlayerData.name == null)
                return string.Empty;

            return PlayerData.name;
        }

        set { PlayerData.name = value; }
    }

    #endregion

    #region Last Login info

    /// <summary>
    /// The first read creates a new GUID and stores it through the setter, so every later read
    /// returns that same value.
    /// </summary>
    public static string LastGuid
    {
        get
        {
            if (!PlayerPrefs.HasKey(prefsGuidKey))
            {
                string guid = System.Guid.NewGuid().ToString();
                LastGuid = guid;
                return guid;
            }

            return PlayerPrefs.GetString(prefsGuidKey);
        }
        set { PlayerPrefs.SetString(prefsGuidKey, value); }
    }

    /// <summary>
    /// These flags are stored as 1 or 0, and a missing key reads as 0, which gives false.
    /// </summary>
    public static bool LastLoginWasGuid
    {
        get { return PlayerPrefs.GetInt(prefsWasGuidKey) == 1; }
        set { PlayerPrefs.SetInt(prefsWasGuidKey, value ? 1 : 0); }
    }

    public static bool LastLoginWasFacebook
    {
        get { return PlayerPrefs.GetInt(prefsWasFBKey) == 1; }
        set { PlayerPrefs.SetInt(prefsWasFBKey, value ? 1 : 0); }
    }

    public static bool LastLoginWasGoogle
    {
        get { return PlayerPrefs.GetInt(prefsWasGPKey) == 1; }
        set { PlayerPrefs.SetInt(prefsWasGPKey, value ? 1 : 0); }
    }

    public static bool LastLoginWasGameCenter
    {
        get { return PlayerPrefs.GetInt(prefsWasGCKey) == 1; }
        set { PlayerPrefs.SetInt(prefsWasGCKey, value ? 1 : 0); }
    }

    /// <summary>
    /// A missing key is written as 0 on first read, the same pattern CurrentAimPointer uses.
    /// </summary>
    public static int CurrentBallSkin
    {
        get
        {
            if (!PlayerPrefs.HasKey(prefsBallSkinKey))
            {
                CurrentBallSkin = 0;
                return 0;
            }
            return PlayerPrefs.GetInt(prefsBallSkinKey);
        }
        set { PlayerPrefs.SetInt(prefsBallSkinKey, value); }
    }

    public static int CurrentAimPointer
    {
        get
        {
            if (!PlayerPrefs.HasKey(prefsAimPointerKey))
            {
                CurrentAimPointer = 0;
                return 0;
            }
            return PlayerPrefs.GetInt(prefsAimPointerKey);
        }
        set { PlayerPrefs.SetInt(prefsAimPointerKey, value); }
    }

    /// <summary>
    /// Held only in memory; unlike the properties above, it is not saved to PlayerPrefs.
    /// </summary>
    public static int CurrentLP { get; set; }



    #endregion


	#region Save user information

	#region Get User information_________________________________

	/// <summary>
	/// ID stays null until one of the ParseUserData overloads sets it, so these must run before
	/// anything reads ID.
	/// </summary>
	public static void ParseUserData(UserAccountInfo info)
	{
		ID = info.PlayFabId;
		PlayerData.UpdateUserData (info);
		UpdateAccesoriesString (null);
	}

	public static void ParseUserData(string username, string id)
	{
		ID = id;
		PlayerData.UpdateUserData (id, username);
		UpdateAccesoriesString (null);
	}

	/// <summary>
	/// A null or empty value does nothing. Otherwise the value is appended after a comma and saved,
	/// so "a0,b0" plus "c3" becomes "a0,b0,c3".
	/// </summary>
	public static void UpdateAccesoriesString(string value)
	{
		if (string.IsNullOrEmpty (value))
			return;

		AccessoriesString = AccessoriesString + "," + value;
	}

	#endregion

	#endregion

}
