using UnityEngine;
using System;

public class UIController : MonoBehaviour
{
    public GameObject[] screens;
    public RaceTiming timing;
    public SetCustomColor customColorPicker;
    public GameObject enterCode;
    public GameObject header;
    public GameObject topHeader;
    public GameObject background;
    public GameObject track;

    public GameObject carCamera;
    public Transform cameraStart;
    public Camera uiCamera;
    public Transform carCameras;

    public GameObject[] vehicles;
    public GameObject[] activeVehicles = new GameObject[2];
    public string previousScreen = "Main";

    public GameObject turnTable;
    public GameObject raceUI;
    public GameObject homeUI;
    public GameObject enterDialIn;
    public GameObject loadingScreen;
    public GameObject pauseScreen;
    public GameObject pauseButton;
    public GameObject messageScreen;
    public GameObject buyGoldPopUp;
    public GameObject brakeButton;
    public GameObject quitWarning;
    public GameObject quitButton;
    public GameObject leaderboardButton;

    public UITexture tractionControl;
    public UITexture shiftLight;

    public UILabel quitWarningCost;
    public UILabel messageLabel;
    public UILabel engineState;
    public UILabel tiresState;
    public UILabel repairCost;
    public UILabel repairCostGold;
    public UILabel waitingLabel;
    public UILabel tierLabel;
    public UILabel stageLabel;

    public GameObject repairSection;
    public GameObject colorPicker;

    public RaceSetup raceSetup;
    public GameObject blownEngine;

    public GameObject infoBox;
    public GameObject twistedAd;

    private bool engineBlown;
    public bool wantedLeaderboard;
    public GameObject inviteFriends;
    public Replay replayManager;
    public Replay replayManagerReplay;

    public float raceOverDelay = 3.0f;

    public float cameraShakeMagnitude = 1.0f;
    public float cameraShakeDuration = 2.0f;
    public float cameraShakeTargetMagnitude = 0.0f;
    public Vector3 cameraShakeBasePosition;

    public UILabel gear;
    public UILabel speed;
    public UILabel cash;
    public UILabel gold;
    public UILabel rep;
    public UILabel aiGear;
    public UILabel aiRPM;

    public GameObject tutorial;

    public CircularGauage tachometer, tireTemp;

    public GameObject shiftLightOn;
    public GameObject shiftLightOff;

    public UILabel shiftLabel;

    public UISlider vehiclePower;
    public UISlider vehicleGrip;
    public UISlider vehicleWeight;
    public UISlider vehicleStrength;
    public UISlider vehiclePotentialPower;

    public GameObject startWarning;
    public UILabel startCountdown;
    public GameObject playerDQ;

    public GameObject vehicleUI;
    public UILabel vehicleCostCash;
    public UILabel vehicleCostGold;
    public GameObject activateVehicle;
    public GameObject vehicleActive;
    public GameObject purchaseVehicle;
    public bool inGarage = false;

    public GameObject noCar;

    public GameObject tutorialNag;
    public GameObject buyMembership;

    public DisplayResults displayResultsScript;
    public CareerRaceListHandler careerRaceList;
    public static UIController Instance;

    public bool amazonAdLogging = false;
    public bool amazonAdTesting = false;
    public AdProvider adProvider;
    public bool EnableIncentivizedVideo = false;
    public bool isAmazon;

    private int vehicleIndex = 0;
    public GameObject gpgsAgent;
    private int currentCamera = 0;
    private int settingsCount = 0;

    public string amazonAppKey = string.Empty;

    private Vector2 touchDown = new Vector2();
    private Vector2 touchUp = new Vector2();
    public int swipeThreshold = 100;

