/*
 * Runs one drag-racing car through a burnout, a roll-forward into the staging beams, a launch and
 * gear shifts, either automatically (for AI, or while playerNotStaged is set) or from touches that
 * hit named UI colliders. RaceTiming events (Reset, Staged, DQ, GreenLightExpected) only set flags
 * and times on lanes that match myLaneIndex. Update reads those flags each frame and drives the
 * car controller, and FixedUpdate adds the roll-forward and launch-boost forces. Update depends on
 * the components and subscriptions that Initialize sets up. In multiplayer, a car owned by another
 * client is not driven here. Instead it is moved toward positions received in
 * OnPhotonSerializeView, and its RPM and burnout smoke follow remote calls.
 */
using UnityEngine;

public class MobileCarControllerProxy : Photon.MonoBehaviour {
    /// <summary>
    /// Rev limit set on the drivetrain while the car sits fully staged with the throttle pinned. It
    /// is replaced by the stored maxRPM once the car launches.
    /// </summary>
    public float launchRPM = 5000.0f;
    public GameObject car;
    public int myLaneIndex;
    public bool isAI;
    public bool playerNotStaged = true;
    /// <summary>
    /// Lowest rear grip SetTireGrip can produce. A perfect burnout raises grip from here up to
    /// originalRearGrip.
    /// </summary>
    float tireGripLow = 1.5f;
    /// <summary>
    /// Tire-temperature gauge reading below which releasing the burnout shows a warning. The gauge
    /// climbs 15 per second, so this is two seconds of burnout.
    /// </summary>
    float burnoutWarning = 30.0f;
    public float lastShift = 0.0f;
    float fullStageDelay;
    float burnoutDelay = 0.5f;
    /// <summary>
    /// Base RPM for automatic upshifts. Each shift redraws nextShiftRPM around it by
    /// ±shiftPointSwingPercentage, so the default gives 7128 to 7272.
    /// </summary>
    public int shiftPoints = 7200;
    float shiftDelay = 0.3f;
    public float burnoutTime = 0.0f;
    float minBurnoutTime = 3.5f;
    float maxBurnoutTime = 3.8f;
    float gripGainTime = 2.0f;
    /// <summary>
    /// Holds the time the car prestaged. Initialize resets it to this large value, and HandleStaged
    /// overwrites it with Time.time.
    /// </summary>
    float preStagedTime = 5000.0f;
    float blowUpThreshold = 0.6f;
    public float maxReaction = 1.0f;
    public float shiftPointSwingPercentage = 0.01f;
    int previousThrottle = -1;
    float lastRPM = 0.0f;
    float fullStageDelayMin = 0.1f;
    float fullStageDelayMax = 0.2f;
    public ParticleSystem smokeLeft;
    public ParticleSystem smokeRight;
    public ParticleSystem smokeBlowup;
    float loadTime = 0.0f;
    float burnoutStartTime = 0.0f;
    bool braking = false;
    /// <summary>
    /// A negative value means "not yet computed". FixedUpdate computes the boost once, on the first
    /// physics step after launch. Initialize does not reset it, so later runs reuse the first
    /// value.
    /// </summary>
    float launchHelperAmount = -1.0f;
    float gripPercentage = 1.0f;
    /// <summary>
    /// Peak launch-boost force for a car whose maxPower equals launchHelperPowerMax. It scales
    /// linearly between the power min and max below.
    /// </summary>
    float launchHelperMax = 10000;
    float launchHelperDuration = 1.0f;
    float launchHelperPowerMax = 3300;
    float launchHelperPowerMin = 500;
    public Transform preStagedBeam;
    public Transform stagedBeam;
    public Transform contactPoint;
    /// <summary>
    /// Used as the overrev threshold after launch. HandleReset replaces it with the selected
    /// vehicle's MaxRevs.
    /// </summary>
    float maximumRevs = 7700;
    public bool canBlowUp = true;
    float randomReaction;
    float nextShiftRPM;
    bool launched, staged, preStaged, greenLight;
    float greenLightTime;
    float launchedTime;
    float expectedGreenTime;
    bool startedPreStage, burnoutComplete, burnoutStarted;
    float burnoutStoppedTime;
    public bool blewUp = false;
    float startedToOverrevTime;
    bool isDQd = false;
    Transform throttleHandle;

    AxisCarController carController;
    Drivetrain carDrivetrain;
    Axles carAxles;
    float maxRPM;
    float throttlePercentage;
    bool launchControlActivated;
    bool rollForward;
    /// <summary>
    /// Initialize stores these so a burnout, which rewrites axle grip, can be undone by StopBurnout
    /// and by the launch.
    /// </summary>
    float originalDrag;
    float originalFrontGrip;
    public float originalRearGrip;
    bool started = false;
    bool justFullyStaged = false;
    bool destroyed = false;

    /// <summary>
    /// Most recent position received from the owning client. SyncedMovement lerps toward it.
    /// </summary>
    Vector3 latestCorrectPos;                 
           
