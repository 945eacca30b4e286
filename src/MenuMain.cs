/*
 * Runs the title screen: it loads stored stats from PlayerPrefs, draws a header, the title texture
 * and buttons with immediate-mode GUI, and handles sign-in to the Google Play Games platform
 * activated in Start. Signing in sends any scores GameRemoter flagged while offline. Play starts a
 * timed chain of coroutines that plays a jump and then loads the game scene asynchronously.
 * Tapping the character plays a random block or hit reaction.
 */
using UnityEngine;
using System.Collections;

public class MenuMain : MonoBehaviour {

	public Texture GameName;
	public GUIStyle[] Stiller;
	public int bestscore;
	public int TotalGameCount;
	public int TotalKill;
	public bool ShowingBest;
	public AudioClip SesMenuislem;
	public AudioClip SesGameStartBeforePlayer;
	public AudioClip SesDOkunma;
	public AudioClip SesSavunma;
	public bool get;
	public GameObject BloodParticle;
	private AsyncOperation async;
	private bool Basladı;

	void Start()
	{
		// These read the keys that Kontrol and GameRemoter write: games played, best score and
		// total kills.
		TotalGameCount = PlayerPrefs.GetInt("lostotalg");
		bestscore = PlayerPrefs.GetInt ("losbest");
		TotalKill = PlayerPrefs.GetInt("lostotalk");
		GooglePlayGames.PlayGamesPlatform.Activate();
	}
	// Update is called once per frame
	void Update () {
		// Font sizes follow the screen every frame as (width+height)/50, so a 1920x1080 screen
		// gives 60.
		Stiller [2].fontSize = (Screen.width + Screen.height) / 50;
		Stiller [0].fontSize = (Screen.width + Screen.height) / 50;
	}
	
