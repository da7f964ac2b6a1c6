using System;
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.ELVONOEnum;
using ELVONO.Managers;
using ELVONO.Models;

namespace ELVONO
{
    /// <summary>
    /// Connection settings passed to FIZZSDK.Initialize. They are built from values, from JSON, or
    /// through CreateOrFindUser, and can be turned back into JSON with ToJson.
    /// </summary>
    public class FIZZSDKConfig
    {
        #region Variables
        /// <summary>
        /// The JSON key names are shared by Init and ToJson. Renaming one breaks restoring settings
        /// that were already saved.
        /// </summary>
        private const string KEY_TOKEN = "token";
        private const string KEY_GAME_ID = "gameId";
        private const string KEY_SDK_ENVIROMENT = "sdkEnvironment";
        #endregion

        #region Properties
        /// <summary>
        /// User token to connect ELVONO platform
        /// </summary>
        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// ELVONO App id for current game
        /// </summary>
        public string GameId
        {
            get;
            set;
        }
        /// <summary>
        /// The SDK environment within target mode should be either Development or Production
        /// </summary>
        public FIZZSDKEnvironment SDKEnvironment
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so instances come only from the factory methods, which always set all three
        /// fields.
        /// </summary>
        private FIZZSDKConfig() { }
        #endregion

        #region Static Methods
        /// <summary>
        /// Builds the settings from values that are already known, with no server call.
        /// </summary>
        public static FIZZSDKConfig CreateWithEnvironment(string userToken, string appId, FIZZSDKEnvironment sdkConnectEnvironment)
        {
            FIZZSDKConfig config = new FIZZSDKConfig();
            config.InitWithEnvironment(userToken, appId, sdkConnectEnvironment);
            return config;
        }
        #endregion

        #region Public/Internal Methods
        public static FIZZSDKConfig Create(JSONClass dict)
        {
            FIZZSDKConfig config = new FIZZSDKConfig();
            config.Init(dict);
            return config;
        }

        internal void Init(JSONClass dict)
        {
            // Field values missing from dict fall back to whatever FIZZJSONParser returns.
            // ClassName is passed so it can report which class was being read.
            this.Token = FIZZJSONParser.GetString(dict, KEY_TOKEN, this.ClassName);
            this.GameId = FIZZJSONParser.GetString(dict, KEY_GAME_ID, this.ClassName);
            // Stored as the enum's integer value. Reordering FIZZSDKEnvironment would change the
            // meaning of saved settings.
            this.SDKEnvironment = (FIZZSDKEnvironment)FIZZJSONParser.GetInt(dict, KEY_SDK_ENVIROMENT, this.ClassName);
        }

        internal string ClassName
        {
            get
            {
                return GetType().Name;
            }
        }

        /// <summary>
        /// Protected, so subclasses can reuse it. The three fields match what Init reads from JSON.
        /// </summary>
        protected void InitWithEnvironment(string userToken, string appId, FIZZSDKEnvironment sdkConnectEnvironment)
        {
            this.Token = userToken;
            this.GameId = appId;
            this.SDKEnvironment = sdkConnectEnvironment;
        }

        /// <summary>
        /// Attempts to log in the user to ELVONO platform. The user data is optional.  
        /// If the user gets created, the user data will be assigned to that user. 
        /// For instance, if the user gets created successfully, you can enable rewards tracking for that user and receive conversion rates with the request.
        /// </summary>
        /// <param name="clientSecret">[string]Client token given on web</param>
        /// <param name="appId">[string]Your app Id given on web</param>
        /// <param name="gameUserId">[string]The unique identifier which corresponds to user in the game service</param>
        /// <param name="sdkConnectEnvironment">[FIZZSDKEnvironment]Environment in which the user will be created</param>
        /// <param name="ack">[FIZZSDKConfig, ELVONOError]
        /// ack- FIZZSDKConfig instance that is used to initialize the FIZZSDK
        /// ack- ELVONOError instance that contains error information. null if request is successful</param>
        public static void CreateOrFindUser(string clientSecret, string appId, string gameUserId, FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONOError> ack)
        {
            // Asynchronous. On success, pass the config from ack straight to FIZZSDK.Initialize.
            ELVONOBridgeManager.CreateOrFindUser(clientSecret, appId, gameUserId, sdkConnectEnvironment, ack);
        }

        internal JSONClass ToJson()
        {
            JSONClass dict = new JSONClass();
            dict.Add(KEY_TOKEN, this.Token);
            dict.Add(KEY_GAME_ID, this.GameId);
            // Written as an integer to match the GetInt read in Init. Example: the enum value 1 is
            // saved as 1 and restored as the same member.
            dict.Add(KEY_SDK_ENVIROMENT, new JSONData((int)this.SDKEnvironment));
            return dict;
        }
        #endregion
    }
}
