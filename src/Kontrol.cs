/*
 * Drives the player's swordsman: a tap on either half of the screen turns him toward a focus point
 * and starts a swing that enables the sword collider for a short window, and a swing that yields
 * no kill stuns him briefly. It shares state with GameRemoter through Yonetici: Iskaİptal adds to
 * KilledCount and reports kill achievements, while GameRemoter reads isDeath, MallıkZamanı and
 * ToplamSaniye. After Kill sets isDeath, the next Update disables the sword and starts scoring
 * once.
 */
using UnityEngine;
using System.Collections;

public class Kontrol : MonoBehaviour {

	public GameObject RightFocus;
	public GameObject LeftFocus;
	public GameObject Hedefdonulen;
	public bool Attacking;
	public string AttackAnimation;
	public string AttackAnimation2;
	public string IdleAnimation;
	public string blockanim;
	public bool isDeath;
	public AudioClip SesKılcıSavurma;
	public string DieAnim;
	public bool Showdieanim;
	public float MallıkZamanı;
	public bool Iskalama;
	public GameObject Kılıc;
	public GameRemoter Yonetici;
	public GameObject BloodParticle;
	public AudioClip SesKılıckesme;
	public AudioClip SesAcıCekme;
	public float ToplamSaniye;
	private int SavurmaSayısı;
	// Use this for initialization
	void Start () {
		// The sword stays off until a swing. Start also adds one to the games-played count kept
		// under lostotalg, which MenuMain shows.
		Kılıc.GetComponent<BoxCollider>().enabled=false;
		int oyunsayısı=PlayerPrefs.GetInt("lostotalg");
		oyunsayısı++;
		PlayerPrefs.SetInt("lostotalg",oyunsayısı);
	}
	
	public void Iskaİptal()
	{
		// Clears any stun and counts a kill. Achievements fire on exact equality, so each is
		// reported at most once per round, when the count steps onto that number.
		Iskalama=false;
		MallıkZamanı=0;
		Yonetici.KilledCount++;
		if(Yonetici.KilledCount==20)
		{
			Social.ReportProgress("ACHIEVEMENT_20_KILLS_ID",100.0,success =>{
			});
		}
		else if(Yonetici.KilledCount==50)
		{
			Social.ReportProgress("ACHIEVEMENT_50_KILLS_ID",100.0,success =>{
			});
		}
		else if(Yonetici.KilledCount==100)
		{
			Social.ReportProgress("ACHIEVEMENT_100_KILLS_ID",100.0,success =>{
			});
		}
		else if(Yonetici.KilledCount==250)
		{
			Social.ReportProgress("ACHIEVEMENT_250_KILLS_ID",100.0,success =>{
			});
		}
		else if(Yonetici.KilledCount==750)
		{
			Social.ReportProgress("ACHIEVEMENT_750_KILLS_ID",100.0,success =>{
			});
		}
	}
	public void Kill()
	{
		// Pain sound and blood come 0.1s after the cut sound, and the blood particle shows for
		// 0.5s.
		StartCoroutine (KanGoster ());
		isDeath = true;		
		audio.PlayOneShot (SesKılıckesme);
				
	}
	public IEnumerator KanGoster()
	{
		yield return new WaitForSeconds (0.1f);
		audio.PlayOneShot (SesAcıCekme);
		BloodParticle.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		BloodParticle.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		if(!isDeath)
		{
			// Play time grows with the frame time, so stored time is the seconds played.
			ToplamSaniye+=Time.deltaTime;
			// While MallıkZamanı is above zero the player is stunned: input is ignored and idle
			// plays until the timer runs out.
			if(MallıkZamanı<=0)
			{
				Iskalama=false;
				foreach(Touch touch in Input.touches)
				{

					// Touch y counts from the bottom, so this ignores the top quarter of the
					// screen, where the pause button is drawn.
					if(touch.position.y < Screen.height - Screen.height/4)
					{
						// The touch path does not check Attacking, so a new tap mid-swing starts
						// another Attack, which then takes over through the swing counter.
						if(touch.phase == TouchPhase.Began&&!Yonetici.GamePause)
						{
							if(touch.position.x<Screen.width/2)
							{			
							transform.LookAt(RightFocus.transform.position);
							StartCoroutine(Attack());
							}
							else
							{	
								transform.LookAt(LeftFocus.transform.position);
								StartCoroutine(Attack());				
							}
						}
					}
				}

				// Unity Editor testler için
				if (Application.platform == RuntimePlatform.WindowsEditor){
					// Editor mouse input, unlike touch, ignores clicks while a swing is running.
					if (Input.GetMouseButtonDown(0) && !Attacking) {
						if(Input.mousePosition.x<Screen.width/2)
						{			
							transform.LookAt(RightFocus.transform.position);
							StartCoroutine(Attack());
						}
						else
						{	
							transform.LookAt(LeftFocus.transform.position);
							StartCoroutine(Attack());				
						}
					}
				}				



				if(Attacking)
				{
				}
				else
				{
					animation.CrossFade(IdleAnimation);
				}
			}
			else
			{
				MallıkZamanı-=Time.deltaTime;
				animation.CrossFade(IdleAnimation);
			}
		}
		else
		{
			Kılıc.GetComponent<BoxCollider>().enabled=false;
			// Showdieanim lets this block run once, so SkorSay starts a single time.
			if(!Showdieanim)
			{
				StartCoroutine(Yonetici.SkorSay());
				animation.CrossFade(DieAnim);
				Showdieanim=true;
			}
		}
	}

	/// <summary>
	/// One swing: enables the sword collider for 0.3s; if KilledCount did not change in that window
	/// the swing is a miss and stuns for 0.45s. A tap within the window starts a newer swing, which
	/// then owns the sword, Attacking and the hit check.
	/// </summary>
	public IEnumerator Attack()
	{
		if(!Attacking)
		{
			animation.Stop();
			animation.Play(AttackAnimation);
		}
		audio.PlayOneShot (SesKılcıSavurma);
		int sayı = Yonetici.KilledCount;
		Attacking=true;
		Kılıc.GetComponent<BoxCollider>().enabled=true;
		// Each swing takes the next number. After the wait, only the latest swing, whose number
		// still matches, clears Attacking, checks for a hit and turns the sword off.
		int savurma = ++SavurmaSayısı;
		yield return new WaitForSeconds(0.3f);
		if(savurma!=SavurmaSayısı) yield break;
		Attacking=false;

		// A hit is any kill registered during the 0.3s window, judged against the KilledCount
		// snapshot taken before it.
		if(sayı==Yonetici.KilledCount){
			print("Mal");
			Iskalama=true;
			MallıkZamanı=0.45f;
		}
		else
		{
			Yonetici.YerkanlarAc();
		}
		Kılıc.GetComponent<BoxCollider>().enabled=false;


	}

}
