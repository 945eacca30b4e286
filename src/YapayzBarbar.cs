/*
 * Drives one enemy that chases the player with a NavMeshAgent and kills the player after a short
 * delay at close range. It cheers once if the player is already dead. After death it drifts
 * backward, plays a death animation, spawns blood, and destroys itself after a countdown. A
 * separate hit script sets isdeath and OlunceUcan. Update reads them each frame to switch from
 * chasing to the one-time death setup and then to the countdown.
 */
using UnityEngine;
using System.Collections;

public class YapayzBarbar : MonoBehaviour {
	
	public float Speed = 3.0f;
	public NavMeshAgent TasyıyanObje;
	public GameObject Target;
	public string RunAnim;
	public string idleanim;
	public string SevinmeAnim;
	public bool Attacking;
	public bool AttackingTetik;
	public bool isdeath;
	public bool showdeathAnim;
	public string[] DeathAnim;
	public GameObject Kılıc;
	public GameObject OlusacakKan;
	public GameRemoter RemoteScript;
	
	
	public bool OlunceUcan;
	public GameObject[] Helmets;
	private GameObject KullanılanHelmet;
	public GameObject Kafa;
	public float Yokolustime=3;
	public float FarkUzaklasmaOlunce =3;
	public AudioClip Yell;
	public bool SevinmeYapıldımı;
	public Kontrol PlayerKode;
	public GameObject RuhParticle;
	void Start () {
		// Target and RemoteScript are looked up from scene objects tagged "Player" and "Remote".
		// PlayerKode is the player's Kontrol, checked each frame so chasing stops once the player
		// is dead.
		Target = GameObject.FindGameObjectWithTag("Player");
		RemoteScript = GameObject.FindGameObjectWithTag("Remote").GetComponent<GameRemoter>();
			PlayerKode = Target.GetComponent<Kontrol>();
		Speed = Random.Range(3.0f,5.1f);
		FarkUzaklasmaOlunce=Random.Range(2.1f,4.2f);
		
		for(int i =0;i<  Helmets.Length;i++)
		{
			Helmets[i].SetActive(false);
		}
		
		// The integer Random.Range excludes its upper bound, so any helmet index can be chosen,
		// provided Helmets has at least one entry.
		KullanılanHelmet = Helmets[ Random.Range(0,Helmets.Length)];
		KullanılanHelmet.SetActive(true);
		
		KullanılanHelmet.GetComponent<BoxCollider>().enabled=false;
		
		
		// kaskZarı falls in 0..14, so values 8..14 (7 of 15) hide the chosen helmet and the enemy
		// starts bareheaded.
		var kaskZarı = Random.Range(0,15);
		if(kaskZarı>7)
		{
		KullanılanHelmet.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isdeath)
		{
		if(Target != null)
		{
			
			if(!PlayerKode.isDeath)
			{
		// Beyond 1.5 units the agent keeps chasing; within it, the agent stops and the attack
		// logic runs.
		if(Vector3.Distance(transform.position,Target.transform.position)>1.5f)
		{
			
		
			
			TasyıyanObje.SetDestination(Target.transform.position);
			TasyıyanObje.speed=Speed;
			animation.CrossFade(RunAnim);
		
			
		}else
		{
			
			// AttackingTetik starts the delay coroutine only once. Attacking turns true 0.45 s
			// later and is never reset, so from then on any frame within range kills a living
			// player.
			if(!AttackingTetik)
			{
				AttackingTetik=true;
				StartCoroutine(Tetikleyici());
			}
			if(Attacking)
			{
				if(!Target.GetComponent<Kontrol>().isDeath)
				{
		Target.GetComponent<Kontrol>().Kill();
		
				}
			}
		
			
			
			TasyıyanObje.Stop();
			TasyıyanObje.speed=0;
		}
			
			}else
			{
				// SevinmeYapıldımı makes the stop and the cheer happen only once after the player
				// dies.
				if(!SevinmeYapıldımı)
				{
					TasyıyanObje.Stop();
			TasyıyanObje.speed=0;
				SevinmeYapıldımı=true;
				StartCoroutine(SevinmeYap());
				}
			}
		}
		
		
		}else
		{
			// The dead body moves in its local space: back 3.2 and up 1 per unit, with speed
			// rolled again each frame between 2 and 3. At 2.5 and a 0.02 s frame that is 0.16 back
			// and 0.05 up.
			if(OlunceUcan)
			{
			Vector3 vec =  (-Vector3.forward*3.2f + transform.up ) ;
		
			transform.Translate(vec * Time.deltaTime * Random.Range(2.0f,3.0f));
			}
			else
			{
				// A non-flying body slides back only while closer than FarkUzaklasmaOlunce (2.1 to
				// 4.2) to the player, with a tenth of the upward part.
				if(Vector3.Distance(transform.position,Target.transform.position)< FarkUzaklasmaOlunce)
				{
				Vector3 vec =  (-Vector3.forward*3.2f + transform.up /10f) ;
		
				transform.Translate(vec * Time.deltaTime * Random.Range(2.0f,3.0f));
				}
			}
			
			
			TasyıyanObje.enabled=false;
			// showdeathAnim makes this block run on the first dead frame only.
			if(!showdeathAnim)
			{
			if(OlunceUcan)
			{
				KullanılanHelmet.GetComponent<BoxCollider>().enabled=true;
		KullanılanHelmet.rigidbody.AddForce( Vector3.up * Random.Range(130,230)  + -Vector3.forward * Random.Range(50,120), ForceMode.Force);
		KullanılanHelmet.rigidbody.useGravity=true;
		KullanılanHelmet.transform.parent = RemoteScript.transform;
		Destroy(KullanılanHelmet,5.0f);
		
		Kılıc.GetComponent<BoxCollider>().enabled =true;
		Kılıc.rigidbody.useGravity = true;
		Kılıc.rigidbody.AddForce( Vector3.up * Random.Range(230,300)  + -Vector3.forward * Random.Range(50,120));
		Kılıc.rigidbody.transform.parent = RemoteScript.transform;
		Destroy(Kılıc,5.0f);
			}
			
			showdeathAnim=true;
			if(!OlunceUcan)
			{
			animation.CrossFade(DeathAnim[ Random.Range(0,DeathAnim.Length)]);
			}else
			{
			// A flying death always uses DeathAnim[1], so the array needs at least two entries.
			animation.CrossFade(DeathAnim[1] );
			}
		Instantiate(OlusacakKan,transform.position,Quaternion.identity);
			}else
			{
				// Later frames count down Yokolustime (default 3 s), then spawn RuhParticle and
				// remove the enemy.
				if(Yokolustime>0)
				{
			Yokolustime-=Time.deltaTime;
				}else
				{
				
					Instantiate(RuhParticle,transform.position,Quaternion.identity);
					Destroy(this.gameObject);
				}
			}
			
			
		}
	}
	
	/// <summary>
	/// Waits 0.45 s after first reaching melee range before Attacking lets Update kill the player.
	/// </summary>
	public IEnumerator Tetikleyici()
	{
	
		yield return new WaitForSeconds(0.45f);
		Attacking=true;
		
	}
	
	
	/// <summary>
	/// Plays the cheer animation and yell, then returns to idle after 1.2 s.
	/// </summary>
	public IEnumerator SevinmeYap()
	{
			animation.CrossFade(SevinmeAnim);
	audio.PlayOneShot(Yell);
	yield return new WaitForSeconds(1.2f);
	
		
	
			animation.CrossFade(idleanim);
	}
	
	
}
