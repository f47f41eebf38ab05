using UnityEngine;

public class VersionManager : MonoBehaviour
{
	public static VersionManager Instance;
	
	public bool disableAdComponents;
	public bool isPaidVersion;
	public bool isDebug;

	public static bool disableAdComponentsSt;
	public static bool isPaidVersionSt;
	public static bool isDebugSt;

	/// <summary>
	/// Copies the inspector flags to statics so other scripts can read them without the instance.
	/// </summary>
	void Awake()
	{
		InstantiateController();

		// The copy runs even on a duplicate that is being destroyed.
		disableAdComponentsSt = disableAdComponents;
		isPaidVersionSt = isPaidVersion;
		isDebugSt = isDebug;
	}


	private void InstantiateController()
	{
		//if Controller singleton is missing then this instance becomes the singleton
		if (Instance == null)
		{
			Instance = this;
			// Kept across scene loads so only one version and ad object exists.
			DontDestroyOnLoad(this);
		}

		//if Controller singleton exists and it's not this instance, then destroy this instance
		else if (this != Instance)
		{
			Destroy(gameObject);
		}
	}
}
