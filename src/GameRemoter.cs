/*
 * Runs one round of play: each frame it counts down a spawn timer and, while the player in Kontrol
 * is alive, starts a coroutine that places a wave of enemy prefabs at random spawn points. Wave
 * size and pace are chosen from KilledCount. Kontrol raises KilledCount on kills and calls
 * YerkanlarAc after a swing that hits. When Kontrol flags death it starts SkorSay, which counts
 * the shown total up, stores best score, total kills and play time in PlayerPrefs, and reports
 * them to the active Social platform. OnGUI draws the kill counter, a pause overlay, and the
 * game-over panel, whose buttons wait for SkorKaydedildi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;

public class GameRemoter : MonoBehaviour {
	
	public GameObject PrefabsEnemylvl1;
	public GameObject[] KonumAsker1;
	public GameObject[] KonumAsker2;
	public GameObject UretilecekYer;
	/// <summary>
	/// Seconds left until the next wave; Update reloads it from UretimRate after each wave, so a
	/// zero start value makes the first wave come on the first frame.
	/// </summary>
	public float UretimSure;
	public float UretimRate = 3f;
	public int KilledCount;
	public GameObject Player;
	public Kontrol PlayerManager;
	public GameObject YerKanlarObjesi;
	public AudioClip ScoreSaymaSesi;
	public AudioClip SesYeahBaby;
	public int bestScore;
	public bool ShowBestPng;
	public Texture2D MissedImage;
	public AudioClip[] ArkaplanSesler;
	public GameObject AudioObject;
	public GUIStyle[] Sekiller;
	/// <summary>
	/// Number shown on the game-over panel; SkorSay raises it toward KilledCount one step at a
	/// time.
	/// </summary>
	public int Sayılan_Oldurme;
	public bool GamePause;
	public Texture2D[] AllTextures;
	public bool SkorKaydedildi;

	public  int ReklamAdım;


	// Use this for initialization
	void Start () {
		PlayerManager = Player.GetComponent<Kontrol>();		
		// Best score is read once here, and SkorSay compares the finished round against this
		// value.
		bestScore = PlayerPrefs.GetInt ("losbest");
		PlayGamesPlatform.Activate ();
	}
	
	// Update is called once per frame
	void Update () {
		// Font sizes track the screen each frame; on a 1920x1080 screen, style 0 gets
		// (1920+1080)/50 = 60 and style 4 gets 75.
		Sekiller[0].fontSize = (Screen.width + Screen.height) / 50;
		Sekiller[4].fontSize = (Screen.width + Screen.height) / 40;
			

		if(!PlayerManager.isDeath)
		{		
			if(UretimSure>0)
			{
				UretimSure-=Time.deltaTime;
			}
			else
			{
				// Tiers by kills: below 12, a single enemy every 2s; 12 to 47, one or two; 48 to
				// 99, one to three; from 100, up to four every 1.1s. Integer Random.Range excludes
				// its upper bound, so in tier two sec runs 0..22 and a single enemy comes in 11 of
				// 23 cases.
				if (KilledCount >= 0 && KilledCount < 12) {
					UretimRate=2f;
					StartCoroutine (SeriUretici (1, 0.1f));
				} else if (KilledCount >= 12 && KilledCount < 48) {
					UretimRate=1.7f;
					int sec=Random.Range(0,23);
					if(sec<11)
					{
						StartCoroutine (SeriUretici (1, 0.1f));
					}
					else
					{
						StartCoroutine (SeriUretici (2, 0.3f));
					}
				} else if (KilledCount >= 48 && KilledCount < 100) {
					UretimRate=1.4f;
					int sec=Random.Range(0,100);
					if(sec>=0 && sec<25)
					{
						StartCoroutine (SeriUretici (1, 0.1f));
					}
					else if(sec>=25 && sec<60)
					{
						StartCoroutine (SeriUretici (2, 0.5f));
					}
					else
					{
						StartCoroutine (SeriUretici (3, 0.5f));
					}
				} else {
					// Waves overlap from here on: four enemies 0.5s apart spawn at 0, 0.5, 1.0 and
					// 1.5s, while the next wave starts after 1.1s.
					UretimRate=1.1f;
					int sec=Random.Range(0,100);
					if(sec>=0 && sec<25)
					{
						StartCoroutine (SeriUretici (1,0.5f));
					}
					else if(sec>=25 && sec<50)
					{
						StartCoroutine (SeriUretici (2, 0.5f));
					}
					else if(sec>=50 && sec <75)
					{
						StartCoroutine (SeriUretici (3, 0.5f));
					}
					else
					{
						StartCoroutine (SeriUretici (4, 0.5f));
					}
				}			
				// UretimRate was set in the chosen tier above, so the wait that follows already
				// uses the new pace.
				UretimSure=UretimRate;
			}
		}
	}

	/// <summary>
	/// Spawns adet enemies in turn, UretmeRate seconds apart. It does not check isDeath, so a wave
	/// already under way keeps spawning after death. WaitForSeconds follows Time.timeScale, so a
	/// pause also halts waves in progress.
	/// </summary>
	public IEnumerator SeriUretici(int adet, float UretmeRate)
	{
		int i=0;
		while (i < adet) {
			// Picks a side first, with KonumAsker1 taken in 11 of 23 cases, then a random point on
			// that side; the chosen array needs at least one element.
			int SelectKonum=Random.Range(0,23);
			if(SelectKonum<11)
			{
				UretilecekYer=KonumAsker1[Random.Range(0,KonumAsker1.Length)];
			}
			else
			{
				UretilecekYer=KonumAsker2[Random.Range(0,KonumAsker2.Length)];
			}
			Instantiate(PrefabsEnemylvl1,UretilecekYer.transform.position,Quaternion.identity);
			yield return new WaitForSeconds(UretmeRate);
			i++;
		}
	}

	/// <summary>
	/// Turns on one random child of YerKanlarObjesi, and an already active child can be picked
	/// again. With no children, Random.Range(0,0) returns 0, the index throws, and the catch
	/// ignores it.
	/// </summary>
	public void YerkanlarAc()
	{
		List<GameObject> List = new List<GameObject>();		
		for (int i = 0; i < YerKanlarObjesi.transform.childCount; i++) {
			List.Add(YerKanlarObjesi.transform.GetChild(i).gameObject);
		}		
		try{
			List[Random.Range(0,List.Count)].SetActive(true);
		}
		catch(System.Exception){
		}
	}
	
	// Skorlamalar
	void OnGUI()
	{
		if(!PlayerManager.isDeath)
		{
			if(!GamePause)
			{
				GUI.Label (new Rect (Screen.width/13, Screen.height/10, Screen.width/2, Screen.height/5),"Killed : "+KilledCount,Sekiller[0]);

				// Pausing requests an interstitial ad and sets timeScale to 0, which stops the
				// deltaTime countdowns and all WaitForSeconds waits until resume.
				if(GUI.Button(new Rect(Screen.width/1.2f,Screen.height/10,Screen.width/12,Screen.height/10),"",Sekiller[1]))
				{
					GameObject.FindGameObjectWithTag("Reklam").GetComponent<Menu>().
						admob.RequestInterstitial();
					Time.timeScale=0f;
					GamePause=true;
				}
				// MallıkZamanı is Kontrol's miss stun timer, so the miss image shows for exactly
				// as long as the stun lasts.
				if(PlayerManager.MallıkZamanı>0)
				{
					GUI.DrawTexture(new Rect(Screen.width/3.5f,Screen.height/6.5f,Screen.width/2.2f,Screen.height/3.5f),MissedImage);
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width/3.5f,Screen.height/4f,Screen.width/2.2f,Screen.height/2.7f),AllTextures[0]);

				if(GUI.Button(new Rect(Screen.width/2.5f,Screen.height/2,Screen.width/12,Screen.height/9),"",Sekiller[2]))
				{
					GamePause=false;
					Time.timeScale=1f;
				}
				if(GUI.Button(new Rect(Screen.width/1.8f,Screen.height/2,Screen.width/12,Screen.height/9),"",Sekiller[3]))
				{

					// timeScale is global and outlives the scene, so it is restored before leaving
					// the paused game.
					Time.timeScale=1f;
					Application.LoadLevel("menu");
				}
			}





			}
		else			
		{
			if(ShowBestPng)
			{
				GUI.Label (new Rect (Screen.width/2.6f, Screen.height/1.23f, Screen.width/2.2f,Screen.height/2.7f),"*** BEST SCORE ***",Sekiller[4]);
			}
			GUI.DrawTexture(new Rect(Screen.width/3.5f,Screen.height/4f,Screen.width/2.2f,Screen.height/2.7f),AllTextures[1]);
			GUI.Label (new Rect (Screen.width/2.45f, Screen.height/1.8f, Screen.width/2.2f,Screen.height/2.7f),"Total Kill : "+Sayılan_Oldurme,Sekiller[4]);

			// Retry and menu show only once SkorSay has stored the round, as leaving stops it.
			if(SkorKaydedildi && GUI.Button(new Rect(Screen.width/2.5f,Screen.height/1.5f,Screen.width/12,Screen.height/9),"",Sekiller[2]))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			if(SkorKaydedildi && GUI.Button(new Rect(Screen.width/1.8f,Screen.height/1.5f,Screen.width/12,Screen.height/9),"",Sekiller[3]))
			{
				Application.LoadLevel("menu");
			}
		}
	}
	/// <summary>
	/// Counts the displayed total up to KilledCount one step per 0.01s, then saves best, total
	/// kills and play time, reports them online, and lets the game-over buttons show.
	/// </summary>
	public IEnumerator SkorSay(){		
		GameObject.FindGameObjectWithTag("Reklam").GetComponent<Menu>().
			admob.RequestInterstitial();
		// Each step waits at least one frame, so at 60 frames per second a count of 60 takes about
		// a second.
		while(Sayılan_Oldurme!=KilledCount){
			audio.PlayOneShot(ScoreSaymaSesi);
			Sayılan_Oldurme++;				
			yield return new WaitForSeconds(0.01f);			
		}
		yield return new WaitForSeconds(0.25f);

		// Only a new best is stored. While offline, a flag is left instead, so MenuMain can report
		// the stored best after sign-in.
		if (KilledCount > bestScore) {
			audio.PlayOneShot (SesYeahBaby);
			ShowBestPng = true;
			PlayerPrefs.SetInt ("losbest", KilledCount);
			if(Social.localUser.authenticated)
			{
				Social.ReportScore(KilledCount,"LEADERBOARD_BEST_SCORE_ID",success =>{
					if(success)
					{
					}
				});
			}
			else
			{
				PlayerPrefs.SetString("leaderxbest","1");
			}
		}

		// Total kills and play time add up across rounds. Play time is kept as float seconds and
		// sent truncated, so 125.7 is reported as 125.
		int ToplamOldurmeSayısı = PlayerPrefs.GetInt ("lostotalk");
		ToplamOldurmeSayısı += KilledCount;		
		PlayerPrefs.SetInt ("lostotalk", ToplamOldurmeSayısı);

		float Oynantoplamsüre=PlayerPrefs.GetFloat("topnamaz");
		Oynantoplamsüre+=PlayerManager.ToplamSaniye;
		PlayerPrefs.SetFloat("topnamaz",Oynantoplamsüre);
		
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(ToplamOldurmeSayısı,"LEADERBOARD_TOTAL_KILLS_ID",success =>{
				if(success)
				{
				}
			});
			Social.ReportScore((int)PlayerPrefs.GetFloat("topnamaz"),"LEADERBOARD_TOTAL_TIME_ID",success =>{
			});
		}
		else
		{
			// This one flag covers both total kills and total time, and MenuMain sends both when
			// it sees it.
			PlayerPrefs.SetString("leaderxtotal","1");
		}
		SkorKaydedildi=true;
	}
}