    /// <summary>
    /// Local position at the moment the latest packet arrived, used as the lerp start.
    /// </summary>
    Vector3 onUpdatePos;                      
    /// <summary>
    /// Seconds since the latest packet arrived. SyncedMovement doubles it as the lerp factor.
    /// </summary>
    float fraction = 0;
    /// <summary>
    /// Distance between the two most recent received positions. It drives catch-up extrapolation
    /// and wheel spin.
    /// </summary>
    float offsetValue;
    float lastUpdate;
    Vector3 correctPlayerPos = Vector3.zero;
    Quaternion correctPlayerRot = Quaternion.identity;

    void Start () {
    }

    /// <summary>
    /// Reset-event handler. It rebuilds the run state through Initialize, then takes the overrev
    /// limit from the current vehicle. The hired-gun vehicle is used only when no current vehicle
    /// is set, and the limit stays as it was when both are null.
    /// </summary>
    void HandleReset()
    {
        Initialize();

        if (GameState.CurrentVehicle == null && GameState.CurrentHiredGunVehicle != null)
        {
            maximumRevs = GameState.CurrentHiredGunVehicle.MaxRevs();
        }
        else if (GameState.CurrentVehicle != null)
        {
            maximumRevs = GameState.CurrentVehicle.MaxRevs();
        }
    }

    /// <summary>
    /// Brakes and stops the roll-forward for the car in the disqualified lane. It has no ownership
    /// test and acts whenever the lane matches and Initialize has already fetched carController.
    /// </summary>
    void HandleDQ(int laneIndex)
    {
        if (laneIndex == this.myLaneIndex && carController != null)
        {
            Debug.Log("Applyin brakes");
            isDQd = true;
            this.carController.brakeOverride = true;
            this.CancelRollForward();
        }
    }

    /// <summary>
    /// Unhooks every RaceTiming handler and sets destroyed. That makes Initialize, the event
    /// handlers, FixedUpdate and Update all return early afterwards.
    /// </summary>
    public void Destroy()
    {
        RaceTiming.Instance.Reset -= new ResetHandler(HandleReset);
        RaceTiming.Instance.Staged -= new StagedHandler(HandleStaged);
        RaceTiming.Instance.DQ -= new DQHandler(HandleDQ);
        RaceTiming.Instance.GreenLightExpected -= new GreenLightExpectedHandler(GreenLightExpected);
        destroyed = true;
    }

    public bool IsMine
    {
        get {
            return photonView.isMine;
        }
    }

    /// <summary>
    /// Puts the car back to a standing start and (re)subscribes to RaceTiming. It is safe to call
    /// repeatedly, since HandleReset calls it on every reset.
    /// </summary>
    public void Initialize()
    {
        // Returns for a destroyed proxy. In multiplayer it also returns when the car has no view
        // or belongs to another client, so only the local car's physics is reset.
        if (this == null || destroyed || ((photonView == null || photonView != null && !photonView.isMine) && GameState.currentRace.type == RaceType.MULTIPLAYER))
        {
            return;
        }
        this.carController = base.gameObject.GetComponent<AxisCarController>();
        this.carDrivetrain = base.gameObject.GetComponent<Drivetrain>();
        this.carAxles = base.gameObject.GetComponent<Axles>();
        if (MultiplayerManager.Instance != null)
        {
            MultiplayerManager.Instance.hadNetworkedCar = false;
        }
        // Each subscription is removed before it is added, so repeated Initialize calls leave
        // exactly one handler per event instead of stacking duplicates.
        RaceTiming.Instance.Reset -= new ResetHandler(HandleReset);
        RaceTiming.Instance.Reset += new ResetHandler(HandleReset);

        // The stock grips are read once, before a burnout or launch has changed them.
        if (!started)
        {
            this.originalFrontGrip = carAxles.frontAxle.forwardGripFactor;
            this.originalRearGrip = carAxles.rearAxle.forwardGripFactor;
            started = true;
        }

        // Stopping the body, the drivetrain and all four wheels keeps a car reset mid-run from
        // carrying any motion into the next start.
        this.carDrivetrain.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Gear 2 is the lowest gear this class ever selects. The burnout and both launches set it,
        // and ShiftDown stops there.
        this.carDrivetrain.gear = 2;
        this.carDrivetrain.rpm = 0.0f;
        this.carDrivetrain.wheelTireVelo = 0.0f;

        carAxles.allWheels[0].angularVelocity = 0.0f;
        carAxles.allWheels[1].angularVelocity = 0.0f;
        carAxles.allWheels[2].angularVelocity = 0.0f;
        carAxles.allWheels[3].angularVelocity = 0.0f;

        this.isDQd = false;
        this.launched = false;
        this.staged = false;
        this.preStaged = false;
        this.greenLight = false;
        this.greenLightTime = 0.0f;
        this.launchedTime = 0.0f;
        this.expectedGreenTime = 0.0f;
        this.preStagedTime = 5000.0f;
        this.startedPreStage = false;
        this.burnoutComplete = false;
        this.burnoutStarted = false;
        this.burnoutStoppedTime = 0.0f;
        this.burnoutStartTime = 0.0f;
        this.lastShift = 0.0f;
        this.throttlePercentage = 0.0f;
        this.launchControlActivated = false;
        this.rollForward = false;
        this.loadTime = 0.0f;
        this.burnoutStartTime = 0.0f;

        this.carController.brakeOverride = false;
        this.carController.throttleOverride = 0.0f;
        this.carController.clutchDisengaged = true;

        // The first shift point is exactly shiftPoints, while later ones get the random swing.
        // Burnout length is redrawn on each reset, between 3.5 and 3.8 seconds by default.
        this.nextShiftRPM = shiftPoints;
        this.randomReaction = maxReaction;
        this.fullStageDelay = UnityEngine.Random.Range(fullStageDelayMin, fullStageDelayMax);
        this.burnoutTime = UnityEngine.Random.Range(minBurnoutTime, maxBurnoutTime);

        RaceTiming.Instance.GreenLightExpected -= new GreenLightExpectedHandler(GreenLightExpected);
        RaceTiming.Instance.GreenLightExpected += new GreenLightExpectedHandler(GreenLightExpected);
        UIController.Instance.brakeButton.SetActive(false);
        RaceTiming.Instance.Staged -= new StagedHandler(HandleStaged);
        RaceTiming.Instance.Staged += new StagedHandler(HandleStaged);
        RaceTiming.Instance.DQ -= new DQHandler(HandleDQ);
        RaceTiming.Instance.DQ += new DQHandler(HandleDQ);



        maxRPM = carDrivetrain.maxRPM;
        // Drag is zeroed first and that zero is then stored, so the launch-prep step in Update
        // restores zero drag. After runComplete, Update raises drag to 0.2.
        carController.gameObject.GetComponent<Rigidbody>().drag = 0.0f;
        originalDrag = carController.gameObject.GetComponent<Rigidbody>().drag;

        if (!isAI)
        {
            UIController.Instance.shiftLabel.text = "Shift";
            UIController.Instance.tireTemp.SetValue(0.0f);
        }
        
        // This timestamp starts the burnoutDelay countdown for the automatic burnout in Update.
        loadTime = Time.time;
    }

