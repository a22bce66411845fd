/*
 * Holds global build switches and tuning constants shared across the game. A single BUILD_TYPE
 * field drives the derived flags: only FinalRelease sends analytics data, only InternalTest
 * unlocks all levels and loads data from documents, and any build other than FinalRelease counts
 * as a test build.
 */
using UnityEngine;

namespace iSlash
{
	public static class Config
	{
        public enum BuildType { InternalTest, ExternalTest, FinalRelease };
        /// <summary>
        /// Changing this one value flips every derived flag below at once.
        /// </summary>
        public static BuildType BUILD_TYPE = BuildType.FinalRelease;

        public static bool SEND_ANALYTICS_DATA
        {
            get
            {
                return BUILD_TYPE == BuildType.FinalRelease;
            }
        }

        public static bool ALL_LEVELS_IS_UNLOCKED
        {
            get
            {
                return BUILD_TYPE == BuildType.InternalTest;
            }
        }

        public static bool LOAD_DATA_FROM_DOCUMENTS
        {
            get
            {
                return BUILD_TYPE == BuildType.InternalTest;
            }
        }

        /// <summary>
        /// True for both InternalTest and ExternalTest.
        /// </summary>
        public static bool TestBuild
        {
            get
            {
                return BUILD_TYPE != BuildType.FinalRelease;
            }
        }

        /// <summary>
        /// Plain field, independent of BUILD_TYPE, so it must be set separately.
        /// </summary>
        public static bool FORCE_TO_USE_LOCAL_GAME_DATA = false;

        /// <summary>
        /// Also independent of BUILD_TYPE.
        /// </summary>
        public static bool TEST_ADS = false;

        public static string appStoreId = "YOUR_APP_STORE_ID";
        public static string googlePlayId = "YOUR_GOOGLE_PLAY_ID";

        public static float decalDistanceFromShape = 0.0001f;
        public static float pixelToPointRatio = 0.01f;

        public static int maxScore = 25000;
        public static int totalLevel = 190;
        public static int levelExitEnergyLose = 1;

        public static int tweenIdGame = 100;

        /// <summary>
        /// Computed once during static initialization, not per frame, so later changes in screen
        /// width are not reflected; a 1000-pixel-wide screen gives 40.
        /// </summary>
        public static float dashlineThickness = Screen.width / 25f;

        public static string layerName3D = "3D";
		public static string layerName3DFront = "3D Front";
        public static string layerNameUI = "UI";

        public static string sortinglayerNameGameGUI = "Game GUI";

		public static string sortingLayerNameGUI = "GUI";
        public static string sortingLayerNameBackground = "Background";

        public static string profilePictureCachePath = "Cache/ProfilePics/";
        public static int profilePictureExpireDays = 3;

        // UI
        public static float uiContentMargin = 0.12f; // 12% 

        public static string rawDataPath = "Assets/_RawData/";

        public static string levelDataFilename = "LevelData";
        public static string gameSettingsFilename = "GameSettings";
    }
}
