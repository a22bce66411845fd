/*
 * Switches scenes through static state. LoadSceneWithLoader stores the target name and an argument
 * table in static fields and then loads the "Loader" scene; the stored values are available
 * through GetSceneNameToLoad and GetSceneArguments. LoadScene and LoadSceneAsync record the
 * current scene name and raise SceneChanged only when the name differs.
 */
using UnityEngine;
using System.Collections;

public static class SceneManager {
    public static Hashtable sceneArguments;	
	
    private static string _currentSceneName;
	public static string currentSceneName {
		get {
			return _currentSceneName;
		}
	}
	
	private static string sceneNameToLoad = null;
	
    public static void LoadSceneWithLoader(string sceneName, Hashtable arguments) {
		sceneNameToLoad = sceneName;
		sceneArguments = arguments;
		
		LoadScene ("Loader");
    }
	
	public static void LoadGame(int level, int bossBoosterLevel = -1) {
		
		if( KTManager.IsIOSDeviceRuntime ) {
			KTPlay.SetNotificationEnabled(false);
		}
		
		DataManager.Instance.CostEnterGame();
		
		EventManager.LevelLoadStart( level );
		
		// The boss booster level is passed as given, including its default of -1.
		LoadSceneWithLoader("Game", Hash("level", level, "boss_booster", bossBoosterLevel));
	}
	
	public static void LoadMap(int levelToShow, bool openNewLevel, MapMenu.ShowReason showReason) {
		LoadSceneWithLoader("Menu", Hash("show", "map", "level_to_show", levelToShow, "open_new_level", openNewLevel, "show_reason", showReason));
	}
	
    public static void LoadScene(string sceneName) {
		ChangeCurrentSceneName( sceneName );
		Application.LoadLevel (sceneName);
    }
	
    public static void LoadSceneAsync(string sceneName) {
		ChangeCurrentSceneName( sceneName );
		Application.LoadLevelAsync (sceneName);
    }
	
	public static Hashtable GetSceneArguments() {
		return sceneArguments;
	}
	
	public static string GetSceneNameToLoad() {
		return sceneNameToLoad;
	}
		
	/// <summary>
	/// Arguments alternate key and value, so Hash("level", 5) gives {level: 5}. An odd count logs
	/// an error and returns null, and a duplicate key makes Hashtable.Add throw.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable hashtable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) {
			Debug.LogError("Scene Manager Error: Hash requires an even number of arguments!");
			return null;
		} 
		else {
			for(int i = 0; i < args.Length-1; i += 2)
				hashtable.Add(args[i], args[i+1]);
			return hashtable;
		}
	}
	
	/// <summary>
	/// Loading the scene that is already current raises no SceneChanged event.
	/// </summary>
	private static void ChangeCurrentSceneName(string sceneName) {
		if( _currentSceneName == sceneName ) {
			// Scene zaten degisti..
			return;
		}
		
		_currentSceneName = sceneName;
		EventManager.SceneChanged( sceneName );
	}
}
