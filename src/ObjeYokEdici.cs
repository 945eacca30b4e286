using UnityEngine;

/// <summary>
/// Destroys its object once Yokolustime seconds of scaled time have passed; 5s by default.
/// </summary>
public class ObjeYokEdici : MonoBehaviour {

	public float Yokolustime=5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Yokolustime>0)
			Yokolustime-=Time.deltaTime;
		else
			Destroy(gameObject);
	}
}