	void OnGUI()
	{		
		if(Social.localUser.authenticated)
		{
			GUI.Label (new Rect (Screen.width/8.7f,Screen.height/20,Screen.width/2,Screen.height/10),"User : "+Social.localUser.userName+" Best Score :"+bestscore,Stiller[2]);
		}
		else
		{
			GUI.Label (new Rect (Screen.width/14,Screen.height/20,Screen.width/2,Screen.height/10),"Total of "+TotalKill+" Kill in " + TotalGameCount+ " games Best Score :"+bestscore ,Stiller[2]);
		}
		GUI.DrawTexture (new Rect (Screen.width/2.2f,Screen.height/20,Screen.width/2, Screen.height/2),GameName);




		// Alttaki butonları çizelim
		if(GUI.Button(new Rect(Screen.width/1.08f,Screen.height/35f,Screen.width/15,Screen.height/10),"",Stiller[1]))
		{
			Application.Quit();
		}

		// GUI.Button is evaluated before the Basladı check, so the button keeps drawing; Basladı
		// only keeps later clicks from starting the load chain again.
		if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/1.85f, Screen.width/4, Screen.height/12), "Play",Stiller[0]) && !Basladı) {			
			Basladı=true;
			StartCoroutine(PlayGame());
		}
		if(Social.localUser.authenticated)
		{
			// Sign-out casts Social.Active to the Play Games platform, which holds because Start
			// activated it.
			if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/1.55f, Screen.width/4, Screen.height/12), "Logout",Stiller[0])) {
				audio.PlayOneShot(SesMenuislem);
				((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();

			}
		}
		else
		{
			if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/1.55f, Screen.width/4, Screen.height/12), "Connect Google",Stiller[0])) {
				audio.PlayOneShot(SesMenuislem);
				// On success, each pending flag is reset before its report is sent, and the
				// callbacks ignore the result, so a failed report is not retried. The values sent
				// are read fresh from PlayerPrefs.
				Social.localUser.Authenticate(success =>{
					if(success)
					{
						print("Selam");
						if(PlayerPrefs.GetString("leaderxbest")=="1")
						{
							PlayerPrefs.SetString("leaderxbest","0");
							Social.ReportScore(PlayerPrefs.GetInt("losbest"),"LEADERBOARD_BEST_SCORE_ID",success1 =>{
							});
						}
						if(PlayerPrefs.GetString("leaderxtotal")=="1")
						{
							PlayerPrefs.SetString("leaderxtotal","0");
							Social.ReportScore(PlayerPrefs.GetInt("lostotalk"),"LEADERBOARD_TOTAL_KILLS_ID",success2 =>{
							});	
							Social.ReportScore((int)PlayerPrefs.GetFloat("topnamaz"),"LEADERBOARD_TOTAL_TIME_ID",success2 =>{
							});	
						}
					}
					else
					{
						print("Error");
					}
				});
			}
		}		
		if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/1.325f, Screen.width/4, Screen.height/12), "Leaderboard",Stiller[0])) {			
			// The sound plays either way, but the leaderboard only opens when signed in.
			if(Social.localUser.authenticated)
			{
				Social.ShowLeaderboardUI();
			}
			audio.PlayOneShot(SesMenuislem);
		}
		if(Social.localUser.authenticated)
		{
			if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/1.15f, Screen.width/4, Screen.height/12), "Achievements",Stiller[0])) {
				audio.PlayOneShot(SesMenuislem);
				Social.ShowAchievementsUI();
			}
		
		}
		else
		{
			// When not signed in, this slot opens a web page in place of the achievements button.
			if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/1.15f, Screen.width/4, Screen.height/12), "More Games",Stiller[0])) {
				audio.PlayOneShot(SesMenuislem);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Zensatro");
			}
		}

		// Asker Butonu
		if(GUI.Button(new Rect(Screen.width/4.8f,Screen.height/4,Screen.width/6,Screen.height/1.8f),"",GUIStyle.none))
		{		
			// get blocks a new reaction until Gethit finishes. Random.Range(0,22) gives 0..21, so
			// 12..21 (10 of 22) block and 0..11 (12 of 22) take a hit.
			if(!get)
			{
			int Kalmabol=UnityEngine.Random.Range(0,22);
			if(Kalmabol>11)
			{
					StartCoroutine(Gethit(true));
			}
			else
			{
					StartCoroutine(Gethit(false));
			}
			}
		}



	}
	/// <summary>
	/// Play sequence: after 0.2s the sound and jump start, then GamePlay2 waits 2s and GamePlay3
	/// loads the game scene asynchronously, about 2.2s after the click.
	/// </summary>
	public IEnumerator PlayGame()
	{
		yield return new WaitForSeconds(0.2f);
		audio.PlayOneShot(SesGameStartBeforePlayer);
		animation.CrossFade("jump");
		StartCoroutine (GamePlay2());
	}
	public IEnumerator GamePlay2()
	{
		yield return new WaitForSeconds(2f);
		StartCoroutine (GamePlay3());
	}
	public IEnumerator GamePlay3()
	{
		async= Application.LoadLevelAsync("Demo1");
		yield return async;
	}

	public IEnumerator Gethit(bool Savunma){
		// A reaction lasts 0.4s for a block or 0.667s for a hit, plus 0.1s, so the character
		// cannot be tapped again for 0.5s or about 0.77s.
		get = true;
		if (Savunma)
		{
			audio.PlayOneShot(SesSavunma);
			animation.CrossFade("block");
			Handheld.Vibrate();
			yield return new WaitForSeconds(0.4f);
			animation.Stop ();
			animation.CrossFade ("idle");
		}
		else
		{
			audio.PlayOneShot(SesDOkunma);
			animation.CrossFade("hit");
			// Blood shows for 0.3s while the hit animation keeps running.
			StartCoroutine(ShowBlood());
			yield return new WaitForSeconds(0.667f);
			animation.Stop ();
			animation.CrossFade ("idle");
		}
		yield return new WaitForSeconds (0.1f);
		get = false;
	}
	public IEnumerator ShowBlood()
	{
		BloodParticle.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		BloodParticle.SetActive (false);
	}
}