    /// <summary>
    /// Clearing the flag stops FixedUpdate from pushing the car, but any speed it already has is
    /// kept.
    /// </summary>
    void CancelRollForward()
    {
    	rollForward = false;
    }

    void StartRollForward()
    {
    	this.rollForward = true;
    }
    
    /// <summary>
    /// Staged-event handler for this lane. Every staging event first brakes the car, cuts throttle
    /// and stops the roll. A partial stage (prestage) records the time so Update can roll the car
    /// again after fullStageDelay. A full stage sets staged and justFullyStaged, which Update turns
    /// into launch preparation on its next frame.
    /// </summary>
    void HandleStaged(int laneIndex, bool fullyStaged)
    {
        if (this == null || destroyed || (!photonView.isMine && GameState.currentRace.type == RaceType.MULTIPLAYER))
        {
            return;
        }
        
        if (laneIndex == this.myLaneIndex)
        {
            this.carController.brakeOverride = true;
            this.throttlePercentage = 0.0f;
            this.CancelRollForward();
            
            if (fullyStaged)
            {
                if (isAI == false)
                {
                    UIController.Instance.shiftLabel.text = "Shift";
                }
                
                this.staged = true;
                this.justFullyStaged = true;
                if (!isAI && GameState.currentRace.isTutorial)
                {
                    Tutorial.Instance.Staged();
                }
            }
            else
            {
                // car has prestaged, notify tutorial
                this.preStagedTime = Time.time;
                this.preStaged = true;
                if (!isAI && GameState.currentRace.isTutorial)
                {
                    Tutorial.Instance.PreStaged();
                }
            }
        }
        
    }
    
