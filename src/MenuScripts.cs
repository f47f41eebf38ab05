/*
 * Loads the Benchmark scene when called, which starts a new run with fresh objects and zeroed
 * totals.
 */
using System ;
using UnityEngine.SceneManagement;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuScripts : MonoBehaviour
{
	public virtual void ReloadBenchmark()
	{
		SceneManager.LoadScene ( "Benchmark" ) ;
	}
	
	public virtual void Main()
	{
	}
}
