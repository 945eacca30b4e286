using UnityEngine;

/// <summary>
/// Sits on the object tagged Reklam and holds the ad network, whose interstitial the pause button
/// and the score tally request.
/// </summary>
public class Menu : MonoBehaviour {

	public AdMob admob = new AdMob();
}