    void Start()
    {
        AdmobAd.Instance().Init(null, "YOUR_ADMOB_BANNER_UNIT_ID", null, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID", null, null, false);
        AdmobAd.Instance().LoadInterstitialAd(true);
        if (adProvider == AdProvider.Unity)
        {
            UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        
        Screen.sleepTimeout = -1;
        timing.RaceComplete += HandleRaceComplete;
        Instance = this;
        ShowScreen("Main");
        background.SetActive(false);
        if (DataStore.GetInt("TutorialComplete", 0) != 1)
        {
            tutorialNag.SetActive(true);
        }
        else
        {
            tutorialNag.SetActive(false);
            LoadVehicles();
        }
        if (GameState.isIOS || GameState.isAmazon)
        {
            quitButton.SetActive(false);
            leaderboardButton.SetActive(false);
            buyMembership.SetActive(false);
        }
        HideMessage();
        Instance.RefreshBalances();
#if UNITY_ANDROID
        if (isAmazon || GameState.isIOS)
        {
            gpgsAgent.SetActive(false);
        }
#endif
        float total = 0;
        foreach (Race race in Race.CareerRaces)
        {
            total += race.payout;

        }
        Debug.Log("Total winnings in career: " + total);
    }

    public void HideInviteFriends()
    {
        if (DataStore.GetInt("InvitedFriends", 0) == 1)
        {
            inviteFriends.SetActive(false);
        }
    }

    public void EnterCode()
    {
        enterCode.SetActive(true);
        EnterPINScreen.Instance.isRemote = true;
    }

    void HandleonBillerReady(UnibillState obj) {

    }

    public void ShowTwistedAd()
    {
        twistedAd.SetActive(true);
    }

    public void HideTwistedAd()
    {
        twistedAd.SetActive(false);
    }

    public void TwistedLater()
    {
        DataStore.SetInt("TwistedAd", 1);
        HideTwistedAd();
    }

    public void TwistedNever()
    {
        DataStore.SetInt("TwistedAd", 2);
        HideTwistedAd();
    }

    public void DownloadTwisted()
    {
        DataStore.SetInt("TwistedAd", 2);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.rendavo.twisted");
    }

    public void ShowShiftLight(bool show)
    {
        if(shiftLight==null) {
            return;
        }
        if (show) {
            if (shiftLight.color.a == 0) {
                shiftLight.color = new Color(shiftLight.color.r, shiftLight.color.g, shiftLight.color.b, 1);
            }
        }
        if (!show) {
            if (shiftLight.color.a == 1) {
                shiftLight.color = new Color(shiftLight.color.r, shiftLight.color.g, shiftLight.color.b, 0);
            }
        }
    }

    public void ShowTractionControl(bool show)
    {
        if (tractionControl == null) {
            return;
        }
        if(show) {
            if (tractionControl.color.a == 0) {
                tractionControl.color = new Color(tractionControl.color.r, tractionControl.color.g, tractionControl.color.b, 1);
            }
        }
        if (!show) {
            if (tractionControl.color.a == 1) {
                tractionControl.color = new Color(tractionControl.color.r, tractionControl.color.g, tractionControl.color.b, 0);
            }
        }
    }

    public void ShowCredits()
    {
        ShowScreen("Credits");
    }

    public void ShowView()
    {
        DisableCameras();
        switch (DataStore.GetInt("Camera", 0))
        {
            case 0:
                carCamera.GetComponent<AudioListener>().enabled = true;
                carCamera.GetComponent<Camera>().enabled = true;
                break;
            case 1:
                carCameras.FindChild("CameraHood").gameObject.SetActive(true);
                break;
            case 2:
                carCameras.FindChild("CameraRoof").gameObject.SetActive(true);
                break;
            case 3:
                carCameras.FindChild("CameraDriversAway").gameObject.SetActive(true);
                break;
            case 4:
                carCameras.FindChild("CameraPassengers").gameObject.SetActive(true);
                break;
            case 5:
                carCameras.FindChild("CameraPassengerAway").gameObject.SetActive(true);
                break;
            case 6:
                carCameras.FindChild("CameraDrivers").gameObject.SetActive(true);
                break;
        }
    }

    public void ChangeView()
    {
        DisableCameras();
        currentCamera++;
        if (currentCamera > 6)
            currentCamera = 0;
        if (carCameras != null)
        {
            DataStore.SetInt("Camera", currentCamera);
            ShowView();
        }
    }

    public void InviteFriends()
    {
    }

    public void DisableCameras()
    {
        carCamera.GetComponent<AudioListener>().enabled = false;
        carCamera.GetComponent<Camera>().enabled = false;

        if (carCameras != null)
        {
            foreach (Transform child in carCameras)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void PopMessage(string message)
    {
        messageLabel.text = message;
        messageScreen.SetActive(true);
    }

    public void ShowWaiting()
    {
        infoBox.SetActive(true);
        if (GameState.currentRace.type == RaceType.MULTIPLAYER)
        {
            MultiplayerRace race = (MultiplayerRace)GameState.currentRace;
            if (race.password != string.Empty && race.password != null)
            {
                waitingLabel.text = "Waiting for competitor to join.\r\nRace PIN: " + race.password;
            }
            else
            {
                waitingLabel.text = "Waiting for competitor to join.";
            }
        }
    }

    public void PopInfo(string text)
    {
        waitingLabel.text = text;
        infoBox.SetActive(true);
    }

    public void HideWaiting()
    {
        infoBox.SetActive(false);
    }

    public void HideMessage()
    {
        messageScreen.SetActive(false);
    }

    public void BlownUp()
    {
        Instance.ShowBlownEngine();
        Instance.ShakeCamera();
    }

    public void ShowBlownEngine()
    {
        engineBlown = true;
    }

    public void ShakeCamera()
    {
        cameraShakeBasePosition = carCamera.transform.position;
        cameraShakeTargetMagnitude = cameraShakeMagnitude;
    }

    public void EnterPIN()
    {
        enterCode.SetActive(true);
    }

    public void TutorialNow()
    {
        GameState.currentRace = Race.Tutorial();
        tutorial.GetComponent<Tutorial>().Initialize();
        StartRace(0, true);
    }

    public void TutorialLater()
    {
        tutorialNag.SetActive(false);
        LoadVehicles();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void TutorialNever()
    {
        tutorialNag.SetActive(false);
        DataStore.SetInt("TutorialComplete", 1);
        LoadVehicles();
    }

    public void ExitGame()
    {
        pauseScreen.SetActive(false);
        if (GameState.EnableSound)
        {
            AudioListener.pause = false;
        }
        Time.timeScale = 1.0f;

        if (GameState.currentRace != null)
        {
            if (GameState.currentRace.type == RaceType.TESTNTUNE && Instance.replayManager != null && Instance.replayManagerReplay != null)
            {
                Instance.replayManager.StopRecording();
                Instance.replayManagerReplay.StopReplay();
            }
            else
            {
                if (GameState.currentRace.type == RaceType.MULTIPLAYER)
                {
                    if (GameState.currentRace.payout > 0)
                    {
                        
                        GameState.AddCash(Utility.MemberDiscount(GameState.currentRace.payout));
                    }
                }
            }
        }
        if (PhotonNetwork.connected && PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }
        if(MultiplayerManager.Instance!=null) {
            MultiplayerManager.Instance.currentRoomOptions = null;
        }
        ShowScreen("Main", true, true, true, false);
        ClearCars();
    }

    public void CancelDialIn()
    {
        enterDialIn.SetActive(false);
    }

    public void PauseGame()
    {
        PauseGame(true);
    }

    public void PauseOn(bool showPauseScreen)
    {
        if (showPauseScreen)
        {
            infoBox.SetActive(false);
            pauseScreen.SetActive(true);
        }
        else
        {
            quitWarning.SetActive(false);
        }
        AudioListener.pause = true;
        Time.timeScale = 0.0f;
    }

    public bool MultipleCars()
    {
        int carCount = 0;
        foreach (Transform child in Instance.track.transform)
        {
            if (child != null)
            {
                MobileCarControllerProxy controller = child.GetComponent<MobileCarControllerProxy>();
                if (controller != null)
                {
                    carCount++;
                }
            }
        }
        return carCount>1;
    }

    public void ClearCars() {
        foreach (Transform child in Instance.track.transform)
        {
            if (child != null)
            {
                MobileCarControllerProxy controller = child.GetComponent<MobileCarControllerProxy>();
                if (controller != null)
                {
                    controller.Destroy();
                    if (controller.gameObject != null)
                    {
                        if (controller.gameObject.transform.Find("PhotonView") != null)
                        {
                            PhotonNetwork.Destroy(controller.gameObject.GetComponent<PhotonView>());
                        }
                        else
                        {
                            Destroy(controller.gameObject);
                        }
                    }
                }
            }
        }
    }

    public void PauseOff()
    {
        pauseScreen.SetActive(false);
        quitWarning.SetActive(false);
        if (GameState.EnableSound)
        {
            AudioListener.pause = false;
        }
        Time.timeScale = 1.0f;
    }

    public void PauseGame(bool showPauseScreen)
    {
        if (Time.timeScale == 0.0f)
        {
            PauseOff();
        }
        else
        {
            PauseOn(showPauseScreen);
        }
    }

    void OnApplicationPause(bool paused)
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            touchDown = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        if (engineBlown)
        {
            if (Mathf.RoundToInt(Time.time) % 2 == 0)
            {
                blownEngine.SetActive(true);
            }
            else
            {
                blownEngine.SetActive(false);
            }
        }
        else
        {
            if (blownEngine.activeSelf)
                blownEngine.SetActive(false);
        }
        if (Input.GetMouseButtonUp(0))
        {
            touchUp = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            CalculateMove();
        }
        if (cameraShakeTargetMagnitude > 0.01f)
        {
            float shakeMagnitude = UnityEngine.Random.Range(-cameraShakeTargetMagnitude, cameraShakeTargetMagnitude);
            carCamera.transform.position = new Vector3(cameraShakeBasePosition.x + shakeMagnitude, cameraShakeBasePosition.y + shakeMagnitude, carCamera.transform.position.z);
            cameraShakeTargetMagnitude = Mathf.Lerp(cameraShakeTargetMagnitude, 0.0f, Time.deltaTime * cameraShakeDuration);
        }

        //in a multiplayer race with more than one car the pause button is hidden
        if (GameState.currentRace != null && GameState.currentRace.type == RaceType.MULTIPLAYER && pauseButton.activeSelf && MultipleCars())
        {
            pauseButton.SetActive(false);
        }
        else if (!pauseButton.activeSelf)
        {
            if (GameState.currentRace == null || GameState.currentRace.type != RaceType.MULTIPLAYER || !MultipleCars())
            {
                pauseButton.SetActive(true);
            }
        }
    }

    public void ShowLeaderboards()
    {
        if (GameState.EnableGooglePlay && GoogleGPGS.Instance().IsUserLoggedIn())
            GoogleGPGS.Instance().ShowAllLeaderboards();
        else
        {
            wantedLeaderboard = true;
            GoogleGPGS.Instance().Login();
        }
    }

    public void ShowFacebook()
    {
        Application.OpenURL("http://www.facebook.com/NoLimitDragRacing");
    }

    public void NextVehicle()
    {
        if (vehicleIndex == 0)
        {
            vehicleIndex = vehicles.Length - 1;
        }
        else
        {
            vehicleIndex--;
        }
        ShowVehicle();
    }

    public void SetDialIn(float dialIn)
    {
        GameState.CurrentVehicle.dialIn = dialIn;
        timing.dialIn[GameState.playerLaneIndex] = GameState.CurrentVehicle.dialIn;
        GameState.CurrentVehicle.Save();

        ShowScreen("Play", true, false, false, false);
        enterDialIn.SetActive(false);
    }

    public void PreviousVehicle()
    {
        if (vehicleIndex == vehicles.Length - 1)
        {
            vehicleIndex = 0;
        }
        else
        {
            vehicleIndex++;
        }
        ShowVehicle();
    }

    public Color GetColor()
    {
        return Vehicle.Vehicles[vehicleIndex].color;
    }

    public void SetColor(Color color)
    {
        SetColor(color, true);
    }

    public void SetColor(Color color, bool updateSliders)
    {
        if (vehicles[vehicleIndex].GetComponent<ApplyVehicleStyle>() != null)
        {
            Vehicle.Vehicles[vehicleIndex].color = color;
            vehicles[vehicleIndex].GetComponent<ApplyVehicleStyle>().SetColor(color);
            Vehicle.SaveUserData(Vehicle.Vehicles[vehicleIndex]);
            if (updateSliders)
            {
                customColorPicker.UpdateSliders(color);
            }
        }
    }

    public void ShowCurrentVehicle()
    {
        if (vehicles[vehicleIndex] != null)
        {
            vehicles[vehicleIndex].SetActive(false);
        }
        if(GameState.CurrentVehicle==null) {
            noCar.SetActive(true);
            return;
        }
        for (int i = 0; i < Vehicle.Vehicles.Length; i++)
        {
            if (Vehicle.Vehicles[i].resourceName == GameState.CurrentVehicle.resourceName)
            {
                vehicleIndex = i;
                if (vehicles[vehicleIndex] != null)
                {
                    ApplyVehicleStyle style = vehicles[vehicleIndex].GetComponent<ApplyVehicleStyle>();
                    style.showScoop = GameState.CurrentVehicle.hasBlower;
                    style.showWheelieBars = GameState.CurrentVehicle.hasWheelieBar;
                    if (GameState.CurrentVehicle.HasModificationInstalled("Matte Paint"))
                    {
                        style.isMatte = true;
                    }
                    else
                    {
                        style.isMatte = false;
                    }
                    if (GameState.CurrentVehicle.HasModificationInstalled("Black Wheels"))
                    {
                        style.isBlackWheels = true;
                    }
                    else
                    {
                        style.isBlackWheels = false;
                    }
                    style.SetAccessories(Style.Translate(style, GameState.CurrentVehicle), false);
                    SetColor(GameState.CurrentVehicle.color);
                }
                ShowVehicle();
                break;
            }
        }
    }


    public void RestorePurchases()
    {
        if (!GameState.IsMember)
        {
            UnibillProxy.Instance.RestorePurchases();
        }
        else
        {
            PopMessage("You're already a member!");
        }
    }

    public void ShowVehicle()
    {
        bool isActive = false;
        if (GameState.CurrentVehicle != null && Vehicle.Vehicles[vehicleIndex].resourceName == GameState.CurrentVehicle.resourceName)
        {
            isActive = true;
        }

        repairSection.SetActive(isActive);
        colorPicker.SetActive(isActive);
        customColorPicker.gameObject.SetActive(isActive && GameState.CurrentVehicle.HasModification(Modification.GetByName("Custom Paint").id));

        if (vehicles[vehicleIndex] == null)
        {
            vehicles[vehicleIndex] = (GameObject)Instantiate(Resources.Load(Vehicle.Vehicles[vehicleIndex].resourceName));
            vehicles[vehicleIndex].SetActive(false);
            //remove all but meshes
            Destroy(vehicles[vehicleIndex].GetComponent<AxisCarController>());
            Destroy(vehicles[vehicleIndex].GetComponent<CarDynamics>());
            Destroy(vehicles[vehicleIndex].GetComponent<Drivetrain>());
            Utility.RemoveAllComponents(vehicles[vehicleIndex], true);
            Utility.SetLayer(vehicles[vehicleIndex], 10);
            Destroy(vehicles[vehicleIndex].GetComponent<Rigidbody>());

            vehicles[vehicleIndex].transform.parent = turnTable.transform;
            vehicles[vehicleIndex].transform.localPosition = new Vector3(-0.09f, 0.3f, 0.5f);
            vehicles[vehicleIndex].transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
            vehicles[vehicleIndex].transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));

            ApplyVehicleStyle style = vehicles[vehicleIndex].GetComponent<ApplyVehicleStyle>();
            if (GameState.CurrentVehicle != null && Vehicle.Vehicles[vehicleIndex].resourceName == GameState.CurrentVehicle.resourceName)
            {

                style.showScoop = GameState.CurrentVehicle.hasBlower;
                style.showWheelieBars = GameState.CurrentVehicle.hasWheelieBar;
                if (GameState.CurrentVehicle.HasModificationInstalled("Matte Paint"))
                {
                    style.isMatte = true;
                }
                else
                {
                    style.isMatte = false;
                }
                if (GameState.CurrentVehicle.HasModificationInstalled("Black Wheels"))
                {
                    style.isBlackWheels = true;
                }
                else
                {
                    style.isBlackWheels = false;
                }
                style.SetAccessories(Style.Translate(style, GameState.CurrentVehicle), false);
                SetColor(GameState.CurrentVehicle.color);
            }
            else
            {
                style.showScoop = false;
                style.showWheelieBars = false;
                style.SetAccessories(Style.Translate(style, null), false);
            }
        }
        for (int i = 0; i < vehicles.Length; i++)
        {
            if (i != vehicleIndex)
            {
                if (vehicles[i] != null)
                {
                    vehicles[i].SetActive(false);
                }
            }
            else
            {
                if (vehicles[i] != null)
                {
                    vehicles[i].SetActive(true);
                }
            }
        }
        SetVehicleInfo();
    }

    public void RepairNow()
    {
        PurchaseStatus purchase = Purchase.Item(GameState.RepairCosts);
        switch (purchase)
        {
            case PurchaseStatus.COMPLETE:
                GameState.EngineState = 20;
                GameState.TireState = 20;
                SetVehicleInfo();
                break;
            default:
                Instance.ShowScreen("BuyCoins");
                break;
        }
    }

    public void SetVehicleInfo()
    {
        bool isActive = false;
        if (GameState.CurrentVehicle != null && Vehicle.Vehicles[vehicleIndex].resourceName == GameState.CurrentVehicle.resourceName)
        {
            isActive = true;
            engineState.text = Mathf.RoundToInt(GameState.EngineStatePercentage * 100).ToString() + "%";
            tiresState.text = Mathf.RoundToInt(GameState.TireStatePercentage * 100).ToString() + "%";
            repairCost.text = GameState.RepairCosts.ToString("$0");
            repairCostGold.text = Utility.CashCostToGoldCost(GameState.RepairCosts).ToString();
        }
        Vehicle vehicle = Vehicle.Vehicles[vehicleIndex];

        Vehicle.LoadUserData(vehicle);
        vehiclePower.value = ((vehicle.TotalPower - GameState.MIN_POWER) / (GameState.MAX_POWER - GameState.MIN_POWER));
        vehiclePotentialPower.value = ((vehicle.PotentialPower - GameState.MIN_POWER) / (GameState.MAX_POWER - GameState.MIN_POWER));
        vehicleGrip.value = ((vehicle.TotalGrip - GameState.MIN_GRIP) / (GameState.MAX_GRIP - GameState.MIN_GRIP));
        vehicleWeight.value = ((vehicle.TotalWeight - GameState.MIN_WEIGHT) / (GameState.MAX_WEIGHT - GameState.MIN_WEIGHT));
        vehicleStrength.value = ((vehicle.TotalStrength - GameState.MIN_STRENGTH) / (GameState.MAX_STRENGTH - GameState.MIN_STRENGTH));

        tierLabel.text = "Tier: " + vehicle.tier.ToString();
        stageLabel.text = "Stage: " + vehicle.Stage.ToString();

        if (GameState.CurrentVehicle == null || vehicle.resourceName != GameState.CurrentVehicle.resourceName)
        {
            if (vehicle.isOwned)
            {
                vehicleActive.SetActive(false);
                purchaseVehicle.SetActive(false);
                activateVehicle.SetActive(true);
            }
            else
            {
                vehicleActive.SetActive(false);
                purchaseVehicle.SetActive(true);
                activateVehicle.SetActive(false);
                int discountedCost = Utility.MemberDiscount(vehicle.cost);
                vehicleCostCash.text = discountedCost.ToString("$0,0");
                vehicleCostGold.text = Utility.CashCostToGoldCost(discountedCost).ToString();
            }
        }
        else
        {
            vehicleActive.SetActive(true);
            purchaseVehicle.SetActive(false);
            activateVehicle.SetActive(false);
        }
        colorPicker.SetActive(isActive);
        repairSection.SetActive(isActive);
    }

    public void ActivateVehicle()
    {
        GameState.CurrentVehicle = Vehicle.Vehicles[vehicleIndex];
        SetVehicleInfo();
        ShowCurrentVehicle();
    }

    public void LoadVehicles()
    {
        if (vehicles.Length > 0)
            return;
        vehicles = new GameObject[Vehicle.Vehicles.Length];
        if (GameState.CurrentVehicle != null)
        {
            for (int i = 0; i < Vehicle.Vehicles.Length; i++)
            {
                if (GameState.CurrentVehicle.resourceName == Vehicle.Vehicles[i].resourceName)
                {
                    vehicleIndex = i;
                    break;
                }
            }
            ShowCurrentVehicle();

            noCar.SetActive(false);
        }
        else
        {
            noCar.SetActive(true);
        }
    }

    public void ShowScreen(string name)
    {
        foreach (GameObject window in screens)
        {
            if (window.name == name)
            {
                ShowScreen(window);
                break;
            }
        }
    }

    public void ShowScreen(string name, bool hideAll, bool showHeader, bool showTopHeader, bool showBackground)
    {
        foreach (GameObject window in screens)
        {
            if (window.name == name)
            {
                ShowScreen(window, hideAll, showHeader, showTopHeader, showBackground);
                break;
            }
        }
    }

    public void StartRace(int playerLaneIndex, bool createAI)
    {
        engineBlown = false;
        raceSetup.Setup(playerLaneIndex, createAI);
        tutorial.SetActive(GameState.currentRace.isTutorial);

        raceUI.SetActive(true);
        if (!GameState.currentRace.isBracket)
        {
            ShowScreen("Play", true, false, false, false);
            if(GameState.currentRace.type==RaceType.MULTIPLAYER || GameState.currentRace.type==RaceType.QUICK) {
                if (GameState.currentRace.payout > 0)
                {
                    Debug.Log("TAKING WAGER (UI): " + Utility.MemberDiscount(GameState.currentRace.payout));
                    GameState.SpendCashOrGold(Utility.MemberDiscount(GameState.currentRace.payout));
                }
            }
        }
        else
        {
            HideAll();
            enterDialIn.SetActive(true);
        }
        if (GameState.currentRace.RaceMessage != string.Empty && !GameState.currentRace.IsLocked)
        {
            Instance.PopMessage(GameState.currentRace.RaceMessage);
        }
        if (GameState.currentRace.treeType == TreeType.PRO)
        {
            Instance.PopMessage("This is a Pro Tree race. All 3 yellows will come on, and four tenths of a second after that the green will turn on. Be ready!");
        }
    }

    public void ShowScreen(GameObject window)
    {
        ShowScreen(window, true, true, true, true);
    }

    public void ShowScreen(GameObject window, bool hideAll, bool showHeader, bool showTopHeader, bool showBackground)
    {
        GoogleAnalytics.instance.LogScreen(window.name);
        if (window.name == "Settings")
        {
            settingsCount++;
        }
        else
        {
            settingsCount = 0;
        }
        if (settingsCount == 4)
        {
            EnterCode();
            settingsCount = 0;
        }
        if (window.name == "Play")
        {
            loadingScreen.SetActive(true);
        }
        else
        {
            infoBox.SetActive(false);
            if (MultiplayerManager.Instance != null)
            {
                MultiplayerManager.Instance.LeaveRace();
            }
        }

        if (GameState.CurrentVehicle == null) {
            if (window.name == "Race" || window.name == "Upgrade") {
                return;
            }
        }

        //on the "Race" screen, log into google play once if it is ready, otherwise ask for a rating
        if (window.name == "Race" && GameState.googlePlayReady && !GameState.googlePlayLoggedIn && !GameState.isAmazon)
        {
            GoogleGPGS.Instance().Login();
            GameState.googlePlayLoggedIn = true;
        }
        else if(window.name == "Race" && DataStore.GetInt("Rated", 0)==0 && GameState.RaceCount>10 && !GameState.isAmazon)
        {
            RateMe.askToRate("com.brivoria.nolimit", "Be nice!", "Like No Limit? Rate it!", "Rate Now", "Remind Me Later", "Don't ask again");
        }

        if(window.name=="Main") {
            if(vehicles.Length > 0) {
                homeUI.SetActive(!inGarage);
                if(!inGarage) {
                    ShowCurrentVehicle();
                }
                else {
                    ShowVehicle();
                }
            }
        }
        if (hideAll)
        {
            HideAll();
        }
        header.SetActive(showHeader);
        topHeader.SetActive(showTopHeader);
        background.SetActive(showBackground);
        if(inGarage) {
            vehicleUI.SetActive(true);
        }
        else {
            vehicleUI.SetActive(false);
        }
        window.SetActive(true);
        if(window.name=="Tune" && vehicles.Length > 0) {
            TuneScreen.Instance.LoadTune();
        } else if(previousScreen=="Tune") {
            TuneScreen.Instance.SaveTune();
        }
        previousScreen = window.name;
        loadingScreen.SetActive(false);
    }

    public void ShowTune()
    {
        ShowScreen("Tune", true, true, true, true);
    }

    public void BuyGold()
    {
        BuyGold(false);
    }

    public void BuyGold(bool showMessage, bool membershipRequired, int requiredXP)
    {
        if (showMessage)
        {
            if (membershipRequired && !GameState.IsMember)
            {
                if (GameState.isIOS || GameState.isAmazon || requiredXP == 0)
                {
                    Instance.PopMessage("The item you tried to purchase must be purchased with gold. You can buy gold on this screen.");
                }
                else
                {
                    Instance.PopMessage("The item you tried to purchase must be purchased with gold unless you have at least " + requiredXP + " XP - you have " + GameState.XP + "XP. We have taken you to the screen where you can buy gold.");
                }
            }
            else
            {
                Instance.PopMessage("Looks like you're out of cash! You can buy gold to continue");
            }
        }
        ShowScreen("BuyCoins");
    }

    public void BuyGold(string message)
    {
        Instance.PopMessage(message);
        ShowScreen("BuyCoins");
    }

    public void BuyGold(bool showMessage)
    {
        BuyGold(showMessage, false, 0);
    }

    public void BuyGoldPopUp()
    {
        buyGoldPopUp.SetActive(true);
    }

    public void HideAll()
    {
        foreach (GameObject window in screens)
        {
            window.SetActive(false);
        }
    }

    public void HideNoCar()
    {
        noCar.SetActive(false);
        ShowVehicle();
        inGarage = true;
        ShowScreen("Main", true, true, true, false);
    }

    public void BuyVehicle()
    {
        Vehicle vehicle = Vehicle.Vehicles[vehicleIndex];
        if (vehicle.xpLimit > GameState.XP)
        {
            PurchaseStatus purchase = Purchase.Item(Utility.MemberDiscount(vehicle.cost), PaymentType.GOLD);
            switch (purchase)
            {
                case PurchaseStatus.COMPLETE:
                    vehicle.isOwned = true;
                    vehicle.Save();
                    GameState.CurrentVehicle = vehicle;
                    SetVehicleInfo();
                    break;
                case PurchaseStatus.INSUFFICIENT_FUNDS://we want them to buy gold in this case
                    BuyGold(true, true, vehicle.xpLimit);
                    break;
            }
        }
        else
        {
            PurchaseStatus purchase = Purchase.Item(Utility.MemberDiscount(vehicle.cost));
            switch (purchase)
            {
                case PurchaseStatus.COMPLETE:
                    vehicle.isOwned = true;
                    vehicle.Save();
                    GameState.CurrentVehicle = vehicle;
                    SetVehicleInfo();
                    break;
                case PurchaseStatus.INSUFFICIENT_FUNDS://we want them to buy gold in this case
                    BuyGold(true);
                    break;
            }
        }
    }

    private void HandleRaceComplete(Timeslip[] timeslips)
    {
        displayResultsScript.Populate(timeslips);
        Invoke("ShowResults", raceOverDelay);
    }

    public void RefreshBalances() {
        if (GameState.Cash == 0)
        {
            cash.text = "Cash: $0";
        }
        else
        {
            cash.text = "Cash: " + GameState.Cash.ToString("$#,0");
        }
        if (GameState.Gold == 0)
        {
            gold.text = "Gold: 0";
        }
        else
        {
            gold.text = "Gold: " + GameState.Gold.ToString("#,0");
        }
        if (GameState.XP == 0)
        {
            rep.text = "XP: 0";
        }
        else
        {
            rep.text = "XP: " + GameState.XP.ToString("#,0");
        }
    }

    void ShowResults()
    {
        if (GameState.currentRace.isTutorial == true)
        {
            Instance.tutorialNag.SetActive(false);
            Instance.ShowScreen("Main", true, true, true, false);
            LoadVehicles();
        }
        else
        {
            ShowScreen("RaceOver");
        }
    }
    void CalculateMove()
    {
        if (!inGarage)
            return;
        Vector2 distance = touchDown - touchUp;
        if (Mathf.Abs(distance.x) > Mathf.Abs(distance.y))
        {
            if (Mathf.Abs(distance.x) > swipeThreshold)
            {
                if (distance.x > 0)
                    NextVehicle();
                else
                    PreviousVehicle();
            }
        }
    }

    public void PurchaseStart() { }

    public void PurchaseSucceeded()
    {
        PopMessage("Transaction complete! Good luck with your racing!");
    }

    public void PurchaseFailed()
    {
        UnityEngine.Debug.Log("Errors from Unibill: ");
        foreach (UnibillError err in Unibiller.Errors)
        {
            UnityEngine.Debug.Log(err.ToString());
        }
        PopMessage("Purchase failed. Maybe try again later?");
    }

    public void PurchaseCancelled() { }
}
