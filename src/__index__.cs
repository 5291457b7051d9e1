/// <summary>
/// Runs the stage loop of a meteoroid-defence game across scenes. MeteoroidController spawns
/// meteoroids in timed cycles; each Meteoroid flies from the ceiling to a random floor point and
/// turns a collision into a detonation, plus scoring when the hit came from a player explosion.
/// Interim is the shop shown between stages. GlobalAccessor is a lazily created object that
/// survives scene loads and holds the shared state: tuning values, player upgrade modifiers, score,
/// money, stage number and the resource and worker lists. Scenes alternate: when a stage's cycles
/// end and the field is empty, the controller loads "interim_menu", and the shop's Continue button
/// or its wave timer increments CurrentStage and loads "game_standalone".
/// </summary>
public class GlobalAccessor : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Width in pixels of each of the three HUD labels drawn by OnGUI; the labels are placed 150 px
    /// apart, so they sit edge to edge.
    /// </summary>
    public const int SCORE_FIELD_WIDTH = 150;
    /// <summary>
    /// Backing field for Instance; cleared in OnApplicationQuit so that a later access builds a
    /// fresh object.
    /// </summary>
    public static GlobalAccessor _instance;
    public bool checkDomain;
    public  string[] hostDomain = new string[0];
    public  string hostSrcValue = "Meteoroids.unity3d";
    public  string hostURL = "http://www.studio-site.example/";
    public  string loadHostString = "Visit Northwind Studio";
    public bool _gamePaused;
    public UnityEngine.Transform _floor;
    public UnityEngine.Transform _ceiling;
    /// <summary>
    /// Workers that can still be bought in the shop; Interim.DoBuyWorker enables the first entry.
    /// Start leaves this list empty.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> _lstAvailableWorkers;
    /// <summary>
    /// Filled from objects tagged "Worker" at Start; a click on a resource in Interim sends every
    /// worker in this list to it.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> _lstActiveWorkers;
    /// <summary>
    /// Resource objects, with the "PrimaryResource" object added first at index 0 and the
    /// "Resource"-tagged ones after it.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> _lstResource;
    public float _curMusicVolume;
    public float _curGameVolume;
    public bool _musicMuted;
    public bool _gameVolMuted;
    public bool _fading;
    public float _fadingTimer;
    public float _playerMissileBaseFireRate = 1f;
    public float _playerMissileBaseSpeed = 25f;
    public float _playerMissileBaseSize = 10f;
    /// <summary>
    /// Multiplier on the fire delay; starts at 1, and each shop purchase lowers it toward
    /// Interim.MIN_RATE.
    /// </summary>
    public float _playerFireDelayModifier = 1f;
    /// <summary>
    /// Starts at 1; each shop purchase raises it toward Interim.MAX_SIZE.
    /// </summary>
    public float _playerDetSizeModifier = 1f;
    /// <summary>
    /// Starts at 1; each shop purchase raises it toward Interim.MAX_SPEED.
    /// </summary>
    public float _playerMissileSpeedModifier = 1f;
    public float _resourceMaxHealth = 100f;
    public int _resourceMaxFires = 3;
    /// <summary>
    /// Number of missile upgrades the shop may still sell; each restored resource adds two and each
    /// upgrade spends one.
    /// </summary>
    public int _resourceModsAvailable;
    public float _resourceSpeedDamModifier = 0.7f;
    public float _resourceDetDamModifier = 0.6f;
    public float _resourceFireDamModifier = 0.5f;
    public float _meteoroidBaseSpeed = 5f;
    /// <summary>
    /// Upper bound for MeteoroidController.maxMeteoroids, which grows by one per cycle.
    /// </summary>
    public int _meteoroidTotalMax = 10;
    public float _meteoroidCycleSpeedModifier = 0.025f;
    public float _detonateMinExplosionSize = 0.5f;
    public float _detonateExplosionStepModifier = 700f;
    public float _detonateLightModifier = 0.2f;
    public float _detonateRangeModifier = 3f;
    /// <summary>
    /// Seconds per spawn cycle; MeteoroidController advances a cycle once its timer exceeds this.
    /// </summary>
    public int _cycleTime = 60;
    /// <summary>
    /// A stage ends once the cycle counter exceeds this value, so the default of 2 gives three full
    /// cycles, about 180 seconds at the default CycleTime.
    /// </summary>
    public int _cyclePerStage = 2;
    /// <summary>
    /// Zero on the first stage. Interim.DoNextStage increments it, and the cost, speed, health and
    /// spawn-limit formulas scale with it.
    /// </summary>
    public int _curStage;
    public int _count;
    public int _score;
    public int _money;
    public int _wellTimedTotal;
    public int _wellTimedTop;
    public int _multiHitTotal;
    public int _multiHitTop;
    public int _chainTotal;
    public int _chainTop;
    public int _stageTop;
    public bool _screenshotEnabled;
    public int _multihitSSNum;
    public int _chainSSNum;
    public int _welltimedSSNum;
    /// <summary>
    /// Unity calls this itself, and Instance also calls it directly right after creating the
    /// component. It marks the object to survive scene loads, then rebuilds the three lists from
    /// the tagged objects in the current scene.
    /// </summary>
    public void Start() {
        UnityEngine.Object.DontDestroyOnLoad(this);
        this._lstResource = new System.Collections.Generic.List<UnityEngine.GameObject>();
        this._lstActiveWorkers = new System.Collections.Generic.List<UnityEngine.GameObject>();
        this._lstAvailableWorkers = new System.Collections.Generic.List<UnityEngine.GameObject>();
        // The primary resource is added before the loop, so it occupies index 0.
        this._lstResource.Add(UnityEngine.GameObject.FindGameObjectWithTag("PrimaryResource"));
        foreach (UnityEngine.GameObject resource in UnityEngine.GameObject.FindGameObjectsWithTag("Resource")) {
            this._lstResource.Add(resource);
        }
        foreach (UnityEngine.GameObject worker in UnityEngine.GameObject.FindGameObjectsWithTag("Worker")) {
            this._lstActiveWorkers.Add(worker);
        }
    }
    public void Update() {
        // The S key saves a screenshot without checking EnableScreenshot. The file name carries
        // the current local time as month, day, two-digit year, hour, minute and second.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S)) {
            UnityEngine.Application.CaptureScreenshot("screenshot_" + string.Format("{0:MMddyyHHmmss}", System.DateTime.Now) + ".png");
        }
    }
    /// <summary>
    /// When no instance exists, creates a GameObject named "_GlobalAccessor" carrying this
    /// component. Start is invoked by hand, so the resource and worker lists are filled at once
    /// rather than on the next frame.
    /// </summary>
    public static GlobalAccessor Instance {
        get {
            if (GlobalAccessor._instance == null) {
                GlobalAccessor._instance = new UnityEngine.GameObject("_GlobalAccessor").AddComponent<GlobalAccessor>();
                GlobalAccessor._instance.Start();
            }
            return GlobalAccessor._instance;
        }
    }
    public bool CheckDomain {
        get {
            return this.checkDomain;
        }
    }
    public string[] HostDomain {
        get {
            return this.hostDomain;
        }
    }
    public string HostSrcValue {
        get {
            return this.hostSrcValue;
        }
    }
    public string HostURL {
        get {
            return this.hostURL;
        }
    }
    public string LoadHostString {
        get {
            return this.loadHostString;
        }
    }
    /// <summary>
    /// Reloads the skin on every GUI pass, then draws a full-width bar at the top with three
    /// fields. Each number is zero-padded to six digits, so a score of 42 shows as 000042. The
    /// fields start at centre−225, centre−75 and centre+75; at 150 px wide they cover centre±225
    /// without gaps.
    /// </summary>
    public void OnGUI() {
        UnityEngine.GUI.skin = UnityEngine.Resources.Load("MeteoroidSkin") as UnityEngine.GUISkin;
        string countText = string.Format("Count: {0,6:d6}", GlobalAccessor.Instance.Count);
        string scoreText = string.Format("Score: {0,6:d6}", GlobalAccessor.Instance.Score);
        string materialsText = string.Format("Materials: {0,6:d6}", GlobalAccessor.Instance.Money);
        UnityEngine.GUI.Box(new UnityEngine.Rect(10f, 1f, UnityEngine.Screen.width - 20, 24f), string.Empty);
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 225, 3f, SCORE_FIELD_WIDTH, 20f), countText);
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 75, 3f, SCORE_FIELD_WIDTH, 20f), scoreText);
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 75, 3f, SCORE_FIELD_WIDTH, 20f), materialsText);
    }
    /// <summary>
    /// Clears the static reference so that Instance does not return an object from a finished
    /// session.
    /// </summary>
    public void OnApplicationQuit() {
        GlobalAccessor._instance = null;
    }
    /// <summary>
    /// While this is true, Interim.Update skips cursor clicks and Interim.OnGUI draws nothing.
    /// </summary>
    public bool GamePaused {
        get {
            return this._gamePaused;
        }
        set {
            this._gamePaused = value;
        }
    }
    public UnityEngine.Transform Ceiling {
        get {
            return this._ceiling;
        }
        set {
            this._ceiling = value;
        }
    }
    public UnityEngine.Transform Floor {
        get {
            return this._floor;
        }
        set {
            this._floor = value;
        }
    }
    public float CurrentMusicVolume {
        get {
            return this._curMusicVolume;
        }
        set {
            this._curMusicVolume = value;
        }
    }
    public float CurrentGameVolume {
        get {
            return this._curGameVolume;
        }
        set {
            this._curGameVolume = value;
        }
    }
    public bool MusicMuted {
        get {
            return this._musicMuted;
        }
        set {
            this._musicMuted = value;
        }
    }
    public bool GameVolMuted {
        get {
            return this._gameVolMuted;
        }
        set {
            this._gameVolMuted = value;
        }
    }
    /// <summary>
    /// Interim.Update starts its timed fade only while this is false.
    /// </summary>
    public bool Fading {
        get {
            return this._fading;
        }
        set {
            this._fading = value;
        }
    }
    public float FadingTimer {
        get {
            return this._fadingTimer;
        }
        set {
            this._fadingTimer = value;
        }
    }
    public float PlayerMissileBaseFireRate {
        get {
            return this._playerMissileBaseFireRate;
        }
    }
    public float PlayerMissileBaseSpeed {
        get {
            return this._playerMissileBaseSpeed;
        }
    }
    public float PlayerMissileBaseSize {
        get {
            return this._playerMissileBaseSize;
        }
    }
    public float PlayerFireDelayModifier {
        get {
            return this._playerFireDelayModifier;
        }
        set {
            this._playerFireDelayModifier = value;
        }
    }
    public float PlayerDetSizeModifier {
        get {
            return this._playerDetSizeModifier;
        }
        set {
            this._playerDetSizeModifier = value;
        }
    }
    public float PlayerMissileSpeedModifier {
        get {
            return this._playerMissileSpeedModifier;
        }
        set {
            this._playerMissileSpeedModifier = value;
        }
    }
    public float MeteoroidBaseSpeed {
        get {
            return this._meteoroidBaseSpeed;
        }
    }
    public int MeteoroidTotalMax {
        get {
            return this._meteoroidTotalMax;
        }
    }
    public float MeteoroidCycleSpeedModifier {
        get {
            return this._meteoroidCycleSpeedModifier;
        }
    }
    public System.Collections.Generic.List<UnityEngine.GameObject> AvailableWorkerList {
        get {
            return this._lstAvailableWorkers;
        }
    }
    public System.Collections.Generic.List<UnityEngine.GameObject> ActiveWorkerList {
        get {
            return this._lstActiveWorkers;
        }
    }
    public System.Collections.Generic.List<UnityEngine.GameObject> ResourceList {
        get {
            return this._lstResource;
        }
    }
    public float ResourceMaxHealth {
        get {
            return this._resourceMaxHealth;
        }
    }
    public int ResourceMaxFires {
        get {
            return this._resourceMaxFires;
        }
    }
    public int ResourceModsAvailable {
        get {
            return this._resourceModsAvailable;
        }
        set {
            this._resourceModsAvailable = value;
        }
    }
    public float ResourceSpeedDamModifier {
        get {
            return this._resourceSpeedDamModifier;
        }
    }
    public float ResourceDetDamModifier {
        get {
            return this._resourceDetDamModifier;
        }
    }
    public float ResourceFireDamModifier {
        get {
            return this._resourceFireDamModifier;
        }
    }
    public float DetonateMinExplosionSize {
        get {
            return this._detonateMinExplosionSize;
        }
    }
    public float DetonateExplosionStepModifier {
        get {
            return this._detonateExplosionStepModifier;
        }
    }
    public float DetonateLightModifier {
        get {
            return this._detonateLightModifier;
        }
    }
    public float DetonateRangeModifier {
        get {
            return this._detonateRangeModifier;
        }
    }
    public int CycleTime {
        get {
            return this._cycleTime;
        }
    }
    public int CyclesPerStage {
        get {
            return this._cyclePerStage;
        }
    }
    public int CurrentStage {
        get {
            return this._curStage;
        }
        set {
            this._curStage = value;
        }
    }
    public int Count {
        get {
            return this._count;
        }
        set {
            this._count = value;
        }
    }
    public int Score {
        get {
            return this._score;
        }
        set {
            this._score = value;
        }
    }
    public int Money {
        get {
            return this._money;
        }
        set {
            this._money = value;
        }
    }
    public int WellTimedTotal {
        get {
            return this._wellTimedTotal;
        }
        set {
            this._wellTimedTotal = value;
        }
    }
    public int WellTimedTop {
        get {
            return this._wellTimedTop;
        }
        set {
            this._wellTimedTop = value;
        }
    }
    public int MultiHitTotal {
        get {
            return this._multiHitTotal;
        }
        set {
            this._multiHitTotal = value;
        }
    }
    public int MultiHitTop {
        get {
            return this._multiHitTop;
        }
        set {
            this._multiHitTop = value;
        }
    }
    public int ChainTotal {
        get {
            return this._chainTotal;
        }
        set {
            this._chainTotal = value;
        }
    }
    public int ChainTop {
        get {
            return this._chainTop;
        }
        set {
            this._chainTop = value;
        }
    }
    public int StageTop {
        get {
            return this._stageTop;
        }
        set {
            this._stageTop = value;
        }
    }
    public bool EnableScreenshot {
        get {
            return this._screenshotEnabled;
        }
        set {
            this._screenshotEnabled = value;
        }
    }
    public int MultihitScreenshotNum {
        get {
            return this._multihitSSNum;
        }
        set {
            this._multihitSSNum = value;
        }
    }
    public int ChainScreenshotNum {
        get {
            return this._chainSSNum;
        }
        set {
            this._chainSSNum = value;
        }
    }
    public int WellTimedScreenshotNum {
        get {
            return this._welltimedSSNum;
        }
        set {
            this._welltimedSSNum = value;
        }
    }
    /// <summary>
    /// Saves only when EnableScreenshot is true. The S key in Update ignores this flag.
    /// </summary>
    public void CaptureScreenshot(string filename) {
        if (this._screenshotEnabled) {
            UnityEngine.Application.CaptureScreenshot(filename);
        }
    }
}
/// <summary>
/// Shop between stages. It sells workers, restores disabled resources and sells three missile
/// upgrades, all at one cost per visit. It moves on to the next stage when Continue is pressed or
/// when a randomised wave timer runs out.
/// </summary>
public class Interim : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Limits that the three upgrades approach but never reach, because each purchase closes a
    /// fixed fraction of the remaining gap.
    /// </summary>
    public const float MIN_RATE = 0.01f;
    public const float MAX_SPEED = 4f;
    public const float MAX_SIZE = 2.5f;
    public int _buttonWidth = 500;
    public int _buttonHeight = 20;
    public int _baseCost = 100;
    /// <summary>
    /// Price of every purchase in this shop visit, set once in Start from the stage.
    /// </summary>
    public int _curCost;
    public int _workersAvailable = 10;
    public System.Collections.Generic.List<UnityEngine.GameObject> _resList;
    /// <summary>
    /// Count of disabled resources still available to restore; set in Start and lowered by each
    /// DoBuyResource.
    /// </summary>
    public int _resAvailable;
    public int _modAvailable;
    /// <summary>
    /// Fractions of the remaining gap to MAX_SPEED, MAX_SIZE and MIN_RATE that one purchase of each
    /// upgrade closes.
    /// </summary>
    public float _speedModStep = 0.2f;
    public float _sizeModIStep = 0.1f;
    public float _rateModStep = 0.15f;
    /// <summary>
    /// Seconds until the shop ends by itself; drawn once in Start from the 50 to 60 range.
    /// </summary>
    public float _waveTimerTrigger;
    public float _waveTimerCur;
    public float _waveTimerRangeStart = 50f;
    public float _waveTimerRangeEnd = 60f;
    /// <summary>
    /// The klaxon and the strobing light start once fewer than this many seconds remain.
    /// </summary>
    public float _waveTimeWarning = 10f;
    public float _strobeTimer = 0.25f;
    /// <summary>
    /// Keeps the klaxon from restarting on every strobe tick.
    /// </summary>
    public bool _klaxon_playing;
    private UnityEngine.GameObject _hitCollider;
    private UnityEngine.Ray _ray;
    private UnityEngine.RaycastHit _hit;
    public UnityEngine.Transform workerPrefab;
    public UnityEngine.Transform warningLight;
    private void Start() {
        this._resList = GlobalAccessor.Instance.ResourceList;
        UnityEngine.Screen.showCursor = true;
        this._waveTimerTrigger = UnityEngine.Random.Range(this._waveTimerRangeStart, this._waveTimerRangeEnd);
        this._waveTimerCur = 0f;
        // Every resource still tagged "DisabledResource" counts as one restorable purchase.
        for (int i = 0; i < this._resList.Count; i++) {
            if (this._resList[i].CompareTag("DisabledResource")) {
                this._resAvailable++;
            }
        }
        // Clears every active worker's assignment; -1 marks no target.
        for (int j = 0; j < GlobalAccessor.Instance.ActiveWorkerList.Count; j++) {
            GlobalAccessor.Instance.ActiveWorkerList[j].GetComponent<WorkerController>().ResourceIndex = -1;
        }
        // Cost rises by 25% of the base per stage, truncated to int: stage 3 gives 100 + (int)75 =
        // 175, and stage 0 gives the base 100.
        this._curCost = this._baseCost + (int)(this._baseCost * (GlobalAccessor.Instance.CurrentStage * 0.25f));
        // The screen starts fully black and fades to clear over 3 seconds.
        UnityEngine.Camera.mainCamera.GetComponent<ScreenFade>().SetScreenOverlayColor(new UnityEngine.Color(0f, 0f, 0f, 1f));
        UnityEngine.Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new UnityEngine.Color(0f, 0f, 0f, 0f), 3f);
        this.StartCoroutine(this.LightStrobe());
    }
    private void Update() {
        this._waveTimerCur += UnityEngine.Time.deltaTime;
        // When the wave timer passes its trigger, the klaxon stops and a 4-second fade to black
        // runs, followed by DoNextStage. This check comes before the pause test, so the timer
        // still ends the shop while the game is paused.
        if (this._waveTimerCur > this._waveTimerTrigger && !GlobalAccessor.Instance.Fading) {
            this.audio.Stop();
            UnityEngine.Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new UnityEngine.Color(0f, 0f, 0f, 1f), 4f);
            this.Invoke("DoNextStage", 4f);
        }
        if (GlobalAccessor.Instance.GamePaused) {
            return;
        }
        UnityEngine.Vector3 mousePosition = UnityEngine.Input.mousePosition;
        this._ray = UnityEngine.Camera.main.ScreenPointToRay(mousePosition);
        this._hit = default(UnityEngine.RaycastHit);
        // A ray from the cursor, up to 1000 units long, picks the object under it.
        if (UnityEngine.Physics.Raycast(this._ray, out this._hit, 1000f)) {
            this._hitCollider = this._hit.collider.gameObject;
            // A click on any resource assigns that resource to every active worker at once.
            if ((this._hitCollider.CompareTag("Resource") || this._hitCollider.CompareTag("PrimaryResource")) && UnityEngine.Input.GetButtonDown("Fire1")) {
                foreach (UnityEngine.GameObject worker in GlobalAccessor.Instance.ActiveWorkerList) {
                    worker.GetComponent<WorkerController>().SetResourceIndexObject(this._hitCollider);
                }
            }
        }
    }
    /// <summary>
    /// Every 0.25 seconds, checks the time left. Once it is under the warning threshold, the klaxon
    /// starts once and the warning light toggles on each tick, so it blinks twice per second.
    /// </summary>
    private System.Collections.IEnumerator LightStrobe() {
        while (true) {
            yield return new UnityEngine.WaitForSeconds(this._strobeTimer);
            if (this._waveTimerTrigger - this._waveTimerCur < this._waveTimeWarning) {
                if (!this._klaxon_playing) {
                    this.audio.Play();
                    this._klaxon_playing = true;
                }
                this.warningLight.light.enabled = !this.warningLight.light.enabled;
            }
        }
    }
    private void OnGUI() {
        if (GlobalAccessor.Instance.GamePaused) {
            return;
        }
        UnityEngine.GUI.skin = UnityEngine.Resources.Load("MeteoroidSkin") as UnityEngine.GUISkin;
        // Stage 0 and stage 1 each show a hint panel. The two slightly larger empty boxes behind
        // the text panel draw its border.
        if (GlobalAccessor.Instance.CurrentStage == 0) {
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2 - 4, 96f, this._buttonWidth + 8, 108f), string.Empty);
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2 - 2, 98f, this._buttonWidth + 4, 104f), string.Empty);
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, 100f, this._buttonWidth, 100f), "\nDestroying multiple meteoroids with a single missile offers higher returns.\n\nFiring near Resources is prohibited. You can only fire when your reticle is green.\n\nThe reticle turns red when missiles are reloading.\n");
        } else if (GlobalAccessor.Instance.CurrentStage == 1) {
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2 - 4, 96f, this._buttonWidth + 8, 108f), string.Empty);
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2 - 2, 98f, this._buttonWidth + 4, 104f), string.Empty);
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, 100f, this._buttonWidth, 100f), "\nResources and Workers are built stronger as waves progress\ndue to more available materials from destroyed Meteoroids!\n\nBuild Resources and Workers accordingly for the most protection.\n\nClicking on a Resource will send any available Workers to repair or attend it.");
        }
        // Purchases appear only when money is strictly above the cost, so money equal to the cost
        // buys nothing. Rows are stacked by button height around the vertical centre, and Continue
        // sits on row 5 whatever else is shown.
        if (GlobalAccessor.Instance.Money > this._curCost) {
            if (GlobalAccessor.Instance.AvailableWorkerList.Count > 0 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, UnityEngine.Screen.height / 2 - this._buttonHeight / 2 + this._buttonHeight * 0, this._buttonWidth, this._buttonHeight), "Purchase Worker to fix damaged Resources: " + this._curCost)) {
                this.DoBuyWorker();
            }
            if (this._resAvailable > 0 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, UnityEngine.Screen.height / 2 - this._buttonHeight / 2 + this._buttonHeight * 1, this._buttonWidth, this._buttonHeight), "Purchase Resource to upgrade: " + this._curCost)) {
                this.DoBuyResource();
            }
            // The three upgrade buttons share the ResourceModsAvailable pool, which DoBuyResource
            // fills two at a time.
            if (GlobalAccessor.Instance.ResourceModsAvailable > 0) {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, UnityEngine.Screen.height / 2 - this._buttonHeight / 2 + this._buttonHeight * 2, this._buttonWidth, this._buttonHeight), "Purchase Missile Speed Increase: " + this._curCost)) {
                    this.DoBuySpeed();
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, UnityEngine.Screen.height / 2 - this._buttonHeight / 2 + this._buttonHeight * 3, this._buttonWidth, this._buttonHeight), "Purchase Fire Rate Delay Reduction: " + this._curCost)) {
                    this.DoBuyRate();
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, UnityEngine.Screen.height / 2 - this._buttonHeight / 2 + this._buttonHeight * 4, this._buttonWidth, this._buttonHeight), "Purchase Missile Detonation Size Increase: " + this._curCost)) {
                    this.DoBuySize();
                }
            }
        }
        // Fades to black over 3 seconds, then calls DoNextStage.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this._buttonWidth / 2, UnityEngine.Screen.height / 2 - this._buttonHeight / 2 + this._buttonHeight * 5, this._buttonWidth, this._buttonHeight), "Continue")) {
            UnityEngine.Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new UnityEngine.Color(0f, 0f, 0f, 1f), 3f);
            this.Invoke("DoNextStage", 3f);
        }
    }
    /// <summary>
    /// Advances the stage before loading the game scene, so MeteoroidController.Start in that scene
    /// reads the new stage.
    /// </summary>
    private void DoNextStage() {
        GlobalAccessor.Instance.CurrentStage++;
        UnityEngine.Application.LoadLevel("game_standalone");
    }
    /// <summary>
    /// Picks a random disabled resource and turns it back into a live one, with health scaled by
    /// stage.
    /// </summary>
    private void DoBuyResource() {
        System.Collections.Generic.List<int> disabledIndices = new System.Collections.Generic.List<int>();
        for (int i = 0; i < this._resList.Count; i++) {
            if (this._resList[i].CompareTag("DisabledResource")) {
                disabledIndices.Add(i);
            }
        }
        // Random.value times (count − 1), rounded, gives an index into the disabled list. With
        // three entries, the ends 0 and 2 are each half as likely as 1. OnGUI shows this purchase
        // only while _resAvailable is above zero.
        int index = disabledIndices[UnityEngine.Mathf.RoundToInt(UnityEngine.Random.value * (disabledIndices.Count - 1))];
        GlobalAccessor.Instance.Money -= this._curCost;
        // Each restored resource grants two upgrade purchases.
        GlobalAccessor.Instance.ResourceModsAvailable += 2;
        this._resAvailable--;
        // Health is half the max health per stage: stage 2 gives 100 × 1 = 100, and stage 4 gives
        // 200.
        this._resList[index].GetComponent<Resource>().Health = GlobalAccessor.Instance.ResourceMaxHealth * (GlobalAccessor.Instance.CurrentStage * 0.5f);
        this._resList[index].GetComponent<Resource>().MaxHealth = GlobalAccessor.Instance.ResourceMaxHealth * (GlobalAccessor.Instance.CurrentStage * 0.5f);
        // A rigidbody with all motion frozen lets the resource take collisions without being
        // pushed. Re-enabling the renderer and collider and retagging it "Resource" makes it
        // visible, clickable in Update and a hit that Meteoroid no longer ignores.
        this._resList[index].AddComponent("Rigidbody");
        this._resList[index].rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezeAll;
        this._resList[index].renderer.enabled = true;
        this._resList[index].collider.enabled = true;
        this._resList[index].tag = "Resource";
    }
    /// <summary>
    /// Takes the first available worker and multiplies its health by half the stage number, like
    /// the resource formula.
    /// </summary>
    private void DoBuyWorker() {
        GlobalAccessor.Instance.Money -= this._curCost;
        GlobalAccessor.Instance.AvailableWorkerList[0].GetComponent<WorkerController>().WorkerHealth *= GlobalAccessor.Instance.CurrentStage * 0.5f;
        GlobalAccessor.Instance.AvailableWorkerList[0].GetComponent<WorkerController>().EnableWorker();
    }
    /// <summary>
    /// Moves the modifier 20% of the way to MAX_SPEED: from 1 it becomes 1 + (4 − 1) × 0.2 = 1.6,
    /// then 2.08.
    /// </summary>
    private void DoBuySpeed() {
        GlobalAccessor.Instance.Money -= this._curCost;
        GlobalAccessor.Instance.PlayerMissileSpeedModifier += (MAX_SPEED - GlobalAccessor.Instance.PlayerMissileSpeedModifier) * this._speedModStep;
        GlobalAccessor.Instance.ResourceModsAvailable--;
    }
    /// <summary>
    /// Moves the modifier 10% of the way to MAX_SIZE: from 1 it becomes 1 + (2.5 − 1) × 0.1 = 1.15.
    /// </summary>
    private void DoBuySize() {
        GlobalAccessor.Instance.Money -= this._curCost;
        GlobalAccessor.Instance.PlayerDetSizeModifier += (MAX_SIZE - GlobalAccessor.Instance.PlayerDetSizeModifier) * this._sizeModIStep;
        GlobalAccessor.Instance.ResourceModsAvailable--;
    }
    /// <summary>
    /// Lowers the delay by 15% of its distance to MIN_RATE: from 1 it becomes 1 − 0.99 × 0.15 =
    /// 0.8515.
    /// </summary>
    private void DoBuyRate() {
        GlobalAccessor.Instance.Money -= this._curCost;
        GlobalAccessor.Instance.PlayerFireDelayModifier -= (GlobalAccessor.Instance.PlayerFireDelayModifier - MIN_RATE) * this._rateModStep;
        GlobalAccessor.Instance.ResourceModsAvailable--;
    }
}
/// <summary>
/// Keeps its GameObject across scene loads and destroys it once "gameover_menu" is the loaded
/// level.
/// </summary>
public class KeepAlive : UnityEngine.MonoBehaviour {
    private void Awake() {
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }
    private void Update() {
        if (UnityEngine.Application.loadedLevelName == "gameover_menu") {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
/// <summary>
/// Dims the launch light and destroys the effect once its particle system stops playing.
/// </summary>
public class LaunchParticlesController : UnityEngine.MonoBehaviour {
    public const float LIVE_TIME = 0.25f;
    public float _timer;
    private void Start() {
        this._timer = 0f;
    }
    private void Update() {
        // The amount subtracted grows with elapsed time, so the dimming speeds up: at 0.125
        // seconds, each frame takes 0.5 off the intensity. The timer is advanced after the
        // subtraction, so the first frame subtracts nothing.
        this.transform.FindChild("Light").light.intensity -= this._timer / LIVE_TIME;
        if (!this.particleSystem.isPlaying) {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        this._timer += UnityEngine.Time.deltaTime;
    }
}
/// <summary>
/// One falling meteoroid. It heads for a random floor point and, on its first valid collision,
/// spawns a detonation that can carry on a player's chain.
/// </summary>
public class Meteoroid : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Smallest explosion size; a slower meteoroid still explodes at this size.
    /// </summary>
    public const int MIN_DETONATION_SIZE = 8;
    public UnityEngine.Transform prefabDetonation;
    public UnityEngine.Transform _transform;
    public UnityEngine.Transform _meteoroid;
    public ScoreController _scoreObject;
    public UnityEngine.Vector3 _rotation;
    public UnityEngine.Vector3 _target;
    public float _speed;
    /// <summary>
    /// Distance from spawn to target, used to express the remaining path as a fraction when
    /// scoring.
    /// </summary>
    public float _initialDistance;
    /// <summary>
    /// Once set, the meteoroid stops moving and ignores collisions; MeteoroidController removes and
    /// destroys it on its next Update.
    /// </summary>
    public bool _destroyed;
    /// <summary>
    /// Cycle number at spawn, set by MeteoroidController right after Instantiate and so before
    /// Start; it widens the random speed range.
    /// </summary>
    public int _cycleModifier;
    public UnityEngine.LineRenderer _lr;
    private void Awake() {
        this._transform = this.transform;
        this._destroyed = false;
    }
    private void Start() {
        this._meteoroid = this._transform.FindChild("Meteoroid");
        this._rotation = new UnityEngine.Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
        // Spawns at a random x across the ceiling's width, 2 units below it. With the ceiling at x
        // 0 and scale 20, x falls between −10 and 10.
        this._transform.position = new UnityEngine.Vector3(GlobalAccessor.Instance.Ceiling.position.x - GlobalAccessor.Instance.Ceiling.localScale.x / 2f + UnityEngine.Random.value * GlobalAccessor.Instance.Ceiling.localScale.x, GlobalAccessor.Instance.Ceiling.position.y - 2f, GlobalAccessor.Instance.Ceiling.position.z);
        // The target is a random point across the floor's width, at the floor's y and z.
        this._target = new UnityEngine.Vector3(GlobalAccessor.Instance.Floor.position.x - GlobalAccessor.Instance.Floor.localScale.x / 2f + UnityEngine.Random.value * GlobalAccessor.Instance.Floor.localScale.x, GlobalAccessor.Instance.Floor.position.y, GlobalAccessor.Instance.Floor.position.z);
        this._initialDistance = UnityEngine.Vector3.Distance(this._transform.position, this._target);
        // Speed is base plus stage plus a random share of (stage + cycle): with base 5, stage 2
        // and cycle 1, it falls between 7 and 10.
        this._speed = GlobalAccessor.Instance.MeteoroidBaseSpeed + GlobalAccessor.Instance.CurrentStage + UnityEngine.Random.value * (GlobalAccessor.Instance.CurrentStage + this._cycleModifier);
        this._scoreObject = UnityEngine.GameObject.FindGameObjectWithTag("ScoreController").GetComponent<ScoreController>();
    }
    private void Update() {
        if (this._destroyed) {
            return;
        }
        // Faces the target every frame and moves along that facing. The child model spins at ten
        // times the travel speed.
        this._transform.LookAt(this._target);
        this._transform.Translate(this._transform.forward * UnityEngine.Time.deltaTime * this._speed, UnityEngine.Space.World);
        this._meteoroid.Rotate(this._rotation * UnityEngine.Time.deltaTime * this._speed * 10f);
    }
    private void OnCollisionEnter(UnityEngine.Collision collision) {
        // Walls and disabled resources are passed through without exploding.
        if (this._destroyed || collision.gameObject.CompareTag("Wall") || collision.gameObject.CompareTag("DisabledResource")) {
            return;
        }
        UnityEngine.Transform detonation = UnityEngine.Object.Instantiate(this.prefabDetonation, this._transform.position, UnityEngine.Quaternion.identity) as UnityEngine.Transform;
        Detonate detonate = detonation.GetComponent<Detonate>();
        detonation.tag = "MeteoroidExplosion";
        // The explosion size is the meteoroid's speed, with a floor of MIN_DETONATION_SIZE.
        detonate.ExplosionSize = (this._speed > MIN_DETONATION_SIZE) ? this._speed : MIN_DETONATION_SIZE;
        // Only an explosion that started with the player extends a chain. The new detonation
        // inherits player origin, counts one more link and is scored.
        if (collision.transform.CompareTag("PlayerExplosion") || collision.transform.CompareTag("MeteoroidExplosion")) {
            if (collision.transform.GetComponent<Detonate>().PlayerOrigin) {
                detonate.PlayerOrigin = true;
                detonate.OriginChain = collision.transform.GetComponent<Detonate>().OriginChain + 1;
                // Twice the fraction of the path still ahead: a hit at the spawn point gives 2,
                // halfway gives 1, and near the floor gives close to 0.
                detonate.DistanceModifier = UnityEngine.Vector3.Distance(this._transform.position, this._target) / this._initialDistance * 2f;
                this._scoreObject.DoScore(collision.transform, detonation);
            }
        }
        // Marked destroyed whatever it hit, so only the first collision counts.
        this._destroyed = true;
    }
    public bool Destroyed {
        get {
            return this._destroyed;
        }
        set {
            this._destroyed = value;
        }
    }
    public float Speed {
        get {
            return this._speed;
        }
    }
    public int CycleModifier {
        set {
            this._cycleModifier = value;
        }
    }
    public UnityEngine.Vector3 Target {
        get {
            return this._target;
        }
    }
}
/// <summary>
/// Spawns meteoroids in timed cycles during a stage, raises the concurrent limit each cycle and
/// hands over to the interim scene when the stage ends.
/// </summary>
public class MeteoroidController : UnityEngine.MonoBehaviour {
    public const int MAX_LAUNCH_DELAY_TIME = 4;
    public UnityEngine.Transform prefabMeteoroid;
    public System.Collections.Generic.List<UnityEngine.Transform> _meteoroidList;
    public int maxMeteoroids;
    public float _cycleTimer;
    public int _curCycle;
    public bool _stagePause;
    public bool _fading;
    /// <summary>
    /// Publishes the scene's floor and ceiling to GlobalAccessor before any meteoroid spawns, since
    /// Meteoroid.Start reads them. Spawning stays paused until the first cycle begins 2 seconds
    /// later.
    /// </summary>
    private void Start() {
        GlobalAccessor.Instance.Floor = UnityEngine.GameObject.FindGameObjectWithTag("Floor").transform;
        GlobalAccessor.Instance.Ceiling = UnityEngine.GameObject.FindGameObjectWithTag("Ceiling").transform;
        this._meteoroidList = new System.Collections.Generic.List<UnityEngine.Transform>();
        // Stage 0 allows one meteoroid at a time, and stage 3 allows four.
        this.maxMeteoroids = GlobalAccessor.Instance.CurrentStage + 1;
        this._cycleTimer = 0f;
        this._curCycle = 0;
        this._stagePause = true;
        this.Invoke("DoBeginCycle", 2f);
    }
    private void Update() {
        // Removes from the list, and destroys, meteoroids that have reported destruction.
        for (int i = 0; i < this._meteoroidList.Count; i++) {
            UnityEngine.Transform meteoroid = this._meteoroidList[i];
            if (meteoroid.GetComponent<Meteoroid>().Destroyed) {
                this._meteoroidList.Remove(meteoroid);
                UnityEngine.Object.Destroy(meteoroid.gameObject);
            }
        }
        // After the last cycle, spawning stops. Once the field is empty, the screen fades over 4
        // seconds and the interim scene loads.
        if (this._curCycle > GlobalAccessor.Instance.CyclesPerStage) {
            this._stagePause = true;
            if (this._meteoroidList.Count == 0) {
                if (!this._fading) {
                    UnityEngine.Camera.mainCamera.GetComponent<ScreenFade>().StartFade(new UnityEngine.Color(0f, 0f, 0f, 1f), 4f);
                    this._fading = true;
                }
                this.Invoke("DoTransition", 4f);
            }
        }
        if (!this._stagePause) {
            // At most one new meteoroid is spawned per frame while the count is under the limit.
            if (this._meteoroidList.Count < this.maxMeteoroids) {
                UnityEngine.Transform newMeteoroid = UnityEngine.Object.Instantiate(this.prefabMeteoroid, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.Transform;
                newMeteoroid.GetComponent<Meteoroid>().CycleModifier = this._curCycle;
                this._meteoroidList.Add(newMeteoroid);
            }
            // Each time the timer passes CycleTime, the limit grows by one up to
            // MeteoroidTotalMax, and the cycle counter advances.
            if (GlobalAccessor.Instance.CycleTime < this._cycleTimer) {
                if (this.maxMeteoroids < GlobalAccessor.Instance.MeteoroidTotalMax) {
                    this.maxMeteoroids++;
                }
                this._curCycle++;
                this._cycleTimer = 0f;
            }
            this._cycleTimer += UnityEngine.Time.deltaTime;
        }
    }
    private void DoBeginCycle() {
        this._stagePause = false;
    }
    private void DoTransition() {
        UnityEngine.Application.LoadLevel("interim_menu");
    }
    /// <summary>
    /// While this is true, Update spawns nothing and the cycle timer does not run.
    /// </summary>
    public bool StagePause {
        get {
            return this._stagePause;
        }
        set {
            this._stagePause = value;
        }
    }
}