    /// <summary>
    /// Records when the green light is due. A zero value means no time has been received, which
    /// Update treats as "do not launch yet".
    /// </summary>
    void GreenLightExpected(int laneIndex, float expectedTime)
    {
        if (this == null || destroyed || (!photonView.isMine && GameState.currentRace.type == RaceType.MULTIPLAYER))
        {
            return;
        }
        
        if (laneIndex == this.myLaneIndex)
        {
            this.expectedGreenTime = expectedTime;
        }
    }
    
    
    /// <summary>
    /// Physics-step forces. The first part creeps the car toward the next beam while rollForward is
    /// set, and the second adds a fading push during the first launchHelperDuration seconds after
    /// launch.
    /// </summary>
    void FixedUpdate()
    {
        // only run the player controller
        if (this == null || destroyed || (!photonView.isMine && GameState.currentRace.type == RaceType.MULTIPLAYER))
        {
            return;
        }
        
        if (this.rollForward == true)
        {
            this.carController.brakeOverride = false;
            
            // The target is the prestage beam until prestage, then the stage beam.
            float beam = RaceTiming.Instance.preStagedBeam.position.z;
            if (this.preStaged == true)
            {
                beam = RaceTiming.Instance.stagedBeam.position.z;
            }
            
            // After prestage, the push never drops below 500, so the short gap to the stage beam
            // is still crossed.
            float minimum = 1.0f;
            if (this.preStaged == true)
            {
                minimum = 500.0f;
            }
            
            
            // Beam positions are compared by absolute z. For example, a contact at z -80 and a
            // beam at z -70 give a distance of 10, a forward push of 1800 and a back force of
            // 1400.
            float distance = Mathf.Abs(Mathf.Abs(this.contactPoint.position.z) - Mathf.Abs(beam));
            float localForce = Mathf.Clamp(distance * 180.0f, minimum, 500000.0f);
            float localBackForce = (17 - distance) * 200.0f;
            
            // Forward force is applied only below 3 m/s, and above 5 m/s a fixed 4000 backward
            // force is added. Together these hold the creep to a low speed.
            if (this.carController.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 3.0f)
            {
                this.carDrivetrain.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward * localForce);
            }
            
            // This braking zone works only on the approach to the prestage beam. For example, at
            // distance 3 and more than 0.7 m/s it pushes back with (17-3)*200 = 2800.
            if (this.preStaged == false && distance < 5.0f)
            {
                if (this.carController.gameObject.GetComponent<Rigidbody>().velocity.magnitude > .7f)
                {
                    this.carDrivetrain.gameObject.GetComponent<Rigidbody>().AddForce(-Vector3.forward * localBackForce);
                }
            }
            

            if (this.carController.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 5.0f)
            {
                this.carDrivetrain.gameObject.GetComponent<Rigidbody>().AddForce(-Vector3.forward * 4000.0f);
            }
        }

