/*
 * Measures frame rate in windows of refreshTime seconds: frames and time accumulate until the
 * window fills, then lastFramerate becomes their ratio and both reset. The label shows the rounded
 * rate each frame.
 */
using System ;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class FPSCounter : MonoBehaviour
{
	public int frameCounter ;
	
	public float timeCounter ;
	
	public float lastFramerate ;
	
	public float refreshTime = .5f ;
	
	public virtual void Start()
	{
		// An unset preference also reads 0.
		if ( PlayerPrefs.GetInt("fpsCounter") == 0 )
		{
			transform.gameObject.SetActive( false ) ;
		}
	}
	
	public virtual void Update()
	{
		if ( timeCounter < refreshTime )
		{
			timeCounter += Time.deltaTime ;
			frameCounter++;
		}
		else
		{
			lastFramerate = frameCounter / timeCounter ;
			frameCounter = 0;
			timeCounter = 0.0f ;
		}
		((Text)transform.gameObject.GetComponent(typeof(Text))).text = RuntimeServices.op_Addition("FPS: ", Mathf.RoundToInt(lastFramerate));
	}
}
