/*
 * Runs a timed benchmark of 180 seconds: each frame adds the frame time, and after the first half
 * second it samples the FPS counter's latest reading into a running sum, low and high, updating
 * the average label. When time reaches 180, hasEnded makes the end routine run once; it shows the
 * end menu, freezes the counter, hides the player and writes the final figures. Awake must find
 * the counter on an object named FPSText.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class BenchmarkManager : MonoBehaviour
{
	public Text timeEclapsed ;
	
	public Text avgFPS ;
	
	public Text finalAVGText ;
	
	public Text finalHighText ;
	
	public Text finalLowText ;
	
	public Text finalTimeText ;
	
	public Text currentQuality ;
	
	public Text res ;
	
	public GameObject Player ;
	
	public GameObject endMenu ;
	
	public FPSCounter fpsCounter ;
	
	public bool hasEnded ;
	
	public float time ;
	
	public int totalFPS ;
	
	public int totalFPSAdds ;
	
	/// <summary>
	/// Starts at the 60 FPS cap, so a run that never drops below 60 reports 60 as its low.
	/// </summary>
	public float lowFPS = 60f ;
	
	public float highFPS ;
	
	public virtual void Awake()
	{
		QualitySettings.vSyncCount = 0 ;
		Application.targetFrameRate = 60 ;
		// Found before the counter's Start, which hides it when the FPS counter setting is off.
		fpsCounter = (FPSCounter)GameObject.Find( "FPSText" ).GetComponent( typeof( FPSCounter ) );
	}
	
	public virtual void Update()
	{
		if ( time < 180 )
		{
			// The run needs the counter's readings, so it counts whatever the setting.
			fpsCounter.gameObject.SetActive ( true ) ;
			time += Time.deltaTime ;
			int seconds = Mathf.RoundToInt(time);
			timeEclapsed.text = RuntimeServices.op_Addition("Time : ", seconds);
			// The counter's reading stays 0 until its first half-second window completes.
			if ( time > .5f )
			{
				AddToAvg () ;
			}
		}
		else
		{
			if ( hasEnded == true )
			{
				return ;
			}
			hasEnded = true ;
			EndBenchMark () ;
		}
	}
	
	public virtual void AddToAvg()
	{
		float fps = fpsCounter.lastFramerate ;
		// The cast truncates each addition, e.g. 100 + 59.8 gives 159; the same reading is added
		// every frame until the counter refreshes.
		totalFPS = (int)( totalFPS + fps ) ;
		totalFPSAdds++;
		if ( fps < lowFPS && fps > 0 )
		{
			lowFPS = fps ;
		}
		if ( fps > highFPS )
		{
			highFPS = fps ;
		}
		// Integer division, e.g. 300 / 5 shows 60.
		avgFPS.text = RuntimeServices.op_Addition("AVG  : ", totalFPS / totalFPSAdds);
	}
	
	public virtual void EndBenchMark()
	{
		endMenu.SetActive ( true ) ;
		// Disabling the component stops its Update, which freezes its reading.
		fpsCounter.enabled = false ;
		Player.SetActive ( false ) ;
		
		finalAVGText.text = RuntimeServices.op_Addition(":  ", totalFPS / totalFPSAdds);
		finalHighText.text = RuntimeServices.op_Addition(":  ", Mathf.RoundToInt(highFPS));
		finalLowText.text = RuntimeServices.op_Addition(":  ", Mathf.RoundToInt(lowFPS));
		finalTimeText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(":  ", Mathf.RoundToInt(time)), "s");
		currentQuality.text = RuntimeServices.op_Addition(":  ", GetQualityString());
		res.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(":  ", Screen.currentResolution.width), " x "), Screen.currentResolution.height);
	}
	
	public virtual string GetQualityString()
	{
		int quality = QualitySettings.GetQualityLevel();
		string settingToString = string.Empty;
		// Names go by level index; levels above 5 fall to the default case.
		switch (quality)
		{
			case 0:
				settingToString = "Fastest";
				break;
			case 1:
				settingToString = "Fast";
				break;
			case 2:
				settingToString = "Simple";
				break;
			case 3:
				settingToString = "Good";
				break;
			case 4:
				settingToString = "Beautiful";
				break;
			case 5:
				settingToString = "Fantastic";
				break;
			default:
				settingToString = "Could not determine";
				break;
		}
		
		return settingToString;
	}
	
	
	public virtual void Main()
	{
	}
}
