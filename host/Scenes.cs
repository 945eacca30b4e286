// Builds the scenes "menu" and "Demo1" from placeholder objects, as Unity's scene files would, wiring
// every field that the scripts read; each placeholder asset is named after the field it fills.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Add()
	{
		// Scenes are registered once, so a repeated call adds no duplicates; the order fixes the
		// indexes, menu 0 and Demo1 1, that Application.LoadLevel(int) and loadedLevel use.
		if (Engine.scenes.Count > 0) return;
		Engine.scenes.Add(("menu", BuildMenu));
		Engine.scenes.Add(("Demo1", BuildDemo1));
	}

	/// <summary>
	/// The parent is attached before the position is set, so x and z are world coordinates, which
	/// the Transform keeps as an offset turned by the parent's facing.
	/// </summary>
	static GameObject Obj(string name, float x, float z, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	/// <summary>
	/// An inactive object, and everything under it, is not Live: it gets no Start, Update, OnGUI or
	/// trigger messages, and tag searches skip it.
	/// </summary>
	static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Texture2D Image(string name) { return new Texture2D { name = name }; }
	/// <summary>
	/// Styles("Stiller", 3) gives styles named Stiller[0] to Stiller[2]; GUI.Button prints the
	/// style's name, so the output shows which one a button used.
	/// </summary>
	static GUIStyle[] Styles(string field, int count) { return Enumerable.Range(0, count).Select(i => new GUIStyle { name = field + "[" + i + "]" }).ToArray(); }

	static GameObject Box(GameObject g, float size)
	{
		// Size is the full edge length, so Box(g, 2) spans 1 to each side of the object's
		// position.
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return g;
	}

	static GameObject Actor(GameObject g)
	{
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		return g;
	}

	static void BuildMenu()
	{
		var soldier = Actor(Obj("Soldier", 0, 0));
		var m = soldier.AddComponent<MenuMain>();
		m.GameName = Image("GameName");
		m.Stiller = Styles("Stiller", 3);
		m.SesMenuislem = Clip("SesMenuislem");
		m.SesGameStartBeforePlayer = Clip("SesGameStartBeforePlayer");
		m.SesDOkunma = Clip("SesDOkunma");
		m.SesSavunma = Clip("SesSavunma");
		m.BloodParticle = Hidden(Obj("BloodParticle", 0, 0, soldier));
	}

	static void BuildDemo1()
	{
		var remote = Obj("Remote", 0, 0, null, "Remote");
		remote.AddComponent<AudioSource>();
		var r = remote.AddComponent<GameRemoter>();
		var player = Actor(Obj("Player", 0, 0, null, "Player"));
		var k = player.AddComponent<Kontrol>();
		// The sword reaches from 0.25 to 2.25 in front; with a soldier's 0.5 hit box, a soldier within 2.5.
		k.Kılıc = Box(Obj("Kılıc", 0, 1.25f, player, "PlayerGun"), 2);
		Box(Obj("Body", 0, 0, player), 1).AddComponent<Playerdarbe>().AnaVucud = player;
		k.BloodParticle = Hidden(Obj("BloodParticle", 0, 0, player));
		k.RightFocus = Obj("RightFocus", -5, 0);
		k.LeftFocus = Obj("LeftFocus", 5, 0);
		k.AttackAnimation = "AttackAnimation";
		k.AttackAnimation2 = "AttackAnimation2";
		k.IdleAnimation = "IdleAnimation";
		k.DieAnim = "DieAnim";
		k.SesKılcıSavurma = Clip("SesKılcıSavurma");
		k.SesKılıckesme = Clip("SesKılıckesme");
		k.SesAcıCekme = Clip("SesAcıCekme");
		k.Yonetici = r;

		r.Player = player;
		r.PrefabsEnemylvl1 = Barbarian();
		// Three spawn points on each side, at x -14 and 14, each at z -2, 0 and 2.
		r.KonumAsker1 = new[] { -2f, 0, 2 }.Select(z => Obj("KonumAsker1", -14, z)).ToArray();
		r.KonumAsker2 = new[] { -2f, 0, 2 }.Select(z => Obj("KonumAsker2", 14, z)).ToArray();
		r.YerKanlarObjesi = Obj("YerKanlarObjesi", 0, 0);
		// The six YerKan children start inactive, so none is Live until something activates it.
		for (int i = 0; i < 6; i++) Hidden(Obj("YerKan", 0, 0, r.YerKanlarObjesi)).AddComponent<ObjeYokEdici>();
		r.ScoreSaymaSesi = Clip("ScoreSaymaSesi");
		r.SesYeahBaby = Clip("SesYeahBaby");
		r.MissedImage = Image("MissedImage");
		r.Sekiller = Styles("Sekiller", 5);
		r.AllTextures = new[] { Image("AllTextures[0]"), Image("AllTextures[1]") };
		Obj("Reklam", 0, 0, null, "Reklam").AddComponent<Menu>();
	}

	/// <summary>The soldier prefab, kept only to Instantiate, with the blood and soul prefabs it leaves.</summary>
	static GameObject Barbarian()
	{
		var b = Actor(Obj("Barbarian", 0, 0));
		// Marking it a prefab keeps it out of Live, so it never runs or collides itself; Copy does
		// not carry the flag, so each Instantiate clone is Live.
		b.prefab = true;
		var y = b.AddComponent<YapayzBarbar>();
		y.TasyıyanObje = b.AddComponent<NavMeshAgent>();
		y.RunAnim = "RunAnim";
		y.idleanim = "idleanim";
		y.SevinmeAnim = "SevinmeAnim";
		y.DeathAnim = new[] { "DeathAnim[0]", "DeathAnim[1]" };
		y.Helmets = Enumerable.Range(0, 3).Select(i => Box(Obj("Helmets[" + i + "]", 0, 0, b), 0.3f)).ToArray();
		y.Kılıc = Box(Obj("Kılıc", 0.3f, 0.3f, b), 0.3f);
		// The soldier's sword box starts disabled, and Triggers skips disabled boxes, so this
		// sword touches nothing until its collider is enabled.
		y.Kılıc.GetComponent<BoxCollider>().enabled = false;
		foreach (var thrown in y.Helmets.Concat(new[] { y.Kılıc })) thrown.AddComponent<Rigidbody>();
		y.OlusacakKan = Effect("OlusacakKan");
		y.RuhParticle = Effect("RuhParticle");
		y.Yell = Clip("Yell");
		// This 0.5 box meets the player's 2-wide sword box when their centers are under (2 + 0.5)
		// / 2 = 1.25 apart on each axis.
		var d = Box(Obj("HitBox", 0, 0, b), 0.5f).AddComponent<duyuyapaybarbar>();
		d.AnaVucud = b;
		d.BloodParticle = Hidden(Obj("BloodParticle", 0, 0, b));
		d.SesKılıckesme = new[] { Clip("SesKılıckesme[0]"), Clip("SesKılıckesme[1]") };
		d.SesAcıCekme = Clip("SesAcıCekme");
		d.SesKalkanDarbe = Clip("SesKalkanDarbe");
		return b;
	}

	static GameObject Effect(string name)
	{
		var g = Obj(name, 0, 0);
		// Effects are prefabs too, so only their clones run; a clone's name gains (Clone), as in
		// OlusacakKan(Clone).
		g.prefab = true;
		g.AddComponent<ObjeYokEdici>();
		return g;
	}
}
