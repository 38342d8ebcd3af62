using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayResults : MonoBehaviour {
	public RaceTiming timing;
	public Timeslip[] timeslips;
	
	public int myLane;
	public int theirLane;
	
	public UILabel[] dialIn;
	public UILabel[] rt;
	public UILabel[] sixty;
	public UILabel[] sixSixtyET;
	public UILabel[] sixSixtyMPH;
	public UILabel[] quarterET;
	public UILabel[] quarterMPH;
	public UILabel[] overUnder;
	
	public UILabel wonLost;
	public UILabel margin;
	public UILabel them;
	
	public UILabel totalWinnings;
	public UILabel payout;
	public UILabel sponsorBonus;
	public UILabel note;
	
	public UILabel engineState;
	public UILabel tiresState;
	public UILabel repairCost;
	public UILabel repairCostGold;
	
	public UILabel myName;
	public UILabel theirName;
	public UILabel vs;
	
	public UILabel xpTotalLabel;
	public UILabel xpRace;
	public UILabel xpWin;
	public UILabel xpShift;
	public UILabel xpReaction;
	
	public UIButton sendRep;
	
	public GameObject nextRace;
	public GameObject retry;
	public GameObject tune;
	
	void OnEnable() {
		GameState.sessionRaceCount++;
		bool showdraw = false;	
		#if (UNITY_ANDROID)
		if (GameState.EnableAds == true) {
			if (UIController.Instance.adProvider == AdProvider.Unity) {
				if (GameState.sessionRaceCount % 4 == 0 || GameState.sessionRaceCount % 2 == 0) {
					if (DataStore.GetInt("EnableVideoAds", 1) == 1) {
						//video or interstitial
						if (UnityEngine.Advertisements.Advertisement.isReady() && GameState.sessionRaceCount % 4 == 0) {
							UnityEngine.Advertisements.Advertisement.Show(); //no reward just ad
						} else if (GameState.sessionRaceCount % 2 == 0) {
							AdmobAd.Instance().ShowInterstitialAd();	
						}
						goto SkipCheck;
					}
				}
			} 
			if (GameState.sessionRaceCount %2 == 0) {
				Debug.Log("Showing ad");	
				if (UIController.Instance.adProvider == AdProvider.Admob || (UIController.Instance.adProvider == AdProvider.Unity && DataStore.GetInt("EnableVideoAds", 1) == 0)) {
					AdmobAd.Instance().ShowInterstitialAd();	
				} else if (UIController.Instance.adProvider == AdProvider.Amazon) {
					if (AmazonAdListener.AdReady) {
						Debug.Log("Had amazon ad!");
						AmazonAds.showInterstitialAd();
					} else {
						Debug.Log("Didn't have amazon ad!");
						AdmobAd.Instance().ShowInterstitialAd();
					} 
					AmazonAdListener.AdReady = false;
				}
			} else {
				showdraw = true;
				 #if UNITY_ANDROID
				if (UIController.Instance.adProvider == AdProvider.Admob) {
					AdmobAd.Instance().LoadInterstitialAd(true);	
				} else if (UIController.Instance.adProvider == AdProvider.Amazon) {
					AdmobAd.Instance().LoadInterstitialAd(true);
					AmazonAds.loadInterstitialAd(20000);
				} else if (UIController.Instance.adProvider == AdProvider.Unity) {
					AdmobAd.Instance().LoadInterstitialAd(true);
				}
				#endif
			}

			SkipCheck: ;
		}
		#endif
		MultiplayerManager.Instance.currentRoomOptions = null;	
		if (DataStore.GetInt("EnableVideoAds", 1) == 1) {
			if (UnityEngine.Advertisements.Advertisement.isReady()) {
				watchVideo.SetActive(true);	
			} else {
				watchVideo.SetActive(false);
			}
		} else
			watchVideo.SetActive(false);
		if (GameState.EnableAds == false || showdraw) {
			if (GameState.RaceCount > 34 && GameState.RaceCount % 5 == 0 && DataStore.GetInt("TwistedAd", 0) != 2) { //34 so it can hit on 35
				Debug.Log("Showing twisted ad");	
				UIController.Instance.ShowTwistedAd();
			}
		}
	}
	
	private void LeaveRoom() {
		if (PhotonNetwork.inRoom)
			PhotonNetwork.LeaveRoom();
		UIController.Instance.ClearCars();
	}
	
	public void Tune() {
		UIController.Instance.ShowScreen("Tune");
	}
	
	public void NextRace() {
		if (GameState.currentRace.id < Race.CareerRaces.Length) {
			GameState.currentRace = Race.CareerRaces[GameState.currentRace.id];
			UIController.Instance.StartRace(Random.Range(0, 2), true);
		}
	}
	
	public void RetryRace() {
		if (GameState.currentRace.type == RaceType.SINGLE || GameState.currentRace.type == RaceType.CHAMPIONSHIP || GameState.currentRace.type == RaceType.HIREDGUN || GameState.currentRace.type == RaceType.SPONSORSHIP)
			UIController.Instance.StartRace(Random.Range(0, 2), true);
		if (GameState.currentRace.type == RaceType.TESTNTUNE)
			StartTuning();
	}
	
	public GameObject watchVideo;
	public void WatchVideo() {
		UnityEngine.Advertisements.ShowOptions so = new UnityEngine.Advertisements.ShowOptions();
		so.pause = true;
		so.resultCallback = delegate(UnityEngine.Advertisements.ShowResult result) {
			if (result == UnityEngine.Advertisements.ShowResult.Finished) {
				int goldAward = UnityEngine.Random.Range(5,11);
				GameState.AddGold(goldAward);
				UIController.Instance.PopMessage("You earned " + goldAward.ToString() + " gold!");
				watchVideo.SetActive(false);
			} else
				UIController.Instance.PopMessage("No gold earned. Video failed or skipped.");
		};
		UnityEngine.Advertisements.Advertisement.Show(null, so);
	}
	
	public GameObject sponsorWindow;
	public UILabel sponsorText;
	public GameObject repair;
	
	public GameObject ybLogo;
	public GameObject bangShiftLogo;
	public GameObject raceIQLogo;
	public void CloseSponsorWindow() {
		sponsorWindow.SetActive(false);
	}
	
	public void StartTuning() {
		UIController.Instance.StartRace(RaceTiming.Instance.playerLaneIndex, false);
	}
		
	public void PostScreenshot() {
		#if UNITY_ANDROID && !UNITY_EDITOR
		FacebookSNS.Instance().PostScreenShot();
		#endif
	}
	
	public void Repair() {
		UIController.Instance.RepairNow();
		SetVehicleState();
	}
	
	public void SetVehicleState() {
		engineState.text = Mathf.RoundToInt(GameState.EngineStatePercentage * 100).ToString() + "%";
		tiresState.text = Mathf.RoundToInt(GameState.TireStatePercentage * 100).ToString() + "%";
		repairCost.text = GameState.RepairCosts.ToString("$0");
		if (GameState.currentRace.isTutorial == false && GameState.CurrentVehicle != null)	
			repairCostGold.text = Utility.CashCostToGoldCost(GameState.RepairCosts).ToString();
		else
			repairCostGold.text = "$0.00";
	}
	
	public void SetAchievements() {
		//only unlock achievements if on the Play Store
		if (GameState.isAmazon || GameState.isIOS || GameState.EnableGooglePlay == false || GoogleGPGS.Instance().IsUserLoggedIn() == false) {
			Debug.Log("User not logged in, or GPGS disabled... not doing achievements..");
			return;
		}
		
		long et = (long)(Utility.Round(timeslips[RaceTiming.Instance.playerLaneIndex].finishTime,3) * 1000);
		long mph = (long)(Utility.Round(timeslips[RaceTiming.Instance.playerLaneIndex].trap1320MPH,3) * 1000);
		if (GameState.currentRace.type != RaceType.HIREDGUN) {
			switch (GameState.CurrentVehicle.Stage) {
				case 1:
				Utility.SubmitScore("LEADERBOARD_ID_STAGE1_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_STAGE1_MPH",mph);
				break;
				case 2:
				Utility.SubmitScore("LEADERBOARD_ID_STAGE2_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_STAGE2_MPH",mph);
				break;
				case 3:
				Utility.SubmitScore("LEADERBOARD_ID_STAGE3_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_STAGE3_MPH",mph);
				break;
				case 4:
				Utility.SubmitScore("LEADERBOARD_ID_STAGE4_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_STAGE4_MPH",mph);
				break;
			}
			
			switch (GameState.CurrentVehicle.tier) {
				case 1:
				Utility.SubmitScore("LEADERBOARD_ID_TIER1_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_TIER1_MPH",mph);
				break;
				case 2:
				Utility.SubmitScore("LEADERBOARD_ID_TIER2_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_TIER2_MPH",mph);
				break;
				case 3:
				Utility.SubmitScore("LEADERBOARD_ID_TIER3_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_TIER3_MPH",mph);
				break;
				case 4:
				Utility.SubmitScore("LEADERBOARD_ID_TIER4_ET",et);	
				Utility.SubmitScore("LEADERBOARD_ID_TIER4_MPH",mph);
				break;
			}
		}		
		
		switch (GameState.RaceCount) {
			case 10:
			Utility.UnlockAchievement ("ACHIEVEMENT_ID_RACES_10");
			break;
			case 50:
			Utility.UnlockAchievement ("ACHIEVEMENT_ID_RACES_50");
			break;
			case 100:
			Utility.UnlockAchievement ("ACHIEVEMENT_ID_RACES_100");
			break;
			case 250:
			Utility.UnlockAchievement ("ACHIEVEMENT_ID_RACES_250");
			break;
			case 500:
			Utility.UnlockAchievement ("ACHIEVEMENT_ID_RACES_500");
			break;
			case 1000:
			Utility.UnlockAchievement ("ACHIEVEMENT_ID_RACES_1000");
			break;
		}
		
		if (GameState.currentRace.type != RaceType.HIREDGUN) {
			if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 4.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_4");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 5.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_5");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 6.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_6");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 7.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_7");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 8.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_8");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 9.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_9");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 10.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_10");
			else if (timeslips[RaceTiming.Instance.playerLaneIndex].finishTime < 11.0f)
				Utility.UnlockAchievement("ACHIEVEMENT_ID_ET_UNDER_11");
		}	
				
		if (GameState.currentRace.type == RaceType.MULTIPLAYER && timeslips[RaceTiming.Instance.playerLaneIndex].won)
			Utility.UnlockAchievement("ACHIEVEMENT_ID_MULTIPLAYER_WIN");
		if (timeslips[RaceTiming.Instance.playerLaneIndex].reactionTime == 0.0f)
			Utility.UnlockAchievement("ACHIEVEMENT_ID_PERFECT_REACTION");
				
		//championships here
		if (GameState.currentRace.type == RaceType.CHAMPIONSHIP && timeslips[RaceTiming.Instance.playerLaneIndex].won) {
			switch (GameState.currentRace.id) {
				case 9:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_1");
				break;
				case 17:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_2");
				break;
				case 30:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_3");
				break;
				case 46:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_4");
				break;
				case 68:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_5");
				break;
				case 92:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_6");
				break;
				case 116:
				Utility.UnlockAchievement("ACHIEVEMENT_ID_CHAMPIONSHIP_7");
				break;
			}
		}
	}
	
	public void Populate(Timeslip[] timeslips) {
		GameState.RaceCount++;
		sponsorWindow.SetActive(false);
		this.timeslips = timeslips;
		SetAchievements();
		
		if (timeslips[1].reactionTime < 0 || timeslips[0].reactionTime < 0)
			margin.text = "Left Too Early"; //disqualified
		else
			margin.text = Utility.Round(timeslips[RaceTiming.Instance.playerLaneIndex].margin).ToString();
		
		int theirLane = 0;
		if (RaceTiming.Instance.playerLaneIndex == 0)
			theirLane = 1;
		
		myName.gameObject.SetActive(false);
		theirName.gameObject.SetActive(false);
		vs.gameObject.SetActive(false);
		
		PopulateSlip(timeslips[RaceTiming.Instance.playerLaneIndex], 0);
		repair.SetActive(GameState.currentRace.type != RaceType.HIREDGUN);
		if (timeslips.Length > 1)
			PopulateSlip(timeslips[theirLane], 1);
		
		//update vehicle condition ....
		if (GameState.currentRace.isTutorial == false && GameState.currentRace.type != RaceType.TESTNTUNE && GameState.currentRace.type != RaceType.HIREDGUN) {
			bool skipAfterBlowup = false;
			if (GameState.currentRace.type == RaceType.MULTIPLAYER && GameState.currentRace.payout == 0)
				skipAfterBlowup = true;
			if (!skipAfterBlowup) {
				if (RaceTiming.Instance.playerCarController.blewUp) //engine bomb THIS IS EITHER A BLOW UP FROM THE RACER OR THE RACE
					GameState.EngineState = 0;
				else
					GameState.EngineState -= 1;
			
				GameState.TireState -= 1;
			}
		}
		SetVehicleState();
		if (GameState.currentRace.isTutorial == false && GameState.currentRace.type != RaceType.HIREDGUN) {
			engineState.text = Mathf.RoundToInt(GameState.EngineStatePercentage * 100).ToString() + "%";
			tiresState.text = Mathf.RoundToInt(GameState.TireStatePercentage * 100).ToString() + "%";
		} else {
			engineState.text = "--";
			tiresState.text = "--";
		}
		//set next button....
		if (GameState.currentRace.type == RaceType.SINGLE || GameState.currentRace.type == RaceType.CHAMPIONSHIP || GameState.currentRace.type == RaceType.HIREDGUN || GameState.currentRace.type == RaceType.SPONSORSHIP) {
			if (GameState.currentRace.isTutorial == false) {
				if (timeslips[RaceTiming.Instance.playerLaneIndex].won) {
					if (GameState.CareerProgress <= GameState.currentRace.id)
						GameState.CareerProgress += GameState.currentRace.unlockCount;
					//update game state career progress...
					retry.SetActive(false);
					nextRace.SetActive(true);
					int raceCount = -1;
					int sponsorCount = -1;
					int gunCount = -1;
					for (int i = GameState.currentRace.id; i < Race.CareerRaces.Length; i++) {
						if (Race.CareerRaces[i].type == RaceType.HIREDGUN && Race.CareerRaces[i].groupID == GameState.currentRace.groupID && gunCount == -1) {
							gunCount = i - GameState.currentRace.id;	
						}
						if (Race.CareerRaces[i].type == RaceType.CHAMPIONSHIP && Race.CareerRaces[i].groupID == GameState.currentRace.groupID) {
							raceCount = i - GameState.currentRace.id + 1; //to account for one race locked behind
						}
						if (Race.CareerRaces[i].type == RaceType.SPONSORSHIP && Race.CareerRaces[i].groupID == GameState.currentRace.groupID && sponsorCount == -1) {
							sponsorCount = i - GameState.currentRace.id; 
						}	
					}
					if (gunCount > 0)
						note.text = FormatNote(RaceNote.GetNote("hiredgun").note, gunCount);
					else if (sponsorCount > 0)
						note.text = FormatNote(RaceNote.GetNote("sponsorship").note, sponsorCount);
					else if (raceCount > 0)
						note.text = FormatNote(RaceNote.GetNote("championship").note, raceCount);
				} else {
					note.text = RaceNote.RandomTip;
					retry.SetActive(true);
					nextRace.SetActive(false);
				}
			} else
				note.text = RaceNote.RandomTip;
		} else
			note.text = RaceNote.RandomTip;
		
		int xpTotal = 0;
		xpRace.text = "+10";
		xpWin.text = "+0";
		xpShift.text = "+0";
		xpReaction.text = "+0";
		GameState.AddXP(10); //racing xp +10
		xpTotal += 10;
		if (timeslips[RaceTiming.Instance.playerLaneIndex].reactionTime >= 0f) {
			if (timeslips[RaceTiming.Instance.playerLaneIndex].reactionTime < 0.05f) { //perfecto xp +15
				xpReaction.text = "+15";
				UIController.Instance.PopMessage("You got a bonus +15 XP for an awesome reaction time!");
				xpTotal += 15;
				GameState.AddXP(15);
			} else if (timeslips[RaceTiming.Instance.playerLaneIndex].reactionTime < 0.1f) { //xp +10
				xpReaction.text = "+10";
				xpTotal += 10;
				GameState.AddXP(10);
			} else if (timeslips[RaceTiming.Instance.playerLaneIndex].reactionTime < 0.2f) { //xp +5
				xpReaction.text = "+5";
				xpTotal += 5;
				GameState.AddXP(5);
			}
		}
		
		if (GameState.currentRace.type == RaceType.MULTIPLAYER || GameState.currentRace.type == RaceType.QUICK) {
			if (GameState.currentRace.type == RaceType.MULTIPLAYER) {
				myName.gameObject.SetActive(true);
				theirName.gameObject.SetActive(true);
				vs.gameObject.SetActive(true);
				myName.text = GameState.RacerName;
				theirName.text = MultiplayerManager.Instance.networkPlayerName;
			}
			if (!timeslips[RaceTiming.Instance.playerLaneIndex].won || RaceTiming.Instance.disqualified[RaceTiming.Instance.playerLaneIndex]) { //oponent won, loss or disqualified...
				if (RaceTiming.Instance.disqualified[RaceTiming.Instance.playerLaneIndex])
					margin.text = "DQ";
				int wager = GameState.currentRace.calculatedPayout;
				if (GameState.IsMember) 
					wager = Mathf.RoundToInt(wager * 0.8f);
				wonLost.text = "You lost!";
				sponsorBonus.text = "---";
				if (timeslips[theirLane].finishTime < 3.0f) {
					GameState.AddXP(10);
					xpTotal += 10;
					xpWin.text = "+10";
					wonLost.text = "You won!";
					payout.text = GameState.currentRace.calculatedPayout.ToString("$0,0");
					totalWinnings.text = GameState.currentRace.calculatedPayout.ToString("$0,0");
					GameState.AddCash(GameState.currentRace.calculatedPayout + Utility.MemberDiscount(GameState.currentRace.calculatedPayout));
				} else
					if (wager <= GameState.Cash) {
						totalWinnings.text = "-" + wager.ToString("$0,0");
						payout.text = "-" + wager.ToString("$0,0");
					} else {
						totalWinnings.text = "-" + Utility.CashCostToGoldCost(wager) + "g";
						payout.text = "-" + Utility.CashCostToGoldCost(wager) + "g";
					}
			} else { //won
				if (RaceTiming.Instance.disqualified[theirLane])
					margin.text = "DQ";
				GameState.AddXP(10);
				xpTotal += 10;
				xpWin.text = "+10";
				wonLost.text = "You won!";
				sponsorBonus.text = "---";
				payout.text = GameState.currentRace.calculatedPayout.ToString("$0,0");
				totalWinnings.text = GameState.currentRace.calculatedPayout.ToString("$0,0");
				Debug.Log("Adding: " + GameState.currentRace.calculatedPayout);
				GameState.AddCash(GameState.currentRace.calculatedPayout + Utility.MemberDiscount(GameState.currentRace.calculatedPayout));
			}	
		} else if (!timeslips[RaceTiming.Instance.playerLaneIndex].won && GameState.currentRace.type != RaceType.TESTNTUNE) {
			GameState.AddXP(10);
			wonLost.text = "You lost!";
			sponsorBonus.text = "---";
			payout.text = "---";
			totalWinnings.text = "---";
		} else if (GameState.currentRace.type == RaceType.TESTNTUNE) {
			GameState.AddXP(10);
			wonLost.text = "Nice run!";
			sponsorBonus.text = "---";
			payout.text = GameState.TUNE_PAYOUT.ToString("$0,0");
			GameState.AddCash(GameState.TUNE_PAYOUT);
			totalWinnings.text = GameState.TUNE_PAYOUT.ToString("$0,0");
		} else { //in an actual race, check for sponsor payouts...	
			GameState.AddXP(10);
			xpTotal += 10;
			int totalPayout = 0;
			xpWin.text = "+10";
			wonLost.text = "You won!";
			if ( GameState.currentRace.sponsorName != null) {
				sponsorWindow.SetActive(true);
				DataStore.SetInt("Sponsor_" + GameState.currentRace.sponsorName, GameState.currentRace.sponsorBonus); //store up..
				if (GameState.currentRace.sponsorName == "YellowBullet.com") {
					ybLogo.SetActive(true);
					bangShiftLogo.SetActive(false);
					raceIQLogo.SetActive(false);
				}
				if (GameState.currentRace.sponsorName == "BangShift.com") {
					ybLogo.SetActive(false);
					bangShiftLogo.SetActive(true);
					raceIQLogo.SetActive(false);
				}
				if (GameState.currentRace.sponsorName == "RaceIQ.com") {
					ybLogo.SetActive(false);
					bangShiftLogo.SetActive(false);
					raceIQLogo.SetActive(true);
				}
				sponsorText.text = GameState.currentRace.sponsorName + " will now pay you a bonus of " + GameState.currentRace.sponsorBonus.ToString("$0") + " for each race win!";
			}
			else {
				sponsorWindow.SetActive(false);
			}
			
			//increment sponsors here
			if (DataStore.GetInt("Sponsor_YellowBullet.com") > 0 || DataStore.GetInt("Sponsor_BangShift.com") > 0 || DataStore.GetInt("Sponsor_RaceIQ.com") > 0) {
				int sponsorMoney = DataStore.GetInt("Sponsor_YellowBullet.com") + DataStore.GetInt("Sponsor_BangShift.com") + DataStore.GetInt("Sponsor_RaceIQ.com");
				if (GameState.IsMember)
					sponsorMoney = Mathf.RoundToInt(sponsorMoney * 1.1f);
				totalPayout += sponsorMoney;
				sponsorBonus.text = sponsorMoney.ToString("$0");
			}
			else
				sponsorBonus.text =  "---";
			totalPayout += GameState.currentRace.calculatedPayout;
			payout.text = GameState.currentRace.calculatedPayout.ToString("$0,0");
			totalWinnings.text = totalPayout.ToString("$0,0");
			GameState.AddCash(totalPayout);
		}
		xpTotalLabel.text = "+" + xpTotal.ToString();
		if (GameState.currentRace.type == RaceType.TESTNTUNE) {
			retry.SetActive(true);
			nextRace.SetActive(false);	
		} else if (GameState.currentRace.type == RaceType.QUICK) {
			retry.SetActive(false);
			nextRace.SetActive(false);	
		} else if (GameState.currentRace.type != RaceType.MULTIPLAYER) {
			if (timeslips[RaceTiming.Instance.playerLaneIndex].won) {
				retry.SetActive(false);
				nextRace.SetActive(true);
			} else {
				retry.SetActive(true);
				nextRace.SetActive(false);
			}
		} else {
			retry.SetActive(false);
			nextRace.SetActive(false);
		}
	}
	
	IEnumerator StopRecording(float waitTime) {
		yield return new WaitForSeconds(waitTime);
	}
	
	private void AddRep() {
		if (PhotonNetwork.inRoom)
			MultiplayerManager.Instance.SendRep();
		sendRep.gameObject.SetActive(false);
	}
	
	private string FormatNote(string noteText, int count) {
		noteText = noteText.Replace("#", count.ToString());
		if (count > 1) 
			noteText = noteText.Replace("[p]", "s");
		else
			noteText = noteText.Replace("[p]", string.Empty);
		return noteText;
	}
	
	private void ClearTimes(int index) {
		dialIn[index].text = "---";
		rt[index].text = "---";
		sixty[index].text = "---";
		sixSixtyET[index].text = "---";
		sixSixtyMPH[index].text = "---";
		quarterET[index].text = "---";
		quarterMPH[index].text = "---";
		overUnder[index].text = "---";
		margin.text = "---";
	}
	
	private void PopulateSlip(Timeslip timeslip, int index) {
		if (timeslip.finishTime == 0) {
			ClearTimes(index);
			return;	
		}
		
		if (GameState.currentRace is MultiplayerRace && ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.GRUDGE && index != 0) {
			ClearTimes(index);
			return;
		}
		
		if (GameState.currentRace.isBracket || (GameState.currentRace is MultiplayerRace && (((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.BRACKET || ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.INDEX1050 || ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.INDEX590 || ((MultiplayerRace)GameState.currentRace).multiplayerRaceType == MultiplayerRaceType.INDEX890))) {
			dialIn[index].text = Utility.Round(timeslip.dialTime).ToString();
			if (timeslip.dialTime < 0 && !dialIn[index].text.Contains("-")) 
				dialIn[index].text = "-" + dialIn[index].text;
			if (timeslip.overUnderTime < 0)
				overUnder[index].text = "-" + Utility.Round(timeslip.overUnderTime).ToString().Replace("-", string.Empty);
			else
				overUnder[index].text = Utility.Round(timeslip.overUnderTime).ToString();
		} else {
			overUnder[index].text =  "---";
			dialIn[index].text =  "---";
		}

		if (timeslip.reactionTime < 0)
			rt[index].text =  "-" + Utility.Round(timeslip.reactionTime).ToString().Replace("-", string.Empty);
		else
			rt[index].text =  Utility.Round(timeslip.reactionTime).ToString();
		sixty[index].text =  Utility.Round(timeslip.sixtyFootTime).ToString();
		sixSixtyET[index].text =  Utility.Round(timeslip.sixSixtyFootTime).ToString();
		sixSixtyMPH[index].text =  Utility.Round(timeslip.trap660MPH).ToString();
		quarterET[index].text =  Utility.Round(timeslip.finishTime).ToString();
		quarterMPH[index].text =  Utility.Round(timeslip.trap1320MPH).ToString();
	}
}
