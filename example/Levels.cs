using UnityEngine;

// The four levels and the prefabs, built in code where Unity would load scenes. The field stands
// in the plane z = 20: the meteoroids fall in it from the ceiling to the floor, in front of the
// wall, and the main camera looks at it from the front.
public static class Levels {
	const float FieldZ = 20f, FieldWidth = 60f, CeilingY = 40f;

	static Transform missile, meteoroid, fire, explosion, detonationSound;

	public static void Register() {
		// A GameObject made while Engine.makingTemplates is set is never Live, so the prefabs stay
		// out of finds, physics and the screen. This must run before any level loads, because
		// resources on the start menu take the fire and sound prefabs.
		Engine.MakeTemplates(MakePrefabs);
		Engine.Levels["start_menu"] = StartMenuLevel;
		Engine.Levels["interim_menu"] = InterimLevel;
		Engine.Levels["game_standalone"] = GameLevel;
		Engine.Levels["gameover_menu"] = GameOverLevel;
	}

	static GameObject Make(string name, string tag, Vector3 position, Vector3 scale, Transform parent) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.position = position;
		go.transform.localScale = scale;
		return go;
	}

	static GameObject Solid(string name, string tag, Vector3 position, Vector3 scale, Transform parent) {
		GameObject go = Make(name, tag, position, scale, parent);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static Texture2D Blank(string name) { return new Texture2D(8, 8) { name = name }; }
	static Vector3 Size(float s) { return Vector3.one * s; }

	/// <summary>
	/// Each prefab is made after the ones it refers to: sound and particles before Explosion, and
	/// Explosion before Missile and Meteoroid.
	/// </summary>
	static void MakePrefabs() {
		GameObject sound = Make("DetonationSound", "Untagged", Vector3.zero, Vector3.one, null);
		sound.AddComponent<DetonationSound>();
		sound.AddComponent<AudioSource>().clip = new AudioClip("detonation", 1.5f);
		detonationSound = sound.transform;

		GameObject particles = Make("DetonationParticles", "Untagged", Vector3.zero, Vector3.one, null);
		particles.AddComponent<ParticleSystem>().duration = 1f;
		particles.AddComponent<DetonationParticlesController>();

		GameObject blast = Make("Explosion", "Untagged", Vector3.zero, Size(0.5f), null);
		Detonate detonate = blast.AddComponent<Detonate>();
		detonate._detonationSound = sound.transform;
		detonate._detonationParticles = particles.particleSystem;
		blast.AddComponent<Light>();
		blast.AddComponent<SphereCollider>();
		blast.AddComponent<Renderer>();
		explosion = blast.transform;

		GameObject launch = Make("LaunchParticles", "Untagged", new Vector3(0f, 1f, FieldZ), Vector3.one, null);
		launch.AddComponent<LaunchParticlesController>();
		launch.AddComponent<ParticleSystem>().duration = 0.5f;
		Make("Light", "Untagged", launch.transform.position, Vector3.one, launch.transform).AddComponent<Light>();

		GameObject shot = Make("Missile", "Untagged", Vector3.zero, Size(0.5f), null);
		PlayerMissile playerMissile = shot.AddComponent<PlayerMissile>();
		playerMissile.explosionPrefab = explosion;
		playerMissile.launchParticles = launch.transform;
		shot.AddComponent<MeshRenderer>();
		shot.AddComponent<AudioSource>().clip = new AudioClip("missile", 1f);
		missile = shot.transform;

		GameObject rock = Make("Meteoroid", "Meteor", Vector3.zero, Size(1.5f), null);
		rock.AddComponent<Meteoroid>().prefabDetonation = explosion;
		// The collider sits on the root, so at scale 1.5 its radius is 0.75. The child carries
		// only the renderer.
		rock.AddComponent<SphereCollider>();
		Make("Meteoroid", "Untagged", Vector3.zero, Vector3.one, rock.transform).AddComponent<Renderer>();
		meteoroid = rock.transform;

		GameObject flames = Make("Fire", "Fire", Vector3.zero, Vector3.one, null);
		flames.AddComponent<FireController>();
		flames.AddComponent<Renderer>();
		foreach (string part in new[] { "InnerCore", "OuterCore", "Smoke" })
			Make(part, "Untagged", Vector3.zero, Vector3.one, flames.transform).AddComponent<ParticleEmitter>();
		Make("FireLight", "Untagged", Vector3.zero, Vector3.one, flames.transform).AddComponent<Light>();
		fire = flames.transform;
	}

	static void StartMenuLevel() {
		Transform container = new GameObject("_SceneContainer").transform;
		container.gameObject.AddComponent<KeepAlive>();

		// At z = -55 the camera starts 75 from the Cannon at (0, 1, 20), which matches
		// orbit.zOffset.
		GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0f, 1f, FieldZ - 75f), Vector3.one, container);
		cam.AddComponent<Camera>();
		cam.AddComponent<ScreenFade>();
		StartMenu menu = cam.AddComponent<StartMenu>();
		menu.background = Blank("background");
		menu.twitterButton = Blank("twitterButton");
		menu.facebookButton = Blank("facebookButton");
		menu.etpgamesButton = Blank("etpgamesButton");
		cam.AddComponent<Options>();
		CharacterCamera orbit = cam.AddComponent<CharacterCamera>();
		orbit.zOffset = 75f;
		orbit.zOffsetMax = 120f;
		GameObject sky = Make("SkyboxContainer", "Untagged", cam.transform.position, Vector3.one, cam.transform);
		sky.AddComponent<SkyboxCamContainer>().skyMats = new[] { new Material("NebulaSky"), new Material("StarfieldSky"), new Material("SunriseSky") };
		Make("SkyboxCam", "Untagged", cam.transform.position, Vector3.one, sky.transform).AddComponent<Camera>();

		GameObject music = Make("BGMusic", "Untagged", cam.transform.position, Vector3.one, container);
		music.AddComponent<AudioSource>().loop = true;
		Music player = music.AddComponent<Music>();
		player.interimMusic = new AudioClip("interim", 120f);
		player.primaryMusic = new AudioClip("primary", 120f);

		// Centred at y = -0.5 with height 1, the floor's top is at y = 0. The Ceiling is made
		// without a collider.
		Solid("Floor", "Floor", new Vector3(0f, -0.5f, FieldZ), new Vector3(FieldWidth, 1f, 10f), container);
		Make("Ceiling", "Ceiling", new Vector3(0f, CeilingY, FieldZ), new Vector3(FieldWidth, 1f, 10f), container);
		// A depth of 2 centred at z = 21 puts the wall's front face on the field plane z = 20.
		Solid("Wall", "Wall", new Vector3(0f, 20f, FieldZ + 1f), new Vector3(90f, 60f, 2f), container);
		Make("Cannon", "Player", new Vector3(0f, 1f, FieldZ), Size(2f), container).AddComponent<Renderer>();

		MakeResource("PrimaryResource", "PrimaryResource", -12f, 4f);
		foreach (float x in new[] { -24f, 12f, 24f }) MakeResource("Resource", "Resource", x, 3f);
		foreach (float x in new[] { -6f, 6f, 18f }) {
			GameObject worker = Make("Worker", "Worker", new Vector3(x, 0.5f, FieldZ), Vector3.one, null);
			worker.AddComponent<Renderer>();
			worker.AddComponent<BoxCollider>().isTrigger = true;
			worker.AddComponent<WorkerController>();
			// Scale is local, so a child's size is multiplied by its parent's. Size 10 under a
			// worker of scale 1 gives a sphere of radius 5.
			GameObject radar = Make("Radar", "Untagged", worker.transform.position, Size(10f), worker.transform);
			radar.AddComponent<WorkerRadar>();
			// Physics skips pairs under one root, so a worker's box never meets its own radar.
			radar.AddComponent<SphereCollider>().isTrigger = true;
		}
	}

	static void MakeResource(string name, string tag, float x, float size) {
		// y = size / 2 stands the block on the floor top. Overlaps is strict, so touching is not
		// contact: for size 4, the gap 2.5 is not below 2 + 0.5.
		GameObject resource = Solid(name, tag, new Vector3(x, size / 2f, FieldZ), Size(size), null);
		Resource script = resource.AddComponent<Resource>();
		script.firePrefab = fire;
		script.hitSound = detonationSound;
		resource.AddComponent<Rigidbody>();
	}

	static void InterimLevel() {
		GameObject shop = new GameObject("Interim");
		AudioSource klaxon = shop.AddComponent<AudioSource>();
		klaxon.clip = new AudioClip("klaxon", 2f);
		klaxon.loop = true;
		GameObject warning = new GameObject("WarningLight");
		warning.AddComponent<Light>().enabled = false;
		shop.AddComponent<Interim>().warningLight = warning.transform;
	}

	static void GameLevel() {
		// Find gives null unless a live Cannon remains from the start menu, and .transform then
		// throws.
		GameObject launcher = Make("Launcher", "Untagged", GameObject.Find("Cannon").transform.position, Vector3.one, null);
		PlayerController player = launcher.AddComponent<PlayerController>();
		player.prefabMissile = missile;
		player.cursorReadyTexture = Blank("cursorReady");
		player.cursorChargingTexture = Blank("cursorCharging");
		player.cursorResourceTexture = Blank("cursorResource");
		player.cursorNullTexture = Blank("cursorNull");
		player.TriggerReadySound = new AudioClip("triggerReady", 0.5f);
		player.TriggerShotSound = new AudioClip("triggerShot", 0.5f);
		new GameObject("MeteoroidController").AddComponent<MeteoroidController>().prefabMeteoroid = meteoroid;
		GameObject score = new GameObject("ScoreController");
		// FindGameObjectWithTag reaches the score object through this tag.
		score.tag = "ScoreController";
		score.AddComponent<ScoreController>();
	}

	static void GameOverLevel() {
		GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0f, 1f, FieldZ - 75f), Vector3.one, null);
		cam.AddComponent<Camera>();
		cam.AddComponent<ScreenFade>();
		new GameObject("GameOverMenu").AddComponent<GameOverMenu>();
	}
}
