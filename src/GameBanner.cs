/*
 * Requests a bottom-anchored banner tagged with the main page when the component starts.
 */
using UnityEngine;

public class GameBanner : MonoBehaviour {

    void Start()
    {
        LorroFenAdManager.Instance.ShowBanner(LorroFenSdk.BOTTOM, LorroFenSdk.PAGE_MAIN);
    }

	void Update () {
	
	}
}
