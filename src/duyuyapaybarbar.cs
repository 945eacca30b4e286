/*
 * Turns a trigger contact from a collider tagged "PlayerGun" into the death of the linked
 * YapayzBarbar. It sets isdeath, sometimes picks the flying death, plays hit sounds and tells the
 * player's Kontrol to cancel its miss. KanGoster then shows the blood particle briefly.
 */
using UnityEngine;
using System.Collections;

public class duyuyapaybarbar : MonoBehaviour {

	public GameObject BloodParticle;
	public AudioClip[] SesKılıckesme;
	public AudioClip SesAcıCekme;
	public AudioClip SesKalkanDarbe;
	
	public GameObject AnaVucud;
	public YapayzBarbar VucudScript;
	
	void Start () {
	
	VucudScript = AnaVucud.GetComponent<YapayzBarbar>();
	}
	
	// Update is called once per frame
	void Update () {
	
	
	
	}
	
	/// <summary>
	/// Enter, Exit and Stay run the same steps. Because each is gated by isdeath, only the first
	/// contact to fire kills the enemy.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
	
	if(!VucudScript.isdeath)
	{
	if(col.tag=="PlayerGun")
	{
		VucudScript.isdeath=true;
		// random is 0..22, so 18..22 (5 of 23) gives the flying death with the shield sound and
		// the pain cry.
		var random = Random.Range(0,23);
		if(random>17)
		{
			
			VucudScript.Target.GetComponent<Kontrol>().animation.Play(VucudScript.Target.GetComponent<Kontrol>().AttackAnimation2);
			VucudScript.OlunceUcan=true;
			VucudScript.audio.PlayOneShot(SesKalkanDarbe);
			StartCoroutine(KanGoster(3));
		}else
		{
		
		VucudScript.audio.PlayOneShot(SesKılıckesme[ Random.Range(0,SesKılıckesme.Length)]);
		StartCoroutine(KanGoster(0));
		}
		

		// Iskaİptal is called on the player after every kill registered here.
		VucudScript.Target.GetComponent<Kontrol>().Iskaİptal();
	}
	}
	}
	
	void OnTriggerExit(Collider col)
	{
	if(!VucudScript.isdeath)
	{
	
			if(col.tag=="PlayerGun")
	{
		VucudScript.isdeath=true;
		var random = Random.Range(0,23);
		if(random>17)
		{
			
			VucudScript.Target.GetComponent<Kontrol>().animation.Play(VucudScript.Target.GetComponent<Kontrol>().AttackAnimation2);
			VucudScript.OlunceUcan=true;
			VucudScript.audio.PlayOneShot(SesKalkanDarbe);
			StartCoroutine(KanGoster(3));
		}else
		{
		
		VucudScript.audio.PlayOneShot(SesKılıckesme[ Random.Range(0,SesKılıckesme.Length)]);
		StartCoroutine(KanGoster(0));
		}
		
			
		VucudScript.Target.GetComponent<Kontrol>().Iskaİptal();
	}
	}
	}
	
	void OnTriggerStay (Collider col)
	{
	if(!VucudScript.isdeath)
	{
			if(col.tag=="PlayerGun")
	{
		VucudScript.isdeath=true;
		var random = Random.Range(0,23);
		if(random>17)
		{
			
			VucudScript.Target.GetComponent<Kontrol>().animation.Play(VucudScript.Target.GetComponent<Kontrol>().AttackAnimation2);
			VucudScript.OlunceUcan=true;
			VucudScript.audio.PlayOneShot(SesKalkanDarbe);
			StartCoroutine(KanGoster(3));
		}else
		{
		
		VucudScript.audio.PlayOneShot(SesKılıckesme[ Random.Range(0,SesKılıckesme.Length)]);
		StartCoroutine(KanGoster(0));
		}
		
		VucudScript.Target.GetComponent<Kontrol>().Iskaİptal();
	}
	}
	}
	
	/// <summary>
	/// Waits 0.1 s, plays the pain sound only when a is 3, then shows BloodParticle for 0.5 s.
	/// </summary>
	public IEnumerator KanGoster(int a)
	{
		yield return new WaitForSeconds(0.1f);
	if(a == 3)
	{
	VucudScript.audio.PlayOneShot(SesAcıCekme);
	}
		BloodParticle.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		BloodParticle.SetActive(false);
	}
}
