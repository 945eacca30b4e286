using UnityEngine;


/// <summary>
/// Caches the Kontrol of AnaVucud; its trigger handler has no effect.
/// </summary>
public class Playerdarbe : MonoBehaviour {

	public GameObject AnaVucud;
	public Kontrol VucudScript;
	// Use this for initialization
	void Start () {
		VucudScript=AnaVucud.GetComponent<Kontrol>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col)
	{
	}
}
