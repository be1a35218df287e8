using UnityEngine;
using System.Collections;

/// <summary>
/// Loads GamePlay as soon as this scene starts.
/// </summary>
public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		Application.LoadLevel("GamePlay");
		yield return 0;
	}
}