        if (this.launched == true && Time.time - this.launchedTime < this.launchHelperDuration)
        {
            // The boost factor falls linearly from 1 at launch to 0 at launchHelperDuration. At
            // 0.25 s with a 1 s duration it is 0.75.
            float force = 1.0f - ((Time.time - this.launchedTime) / this.launchHelperDuration);
            
            if (this.launchHelperAmount < 0)
            {
                // For example, a maxPower of 1900 gives (1900-500)/2800 = 0.5, which times 10000
                // is a 5000 peak. A car at or below 500 power gets zero or less, and the check
                // below then applies no boost.
                this.launchHelperAmount = (this.carDrivetrain.maxPower - this.launchHelperPowerMin) / (this.launchHelperPowerMax - this.launchHelperPowerMin);
                if (!isAI)
                {
                    launchHelperAmount *= launchHelperMax;
                }
                else
                {
                    launchHelperAmount *= launchHelperMax;
                }
            }
            
            
            if (force > 0 && (this.launchHelperAmount > 0))
            {
                this.carDrivetrain.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.forward * (force * this.launchHelperAmount));
            }
        }
    
    }
    
    /// <summary>
    /// Per-frame control. Cars owned by other clients are only synced. The local car then takes one
    /// of two paths: an automatic path that runs the burnout, staging roll, launch prep and shifts
    /// (and the green-light launch for AI), or the touch-driven player path. Both paths end by
    /// pushing throttlePercentage into the controller.
    /// </summary>
    void Update()
    {
        if (this == null || destroyed)
        {
            return;
        }
        
        // A car without a parent is placed under the track object. Its localPosition, which is
        // networked, is then measured relative to the track.
        if (base.transform.parent == null)
        {
            base.transform.parent = UIController.Instance.track.transform;
        }
        // don't control this car if it isn't ours
        if (!photonView.isMine && GameState.currentRace.type == RaceType.MULTIPLAYER)
        {
            // The first frame a remote car runs, it registers itself as the network car, marks its
            // drivetrain as networked and fetches the components Initialize skipped for it. It is
            // then placed in the lane opposite the local player: player lane 0 puts it in lane 1,
            // and any other lane puts it in lane 0.
            if ((MultiplayerManager.Instance.networkCar != this))
            {
                MultiplayerManager.Instance.networkCar = this;
                MultiplayerManager.Instance.HaveNetworkCar();
                
                UIController.Instance.HideWaiting();
                this.gameObject.GetComponent<Drivetrain>().isNetworkedCar = true;

                this.carDrivetrain = this.gameObject.GetComponent<Drivetrain>();
                this.carAxles = this.gameObject.GetComponent<Axles>();
                this.transform.position = new Vector3(RaceTiming.Instance.lanePositionsX[(RaceTiming.Instance.playerLaneIndex == 0 ? 1 : 0)], .437494f, -73.8639f);
                // Both the lerp start and the target are set to the spawn point, so SyncedMovement
                // does not slide the car from some earlier spot.
                this.latestCorrectPos = transform.position;
                this.onUpdatePos = transform.position;
            }
            
            SyncedMovement();
            return;
        }
        
        // In multiplayer, the local car stays idle while hadNetworkedCar is false. Initialize
        // clears that flag.
        if (GameState.currentRace.type == RaceType.MULTIPLAYER && MultiplayerManager.Instance.hadNetworkedCar == false)
        {
            return;
        }
        
        // stop controlling this if the race is complete
        if (RaceTiming.Instance.runComplete[this.myLaneIndex])
        {
            // Finishing does not end the Update pass. It zeroes throttle here, and the assignment
            // at the end of Update then applies that zero.
            this.throttlePercentage = 0.0f;
            this.carController.throttleOverride = 0.0f;
            this.carController.fullThrottleOverride = false;
            this.carController.brakeOverride = true;
            this.carController.clutchDisengaged = true;
            this.carDrivetrain.gameObject.GetComponent<Rigidbody>().drag = 0.2f;
        }

        // AI cars always take this path. A player car takes it until it first fully stages,
        // because the launch-prep step clears playerNotStaged and later frames then use the player
        // branch.
        if (this.isAI == true || this.playerNotStaged)
        {
            // shift the gears when needed
            if (this.launched &&
                this.carDrivetrain.rpm > this.nextShiftRPM &&
                Time.time - this.lastShift > this.shiftDelay
                )
            {
                // An upshift happens only when the gear is below the last index of gearRatios. At
                // top gear, only lastShift and the next shift point are refreshed.
                if (this.carDrivetrain.gear < this.carDrivetrain.gearRatios.Length - 1)
                {
                    this.carDrivetrain.gear = this.carDrivetrain.gear + 1;
                }
                
                this.lastShift = Time.time;
                this.nextShiftRPM = this.shiftPoints * Random.Range(1.0f - this.shiftPointSwingPercentage, 1.0f + this.shiftPointSwingPercentage);
            }
            
            // roll forward 
            if (this.staged == false &&
                this.preStaged == true &&
                Time.time - this.preStagedTime > fullStageDelay)
            {
                this.StartRollForward();
            }
            
            // launch into first gear
            if (this.staged == true && this.launched == false && justFullyStaged == true)
            {
                this.playerNotStaged = false;
                Debug.Log("Setting car back to normal physics");
                this.carController.clutchDisengaged = true;
                this.carController.gameObject.GetComponent<Rigidbody>().drag = this.originalDrag;
                this.carDrivetrain.maxRPM = this.launchRPM;
                this.carDrivetrain.revLimiterTime = 0.0f;
                
                // Hammer down
                this.throttlePercentage = 1.0f;
                this.launchControlActivated = true;
                this.justFullyStaged = false;
            }
            
            // update burnout guage for the player
            if (!isAI)
            {
                // The gauge rises 15 per second during the burnout, so 3.5 s reads 52.5. After the
                // burnout it decays by 0.1 per second.
                if (this.burnoutStarted == true && this.burnoutComplete == false)
                {
                    UIController.Instance.tireTemp.SetValue((Time.time - this.burnoutStartTime) * 15.0f);
                }
                else if (this.burnoutComplete == true)
                {
                    UIController.Instance.tireTemp.SetValue(UIController.Instance.tireTemp.value - Time.deltaTime * 0.1f);
                }
            }
            
            // For example, with loadTime at 10.0 the burnout starts after 10.5 and stops
            // automatically once burnoutTime (3.5 to 3.8 s) has passed from its start.
            if (this.burnoutStarted == false &&
                this.burnoutComplete == false &&
                Time.time - this.loadTime > this.burnoutDelay)
            {
                this.StartBurnout();
            }
            if (this.burnoutStarted == true &&
                this.burnoutComplete == false &&
                Time.time - this.burnoutStartTime > this.burnoutTime)
            {
                this.StopBurnout();
            }
            
            // Launches when more than randomReaction seconds have passed since the expected green.
            // With the default of 1.0 and an expected time of 12.0, it fires on the first frame
            // after 13.0. The car then gets its stock rear grip and full rev limit back.
            if (this.staged == true &&
                this.launched == false &&
                this.expectedGreenTime != 0.0f &&
                Time.time - this.expectedGreenTime > this.randomReaction
                )
            {
                Debug.Log(isAI);
                Debug.Log("Expected: " + expectedGreenTime);
                Debug.Log("Real: " + Time.time);
                this.carDrivetrain.gear = 2;
                this.carController.brakeOverride = false;
                this.carController.fullThrottleOverride = true;
                this.carController.clutchDisengaged = false;
                
                this.launchedTime = Time.time;
                this.lastShift = Time.time;
                this.launched = true;
                
                this.carAxles.rearAxle.forwardGripFactor = this.originalRearGrip;
                this.carAxles.rearAxle.wheels[0].forwardGripFactor = this.originalRearGrip;
                this.carAxles.rearAxle.wheels[1].forwardGripFactor = this.originalRearGrip;
                
                this.carDrivetrain.maxRPM = this.maxRPM;
                this.carDrivetrain.revLimiterTime = 0.1f;
                
                this.launchControlActivated = false;
            }
        }
        // player controlled
        else if (isAI == false)
        {
            // The player path checks wheel spin first. It then handles a held touch on
            // LaunchControl, burnout release, new touches on ShiftUp, ShiftDown and Brake, and
            // brake release.
            CheckSpin();
            
            // launch car THEN set the maxrpm to normal
            if (this.staged == true &&
                this.launched == false &&
                Input.GetMouseButton(0) == true)
            {
                Debug.Log("Should launch?");
                RaycastHit hit;
                hit = new RaycastHit();
                
                Ray ray = UIController.Instance.uiCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100))
                {
                    Debug.Log("Had a hit");
                    if (hit.collider.gameObject.name == "LaunchControl")
                    {
                        Debug.Log("LAUNCH!!!");
                        // Rear grip is set from the burnout gauge before the wheels take power, so
                        // the quality of the burnout decides how much the tires spin at launch.
                        SetTireGrip();
                        
                        this.carDrivetrain.gear = 2;
                        this.carController.fullThrottleOverride = true;
                        this.carController.clutchDisengaged = false;
                        
                        this.launchedTime = Time.time;
                        this.launched = true;
                        
                        this.carDrivetrain.maxRPM = this.maxRPM;
                        this.carDrivetrain.revLimiterTime = 0.1f;
                        
                        this.launchControlActivated = false;
                        this.carController.brakeOverride = false;
                        
                        if (GameState.currentRace.isTutorial)
                        {
                            Tutorial.Instance.Launched();
                        }
                    }
                    
                }
            }
            
            //  check to see if car should blow a tire or explode
            if (this.launched == true
                && this.carDrivetrain.rpm > this.maximumRevs && this.blewUp == false && this.canBlowUp == true)
            {
            }
            else
            {
                this.startedToOverrevTime = Time.time;
            }
            
            
            //  check for burnout stop
            if (this.burnoutStarted == true &&
                this.burnoutComplete == false &&
                Input.GetMouseButtonUp(0))
            {
                this.StopBurnout();
                
                // notificaton 
                if (UIController.Instance.tireTemp.value < this.burnoutWarning)
                {
                    UIController.Instance.PopMessage("Your burnout wasn't long enough, next time make sure to hold down the burnout button until the tire temp guage is in the upper green. A bad burnout will cause your tires to spin on launch.");
                }
            }
            
            if (this.burnoutStarted == true && this.burnoutComplete == false)
            {
                UIController.Instance.tireTemp.SetValue((Time.time - this.burnoutStartTime) * 15.0f);
            }
            else if (this.burnoutComplete == true)
            {
                UIController.Instance.tireTemp.SetValue(UIController.Instance.tireTemp.value - Time.deltaTime * 0.1f);
            }
            
            
            // control accel on touchdown
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                hit = new RaycastHit();
                Ray ray = UIController.Instance.uiCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100))
                {
                    // ShiftUp depends on the phase. After launch it upshifts. After prestage, and
                    // before staging, it rolls the car forward unless the player's lane is
                    // disqualified. Otherwise it starts the burnout if one has not already run.
                    if (hit.collider.gameObject.name == "ShiftUp")
                    {
                        if (this.launched == true)
                        {
                            if (this.carDrivetrain.gearRatios.Length - 1 > this.carDrivetrain.gear)
                            {
                                this.carDrivetrain.gear++;
                            }
                        }
                        else if (this.preStaged == true && this.staged == false && !RaceTiming.Instance.disqualified[RaceTiming.Instance.playerLaneIndex])
                        {
                            this.StartRollForward();
                        }
                        else if (this.burnoutComplete == false)
                        {
                            this.StartBurnout();
                        }
                        
                    }
                    
                    if (hit.collider.gameObject.name == "ShiftDown"
                        && this.launched == true)
                    {
                        if (this.carDrivetrain.gear > 2)
                        {
                            this.carDrivetrain.gear--;
                        }
                    }
                    
                    // call brake override if they're pressing down the brake AFTER they're launched
                    if (hit.collider.gameObject.name == "Brake" && !this.blewUp)
                    {
                        this.braking = true;
                        if (this.launched == true)
                        {
                            Debug.Log("BRAKING!");
                            this.carController.fullThrottleOverride = false;
                            this.carController.brakeOverride = true;
                            
                            this.throttlePercentage = 0.0f;
                        }
                    }
                }
            }
            
            // The brake is released only if the touch lifts over the Brake collider. A touch that
            // slides off keeps the brake on.
            if (Input.GetMouseButtonUp(0))
            {
                RaycastHit hit;
                hit = new RaycastHit();
                Ray ray = UIController.Instance.uiCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider.gameObject.name == "Brake" && !this.blewUp)
                    {
                        this.braking = false;
                        if (this.launched == true)
                        {
                            this.carController.fullThrottleOverride = true;
                            this.carController.brakeOverride = false;
                            
                            this.throttlePercentage = 1.0f;
                        }
                    }
                }
            }
        }
        
        if (this.carController != null)
        {
            // Every path only sets throttlePercentage, and this line is the single place it
            // reaches the controller, once per frame.
            this.carController.throttleOverride = this.throttlePercentage;
        }
        
        // send networked car drivetrain
        if (GameState.currentRace.type == RaceType.MULTIPLAYER && photonView.isMine && Mathf.Abs(this.carDrivetrain.rpm - this.lastRPM) > 500.0f)
        {
            MultiplayerManager.Instance.SendRPM((int)this.carDrivetrain.rpm);
            this.lastRPM = this.carDrivetrain.rpm;
        }
    }
    
    /// <summary>
    /// Shows the traction-control indicator when the first powered wheel's slip, divided by the
    /// gear clamped to 1 to 6, exceeds 3. For example, a slip of 12 in gear 2 gives 6 and shows it,
    /// while the same slip in gear 5 gives 2.4 and hides it. The indicator is always hidden once
    /// the race is over.
    /// </summary>
    void CheckSpin()
    {
        float spinFactor = this.carDrivetrain.poweredWheels[0].slipVelo / Mathf.Clamp(this.carDrivetrain.gear, 1, 6);
        if (RaceTiming.Instance.raceOver == false)
        {
            if (spinFactor > 3.0f)
            {
                UIController.Instance.ShowTractionControl(true);
            }
            else if (spinFactor <= 3.0f)
            {
                UIController.Instance.ShowTractionControl(false);
            }
        }
        else if (RaceTiming.Instance.raceOver == true)
        {
            UIController.Instance.ShowTractionControl(false);
        }
    }
    
    /// <summary>
    /// Sets player rear grip from the tire-temperature gauge. It returns before doing anything for
    /// AI, whose launch restores stock grip.
    /// </summary>
    void SetTireGrip()
    {
        if (isAI)
        {
            return;
        }
        
        float upperLimit = this.originalRearGrip - this.tireGripLow;
        
        // Grip peaks at a reading of 50 and falls off on either side. For example, with
        // originalRearGrip 3.5, a reading of 50 gives 1.0 and grip 3.5, a reading of 25 gives 0.5
        // and grip 1.5 + 2*0.5 = 2.5, and a reading of 0 gives tireGripLow.
        this.gripPercentage = Mathf.Abs(1.0f - Mathf.Abs(UIController.Instance.tireTemp.value / 50.0f - 1.0f));
        float newGrip = this.tireGripLow + upperLimit * this.gripPercentage;
        
        this.carAxles.rearAxle.forwardGripFactor = newGrip;
        this.carAxles.rearAxle.wheels[0].forwardGripFactor = newGrip;
        this.carAxles.rearAxle.wheels[1].forwardGripFactor = newGrip;
        
        Debug.Log("My grip" + newGrip);
    }
    
    /// <summary>
    /// Holds the front wheels with grip 2 and frees the rears with grip 0. It then engages the
    /// clutch in gear 2 at full throttle, so the rears spin in place, and starts the smoke. The
    /// owning client also tells the other side to show smoke.
    /// </summary>
    void StartBurnout()
    {
        if (GameState.currentRace.type == RaceType.MULTIPLAYER && photonView.isMine)
        {
            MultiplayerManager.Instance.SendBurnoutState(1);
        }
        
        this.carAxles.frontAxle.forwardGripFactor = 2.0f;
        this.carAxles.frontAxle.wheels[0].forwardGripFactor = 2.0f;
        this.carAxles.frontAxle.wheels[1].forwardGripFactor = 2.0f;
        
        this.carAxles.rearAxle.forwardGripFactor = 0.0f;
        this.carAxles.rearAxle.wheels[0].forwardGripFactor = 0.0f;
        this.carAxles.rearAxle.wheels[1].forwardGripFactor = 0.0f;
        
        this.burnoutStartTime = Time.time;
        this.burnoutStarted = true;
        this.carController.clutchDisengaged = false;
        this.carDrivetrain.gear = 2;
        this.throttlePercentage = 1.0f;
        this.smokeLeft.Play();
        this.smokeRight.Play();
    }
    
    /// <summary>
    /// Ends the burnout and sets burnoutComplete, which keeps both Update paths from starting
    /// another one. Front grip returns to stock, and the rears get grip 5 and rotational inertia 3
    /// for the creep to the beams. The roll toward the prestage beam then begins.
    /// </summary>
    void StopBurnout()
    {
        if (GameState.currentRace.type == RaceType.MULTIPLAYER && photonView.isMine)
        {
            MultiplayerManager.Instance.SendBurnoutState(0);
        }
        
        this.burnoutComplete = true;
        this.burnoutStarted = false;
        this.burnoutStoppedTime = Time.time;
        this.carController.clutchDisengaged = true;
        this.throttlePercentage = 0.0f;
        
        this.carAxles.frontAxle.forwardGripFactor = this.originalFrontGrip;
        this.carAxles.frontAxle.wheels[0].forwardGripFactor = this.originalFrontGrip;
        this.carAxles.frontAxle.wheels[1].forwardGripFactor = this.originalFrontGrip;
        
        
        this.carAxles.rearAxle.forwardGripFactor = 5.0f;
        this.carAxles.rearAxle.wheels[0].forwardGripFactor = 5.0f;
        this.carAxles.rearAxle.wheels[1].forwardGripFactor = 5.0f;
        
        this.carAxles.rearAxle.wheels[0].rotationalInertia = 3.0f;
        this.carAxles.rearAxle.wheels[1].rotationalInertia = 3.0f;
        
        this.StartRollForward();
        
        this.smokeLeft.Stop();
        this.smokeRight.Stop();
        
        if (!isAI)
        {
            UIController.Instance.shiftLabel.text = "Shift";
            if (GameState.currentRace.isTutorial)
            {
                Tutorial.Instance.BurnoutComplete();
            }
        }
    }
    
    /// <summary>
    /// Called for the remote car, and only toggles the smoke. A state of 0 stops it and any other
    /// value starts it. The left emitter's playing state decides for both, which avoids restarting
    /// an emitter that is already playing.
    /// </summary>
    public void SetBurnout(int state)
    {
        Debug.Log("Burnout: " + state);
        if (state == 0 && this.smokeLeft.isPlaying)
        {
            this.smokeLeft.Stop();
            this.smokeRight.Stop();
        }
        else if (state != 0 && !this.smokeLeft.isPlaying)
        {
            this.smokeLeft.Play();
            this.smokeRight.Play();
        }
    }
    
    public void SetThrottle(bool full)
    {
        Debug.Log("Set Throttle: " + full);
        this.gameObject.GetComponent<AxisCarController>().fullThrottleOverride = full;
    }
    
    /// <summary>
    /// Lets the remote car's engine follow the RPM the owner sends. It uses carDrivetrain, which
    /// Update assigns when the remote car registers.
    /// </summary>
    public void SetRPM(int rpm)
    {
        this.carDrivetrain.rpm = rpm;
    }
    

    /// <summary>
    /// Photon calls this on both sides. The owner writes its local position and rotation. The
    /// receiver reads both in the same order, but only the position is used. It records how far the
    /// car moved since the previous packet and restarts the lerp from where the car stands now.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // We own this player: send the others our data

            Vector3 position = this.transform.localPosition;
            Quaternion rotation = this.transform.localRotation;

            stream.Serialize(ref position);
            stream.Serialize(ref rotation);

        }
        else
        {
            // Network player, receive data

            Vector3 tempPosition = Vector3.zero;
            Quaternion tempRotation = Quaternion.identity;

            stream.Serialize(ref tempPosition);
            stream.Serialize(ref tempRotation);

            Vector3 vel = tempPosition - this.latestCorrectPos;
            this.offsetValue = vel.magnitude;

            // position
            this.latestCorrectPos = new Vector3(tempPosition.x, tempPosition.y, tempPosition.z);
            this.onUpdatePos = this.transform.localPosition;
            this.fraction = 0;


            // A car that is still inactive when its first packet arrives is switched on and
            // snapped to the received spot, so it does not lerp from its spawn point.
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
                this.transform.localPosition = this.latestCorrectPos;
            }

        }
    }

    /// <summary>
    /// Runs each frame for a remote car. Because the lerp factor is fraction*2 and Vector3.Lerp
    /// clamps at 1, the car reaches its target half a second after each packet and then holds there
    /// until the next one.
    /// </summary>
    void SyncedMovement()
    {
        this.fraction = this.fraction + Time.deltaTime;

        // **extrapolation**
        // basically - if we're behind, move faster to catch up
        Vector3 temp = this.latestCorrectPos;

        // When the last packet moved more than 2 units, the target is pushed ahead on z by four
        // times that jump. For example, a jump of 3 aims 12 units past the received point.
        if (this.offsetValue > 2)
        {
            temp = new Vector3(this.latestCorrectPos.x, this.latestCorrectPos.y, this.latestCorrectPos.z + (this.offsetValue * 4));
        }
        
        // update their position, lerp() over time to catch up
        this.transform.localPosition = Vector3.Lerp(this.onUpdatePos, temp, this.fraction * 2);

        // spin the wheels while the car is moving
        if(this.offsetValue > 0.05f) {
	        this.carAxles.rearAxle.leftWheel.angularVelocity = this.offsetValue * 15;
	        this.carAxles.rearAxle.rightWheel.angularVelocity = this.offsetValue * 15;
	        this.carAxles.frontAxle.leftWheel.angularVelocity = this.offsetValue * 15;
	        this.carAxles.frontAxle.rightWheel.angularVelocity = this.offsetValue * 15;
		}
		else {
			this.carAxles.rearAxle.leftWheel.angularVelocity = 0;
	        this.carAxles.rearAxle.rightWheel.angularVelocity = 0;
	        this.carAxles.frontAxle.leftWheel.angularVelocity = 0;
	        this.carAxles.frontAxle.rightWheel.angularVelocity = 0;
		}
    }
    
    void RotateWheel(Transform wheel)
    {
        Debug.Log("Rotating wheel");
        wheel.Rotate(100.0f, 0.0f, 0.0f);
    }

}
